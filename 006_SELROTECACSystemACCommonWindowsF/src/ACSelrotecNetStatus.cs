namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ACSelrotecNet の処理結果コードです。
    /// </summary>
    public enum ACSelrotecNetStatus
    {
        /// <summary>
        /// 復帰
        /// </summary>
        Ok = 0,
        /// <summary>
        /// エラー
        /// </summary>
        Error,
        /// <summary>
        /// ダイヤルアッププログラムが終了した
        /// </summary>
        EDialExit,
        /// <summary>
        /// ダイヤルアップ接続に失敗した
        /// </summary>
        ECallFail,
        /// <summary>
        /// その他のエラー
        /// </summary>
        EOthers
    }
}
