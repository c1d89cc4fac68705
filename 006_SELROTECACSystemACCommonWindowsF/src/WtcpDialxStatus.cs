namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ダイヤルアッププログラムが INI ファイルの CONNECT に書く接続状態です。
    /// </summary>
    internal enum WtcpDialxStatus
    {
        /// <summary>
        /// 切断または未接続
        /// </summary>
        Disconnect = 0,
        /// <summary>
        /// 接続中
        /// </summary>
        Connecting = 1,
        /// <summary>
        /// 接続完了
        /// </summary>
        Connected = 2
    }
}
