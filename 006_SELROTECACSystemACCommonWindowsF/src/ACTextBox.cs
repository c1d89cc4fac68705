/*
 * Text box that lets an outside handler see each Windows message before the base class does and
 * swallow it. It also lets that handler raise Validating and Validated on demand. Both are reached
 * only through the ILinkEditWndProcable interface, whose members are implemented explicitly.
 */
using System;
using EventHandlerWndProcEventArgs = System.EventHandler<SELROTEC.ACSystem.ACCommon.Windows.Forms.WndProcEventArgs>;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    public class ACTextBox : SELROTEC.ACLibrary.Windows.Forms.SSTextBox,
        ILinkEditWndProcable
    {
        public ACTextBox()
            : base()
        {
        }

        #region WndProc

        /// <summary>
        /// WndProcを発生させるイベント
        /// </summary>
        event EventHandlerWndProcEventArgs WndProcingPrivate;

        /// <summary>
        /// Windowsメッセージを処理するメソッド
        /// </summary>
        /// <param name="m">メッセージの情報</param>
        protected override void WndProc(ref Message m)
        {
            // Without subscribers, messages go straight to base.WndProc and no event arguments are
            // created.
            if (WndProcingPrivate != null)
            {
                // Message is a struct, so the handler receives a copy; only Handled flows back to
                // this method.
                var pa = new WndProcEventArgs(m);
                pa.Handled = false;
                WndProcingPrivate(this, pa);

                // A handled message gets a zero Result and never reaches the base class, so the
                // text box does not react to it.
                if (pa.Handled)
                {
                    m.Result = System.IntPtr.Zero;
                    return;
                }
            }

            base.WndProc(ref m);
        }
        #endregion

        #region ILinkEditWndProcable メンバ

        /// <summary>
        /// WndProcを発生させるイベント
        /// </summary>
        event EventHandlerWndProcEventArgs ILinkEditWndProcable.WndProcing
        {
            add
            {
                WndProcingPrivate += value;
            }
            remove
            {
                WndProcingPrivate -= value;
            }
        }

        /// <summary>
        /// Validatingイベントを発生させる。
        /// </summary>
        /// <returns>Validatingイベントをキャンセルしたい場合は、true。</returns>
        bool ILinkEditWndProcable.NotifyValidating()
        {
            // Returns the Cancel flag a Validating handler set, so the caller learns whether
            // validation was refused.
            var e = new System.ComponentModel.CancelEventArgs();
            OnValidating(e);
            return e.Cancel;
        }

        /// <summary>
        /// Validatedイベントを発生させる。
        /// </summary>
        void ILinkEditWndProcable.NotifyValidated()
        {
            OnValidated(EventArgs.Empty);
        }
        #endregion

    }

    /// <summary>
    /// WndProcイベントの引数クラス
    /// </summary>
    internal sealed class WndProcEventArgs : EventArgs
    {
        public WndProcEventArgs(Message message)
        {
            Message = message;
        }

        /// <summary>
        /// Windowsメッセージを取得します.
        /// </summary>
        public Message Message
        {
            get;
            private set;
        }

        /// <summary>
        /// WndProcが処理済みならtrue.
        /// </summary>
        public bool Handled
        {
            get;
            set;
        }
    }
}
