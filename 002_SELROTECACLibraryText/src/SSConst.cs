using SELROTEC.ACLibrary.Text;

namespace SELROTEC.ACLibrary.Text
{
    /// <summary>
    /// CSVファイルの項目の終端
    /// </summary>
    enum SSCSVItemTerminal
    {
        /// <summary>
        /// なし
        /// </summary>
        None,
        /// <summary>
        /// 区切り文字
        /// </summary>
        Seperator,
        /// <summary>
        /// 行終端
        /// </summary>
        EndOfLine,
        /// <summary>
        /// ファイル終端
        /// </summary>
        EndOfFile
    }
    /// <summary>
    /// フィールドの区切り文字
    /// </summary>
    public enum SSCSVSeparateChar : int{
        /// <summary>
        /// コンマ
        /// </summary>
        Comma,
        /// <summary>
        /// TAB
        /// </summary>
        Tab
    }
}
