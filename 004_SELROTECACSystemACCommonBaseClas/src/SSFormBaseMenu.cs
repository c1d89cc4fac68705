namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 画面上部に置くメインメニュー画面の継承元を提供します。
    /// </summary>
    /// <remarks>
    /// ロード時に<see cref="SSFormControl.MainMenu"/>へ自身を登録し、閉じた時に登録を外す。
    /// 登録中は、<see cref="SSFormControl.GetWorkingArea"/>がメニューの高さ分を作業領域から除く。
    /// </remarks>
    public class SSFormBaseMenu : SSFormBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SSFormBaseMenu"/> class.
        /// </summary>
        public SSFormBaseMenu()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "SSFormBaseMenu";
            this.Text = "メインメニュー画面の継承元";
        }

        /// <summary>
        /// ロード時にメインメニューとして登録する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode)
            {
                SSFormControl.FormControl.MainMenu = this;
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// 閉じた時にメインメニューの登録を外す
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (SSFormControl.FormControl.MainMenu == this)
            {
                SSFormControl.FormControl.MainMenu = null;
            }
        }
    }
}
