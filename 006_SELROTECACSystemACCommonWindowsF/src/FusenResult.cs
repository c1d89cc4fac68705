namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ACInputFusen の戻り値です。値は DialogResult と同じです。
    /// </summary>
    public enum FusenResult
    {
        /// <summary>
        /// 結果なし
        /// </summary>
        None = 0,
        /// <summary>
        /// ＯＫ
        /// </summary>
        OK = 1,
        /// <summary>
        /// キャンセル
        /// </summary>
        Cancel = 2,
        /// <summary>
        /// 削除ボタン (中止)
        /// </summary>
        Abort = 3
    }
}
