/*
 * Event data for dialog initialization that carries one read-write Location point for handlers to
 * read or assign.
 */
namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    using System;
    using System.Drawing;

    /// <summary>
    /// ダイアログ初期化時のイベントデータ
    /// </summary>
    public class DialogInitializingEventArgs : EventArgs
    {
        #region コンストラクタ
        /// <summary>
        /// DialogInitializingEventArgs クラスのコンストラクタ
        /// </summary>
        public DialogInitializingEventArgs()
        { }
        #endregion コンストラクタ

        /// <summary>
        /// ダイアログの位置を取得または設定します。
        /// </summary>
        public Point Location
        {
            // Starts as Point.Empty, that is (0, 0), until a value is assigned.
            get;
            set;
        }
    }
}
