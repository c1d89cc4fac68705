/*
 * Event data passed to SSFunctionBar.ButtonClick handlers. It holds the 1-based number of the
 * button that was clicked, or of the button that a function key matched.
 */
using System;

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// ボタンが押されたときのイベントのデータです。
    /// </summary>
    public class SSFunctionClickEventArgs : EventArgs {
        /// <summary>
        /// 1-based, so button one or the F1 key gives the value 1.
        /// </summary>
        private int _ButtonNo;

        /// <summary>
        /// SSFunctionClickEventArgsクラスのConstructorメソッドです。
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        public SSFunctionClickEventArgs(int buttonNo) {
            _ButtonNo = buttonNo;
        }

        /// <summary>
        /// 押されているボタンを返します
        /// </summary>
        public int ButtonNo {
            get {
                return _ButtonNo;
            }
        }
    }
}
