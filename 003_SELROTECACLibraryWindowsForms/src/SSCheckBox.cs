/*
 * Extends the WinForms check box with a display-only mode, a line-array view of its text, an
 * alternate disabled look and operation logging. DisplayOnly clears the Selectable style, drops a
 * fixed set of window message IDs in WndProc, blocks Select and Focus, and updates
 * ParentDisplayOnly according to SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly. When
 * the control is disabled, OnPaint paints over the base drawing with throwaway hidden SSCheckBox
 * clones that copy this control's properties. IsInnerDisablePainting marks those clones so they
 * never start the process again. The event overrides log each operation through
 * InternalLogCollectHelper before deferring to the base class, except Validating, which logs
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// チェックボックスです。参照設計者のツールボックスにアイコンが表示される時の画像を 
    /// <see cref="System.Windows.Forms.CheckBox"/> と同じ画像に定義します。
    /// また、DisplayOnly
    /// プロパティを持っており複数行選択リストボックスのようにコントロールが編集できないが
    /// 見た目は編集できるようなコントロールに見せるため表示形式が濃い目になるプロパティです。
    /// </summary>
    [ToolboxBitmap(typeof(CheckBox))]
    public class SSCheckBox : CheckBox, SSIDisplayOnlyControl, SSIDrawControl
    {
        /// <summary>
        /// Starts true and changes only through the DisplayOnly setter or a direct
        /// ParentDisplayOnly assignment; this class stores and returns it but never reads it for
        /// its own logic.
        /// </summary>
        private bool _parentDisplayOnly = true;
        private bool _displayOnly = false;
        /// <summary>
        /// Re-entry guards for the two drawing passes in PaintDisableForSELROTEC; each is set for
        /// the length of its pass and cleared in a finally block.
        /// </summary>
        private bool _isTextPainting = false;
        private bool _isCheckPainting = false;
        /// <summary>
        /// True only on the hidden clones made for disabled drawing, so a clone's own OnPaint
        /// cannot start another clone pass.
        /// </summary>
        private bool _IsInnerDisablePainting = false;

        /// <summary>
        /// 複数行チェックボックスのラベルに表示されるテキストの行を配列の文字列として取得および設定します。 
        /// </summary>
        [Category("表示"), Description("文字列配列として複数行チェックボックスのラベルに表示されるテキストの行です")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Lines
        {
            get
            {
                // Splits on LF and then trims one trailing CR from each piece, so CRLF and bare LF
                // both separate lines: a CRLF b LF c gives a, b, c. Empty text yields a
                // one-element array holding an empty string, not an empty array.
                string[] rtn = this.Text.Split('\n');

                for (int ii = 0; ii < rtn.Length; ii++)
                {
                    if (rtn[ii].EndsWith("\r"))
                    {
                        rtn[ii] = rtn[ii].Remove(rtn[ii].Length - 1, 1);
                    }
                }

                return rtn;
            }
            set
            {
                // Always joins with CRLF, so reading Lines back gives the same strings unless an
                // element itself contains a line break.
                this.Text = String.Join("\r\n", value);
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                // New instances start at 120 by 24 pixels.
                return new Size(120, 24);
            }
        }

        /// <summary>
        /// 表示のみコントロールかどうかを取得または設定します。
        /// </summary>
        [Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DisplayOnly
        {
            get
            {
                return _displayOnly;
            }
            set
            {
                // Removing the Selectable style keeps the control out of selection while
                // display-only; setting false restores the style.
                this.SetStyle(ControlStyles.Selectable, !value);
                _displayOnly = value;
                if (value)
                {
                    // Called only when display-only is switched on, so focus is moved away only in
                    // that direction.
                    SSDisplayOnlyControlUtils.SelectNextIfFocused(this);
                }
				//親コントロールDisplayOnlyプロパティの値が、直接設定された場合
				//更新処理が実行中でない場合にメモリに記録する
				//また、このコントロールの値がTrueに設定された場合
				//親コントロールのDisplayOnlyプロパティをFalseに設定する
				if (value && !SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly)
				{
					// A true value set while a parent-driven change is in progress leaves
					// ParentDisplayOnly as it was.
					ParentDisplayOnly = false;
				}
				else if (!value)//表示のみコントロールモードFalse設定時、親コントロールもFalseが設定される
				{
					ParentDisplayOnly = true;
				}
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ParentDisplayOnly
		{
			get { return _parentDisplayOnly; }
			set { _parentDisplayOnly = value; }
		}

        /// <summary>
        /// 表示のみコントロールか
        /// を使用してコントロールをフォーカス可能か調べることもできます。
        /// </summary>
        public new bool CanFocus
        {
            get
            {
                // Declared with new rather than override, so code holding a Control or CheckBox
                // reference still gets the base CanFocus; only SSCheckBox-typed access sees the
                // DisplayOnly check.
                return !(DisplayOnly) && base.CanFocus;
            }
        }

        public new bool Focus()
        {
            // Hides the base Focus rather than overriding it, with the same reference-type caveat
            // as CanFocus.
            if (DisplayOnly)
            {
                return false;
            }
            else
            {
                return base.Focus();
            }
        }
        
        protected override void WndProc(ref Message m)
        {//Win32API で定義されているウインドウメッセージ ID を参照してください。
            if (DisplayOnly)
            {
                // While display-only, these seven message IDs are dropped before base.WndProc;
                // every other message passes through unchanged.
                if ((m.Msg == 513) || (m.Msg == 514) || (m.Msg == 516) || (m.Msg == 519) || (m.Msg == 256) || (m.Msg == 257) || (m.Msg == 515))
                {
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected override void Select(bool directed, bool forward)
        {//このコントロールがDisplayOnlyならDisplayOnlyがFalseになるようなアプローチをすでにしているので
            // Together with the cleared Selectable style, this keeps both tabbing and programmatic
            // selection from landing on the control while display-only.
            if (DisplayOnly)
            {//トリガーとなったSelect メソッドが使用されると分けわかめなので使わせません。
                return;
            }
            base.Select(directed, forward);
        }

        #region SSIDrawControl メンバー
        public void DrawControl(Graphics g, Rectangle drawRect, bool drawBackground)
        {
            // Forces compatible text rendering only for the length of
            // SSIDrawControlUtils.DrawControl and sets it back to false afterwards; a flag that
            // was already true is left alone.
            bool savedUseCompatibleTextRendering = this.UseCompatibleTextRendering;
            if (savedUseCompatibleTextRendering == false)
            {
                this.UseCompatibleTextRendering = true;
            }

            SSIDrawControlUtils.DrawControl(this, g, drawRect, drawBackground);

            if (savedUseCompatibleTextRendering == false)
            {
                this.UseCompatibleTextRendering = false;
            }
        }

        public void PerformPaint(PaintEventArgs e)
        {
            // Exposes the protected paint steps so SSIDrawControl callers can drive painting with
            // their own PaintEventArgs.
            OnPaint(e); 
        }

        public void PerformPaintBackGround(PaintEventArgs e)
        {
            this.OnPaintBackground(e);
        }
        #endregion

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);
			// The alternate disabled drawing is layered on top of the normal base painting rather
			// than replacing it.
			if (!this.Enabled)
			{
				PaintDisableForSELROTEC(pevent);
			}
		}

		internal bool IsInnerDisablePainting
		{
			get { return _IsInnerDisablePainting; }
			set { _IsInnerDisablePainting = value; }
		}

		private void PaintDisableForSELROTEC(PaintEventArgs pevent)
		{
			// Clones carry this flag, so a disabled clone painted in the check-glyph pass stops
			// here.
			if (IsInnerDisablePainting)
			{
				return;//Enable=trueコントロールがここに侵入するのを未然に防ぐため
			}
			// Only the Normal appearance is redrawn; button-style boxes keep the base disabled
			// look.
			if (Appearance != Appearance.Normal)
			{
				return;
			}
			// A back colour that is not fully opaque skips the overlay entirely.
			if (BackColor.A < 255)
			{
				return;//αチャネルアルファブレンディングの透明度 の値が 255 より小さい時
			}
			#region テキスト
			// If a text pass is already running, this returns before the check-glyph pass as well.
			if (_isTextPainting)
			{
				return;
			}
			_isTextPainting = true;
			try
			{
				// The text pass paints a hidden, parentless clone onto the same Graphics, so the
				// text is drawn again in ControlDark over the base output.
				SSCheckBox innerControl = new SSCheckBox();
				innerControl.IsInnerDisablePainting = true;
				innerControl.Visible = false;
				CopyPropertyForInnerControl(innerControl);
				innerControl.Parent = null;
				// Enabled is forced to true after the properties are copied, so the clone takes
				// the ordinary enabled drawing path with the ControlDark fore colour.
				innerControl.Enabled = true;
				innerControl.ForeColor = SystemColors.ControlDark;
				// InvokePaint calls the clone's OnPaint directly; because the clone is enabled,
				// its own disabled pass never runs.
				innerControl.InvokePaint(innerControl, pevent);
				innerControl.Dispose();
			}
			finally
			{
				_isTextPainting = false;
			}
			#endregion

			#region チェックボックス
			if (_isCheckPainting)
			{
				return;
			}
			_isCheckPainting = true;
			try
			{
				// The glyph pass uses a disabled clone with empty text, sized to this control and
				// then cut down to a 13-pixel strip, or a square, on the side that CheckAlign
				// names.
				SSCheckBox innerControl = new SSCheckBox();
				innerControl.IsInnerDisablePainting = true;
				innerControl.Visible = false;
				CopyPropertyForInnerControl(innerControl);
				innerControl.Parent = null;
				innerControl.Location = Point.Empty;
				innerControl.AutoSize = false;
				innerControl.Size = this.Size;
				innerControl.Enabled = false;
				innerControl.Text = String.Empty;
				//フレーム幅を１３に設定
				int i = 13;
				//空白を元に位置を調整する
				switch (innerControl.CheckAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						innerControl.Width = i;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						innerControl.Width = i;
						// Right alignment puts the strip at the right edge: with Width 120 the
						// clone covers x 107 to 120.
						innerControl.Left = this.Width - innerControl.Width;
						break;
					case ContentAlignment.TopCenter:
						// TopCenter keeps the full width and only shortens the height; Left and
						// Top stay at 0.
						innerControl.Height = i;
						break;
					case ContentAlignment.MiddleCenter:
						// MiddleCenter uses a 14 by 14 square centred in the control: for 120 by
						// 24, Left is (120-14)/2 = 53 and Top is (24-14)/2 = 5.
						innerControl.Size = new Size(i + 1, i + 1);
						innerControl.Left = (this.Width - innerControl.Width) / 2;
						innerControl.Top = (this.Height - innerControl.Height) / 2;
						break;
					case ContentAlignment.BottomCenter:
						innerControl.Height = i;
						innerControl.Top = this.Height - innerControl.Height;
						break;
				}

				// Shifts the Graphics origin to the clone's offset so the clone draws at that
				// spot; the translate two lines down undoes the shift for any later painting on
				// the same Graphics.
				pevent.Graphics.TranslateTransform(innerControl.Left, innerControl.Top);
				innerControl.InvokePaint(innerControl, pevent);
				pevent.Graphics.TranslateTransform(-innerControl.Left, -innerControl.Top);

				innerControl.Dispose();
			}
			finally
			{
				_isCheckPainting = false;
			}
			#endregion
	}

		/// <summary>
		/// 描画用の内部コントロールにこのコントロールのプロパティを複写します。
		/// </summary>
		/// <param name="targetCheckBox"></param>
		private void CopyPropertyForInnerControl(CheckBox targetCheckBox)
		{
			// AutoSize is forced off before Size is copied, so the clone keeps exactly this
			// control's dimensions.
			targetCheckBox.Font = this.Font;
			targetCheckBox.AutoSize = false;
			targetCheckBox.AutoEllipsis = this.AutoEllipsis;
			targetCheckBox.Appearance = this.Appearance;
			targetCheckBox.BackgroundImage = this.BackgroundImage;
			targetCheckBox.BackgroundImageLayout = this.BackgroundImageLayout;
			targetCheckBox.BackColor = this.BackColor;
			targetCheckBox.CheckState = this.CheckState;
			targetCheckBox.CheckAlign = this.CheckAlign;
			targetCheckBox.FlatStyle = this.FlatStyle;
			targetCheckBox.ForeColor = this.ForeColor;
			targetCheckBox.Image = this.Image;
			targetCheckBox.ImageAlign = this.ImageAlign;
			targetCheckBox.ImageList = this.ImageList;
			targetCheckBox.ImageIndex = this.ImageIndex;
			targetCheckBox.ImageKey = this.ImageKey;
			targetCheckBox.Size = this.Size;
			targetCheckBox.Text = this.Text;
			targetCheckBox.TextAlign = this.TextAlign;
			targetCheckBox.UseCompatibleTextRendering = this.UseCompatibleTextRendering;
			targetCheckBox.UseVisualStyleBackColor = this.UseVisualStyleBackColor;
			targetCheckBox.UseMnemonic = this.UseMnemonic;
		}

		#region ログ
		protected override void OnClick(EventArgs e)
		{
			// Each override in this region logs the operation name and this control through
			// InternalLogCollectHelper before calling the base handler; the bool and RemarkKind
			// arguments differ per event.
			InternalLogCollectHelper.OutputOperationLog("Click", this, true, InternalLogCollectHelper.RemarkKind.Text);

			base.OnClick(e);
		}

		protected override void OnEnter(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Enter", this, false, InternalLogCollectHelper.RemarkKind.Text);

			base.OnEnter(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Leave", this, false, InternalLogCollectHelper.RemarkKind.Text);

			base.OnLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("MouseDown", this, true, InternalLogCollectHelper.RemarkKind.Text, e);

			base.OnMouseDown(e);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("PreviewKeyDown", this, true, InternalLogCollectHelper.RemarkKind.Text, e);

			base.OnPreviewKeyDown(e);
		}

		protected override void OnValidated(EventArgs e)
		{
			InternalLogCollectHelper.OutputOperationLog("Validated", this, false, InternalLogCollectHelper.RemarkKind.Text);

			base.OnValidated(e);
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// Here the base handler runs first, so the log call receives the CancelEventArgs after
			// the Validating handlers have run.
			base.OnValidating(e);

			InternalLogCollectHelper.OutputOperationLog("Validating", this, false, InternalLogCollectHelper.RemarkKind.Text, e);
		}

		protected override void OnCheckStateChanged(EventArgs e)
		{
			
			// Passes the current CheckState as extra log data.
			InternalLogCollectHelper.OutputOperationLog("CheckStateChanged", this, true, InternalLogCollectHelper.RemarkKind.Text, CheckState);

			base.OnCheckStateChanged (e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{

			InternalLogCollectHelper.OutputOperationLog("DoubleClick", this, true, InternalLogCollectHelper.RemarkKind.Text);

			base.OnDoubleClick(e);
		}
		#endregion
	}
}
