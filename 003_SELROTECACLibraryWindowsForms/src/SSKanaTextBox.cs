/*
 * Text box limited to katakana input, in either half-width or full-width form. Setting KanaMode
 * swaps the validation checker and the conversion component on the inherited DocumentComponent,
 * and sets the base ImeMode to match. GetHanText reads the text back in half-width form. ImeMode
 * is hidden and has only a getter, so the IME mode follows KanaMode alone.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms.Design;
using SELROTEC.ACLibrary.Windows.Forms.Text;
using SELROTEC.ACLibrary.Windows.Forms.Internals;
using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// ＡＣ型の全角／半角カナ入力テキストボックスです。
    /// </summary>
    public class SSKanaTextBox : SSTextBox
    {
        private SSKatakana _kanaMode = SSKatakana.Half;

        /// <summary>
        /// 初期のコンストラクタ
        /// </summary>
        public SSKanaTextBox()
        {
            // The field already starts at Half, but assigning through the setter is what installs
            // the SSAnkChecker and the half-width katakana IME mode.
            KanaMode = SSKatakana.Half;
        }

        #region プロパティ


        /// <summary>
        /// 半角カナ・全角カナのいずれかを指定する
        /// </summary>
        [Category("動作")]
        [Description("半角カナか全角カナかを指定します。")]
        [DefaultValue(SSKatakana.Half)]
        public SSKatakana KanaMode
        {
            get
            {
                return this._kanaMode;
            }
            set
            {
                this._kanaMode = value;
                // Full mode adds SSKanaConverter as the convert component and checks with
                // SSKanaChecker. Half mode removes any convert component and checks with
                // SSAnkChecker.
                if (value == SSKatakana.Full)
                {
                    this.DocumentComponent.SetValidationChecker(new SSKanaChecker());
                    this.DocumentComponent.SetConvertComponent(new SSKanaConverter());
                    base.ImeMode = ImeMode.Katakana;
                }
                else
                {
                    this.DocumentComponent.SetValidationChecker(new SSAnkChecker());
                    this.DocumentComponent.RemoveConvertComponent();
                    base.ImeMode = ImeMode.KatakanaHalf;
                }
            }
        }

        /// <summary>
        /// このTextBoxのImeModeプロパティを使用しません。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 全角カナを半角カナに変換する
        /// </summary>
        /// <returns></returns>
        [Obsolete("getHanText()は今後サポートされません。GetHanText()を使ってください。", true)]
        public string getHanText()
        {
            return this.GetHanText();
        }

        /// <summary>
        /// 全角カナを半角カナに変換する
        /// </summary>
        /// <returns></returns>
        public string GetHanText()
        {
            // In Half mode the text is returned as entered; only Full mode runs the conversion
            // through SSStringConverter.ConvKanaZenToHan.
            if (this._kanaMode == SSKatakana.Full)
            {
                return SSStringConverter.ConvKanaZenToHan(this.Text);
            }
            else
            {
                return this.Text;
            }
        }
        #endregion
        /// <summary>
        /// テキスト文字列の可能な最大の長さを示す値を取得します。
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public override int MaxDispLimit
        {
            get
            {
                // Overridden only to hide the inherited value from the designer and property
                // browser; the value itself passes through unchanged.
                return base.MaxDispLimit;
            }
        }
    }
}
