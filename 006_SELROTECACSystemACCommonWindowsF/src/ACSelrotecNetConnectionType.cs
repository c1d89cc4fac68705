namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ホストへの接続方法です。
    /// </summary>
    public enum ACSelrotecNetConnectionType
    {
        /// <summary>
        /// 自動判定
        /// </summary>
        Auto = 0,
        /// <summary>
        /// ルーター (LAN) 接続
        /// </summary>
        Router,
        /// <summary>
        /// ダイヤルアップ接続
        /// </summary>
        DialUp
    }
}
