namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// Win32 のウィンドウメッセージおよびシステムコマンドの定数
    /// </summary>
    internal static class SSWin32
    {
        /// <summary>
        /// システムメニューのコマンドが選択された時のメッセージ
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// ウィンドウを閉じる時のメッセージ
        /// </summary>
        public const int WM_CLOSE = 0x0010;

        /// <summary>
        /// システムメニューの[閉じる]([×])コマンド
        /// </summary>
        public const int SC_CLOSE = 0xF060;
    }
}
