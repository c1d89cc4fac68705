using System;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// ACLinkEdit がリンクするテキストボックスの Windows メッセージと検証イベントを中継するインターフェイスです。
    /// </summary>
    internal interface ILinkEditWndProcable
    {
        /// <summary>
        /// Windows メッセージを処理する前に発生します。
        /// </summary>
        event EventHandler<WndProcEventArgs> WndProcing;

        /// <summary>
        /// Validating イベントを発生させます。
        /// </summary>
        /// <returns>Validating イベントがキャンセルされた場合は true。</returns>
        bool NotifyValidating();

        /// <summary>
        /// Validated イベントを発生させます。
        /// </summary>
        void NotifyValidated();
    }
}
