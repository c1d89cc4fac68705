/*
 * A picture box that shows one of several icons loaded by name from the assembly's resources,
 * choosing a small or large variant from its current client size. Setting ImageType and resizing
 * both call SetImageType, which picks the resource name and the size mode. SetImage then loads the
 * image through a ResourceManager created on first use. The None type clears the image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    [ToolboxBitmap(typeof(SSMessageBar), "SSMessageBar.bmp")]
    public class SSMessageIcon : SSPictureBox
    {
        #region 内部変数

        /// <summary>
        /// Decides the resource name, and is looked up again on every client-size change.
        /// </summary>
        private SSMessageIconImageType _imageType = SSMessageIconImageType.None;
        private ResourceManager _resourceManager = null;

        private System.ComponentModel.IContainer components;
        #endregion

        public SSMessageIcon()
        {
            InitializeComponent();
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナに必要。
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// クライアント サイズが変更された時にアイコンのイメージを設定し直します。
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // Reloads the image so the small or large variant follows the new size.
            SetImageType(this._imageType);
        }

        /// <summary>        
        /// 表示するアイコンの種類を設定または取得します
        /// </summary>
        [DefaultValue(typeof(SSMessageIconImageType), "None")]
        [Category("★表示")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("表示するアイコンの種類を設定または取得します")]
        public SSMessageIconImageType ImageType
        {
            get
            {
                return this._imageType;
            }
            set
            {
                this._imageType = value;
                SetImageType(this._imageType);
            }
        }

        /// <summary>
        /// クライアント サイズからアイコンの大きさを計算して、リソースからイメージの取得を行います
        /// </summary>
        /// <param name="imageType">SSMessageIconImageType</param>
        private void SetImageType(SSMessageIconImageType imageType)
        {
            int clientSize;
            string imageName;

            #region クライアント サイズからアイコンの大きさを計算

            Size clientSz = this.ClientSize;
            // The smaller side decides the variant: a 16x100 strip gives 16 and the 16-pixel
            // images, while 40x40 gives the 36-pixel heart or spade; the drill-down image switches
            // at 34.
            clientSize = Math.Min(clientSz.Width, this.ClientSize.Height);

            imageName = string.Empty;

            switch (imageType)
            {
                case SSMessageIconImageType.Heart:
                    imageName = "heart" + ((clientSize >= 36) ? "36" : "16");
                    break;
                case SSMessageIconImageType.Spade:
                    imageName = "spade" + ((clientSize >= 36) ? "36" : "16");
                    break;
                case SSMessageIconImageType.DrillDown:
                    imageName = "drilldown" + ((clientSize >= 34) ? "34" : "16");
                    break;
                case SSMessageIconImageType.None:
                    break;
            }

            #endregion

            // Below 16 pixels the image is zoomed to fit; at 16 or more it is centred at its own
            // size.
            if (clientSize < 16)
            {
                this.SizeMode = PictureBoxSizeMode.Zoom;
            }
            else
            {
                this.SizeMode = PictureBoxSizeMode.CenterImage;
            }
            // None leaves the name empty, which clears any previous image.
            if (string.IsNullOrEmpty(imageName))
            {
                this.Image = null;
                return;
            }

            SetImage(imageName);
        }

        /// <summary>
        /// A new icon starts at 16x16, the size of the small variants.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(16, 16);
            }
        }

        /// <summary>
        /// 隠す
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        new public PictureBoxSizeMode SizeMode
        {
            // Hidden from the designer and IntelliSense with a protected setter, because
            // SetImageType chooses the size mode.
            get
            {
                return base.SizeMode;
            }
            protected set
            {
                base.SizeMode = value;
            }
        }
       
        /// <summary>
        /// リソースからイメージを取得
        /// </summary>
        /// <param name="imageName"></param>
        private void SetImage(string imageName)
        {
            // Created once and then reused; its base name is the executing assembly's name
            // followed by SSMessageIcon.
            if (this._resourceManager == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                this._resourceManager = new ResourceManager(string.Format("{0}.{1}", assembly.GetName().Name, typeof(SSMessageIcon).Name), assembly);
            }

            // The object found under the name chosen by SetImageType is cast to Image and shown.
            this.Image = (Image)this._resourceManager.GetObject(imageName);
        }
    }
}
