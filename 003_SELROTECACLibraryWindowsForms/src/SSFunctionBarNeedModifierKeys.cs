#region Using


#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region ENUM
    #region SSFunctionBarNeedModifierKeys
    /// <summary>
    /// 参照ボタンが反応する追加キー操作漢数
    /// </summary>
    public enum SSFunctionBarNeedModifierKeys {
        /// <summary>
        /// 参照ボタンにフォーカスがあれば参照処理が呼ばれる。これがデフォルト
        /// </summary>
        None = 0,
        /// <summary>
        /// CTRLがなければ参照処理が呼ばれない
        /// </summary>
        Ctrl = 1
    }
    #endregion SSFunctionBarNeedModifierKeys
    #endregion ENUM
}
