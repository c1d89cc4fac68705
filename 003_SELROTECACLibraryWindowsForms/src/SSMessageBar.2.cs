#region Using

using System.Windows.Forms;


#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region ENUM
    #region SSMessageBarImageType

    /// <summary>
    /// メッセージ内容の左側に表示する文字または画像を定義します。
    /// </summary>
    public enum SSMessageBarImageType {
        /// <summary>画像を表示しない</summary>
        None = 0,
        /// <summary>ハートの画像(ダイアログでいうINFORMATIONやQUESTION)を表示する</summary>
        Heart = 1,
        /// <summary>ハートの画像(INFORMATION)を表示する。Heartと同じです</summary>
        Information = Heart,
        /// <summary>スペードの画像(ダイアログでいうWARNINGやERROR)を表示する</summary>
        Spade = 2
    }
    #endregion SSMessageBarImageType

    #region SSMessageBarImageSizeMode
    /// <summary>
    /// ロゴイメージの表示方体を定義します。
    /// </summary>
    public enum SSMessageBarImageSizeMode {
        /// <summary>
        /// ロゴイメージは固定サイズで表示されます。
        /// </summary>
        FixSmall = 0,
        /// <summary>
        /// ロゴイメージは指定フォントによる文字サイズに合わせて表示されます。
        /// </summary>
        ScaleByFont = 1
    }
    #endregion SSMessageBarImageSizeMode
    #region SSMessageBarVerticalAlignment
    /// <summary>
    /// メッセージ列Viewの配置先
    /// </summary>
    public enum SSMessageBarVerticalAlignment {
        /// <summary>メッセージ列Viewは上に配置される</summary>
        Top = 0,
        /// <summary>メッセージ列Viewはセンタに配置される</summary>
        Center = 1,
        /// <summary>メッセージ列Viewは下に配置される</summary>
        Bottom = 2
    }
    #endregion SSMessageBarVerticalAlignment
    #endregion ENUM
}
