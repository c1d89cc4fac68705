/*
 * A GroupBox that keeps a display-only flag and, while disabled, draws its caption again in
 * SystemColors.ControlDark. Setting DisplayOnly stores the value, passes it to
 * SSDisplayOnlyParentControlUtils.SetDisplayOnly and then adjusts ParentDisplayOnly;
 * SetChildDisplayOnly goes through the same setter. For the disabled look, OnPaint lets the base
 * class paint first, then paints a hidden, enabled copy of the box with the same PaintEventArgs so
 * the copy's darker text lands on top. Two flags stop that nested paint from starting another one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>お客様に最適化するための拡張を施したGroupBoxコントロールです。</summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class SSGroupBox : GroupBox, SSIDisplayOnlyParentControl
    {
        /// <summary>表示専用設定かを保持しています。</summary>
        private bool _displayOnly;

        /// <summary>親が表示専用設定かを保持しています。</summary>
        private bool _parentDisplayOnly = true;

        /// <summary>内部的にDisable描画処理を行中であることを示します。</summary>
        /// <remarks>
        /// Disable時にテキストをControlDarkで表示する処理の中でPaint Eventが発生するので
        /// 二重に処理が行われないようにする為に必要なフラグです。
        /// </remarks>
        private bool _isInnerDisablePainting;

        /// <summary>テキスト描画処理に入っているかを示す値。</summary>
        /// <remarks>
        /// Disable時にテキストをControlDarkで表示する処理の中でPaint Eventが発生するので
        /// 二重に処理が行われないようにする為に必要なフラグです。
        /// </remarks>
        private bool isTextPainting;

        /// <summary>子コントロールの表示専用設定を設定します。</summary>
        /// <param name="displayOnly">
        /// true -> 表示専用として取扱いを行う
        /// false -> 表示専用として取扱いを行わない
        /// </param>
        public void SetChildDisplayOnly(bool displayOnly)
        {
            // Forwarding to the property means a change pushed from a parent follows the same
            // rules as setting DisplayOnly directly.
            this.DisplayOnly = displayOnly;
        }

        /// <summary>表示専用設定を取得/設定します。</summary>
        /// <value>表示専用設定。</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DisplayOnly
        {
            get { return this._displayOnly; }
            set
            {
                this._displayOnly = value;

                // The helper is called with the new value before ParentDisplayOnly is touched.
                SSDisplayOnlyParentControlUtils.SetDisplayOnly(this, this._displayOnly);

                // Turning display-only on clears ParentDisplayOnly only while
                // NowChangeParentDisplayOnly is false; if it is true, ParentDisplayOnly keeps its
                // old value. Turning display-only off always sets ParentDisplayOnly back to true.
                if (value == true && SSDisplayOnlyParentControlUtils.NowChangeParentDisplayOnly == false)
                {
                    this.ParentDisplayOnly = false;
                }
                else if (value == false)
                {
                    this.ParentDisplayOnly = true;
                }
            }
        }

        /// <summary>親コントロール=パネルの表示専用設定を取得/設定します。</summary>
        /// <value>親コントロール=パネルの表示専用設定。</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ParentDisplayOnly
        {
            get { return this._parentDisplayOnly; }
            set { this._parentDisplayOnly = value; }
        }


        /// <summary>ページが描画されるときに呼び出されます。</summary>
        /// <param name="pevent">発生するイベント。</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The base paint runs first so the overlay below is drawn over the standard disabled
            // rendering.
            base.OnPaint(pevent);
            // 表示の変色処理 Enable=falseの時に行います
            if (this.Enabled == false)
            {
                this.PaintDisableForSELROTEC(pevent);
            }
        }

        /// <summary>内部的にDisable描画処理を行うインスタンスであるかを取得/設定します。</summary>
        /// <value>true -> 内部的にDisable描画処理を行うインスタンスである。</value>
        internal bool IsInnerDisablePainting
        {
            get { return this._isInnerDisablePainting; }
            set { this._isInnerDisablePainting = value; }
        }

        /// <summary> Formが描画されるときにTKCとしてDisableを表現するために呼び出されます。</summary>
        /// <param name="pevent">発生するイベント。</param>
        /// <remarks>Enable=Falseに設定時に自身のテキスト描画色をControlDarkにします。</remarks>
        private void PaintDisableForSELROTEC(PaintEventArgs pevent)
        {
            // Only the helper copy has this flag set, so a helper never starts an overlay of its
            // own.
            if (this.IsInnerDisablePainting)
            {
                return;
            }

            // The overlay is drawn only on a fully opaque background (alpha 255); any lower alpha
            // keeps the base disabled look.
            if (this.BackColor.A < 255)
            {
                return;
            }

            // Guards against paints raised while the overlay is being drawn; the flag is cleared
            // in the finally block even if painting throws.
            if (this.isTextPainting)
            {
                return;
            }

            this.isTextPainting = true;

            SSGroupBox myGroupBox;
            try
            {
                myGroupBox = new SSGroupBox();
                myGroupBox.IsInnerDisablePainting = true;
                myGroupBox.Visible = false; // 画面に表示しない

                this.CopyPropertyForInnerControl(myGroupBox);

                // With no parent the copy stays out of the form's control tree; being enabled, it
                // draws its text in ForeColor rather than the system disabled style.
                myGroupBox.Parent = null;
                myGroupBox.Enabled = true;
                // Disable時に文字の色をControlDarkとして描画するためにここでインスタンス化し指定
                myGroupBox.ForeColor = SystemColors.ControlDark;

                // Passing this box's PaintEventArgs makes the copy paint onto the same Graphics,
                // over what base.OnPaint drew.
                myGroupBox.InvokePaint(myGroupBox, pevent);

                myGroupBox.Dispose();
            }
            finally
            {
                this.isTextPainting = false;
            }
        }

        /// <summary>自クラスのプロパティを内部的にDisable描画処理を行うインスタンスに適用します。</summary>
        /// <param name="targetGroupBox">描画を行うインスタンス。</param>
        private void CopyPropertyForInnerControl(SSGroupBox targetGroupBox)
        {
            // AutoSize is turned off so the copied Size is kept and the copy's frame and caption
            // line up with this box.
            targetGroupBox.AutoSize = false;
            targetGroupBox.BackgroundImage = this.BackgroundImage;
            targetGroupBox.BackgroundImageLayout = this.BackgroundImageLayout;
            targetGroupBox.BackColor = this.BackColor;
            targetGroupBox.FlatStyle = FlatStyle;
            targetGroupBox.Font = this.Font;
            targetGroupBox.ForeColor = this.ForeColor;
            targetGroupBox.RightToLeft = this.RightToLeft;
            targetGroupBox.Size = this.Size;
            targetGroupBox.Text = this.Text;
            targetGroupBox.UseCompatibleTextRendering = UseCompatibleTextRendering;
        }
    }
}
