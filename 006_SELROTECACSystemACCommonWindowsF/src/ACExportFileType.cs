namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ACExportFile の出力ファイル形式です。ファイル種類コンボボックスの並び順と同じです。
    /// </summary>
    public enum ACExportFileType
    {
        /// <summary>
        /// Excel ブック (*.xls)
        /// </summary>
        Excel = 0,
        /// <summary>
        /// タブ区切りテキスト (*.txt)
        /// </summary>
        TabText = 1,
        /// <summary>
        /// カンマ区切り (*.csv)
        /// </summary>
        Csv = 2
    }
}
