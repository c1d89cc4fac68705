using System;
using System.Security;
using System.Windows.Forms;

namespace SELROTEC.ACLibrary.Windows.Forms {
    #region Enum

    /// <summary>
    /// スクロールにバーをどのように表示させるかを定義します。
    /// </summary>
    public enum SSDrawGridScrollBars {
        /// <summary>
        /// 垂直・水平スクロールバーを表示します（デフォルト）
        /// </summary>
        Both,
        /// <summary>
        /// 垂直スクロールバーのみ表示します
        /// </summary>
        Vertical,
        /// <summary>
        /// 水平スクロールバーのみ表示します
        /// </summary>
        Horizonal,
        /// <summary>
        /// スクロールバーを表示しません
        /// </summary>
        None
    }

    /// <summary>セル選択モード列挙体</summary>
    public enum SSDrawGridSelection {
        /// <summary>セル単位で選択します。{[1,1], [1,2], [2,1]}の形態で選択が可能です。列、行を指定した場合は複数選択モードでなくても、選択エリアは拡張されます。連続したエリアで選択を行います。</summary>
        Cell,
        /// <summary>行単位で選択します。{[1,-1], [2,-1]}の形態のみで選択が可能です。列を指定した場合は複数選択モードでなくても、選択エリアは拡張されます。連続したエリアでの選択のみ行います。</summary>
        Row,
        /// <summary>列単位で選択します。{[-1,1], [-1,2]}の形態のみで選択が可能です。行を指定した場合は複数選択モードでなくても、選択エリアは拡張されます。連続したエリアでの選択のみ行います。</summary>
        Col
    }

    /// <summary>
    /// ソート"ASC"/"DESC"状態
    /// </summary>
    public enum SSDrawGridSortDirection {
        /// <summary>Ascending</summary>
        Ascending = 0,
        /// <summary>Descending</summary>
        Descending = 1,
        /// <summary>昇順（Ascendingと同じ）</summary>
        Up = Ascending,
        /// <summary>降順（Descendingと同じ）</summary>
        Down = Descending
    }

    /// <summary>
    /// 検索方向
    /// </summary>
    public enum SSDrawGridSearchDirection {
        /// <summary>上へ移動</summary>
        Up = 0,
        /// <summary>下へ移動</summary>
        Down = 1,
        /// <summary>左へ移動</summary>
        Left = 2,
        /// <summary>右へ移動</summary>
        Right = 3
    }
    #endregion enum

    #region Delegate

    /// <summary>
    /// DrawGrid イベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">DrawGridイベント処理引数</param>
    public delegate void SSDrawGridHandler(object sender, SSDrawGridEventArgs e);

    /// <summary>
    /// 描画する際のイベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">描画イベント処理引数</param>
    public delegate void SSDrawGridDrawLineHandler(object sender, SSDrawGridDrawLineEventArgs e);

    /// <summary>
    /// 描画する際のイベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">描画イベント処理引数</param>
    public delegate void SSDrawGridDrawCellHandler(object sender, SSDrawGridDrawCellEventArgs e);

    /// <summary>
    /// 新規入力対応："最終行＋１"行目までスクロールした場合は＋１行の入力セルを描画し、
    /// かつフォーカスを＋１行目に移すことを許可するか、そのときに逆にスクロールを許可するかどうか。
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">新規入力イベント処理引数</param>
    public delegate void SSDrawGridAddRecordHandler(object sender, SSDrawGridAddRecordEventArgs e);

    /// <summary>
    /// 新しい行にいるかどうかを判定するイベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">新しい行にいるかどうかを判定するイベント引数</param>
    public delegate void SSDrawGridIsNewRecordHandler(object sender, SSDrawGridIsNewRecordEventArgs e);

    /// <summary>
    /// 現在押されているキーを元に、該当セルに対して選択を許可するか拒否するかを
    /// 選択イベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">選択イベント処理引数</param>
    public delegate void SSDrawGridSelectHandler(object sender, SSDrawGridSelectEventArgs e);

    /// <summary>
    /// ペインのサイズを変更する際に処理を行うイベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">パネル設定イベント処理引数</param>
    public delegate void SSDrawGridSetPanelHandler(object sender, SSDrawGridSetPanelEventArgs e);

    /// <summary>
    /// 特定セルの上にマウスオーバーした際に表示するツールチップ処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">ツールチップテキスト設定イベント処理引数</param>
    public delegate void SSDrawGridSetToolTipTextHandler(object sender, SSDrawGridSetToolTipTextEventArgs e);

    /// <summary>
    /// 入力UI操作を許可するか拒否するかを決めるイベント処理用ハンドラ
    /// </summary>
    /// <param name="sender">送信元オブジェクト</param>
    /// <param name="e">キャンセルイベント処理引数</param>
    public delegate void SSDrawGridCancelHandler(object sender, SSDrawGridCancelEventArgs e);
    #endregion Delegate
}
