/*
 * Always-on-top progress window without a control box, showing a PC picture, a host picture, an
 * arrow between them and a message. ACSelrotecNet keeps one instance, calls Show to fill it for
 * sending or receiving, and calls Hide to put it away, so the same form is reused rather than
 * recreated.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using SELROTEC.ACSystem.ACCommon.Windows;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// 伝送中を表すウィンドウ
    /// </summary>
    internal class ACSelrotecNetForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox hostPict;
        private System.Windows.Forms.PictureBox pcPict;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.PictureBox arrowPict;

        public ACSelrotecNetForm()
            : base()
        {
            InitializeComponent();
        }
        #region メソッド

        public void Show(IWin32Window owner, ACSelrotecNetPictureType pictureType, string caption, FormStartPosition startPosition, Point location)
        {
            // A second Show while the form is visible only brings it to the front; caption,
            // pictures and position stay as they were.
            if (this.Visible)
            {
                SSWinAPI.SetForgroundWindowEx(this.Handle);
                return;
            }

            Assembly assem = Assembly.GetExecutingAssembly();

            Text = caption;

            // Pictures are read from resources embedded in this assembly on every Show, so each
            // call replaces the previous bitmaps.
            Bitmap bmp_pc = new Bitmap(assem.GetManifestResourceStream(
                "SELROTEC.ACSystem.ACCommon.Windows.Forms.resources.bmp_pc.bmp"));
            //既定の透明色を透過させる
            bmp_pc.MakeTransparent();
            pcPict.Image = bmp_pc;

            Bitmap bmp_host = new Bitmap(assem.GetManifestResourceStream(
                "SELROTEC.ACSystem.ACCommon.Windows.Forms.resources.bmp_host.bmp"));
            //既定の透明色を透過させる
            bmp_host.MakeTransparent();
            hostPict.Image = bmp_host;

            // Only Receive and Send pick an arrow and a message; any other type keeps whatever
            // arrow and text the form already had.
            if (pictureType == ACSelrotecNetPictureType.Receive)
            {
                arrowPict.Image = Image.FromStream(assem.GetManifestResourceStream(
                        "SELROTEC.ACSystem.ACCommon.Windows.Forms.resources.receive.gif"));
                messageLabel.Text = "受信処理中です";
            }
            else if (pictureType == ACSelrotecNetPictureType.Send)
            {
                arrowPict.Image = Image.FromStream(assem.GetManifestResourceStream(
                        "SELROTEC.ACSystem.ACCommon.Windows.Forms.resources.send.gif"));
                messageLabel.Text = "送信処理中です";
            }

            StartPosition = startPosition;
            // Location is assigned for any position except CenterScreen; the form uses it when the
            // position is Manual.
            if (startPosition != FormStartPosition.CenterScreen)
            {
                Location = location;
            }

            base.Show(owner);

            Invalidate();
        }

        /// <summary>
        /// Hide only clears Visible, keeping the form and its handle for the next Show.
        /// </summary>
        public new void Hide()
        {
            Visible = false;
        }
        #endregion

        #region 破棄

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent()
        {
            this.hostPict = new System.Windows.Forms.PictureBox();
            this.pcPict = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.arrowPict = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.hostPict)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcPict)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowPict)).BeginInit();
            this.SuspendLayout();
            // 
            // hostPict
            // 
            this.hostPict.Location = new System.Drawing.Point(224, 77);
            this.hostPict.Name = "hostPict";
            this.hostPict.Size = new System.Drawing.Size(120, 80);
            this.hostPict.TabIndex = 3;
            this.hostPict.TabStop = false;
            // 
            // pcPict
            // 
            this.pcPict.Location = new System.Drawing.Point(38, 77);
            this.pcPict.Name = "pcPict";
            this.pcPict.Size = new System.Drawing.Size(75, 80);
            this.pcPict.TabIndex = 2;
            this.pcPict.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.Font = new System.Drawing.Font("ＭＳ ゴシック", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.messageLabel.ForeColor = System.Drawing.Color.Blue;
            this.messageLabel.Location = new System.Drawing.Point(12, 24);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(358, 24);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "伝送処理中です";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // arrowPict
            // 
            this.arrowPict.Location = new System.Drawing.Point(109, 131);
            this.arrowPict.Name = "arrowPict";
            this.arrowPict.Size = new System.Drawing.Size(120, 10);
            this.arrowPict.TabIndex = 5;
            this.arrowPict.TabStop = false;
            // 
            // ACSelrotecNetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 200);
            this.ControlBox = false;
            this.Controls.Add(this.arrowPict);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.pcPict);
            this.Controls.Add(this.hostPict);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ACSelrotecNetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "伝送処理";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.hostPict)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcPict)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowPict)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
