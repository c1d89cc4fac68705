using System.Web;

namespace SELROTEC.ACLibrary.Windows.Forms {
    #region ENUM

    /// <summary>
    /// Horizonal is the public member name as it stands; renaming it breaks callers and stored
    /// settings.
    /// </summary>
    public enum SSDrawDataGridBindDirection
    {
        /// <summary>
        /// データ設定を行方向で行います。
        /// </summary>
        Vertical = 0,
        /// <summary>
        /// データ設定を列方向で行います。
        /// </summary>
        Horizonal = 1
    }

    /// <summary>
    /// チェックボックスの動作モード定義
    /// </summary>
    public enum SSDrawDataGridCheckBoxMode
    {
        /// <summary>
        /// 指定なし
        /// </summary>
        None = 0,
        /// <summary>
        /// 読み取り専用設定に従います。
        /// </summary>
        FollwReadOnly = 1,
        /// <summary>
        /// 読み取り専用設定を無視します。
        /// </summary>
        IgnoreReadOnly = 2,
        /// <summary>
        /// チェックボックスを操作しません（Noneと同じ）。
        /// </summary>
        Never = None
    }

    /// <summary>
    /// 描画イベントを発生させる範囲の定義
    /// </summary>
    public enum SSDrawDataGridSetDrawEventMode
    {
        /// <summary>
        /// データのあるセルに対してのみ描画イベントを発生させます。
        /// </summary>
        DataOnly = 0,
        /// <summary>
        /// 常に描画イベントを発生させます。
        /// </summary>
        Always = 1
    }

    /// <summary>
    /// DrawDataGridで対応する拡張セル形態定義
    /// </summary>
    public enum SSDrawDataGridItemType
    {
        /// <summary>ただの表示のみ</summary>
        ReadOnly = 0,
        /// <summary>表示上はReadOnlyだが、描画メソッドで状態を表示する。なおユーザー独自で状態を単にセットした場合は表面的にのみ変更される</summary>
        State = 1,
        /// <summary>現在のレコードを示すNo欄を表示します</summary>
        No = 2,
        /// <summary>現在のレコードを示すNo欄を表示し移動に関しても特殊な動きをします。</summary>
        FixedNo = 3,
        /// <summary>カスタム編集セル。編集動作は、開発者が独自にOnDrawCustomEditCellとOnKeyDownを用いて定義します。</summary>
        CustomReadOnly = 4,
        /// <summary>カスタム編集セル。編集動作は、開発者が独自にOnDrawCustomEditCellとOnKeyDownを用いて定義します。OnDrawCustomEditCellがfalseを返した場合は編集可能は書かれて表示されます</summary>
        Custom = 5,
        /// <summary>テキストボックス</summary>
        TextBox = 6,
        /// <summary>半角英数記号</summary>
        HankakuTextBox = 7,
        /// <summary>全角文字</summary>
        ZenkakuTextBox = 8,
        /// <summary>カタカナ</summary>
        KanaTextBox = 9,
        /// <summary>整数値</summary>
        IntTextBox = 10,
        /// <summary>小数点値</summary>
        DecimalTextBox = 11,
        /// <summary>チェックボックス</summary>
        CheckBox = 12,
        /// <summary>ラベル（ReadOnlyと同じ）</summary>
        Label = ReadOnly
    }
	#endregion ENUM
}
