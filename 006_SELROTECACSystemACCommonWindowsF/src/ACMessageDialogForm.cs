/*
 * Builds and runs the modal window behind ACMessageDialog. Execute stores the component, and
 * InitMessageDialog then copies the title, message, system name and error code. It creates one
 * ButtonContainer for each flag set in Buttons and sizes the form and its buttons before the form
 * is shown. Each container ties a button to a result, an optional hidden key and a click handler.
 * ButtonClick records the result and closes the form, so Execute returns whatever FResult holds
 * when the modal loop ends. Pixel constants go through the Scale helpers, which use the factors
 * collected from ScaleControl.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SELROTEC.ACSystem.ACCommon.BaseClass;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// ACMessageDialog で表示するフォームです
	/// </summary>
	internal class ACMessageDialogForm : SSFormBaseDialog
	{
		#region コントロール
		private ACPanel ButtonsPanel;
		private ACPictureBox IconPictureBox;
		private ACLabel MessageLabel;
		private ACPanel LowerPanel;
		private ACLabel SystemLabel;
		private Container components = null;
		#endregion

		#region メンバ変数
		/// <summary>
		/// Execute sets this before anything else runs; InitMessageDialog, the Load handler and
		/// HelpClick all read it, so the form must be shown only through Execute.
		/// </summary>
		private ACMessageDialog FDialog;
		/// <summary>
		/// Stays unset when the form closes by Escape or the control box, so Execute then returns
		/// the enum's default value.
		/// </summary>
		private ACMessageDialogResult FResult;
		/// <summary>
		/// CreateButtons builds this in enum order; the search, key and layout methods walk it, so
		/// it is null until InitMessageDialog has run.
		/// </summary>
		private ArrayList FButtonList;
		#endregion

		private SizeF _scaleFactor = new SizeF(1.0f, 1.0f);

		#region コンストラクタ・デストラクタ

		public ACMessageDialogForm()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (this.components != null) 
				{
					if (this.IconPictureBox.Image != null)
					{
						this.IconPictureBox.Image.Dispose();
						this.IconPictureBox.Image = null;
					}

					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region ｺﾝﾎﾟｰﾈﾝﾄ ﾃﾞｻﾞｲﾅｰで生成されたｺｰﾄﾞ

		/// <summary>
		/// ﾃﾞｻﾞｲﾅの作成をｻﾎﾟｰﾄするために必要なﾒｿｯﾄﾞです。
		/// このﾒｿｯﾄﾞの内容をｺｰﾄﾞ ｴﾃﾞｨﾀで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonsPanel = new ACPanel();
			this.IconPictureBox = new ACPictureBox();
			this.MessageLabel = new ACLabel();
			this.LowerPanel = new ACPanel();
			this.SystemLabel = new ACLabel();
			((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).BeginInit();
			this.LowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonsPanel
			// 
			this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ButtonsPanel.Location = new System.Drawing.Point(0, 58);
			this.ButtonsPanel.Name = "ButtonsPanel";
			this.ButtonsPanel.Size = new System.Drawing.Size(298, 16);
			this.ButtonsPanel.TabIndex = 1;
			// 
			// IconPictureBox
			// 
			this.IconPictureBox.Location = new System.Drawing.Point(13, 14);
			this.IconPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.IconPictureBox.Name = "IconPictureBox";
			this.IconPictureBox.Size = new System.Drawing.Size(32, 32);
			this.IconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.IconPictureBox.TabIndex = 1;
			this.IconPictureBox.TabStop = false;
			// 
			// MessageLabel
			// 
			this.MessageLabel.AutoSize = true;
			this.MessageLabel.Location = new System.Drawing.Point(80, 15);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(72, 19);
			this.MessageLabel.TabIndex = 0;
			this.MessageLabel.Text = "acLabel1";
			// 
			// LowerPanel
			// 
			this.LowerPanel.Controls.Add(this.SystemLabel);
			this.LowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.LowerPanel.Location = new System.Drawing.Point(0, 74);
			this.LowerPanel.Name = "LowerPanel";
			this.LowerPanel.Size = new System.Drawing.Size(298, 22);
			this.LowerPanel.TabIndex = 2;
			// 
			// SystemLabel
			// 
			this.SystemLabel.AutoSize = true;
			this.SystemLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.SystemLabel.Location = new System.Drawing.Point(202, 0);
			this.SystemLabel.Name = "SystemLabel";
			this.SystemLabel.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
			this.SystemLabel.Size = new System.Drawing.Size(88, 19);
			this.SystemLabel.TabIndex = 0;
			this.SystemLabel.Text = "SystemName";
			// 
			// ACMessageDialogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.ClientSize = new System.Drawing.Size(298, 96);
			this.Controls.Add(this.ButtonsPanel);
			this.Controls.Add(this.LowerPanel);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.IconPictureBox);
			this.Name = "ACMessageDialogForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ACMessageDialogForm_Load);
			this.Shown += new System.EventHandler(this.ACMessageDialogForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACMessageDialogForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).EndInit();
			this.LowerPanel.ResumeLayout(false);
			this.LowerPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#region スケール
		protected virtual SizeF ScaleFactor
		{
			get { return _scaleFactor; }
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			// Multiplying rather than replacing keeps the running total when the form is scaled
			// more than once: factors of 1.25 and then 1.2 give 1.5.
			this._scaleFactor = new SizeF(this._scaleFactor.Width * factor.Width, this._scaleFactor.Height * factor.Height);
			base.ScaleControl(factor, specified);
		}

		protected virtual int ScaleX(int x)
		{
			// Rounds to the nearest pixel: at factor 1.25, ScaleX(32) gives 40 and ScaleX(9) gives
			// 11, from 11.25.
			return (int) Math.Round(x * this._scaleFactor.Width);
		}

		protected virtual int ScaleY(int y)
		{
			return (int) Math.Round(y * this._scaleFactor.Height);
		}

		protected virtual Point ScalePoint(Point p)
		{
			return new Point((int) Math.Round(p.X * this._scaleFactor.Width),
							 (int) Math.Round(p.Y * this._scaleFactor.Height));
		}

		protected virtual Rectangle ScaleRectangle(Rectangle r)
		{
			return new Rectangle((int) Math.Round(r.X * this._scaleFactor.Width),
								 (int) Math.Round(r.Y * this._scaleFactor.Height),
								 (int) Math.Round(r.Width * this._scaleFactor.Width),
								 (int) Math.Round(r.Height * this._scaleFactor.Height));
		}

		protected virtual Size ScaleSize(Size r)
		{
			return new Size((int) Math.Round(r.Width * this._scaleFactor.Width),
							(int) Math.Round(r.Height * this._scaleFactor.Height));
		}
		#endregion

		#region 公開メソッド
		/// <summary>
		/// 実行
		/// </summary>
		public ACMessageDialogResult Execute(ACMessageDialog dialog, IWin32Window owner)
		{
			FDialog = dialog;
			this.InitMessageDialog();

			// Blocks until the form closes; the value ShowDialog returns is ignored because
			// FResult holds the chosen result.
			base.ShowDialog(owner);

			return FResult;
		}
		#endregion

		#region イベント ハンドラ

		private void ACMessageDialogForm_Load(object sender, EventArgs e)
		{
			// When DefaultButton is None, or names a button not included in Buttons, no container
			// is found and focus is left to the form's own choice.
			ButtonContainer buttonContainer = this.FindButtonConainer(FDialog.DefaultButton);
			if(buttonContainer != null)
			{
				this.ActiveControl = buttonContainer.Button;
			}
		}

		private void ACMessageDialogForm_Shown(object sender, EventArgs e)
		{
			// A top-most form is activated once it is shown, so it takes keyboard focus as well as
			// sitting in front.
			if(this.TopMost)
			{
				this.Activate();
			}
		}

		private void ACMessageDialogForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Hidden keys press a button that has no visible mnemonic; CreateButton gives one only
			// to No (F9), and the first match ends the loop.
			foreach(ButtonContainer buttonContainer in this.FButtonList)
			{
				//隠しキー
				if(buttonContainer.HiddenKey != Keys.None)
				{
					if(e.KeyData == buttonContainer.HiddenKey)
					{
						//キーが押されたら擬似的にボタンを押したように見せる
						buttonContainer.Button.PerformClick();
						e.Handled = true;
						break;
					}
				}
			}

			// Escape closes the form without setting FResult, so the result is whatever FResult
			// held before, which is the default if no button was clicked.
			if(e.KeyData == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void ButtonClick(object sender, EventArgs e)
		{
			// Help is wired to HelpClick, not to this handler, so only buttons with a result reach
			// it; a sender that is not in the list returns without closing.
			ButtonContainer container = FindButtonConainer(sender as ACButton);
			if(container == null)
			{
				return;
			}

			FResult = container.Result;
			this.Close();
		}

		private void HelpClick(object sender,EventArgs e)
		{
			FDialog.PerformHelpClick();
		}
		#endregion

		#region プライベート メソッド
		private ButtonContainer FindButtonConainer(ACButton button)
		{
			foreach (ButtonContainer buttonContainer in FButtonList)
			{
				if(buttonContainer.Button == button)
				{
					return buttonContainer;
				}
			}
			return null;
		}

		private ButtonContainer FindButtonConainer(ACMessageDialogButtons buttonType)
		{
			foreach (ButtonContainer buttonContainer in FButtonList)
			{
				if(buttonContainer.ButtonType == buttonType)
				{
					return buttonContainer;
				}
			}
			return null;
		}

		private void InitMessageDialog()
		{
			Text = FDialog.Title;
			MessageLabel.Text = FDialog.Text;

			// With SystemName "ABC" and ErrorCode 42 the label reads "[ABC] エラーコード:0042"; with an
			// empty name only the code part is shown, starting with a space.
			if(FDialog.SystemName != string.Empty)
			{
				this.SystemLabel.Text = string.Format("[{0}]", FDialog.SystemName);
			}
			else
			{
				this.SystemLabel.Text = string.Empty;
			}

			if(FDialog.ErrorCode > 0)
			{
				this.SystemLabel.Text += string.Format(" エラーコード:{0:0000}", FDialog.ErrorCode);
			}

			// The buttons must exist before AdjustControls runs, because it sums their widths to
			// size the form and centre them.
			CreateButtons();
			AdjustControls();

			this.ForeColor = FDialog.ForeColor;
			this.BackColor = FDialog.BackColor;
		}

		private void CreateButtons()
		{
			// Each enum value is tried once as a flag. None is skipped because ANDing with zero
			// always gives zero, so IsExistButton would accept None for any Buttons value.
			FButtonList = new ArrayList();
			foreach(ACMessageDialogButtons buttonType in Enum.GetValues(typeof(ACMessageDialogButtons)))
			{
				if(buttonType == ACMessageDialogButtons.None)
				{
					continue;
				}
				ButtonContainer buttonContainer = CreateButtonContainer(buttonType);
				if(buttonContainer != null)
				{
					this.FButtonList.Add(buttonContainer);
					buttonContainer.Button.Parent = this.ButtonsPanel;
				}
			}
		}
		
		private ButtonContainer CreateButtonContainer(ACMessageDialogButtons button)
		{
			if(IsExistButton(button) == false)
			{
				return null;
			}

			ButtonContainer container = new ButtonContainer(this,
													   button,
													   new EventHandler(ButtonClick),
													   new EventHandler(HelpClick));
			return container;
		}

		private bool IsExistButton(ACMessageDialogButtons button)
		{
			// A bitwise test: with Buttons set to Yes | No, both Yes and No pass.
			return (FDialog.Buttons & button) == button;
		}

		private void AdjustControls()
		{
			// All margins are design pixels converted through the collected scale factor, so the
			// layout keeps its proportions when the form is scaled.
			int margin = ScaleX(32);
			int msgLabelRightMargin = ScaleX(24);
			int minHeight = ScaleY(32);
			int buttonMargin = ScaleX(9);
			int buttonsPanelHeightMargin = ScaleY(4);

			if(this.IconPictureBox.Image != null)
			{
				this.IconPictureBox.Image.Dispose();
				this.IconPictureBox.Image = null;
			}

			this.IconPictureBox.Size = new Size(ScaleX(32), ScaleY(32));
			// ToBitmap makes a separate image, so the icon can be disposed at the end of the using
			// block while the picture box keeps the bitmap. With no icon the box shrinks to zero,
			// and the message moves left to the margin.
			using(Icon icon = GetIcon(this.FDialog.IconType, this.IconPictureBox.ClientRectangle))
			{
				if (icon != null)
				{
					Bitmap image = icon.ToBitmap();
					this.IconPictureBox.Image = image;
				}
				else
				{
					this.IconPictureBox.Size = Size.Empty;
				}
			}

			this.MessageLabel.Left = margin + this.IconPictureBox.Width;

			// Starting at minus one margin counts only the gaps between buttons: two 89-pixel
			// buttons with a 9-pixel margin give -9 + 98 + 98 = 187.
			int buttonsWidth = -buttonMargin;
			int buttonMaxHeiht = 0;

			foreach (ButtonContainer buttonContainer in FButtonList)
			{
				buttonsWidth += buttonContainer.Button.Width + buttonMargin;
				buttonMaxHeiht = Math.Max(buttonContainer.Button.Height, buttonMaxHeiht);
			}

			this.ButtonsPanel.Height = buttonMaxHeiht + buttonsPanelHeightMargin;

			//ClientSize自動調整
			int width = this.ClientSize.Width;
			int height = this.ClientSize.Height;
			width = Math.Max(width, MessageLabel.Right + msgLabelRightMargin);
			width = Math.Max(width, SystemLabel.Width);
			// Takes the widest of the current width, the message plus its right margin, the system
			// label and the button row, then adds two margins. A 298 design width with a 187-wide
			// row and short text becomes 316.
			width = Math.Max(width, buttonsWidth) + buttonMargin * 2;

			// Height is the larger of two values: the current height plus the lower panel, or the
			// content stack of top margin, the taller of message and icon, the button panel and
			// the lower panel.
			height = Math.Max(height + this.LowerPanel.Height,
							minHeight + Math.Max(MessageLabel.Height, IconPictureBox.Height) + this.ButtonsPanel.Height + this.LowerPanel.Height);

			this.ClientSize = new Size(width, height);

			// Integer division centres the row and leaves any odd pixel on the right: a width of
			// 316 and a row of 187 put the first button at 64.
			int left = (this.ClientSize.Width - buttonsWidth) / 2;
			foreach (ButtonContainer buttonContainer in FButtonList)
			{
				buttonContainer.Button.Location = new Point(left, 0);
				left += buttonContainer.Button.Width + buttonMargin;
			}
		}

		private enum SystemIconResourceId
		{
			APPLICATION = 0x7F00,
			HAND = 0x7F01,
			QUESTION = 0x7F02,
			EXCLAMATION = 0x7F03,
			ASTERISK = 0x7F04,
			WINLOGO = 0x7F05,
			SHIELD = 0x7F06,

			WARNING = EXCLAMATION,
			ERROR = HAND,
			INFORMATION = ASTERISK
		}

		/// <summary>
		/// Loads a system icon at the requested size through LoadIconWithScaleDown, looked up at
		/// run time in Comctl32.dll. If the library, the export or the call fails, it returns null
		/// and the caller falls back.
		/// </summary>
		private Icon GetIconVista(IntPtr resourceId, Rectangle rect)
		{
			using(SafeLibraryHandle module = UnsafeNativeMethods.LoadLibrary("Comctl32.dll"))
			{
				if(module.IsInvalid)
				{
					return null;
				}

				//アドレス取得
				IntPtr address = UnsafeNativeMethods.GetProcAddress(module, "LoadIconWithScaleDown");
				if(address == IntPtr.Zero)
				{
					return null;
				}

				//デリゲートに変換
				LoadIconWithScaleDownFunc func = Marshal.GetDelegateForFunctionPointer(address, typeof(LoadIconWithScaleDownFunc)) as LoadIconWithScaleDownFunc;
				if(func == null)
				{
					return null;
				}

				IntPtr handle;
				// A null module handle with a resource id selects a predefined system icon. The
				// size comes from the picture box, so the icon is drawn at the scaled size instead
				// of being stretched.
				int retVal = func(IntPtr.Zero, resourceId, (uint)rect.Width, (uint)rect.Height, out handle);
				if(UnsafeNativeMethods.FAILED(retVal))
				{
					return null;
				}
				return Icon.FromHandle(handle);
			}
		}

		/// <summary>
		/// Picks the system resource and the SystemIcons fallback for the icon type. The fallback
		/// is cloned because the caller disposes the returned icon, and the shared SystemIcons
		/// instance must stay usable.
		/// </summary>
		private Icon GetIcon(ACMessageDialogIcon iconType, Rectangle rect)
		{
			Icon defaultIcon = null;
			IntPtr resourceId = IntPtr.Zero;

			switch(iconType)
			{
				case ACMessageDialogIcon.Information:
					defaultIcon = SystemIcons.Information;
					resourceId = new IntPtr((uint)SystemIconResourceId.ASTERISK);
					break;
				
				case ACMessageDialogIcon.Question:
					defaultIcon = SystemIcons.Question;
					resourceId = new IntPtr((uint)SystemIconResourceId.QUESTION);
					break;
				
				case ACMessageDialogIcon.Warning:
					defaultIcon = SystemIcons.Warning;
					resourceId = new IntPtr((uint)SystemIconResourceId.EXCLAMATION);
					break;
				
				case ACMessageDialogIcon.Error:
					defaultIcon = SystemIcons.Error;
					resourceId = new IntPtr((uint)SystemIconResourceId.HAND);
					break;
				
				case ACMessageDialogIcon.None:
				default:
					defaultIcon = null;
					break;
			}

			//Vista(SP1)ならアイコン拡大縮小対応
			Icon icon = GetIconVista(resourceId,rect);
			if(icon != null)
			{
				return icon;
			}
			return defaultIcon != null ? (Icon)defaultIcon.Clone() : null;
		}
		#endregion

		#region ネスト クラス
		private class ButtonContainer
		{
			public ACMessageDialogForm OwnerForm;
			public ACMessageDialogButtons ButtonType;
			public ACButton Button;
			public ACMessageDialogResult Result;
			public Keys HiddenKey;

			public ButtonContainer(ACMessageDialogForm ownerForm,ACMessageDialogButtons buttonType,EventHandler buttonClick,EventHandler helpClick)
			{
				this.OwnerForm = ownerForm;
				this.ButtonType = buttonType;
				CreateButton(buttonClick,helpClick);
			}
			
			private void CreateButton(EventHandler buttonClick,EventHandler helpClick)
			{		
				this.Button = new ACButton();
				this.Button.FlatStyle = FlatStyle.System;
				// Scaled through the owner form, so every button is 89 by 25 at the design scale.
				this.Button.Size = this.OwnerForm.ScaleSize(new Size(89,25));
				switch(this.ButtonType)
				{
					default:
						return;
					case ACMessageDialogButtons.Yes:
						this.SetButtonProperty("はい(&Y)",ACMessageDialogResult.Yes,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.OK:
						this.SetButtonProperty("ＯＫ",ACMessageDialogResult.OK,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.No:
						this.SetButtonProperty("いいえ(&N)",ACMessageDialogResult.No,Keys.F9,buttonClick);
						return;
					case ACMessageDialogButtons.Ignore:
						this.SetButtonProperty("無視(&I)",ACMessageDialogResult.Ignore,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.All:
						this.SetButtonProperty("すべて(&A)",ACMessageDialogResult.All,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.Abort:
						this.SetButtonProperty("中止(&A)",ACMessageDialogResult.Abort,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.Retry:
						this.SetButtonProperty("再試行(&R)",ACMessageDialogResult.Retry,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.ReInput:
						this.SetButtonProperty("再入力(&R)",ACMessageDialogResult.ReInput,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.Close:
						this.SetButtonProperty("閉じる(&C)",ACMessageDialogResult.Close,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.Continue:
						this.SetButtonProperty("続行",ACMessageDialogResult.Continue,Keys.None,buttonClick);
						return;
					case ACMessageDialogButtons.Cancel:
						this.SetButtonProperty("ｷｬﾝｾﾙ",ACMessageDialogResult.Cancel,Keys.None,buttonClick);
						// Registers this button as the form's CancelButton, the button WinForms
						// clicks for the Escape key.
						this.OwnerForm.CancelButton = this.Button;
						return;
					case ACMessageDialogButtons.Help:
						// Help keeps the result None and is wired to helpClick, so clicking it
						// raises HelpRequest without closing the dialog.
						this.SetButtonProperty("ﾍﾙﾌﾟ(&H)",ACMessageDialogResult.None,Keys.None,helpClick);
						return;
				}
			}

			private void SetButtonProperty(string text,
										   ACMessageDialogResult result,
										   Keys hiddenKey,
										   EventHandler click)
			{
				this.Button.Click += click;
				this.Button.Text = text;
				this.Result = result;
				this.HiddenKey = hiddenKey;
			}
		}
		#endregion
	}
}
