/*
 * Builds a message bar from two child controls: an InternalSSMessageBar docked to fill, and an
 * SSMessageIcon docked left that shows a drill-down image and starts hidden. Nearly every display
 * property passes through to the inner bar or the icon, so the state lives in the children.
 * SetInternalMessageBarBackGround keeps the icon as the last child and the inner bar just before
 * it. It runs once a handle exists, whenever a child is added and when the icon becomes visible,
 * and it defers the actual reordering through BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// Public wrapper seen by the designer; all painting of text and icon happens in the inner bar.
    /// </summary>
    [ToolboxBitmap(typeof(SSMessageBar), "SSMessageBar.bmp")]
    public class SSMessageBar : SSPanel, SSITextRenderingControl
    {
        public SSMessageBar()
        {
            InitializeComponent();

            // Matches the DefaultValue on DrillDownBackColor, so the designer treats the colour as
            // unchanged.
            this.DrillDownBackColor = System.Drawing.SystemColors.Control;

            // Subscribed after InitializeComponent, so hiding the icon during initialisation does
            // not reach the handler.
            this.ssMessageIcon1.VisibleChanged += new EventHandler(ssMessageIcon1_VisibleChanged);
        }

        #region プロパティ

        /// <summary>
        /// ドリルダウンアイコンのバックカラーを取得または設定します
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.SystemColors), "Control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("ドリルダウンアイコンのバックカラーを取得または設定します")]
        public Color DrillDownBackColor
        {
            get
            {
                return this.ssMessageIcon1.BackColor;
            }
            set
            {
                this.ssMessageIcon1.BackColor = value;
            }
        }

        /// <summary>
        /// ドリルダウンアイコンを表示させるかを取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("ドリルダウンアイコンを表示させるかを取得または設定します。")]
        [DefaultValue(false)]
        public bool ShowDrillDown
        {
            get
            {
                return this.ssMessageIcon1.Visible;
            }
            set
            {
                // Showing the icon raises its VisibleChanged event, whose handler may reorder the
                // children.
                this.ssMessageIcon1.Visible = value;
            }
        }
        #endregion

        #region オーバーライド プロパティ

        /// <summary>
        /// アプリケーションで使用する既定のテキスト
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                // Text lives in the inner bar; this panel's own Text is neither read nor written
                // here.
                return this.internalMessageBar.Text;
            }
            set
            {
                this.internalMessageBar.Text = value;
            }
        }

        /// <summary>
        /// 前景色
        /// </summary>
        [DefaultValue(typeof(Color), "WindowText")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // ForeColor is stored on this panel and copied to the inner bar, and the getter
                // reads it back from this panel.
                base.ForeColor = value;
                this.internalMessageBar.ForeColor = value;
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override Color BackColor
        {
            get
            {
                // BackColor reads and writes the inner bar, which fills the client area; this
                // panel's own background is not changed here.
                return this.internalMessageBar.BackColor;
            }
            set
            {
                this.internalMessageBar.BackColor = value;
            }
        }
        #endregion

        #region 表示

        /// <summary>
        /// 境界線のスタイル
        /// </summary>
        [DefaultValue(typeof(BorderStyle), "Fixed3D")]
        public BorderStyle BorderStyle
        {
            get
            {
                return this.internalMessageBar.BorderStyle;
            }
            set
            {
                this.internalMessageBar.BorderStyle = value;
            }
        }

        /// <summary>
        /// メッセージバーの先頭に表示するアイコンの種類を取得または設定します
        /// </summary>
        [DefaultValue(typeof(SSMessageBarImageType), "None")]
        [Description("メッセージバーの先頭に表示するアイコンの種類を取得または設定します")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        public SSMessageBarImageType ImageType
        {
            get
            {
                return this.internalMessageBar.ImageType;
            }
            set
            {
                this.internalMessageBar.ImageType = value;
            }
        }

        /// <summary>
        /// 文字列配列として複数行メッセージバーに表示されるテキストの行です
        /// </summary>
        [Description("文字列配列として複数行メッセージバーに表示されるテキストの行です")]
        [Category("★表示")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String[] Lines
        {
            get
            {
                return this.internalMessageBar.Lines;
            }
            set
            {
                this.internalMessageBar.Lines = value;
            }
        }

        /// <summary>
        /// 必要に応じて次の行に折り返すかどうかを取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("必要に応じて次の行に折り返すかどうかを取得または設定します。")]
        [DefaultValue(false)]
        public bool WordWrap
        {
            get
            {
                return this.internalMessageBar.WordWrap;
            }
            set
            {
                this.internalMessageBar.WordWrap = value;
            }
        }

        /// <summary>
        /// テキストの縦方向の表示位置を取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("テキストの縦方向の表示位置を取得または設定します。")]
        [DefaultValue(typeof(SSMessageBarVerticalAlignment), "Top")]
        public SSMessageBarVerticalAlignment ImageVAlign
        {
            get
            {
                return this.internalMessageBar.ImageVAlign;
            }
            set
            {
                this.internalMessageBar.ImageVAlign = value;
            }
        }

        /// <summary>
        /// テキストの縦方向の表示位置を取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("テキストの縦方向の表示位置を取得または設定します。")]
        [DefaultValue(typeof(SSMessageBarVerticalAlignment), "Center")]
        public SSMessageBarVerticalAlignment TextVAlign
        {
            get
            {
                return this.internalMessageBar.TextVAlign;
            }
            set
            {
                this.internalMessageBar.TextVAlign = value;
            }
        }

        /// <summary>
        /// アイコンを常に表示するかどうかを取得または設定します。
        /// </summary>
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("★表示")]
        [Description("アイコンを常に表示するかどうかを取得または設定します。")]
        public bool AlwaysShowImage
        {
            get
            {
                return this.internalMessageBar.AlwaysShowImage;
            }
            set
            {
                this.internalMessageBar.AlwaysShowImage = value;
            }
        }

        /// <summary>
        /// イメージの拡縮の種類を取得または設定します。
        /// </summary>
        [Category("★表示")]
        [DefaultValue(typeof(SSMessageBarImageSizeMode), "ScaleByFont")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("イメージの拡縮の種類を取得または設定します。")]
        public SSMessageBarImageSizeMode ImageSizeMode
        {
            get
            {
                return this.internalMessageBar.ImageSizeMode;
            }
            set
            {
                this.internalMessageBar.ImageSizeMode = value;
            }
        }

        /// <summary>
        /// テキストのレンダリングモードを取得または設定します。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Text.TextRenderingHint), "SystemDefault")]
        [Description("テキストのレンダリングモードを取得または設定します。")]
        [Category("表示")]
        public System.Drawing.Text.TextRenderingHint RenderingHint
        {
            get
            {
                return this.internalMessageBar.RenderingHint;
            }
            set
            {
                this.internalMessageBar.RenderingHint = value;
            }
        }

        #endregion

        #region フォームイベント処理

        /// <summary>
        /// ControlEventArgs に格納されているイベント データを使用して、 ControlAdded イベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに関連するデータを格納している ControlEventArgs。</param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            // Adding a child can break the icon-last order, so it is checked again; before a
            // handle exists the call returns at once.
            SetInternalMessageBarBackGround();
        }

        /// <summary>
        /// HandleCreated イベントを発生させます。
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The children added in InitializeComponent arrive before a handle exists, so this is
            // the first point where the order can be enforced.
            SetInternalMessageBarBackGround();
        }

        /// <summary>
        /// 表示非表示の変更が行われた時に PictureBox に移動させます。
        /// </summary>
        private void ssMessageIcon1_VisibleChanged(object sender, EventArgs e)
        {
            // Only this control's own icon, present in Controls and now visible, triggers a
            // reorder; hiding it needs none.
            SSMessageIcon icon = sender as SSMessageIcon;

            if (icon == null) return;

            if (icon != this.ssMessageIcon1) return;
            // With false, GetChildIndex returns -1 instead of throwing when the icon is not a
            // child.
            int iconIndex = this.Controls.GetChildIndex(icon, false);
            if (iconIndex < 0) return; //非表示時のインデックスは除く

            if (!icon.Visible) return;

            SetInternalMessageBarBackGround();
        }

        delegate void MyAction<T1, T2>(T1 arg1, T2 arg2);

        /// <summary>
        /// 背景が透明にならためInternalMessageBarをPictureBoxの前面に持ってくる
        /// </summary>
        private void SetInternalMessageBarBackGround()
        {
            //ハンドルができていない場合は処理しない！
            if (!this.IsHandleCreated) return;

            //Disposedされた場合は処理しない！
            if (this.IsDisposed || this.Disposing) return;
            // The child fields stay null until InitializeComponent assigns them.
            if ((this.internalMessageBar == null) || (this.
                ssMessageIcon1 == null)) return;

            // The check relies on child indexes, where -1 means the control is not in this
            // Controls collection.
            int iconIndex = this.Controls.GetChildIndex(this.ssMessageIcon1, false);
            int msgBarIndex = this.Controls.GetChildIndex(this.internalMessageBar, false);

            //非表示のコントロールは除く
            if ((msgBarIndex == -1) || (iconIndex == -1)) return;

            // Already in order: with only the two children from InitializeComponent, the bar is at
            // 0 and the icon at 1, so nothing is posted.
            if ((iconIndex == this.Controls.Count - 1) &&
                (msgBarIndex == this.Controls.Count - 2)) return;

            // BeginInvoke needs a created handle, which the first check ensures; the reorder runs
            // later on the UI thread, with this instance passed as m.
            BeginInvoke(new Action<SSMessageBar>(//BeginInvokeを介して同期外リソースの変更をする！
                delegate(SSMessageBar m)
                {
                    //非同期時の距離において変数がかわっている場合があるので、再チェック
                    if (m.IsDisposed || m.Disposing) return;
                    if ((m.internalMessageBar == null) || (m.
                        ssMessageIcon1 == null)) return;
                    // Indexes are read again because children may be added, removed or disposed
                    // between posting and running.
                    int iconIndex2 = m.Controls.GetChildIndex(m.ssMessageIcon1, false);
                    int msgBarIndex2 = m.Controls.GetChildIndex(m.internalMessageBar, false);
                    //非表示のコントロールは除く
                    if ((msgBarIndex2 == -1) || (iconIndex2 == -1)) return;
                    if ((iconIndex2 == m.Controls.Count - 1) &&
                        (msgBarIndex2 == m.Controls.Count - 2)) return;

                    // The icon moves first, then the bar takes the slot before it: with a third
                    // child at index 2, the order [bar, icon, X] becomes [X, bar, icon]. WinForms
                    // docks from the end of the collection, so the icon claims its left strip
                    // before the fill-docked bar takes the rest.
                    m.Controls.SetChildIndex(m.ssMessageIcon1, m.Controls.Count - 1);
                    m.Controls.SetChildIndex(m.internalMessageBar, m.Controls.Count - 2);
                }), this); 
        }
        #endregion

        /// <summary>
        /// ドリルダウンアイコンのpictureBox
        /// </summary>
        private SSMessageIcon ssMessageIcon1;
        /// <summary>
        /// Fill-docked drawing surface that receives nearly all forwarded properties.
        /// </summary>
        private InternalSSMessageBar internalMessageBar;

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.internalMessageBar = new InternalSSMessageBar();
            this.ssMessageIcon1 = new SSMessageIcon();
            ((System.ComponentModel.ISupportInitialize)(this.ssMessageIcon1)).BeginInit();
            this.SuspendLayout();
            // 
            // internalMessageBar
            // 
            this.internalMessageBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.internalMessageBar.Location = new System.Drawing.Point(16, 0);
            this.internalMessageBar.Name = "internalMessageBar";
            this.internalMessageBar.Size = new System.Drawing.Size(184, 100);
            this.internalMessageBar.TabIndex = 0;
            // 
            // ssMessageIcon1
            // 
            this.ssMessageIcon1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ssMessageIcon1.ImageType = SSMessageIconImageType.DrillDown;
            this.ssMessageIcon1.Location = new System.Drawing.Point(0, 0);
            this.ssMessageIcon1.Name = "ssMessageIcon1";
            this.ssMessageIcon1.Size = new System.Drawing.Size(16, 100);
            this.ssMessageIcon1.TabIndex = 0;
            this.ssMessageIcon1.TabStop = false;
            this.ssMessageIcon1.Visible = false;
            // 
            // SSMessageBar
            // 
            this.Controls.Add(this.internalMessageBar);
            this.Controls.Add(this.ssMessageIcon1);
            ((System.ComponentModel.ISupportInitialize)(this.ssMessageIcon1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
