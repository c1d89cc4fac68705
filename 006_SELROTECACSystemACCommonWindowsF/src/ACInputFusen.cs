/*
 * Holds a sticky note's text, font, window position and delete-button state as a designer
 * component, and edits them through a modal ACInputFusenForm. Execute copies Text, Font and
 * StartPosition into a new dialog and binds the dialog's Location and delete-button Enabled to
 * this component. It then shows the dialog, updates Text from the DialogResult and casts that
 * result to FusenResult. Text, Location and EnabledDeleteButton raise their change notifications
 * only when the new value differs, while Font and StartPosition raise none. Each dialog joins this
 * component's container, which Dispose releases.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

	using SELROTEC.ACLibrary.Text;
	using SELROTEC.ACLibrary.Windows.Forms;

	/// <summary>
    /// Acコントロール付箋
	/// </summary>
    [DesignerCategory("")]
    [Description("Acコントロール付箋")]
    public class ACInputFusen : Component
    {
        #region private フィールド

        /// <summary>
        /// Kept possibly null internally, but the Text getter and setter both map null to an empty
        /// string.
        /// </summary>
        private string   _text;
        private Font     _font;
        private Point    _location;
        /// <summary>
        /// Starts false; both constructors then set it to true through the property.
        /// </summary>
        private bool     _enabledDeleteButton;
        /// <summary>
        /// Container created by InitializeComponent; Execute registers each dialog it creates here.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion private フィールド

        #region コンストラクタ
        /// <summary>
        /// ACInputFusen クラスのコンストラクタ
        /// </summary>
        public ACInputFusen() : base()
        {
            // Creates the container first, so InitializeForm finds it already set and Execute
            // always has a container to hand to the dialog.
            InitializeComponent();
            InitializeForm();
            // Goes through the setter, and because the field starts false,
            // OnEnabledDeleteButtonChanged is called during construction.
            this.EnabledDeleteButton = true;
            // StartPosition has no change event, so this default is only stored until Execute
            // copies it to the dialog.
            this.StartPosition = FormStartPosition.WindowsDefaultLocation;
        }
        /// <summary>
        /// ACInputFusen クラスのコンストラクタ
        /// </summary>
        /// <param name="components">親コンテナー</param>
        public ACInputFusen(System.ComponentModel.IContainer components) : base()
        {
            // Here components is the parameter, not the field: this component joins the caller's
            // container so it is disposed with it, and a null argument throws before any
            // initialization.
            components.Add(this);
            InitializeComponent();
            InitializeForm();
            this.EnabledDeleteButton = true;
            this.StartPosition = FormStartPosition.WindowsDefaultLocation;
        }
        #region 初期化

        /// <summary>
        /// Creates a container only when the field is still null; after InitializeComponent it
        /// already exists.
        /// </summary>
        private void InitializeForm()
        {
            if (this.components == null)
            {
                this.components = new Container();
            }
        }
        #endregion 初期化

        #endregion コンストラクタ

        #region Windows.Forms.Controlプロパティー
        #region Text

        /// <summary>
        /// 付箋に表示する文字列を取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        CategoryAttribute("表示"),
        DefaultValue(""),
        Description("付箋に表示する文字列を取得または設定します。"),
        Bindable(true),
        Localizable(true),
        BrowsableAttribute(true)]
        public string Text
        {
            get
            {
                // A null field reads as "", so callers never receive null.
                return _text == null ? "" : this._text;
            }
            set
            {
                // Equal values return early, so reassigning the same text raises no TextChanged.
                if (this._text == value)
                {
                    return;
                }
                // Null is stored as "". Because the check above compares the raw value, assigning
                // null while the text is already "" still raises TextChanged.
                this._text = value == null ? "" : value;
                this.OnTextChanged(EventArgs.Empty);
            }
        }

        #region TextChanged
        /// <summary>
        /// Textプロパティーが変更された時に呼び出すイベントです。
        /// </summary>
        [CategoryAttribute("プロパティを変更した時")]
        [Description("テキストプロパティーが変更されると発生します。")]
        public EventHandler TextChanged;
        #endregion TextChanged

        /// <summary>
        /// Textプロパティーが変更されます。
        /// </summary>
        /// <param name="e">イベントのデータを格納している EventArgs。</param>
        protected virtual void OnTextChanged(EventArgs e)
        {
            // Does nothing when no handler is attached; otherwise handlers run synchronously
            // inside the Text setter.
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        #endregion Text
        #endregion Control プロパティー

        #region フォームメソッド
        /// <summary>
		/// 指定した所有者ウィンドウを指す共通ダイアログ ボックスを表示します。
		/// </summary>
		/// <param name="owner">共通ダイアログを所有するウィンドウ。</param>
		/// <returns>モーダル共通ダイアログ ボックスのユーザーが例えば「OK」をクリックしたか、「キャンセル」をクリックしたかを示す <see cref="DialogResult"/> 値のいずれか。
        /// この場合DialogResultは<see cref="DialogResult.OK"/>の場合は、<see cref="TextChanged"/>も発生します。</returns>
        public FusenResult Execute(IWin32Window owner)
        {
            // The dialog is added to this component's container and is disposed at the end of the
            // using block whatever the result.
            using (ACInputFusenForm dialog =
                new ACInputFusenForm(this.components))
            {
                // With OnPropertyChanged, each move of the dialog writes its position back to
                // Location, raising LocationChaged. The stored point only decides where the dialog
                // opens when StartPosition is Manual, because Windows Forms places the form itself
                // otherwise.
                dialog.DataBindings.Add("Location",       this, "Location",          false, DataSourceUpdateMode.OnPropertyChanged);
                // The delete button's Enabled follows EnabledDeleteButton, so with false the user
                // cannot produce the Abort result.
                dialog.deleteButton.DataBindings.Add("Enabled", this, "EnabledDeleteButton",    false, DataSourceUpdateMode.OnPropertyChanged);

                dialog.inputTextBox.Text                 = this.Text;
                dialog.inputTextBox.Font                 = this.Font;
                dialog.StartPosition                     = this.StartPosition;
                // Kept so that Cancel or any unexpected result leaves Text as it was before the
                // dialog opened.
                string oldText      = this.Text;
                DialogResult result = dialog.ShowDialog(owner);
                // Example: with Text "memo", OK after typing "memo2" sets Text to "memo2", delete
                // (Abort) sets it to "", and Cancel keeps "memo". TextChanged fires only in the
                // first two cases, because the setter ignores equal values.
                switch (result)
                {
                    case DialogResult.OK:
						this.Text                = dialog.inputTextBox.Text;
                        break;
                    case DialogResult.Abort:
                        this.Text = "";
                        break;
                    case DialogResult.Cancel:
                    default:
                        this.Text = oldText;
                        break;
                }
                // The DialogResult value is cast unchanged, so the numeric value returned is
                // exactly the dialog's result.
                return (FusenResult)result;
            }
        }
        #region StartPosition
        /// <summary>
        /// フォームの初期表示位置を取得または設定します。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        CategoryAttribute("デザイン"),
        DefaultValue(FormStartPosition.WindowsDefaultLocation),
        Description("フォームの初期表示位置を取得または設定します。")]
        public FormStartPosition StartPosition
        {
            // Plain auto-property with no change event; both constructors set it to
            // WindowsDefaultLocation.
            get;
            set;
        }
        #endregion StartPosition

        #endregion フォームメソッド

        #region 独自実装プロパティー

        #region Font

        /// <summary>
        /// 付箋のテキストに使用するフォントを取得または設定します。
        /// </summary>
		[
			TypeConverter( typeof( ExFontConverter ) ),
            CategoryAttribute("表示"),
            DefaultValue( null ),
            Description("付箋のテキストに使用するフォントを取得または設定します。")
        ]
        public Font Font
        {
            get
            {
                return this._font;
            }
            set
            {
                // Compared by reference, so a different Font instance with identical settings
                // still replaces the field; no change event exists for Font.
                if (Object.ReferenceEquals(this._font, value))
                {
                    return;
                }
                this._font = value;
            }
        }
        #endregion Font
        #region Location

        /// <summary>
        /// 付箋ウィンドウの位置を取得または設定します。
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        CategoryAttribute("デザイン"),
        Description("付箋ウィンドウの位置を取得または設定します。")]
        public Point Location
        {
            get
            {
                return this._location;
            }
            set
            {
                // Points compare by X and Y, so an unchanged position returns before
                // LocationChaged is raised.
                if (this._location == value)
                {
                    return;
                }
                this._location = value;
                this.OnLocationChanged(EventArgs.Empty);
            }
        }

        #region LocationChaged
        /// <summary>
        /// Locationプロパティーが変更された時に発生するイベントです。
        /// </summary>
       [CategoryAttribute("プロパティを変更した時")]
        [Description("付箋ウィンドウの位置を取得または設定します。")]
        public event EventHandler LocationChaged;
		#endregion LocationChaged

		/// <summary>
        /// Locationプロパティーが変更された時に呼び出すメソッドです。
        /// </summary>
        /// <param name="e">イベントのデータを格納している EventArgs。</param>
        protected virtual void OnLocationChanged(EventArgs e)
        {
            if (LocationChaged != null)
            {
                LocationChaged(this, e);
            }
        }
        #endregion Location

        #region EnabledDeleteButton

        /// <summary>
        /// 削除ボタンのEnabledプロパティーを取得または設定します。
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        CategoryAttribute("デザイン"),
        DefaultValue(true),
        Description("削除ボタンのEnabledプロパティーを取得または設定します。")]
        public bool EnabledDeleteButton
        {
            get
            {
                return this._enabledDeleteButton;
            }
            set
            {
                // Only a real change reaches OnEnabledDeleteButtonChanged, which also keeps the
                // dialog binding from looping.
                if (this._enabledDeleteButton == value)
                {
                    return;
                }
                this._enabledDeleteButton = value;
                this.OnEnabledDeleteButtonChanged(EventArgs.Empty);
            }
        }

        #region EnabledDeleteButtonChaged
        /// <summary>
        /// EnabledDeleteButtonプロパティーが変更された時に発生するイベントです。
        /// </summary>
        [CategoryAttribute("プロパティを変更した時")]
        [Description("削除ボタンのEnabledプロパティーが変更された時に発生するイベントです。")]
        public event EventHandler EnabledDeleteButtonChaged;
        #endregion EnabledDeleteButtonChaged

        /// <summary>
        /// EnabledDeleteButtonプロパティーが変更された時に呼び出すメソッドです。
        /// </summary>
        /// <param name="e">イベントのデータを格納している EventArgs。</param>
        protected virtual void OnEnabledDeleteButtonChanged(EventArgs e)
        {
            if (EnabledDeleteButtonChaged != null)
            {
                EnabledDeleteButtonChaged(this, e);
            }
        }
        #endregion EnabledDeleteButton

        #endregion 独自実装プロパティー

        #region コンポーネント デザイナで生成されたコード

        #region Disposeオーバーライド
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes any components still registered in it,
            // including dialogs added by Execute.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Disposeオーバーライド

        #region InitializeComponent
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion InitializeComponent

        #endregion コンポーネント デザイナで生成されたコード
    }
}
