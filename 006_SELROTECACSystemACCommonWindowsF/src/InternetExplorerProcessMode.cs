namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// 起動する Internet Explorer のプロセスの種類です。
    /// </summary>
    public enum InternetExplorerProcessMode
    {
        /// <summary>
        /// 呼び出し元と同じ種類 (COM の既定)
        /// </summary>
        FollowInvoker = 0,
        /// <summary>
        /// 32 ビット版を起動します。
        /// </summary>
        Invoke32BitIE,
        /// <summary>
        /// 64 ビット版を起動します。
        /// </summary>
        Invoke64BitIE
    }
}
