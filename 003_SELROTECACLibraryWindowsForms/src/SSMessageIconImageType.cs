#region Using
using System.Windows.Forms;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region ENUM
    #region SSMessageIconImageType
    /// <summary>
    /// メッセージ内容の右側に表示する画像を定義します。
    /// </summary>
    public enum SSMessageIconImageType {
        /// <summary>画像を表示しない</summary>
        None = 0,
        /// <summary>ハートの画像(ダイアログでいうINFORMATIONやQUESTION)を表示する</summary>
        Heart = 1,
        /// <summary>スペードの画像(ダイアログでいうWARNINGやERROR)を表示する</summary>
        Spade = 2,
        /// <summary>引合い出し線の画像(ドリルダウンするよという意味)を表示する</summary>
        DrillDown = 3
    }
    #endregion SSMessageIconImageType
    #endregion ENUM
}
