#region Using


#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    #region DELEGATE
    /// <summary>
    /// 郵便番号変換後イベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">郵便番号変換後イベント処理引数</param>
    public delegate void SSInputYubinNoConvertedEventHandler(object sender, SSInputYubinNoConvertedEventArgs e);

    /// <summary>
    /// 郵便番号検索後イベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">郵便番号検索後イベント処理引数</param>
    public delegate void SSInputYubinNoSearchedEventHandler(object sender, SSInputYubinNoSearchedEventArgs e);
    #endregion DELEGATE
}
