/*
 * Text box for single-byte input. KanaEnabled chooses which validation checker the inherited
 * DocumentComponent uses and sets the IME mode to match. ImeMode and MaxDispLimit are hidden from
 * the property grid and from designer serialization, so the IME mode comes only from KanaEnabled.
 */
using System.Windows.Forms;
using System.ComponentModel;
using SELROTEC.ACLibrary.Windows.Forms.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// SDK仕様7.5.3 インタフェース制御編 - TextBoxとその派生クラス
    /// </summary>
    public class SSHankakuTextBox : SSTextBox
    {
        private bool _kana;

        /// <summary>
        /// インタフェース対応クラス(制御)
        /// </summary>
        /// <remarks>データバインドは実装されない</remarks>
        public SSHankakuTextBox()
            : base()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Going through the setter installs the non-kana checker and disables the IME at
            // construction; the field default alone would install no checker.
            this.KanaEnabled = false;

            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #region パブリックプロパテイ
        /// <summary>
        /// 使用しない
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            // The setter stays usable because KanaEnabled writes through it, but a hidden,
            // unserialized property means designer code never overwrites that value.
            set { base.ImeMode = value; }
        }

        /// <summary>
        /// 半角カナ入力有無を返す/設定する
        /// </summary>
        [Description("半角カナを受け付けるかを指定します。")]
        [DefaultValue(false)]
        public bool KanaEnabled
        {
            set
            {
                _kana = value;
                if (_kana)
                {
                    // With kana allowed, the IME is set to Alpha rather than disabled.
                    this.DocumentComponent.SetValidationChecker(new SSAnkChecker());
                    this.ImeMode = ImeMode.Alpha;
                }
                else
                {
                    this.DocumentComponent.SetValidationChecker(new SSAnkNonKanaChecker());
                    this.ImeMode = ImeMode.Disable;
                }
            }
            get { return _kana; }
        }

        /// <summary>
        /// 使用しない
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MaxDispLimit
        {
            // Overridden with only a getter and hidden, so this class exposes the base value
            // without letting the designer edit it.
            get { return base.MaxDispLimit; }
        }
        #endregion
    }
}
