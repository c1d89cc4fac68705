namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System.Windows.Forms;

    /// <summary>
    /// 業務画面(重ねて表示・並べて表示の対象となるフォーム)の継承元を提供します。
    /// </summary>
    /// <remarks>
    /// <see cref="SSFormControl.WindowCascade"/>および<see cref="SSFormControl.WindowTile"/>は、
    /// 本クラスを継承したフォームのみを配置する。
    /// </remarks>
    public class SSFormBaseFullSize : SSFormBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SSFormBaseFullSize"/> class.
        /// </summary>
        public SSFormBaseFullSize()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SSFormBaseFullSize";
            this.Text = "業務画面の継承元";
        }
    }
}
