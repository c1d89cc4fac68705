/*
 * Carries the data for one window from SSEnumWindows to its Found handlers. Every setter except
 * the one for Cancel is internal, so handlers can read the window data but can write back only
 * Cancel.
 */
using System;

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// SSEnumWindowsのFoundイベントで受け取るデータを扱います。
    /// </summary>
    public class SSEnumWindowsEventArgs : EventArgs {
        private IntPtr _handle;
        private string _windowText;
        private WindowStyles _windowStyle;
        private string _className;
        /// <summary>
        /// Starts false; SSEnumWindows reads it after the handlers return, and a value of true
        /// stops the enumeration.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// SSEnumWindowsEventArgs clsss
        /// </summary>
        public SSEnumWindowsEventArgs() {
        }

        /// <summary>
        /// HWND
        /// </summary>
        public IntPtr Handle {
            get { return _handle; }
            // Only SSEnumWindows fills this in, before it raises Found.
            internal set { _handle = value; }
        }

        /// <summary>
        /// ウィンドウキャプション
        /// </summary>
        public string WindowText {
            get { return _windowText; }
            internal set { _windowText = value; }
        }

        /// <summary>
        /// ウィンドウスタイル
        /// </summary>
        public WindowStyles WindowStyle {
            get { return _windowStyle; }
            internal set { _windowStyle = value; }
        }

        /// <summary>
        /// Windowsクラス名
        /// </summary>
        public string ClassName {
            get { return _className; }
            internal set { _className = value; }
        }

        /// <summary>
        /// 列挙処理を中止するかどうか
        /// ウィンドウが見つかった後に処理を中断するには、このプロパティをTrueにします。
        /// </summary>
        public bool Cancel {
            get { return _cancel; }
            // Setting this to true skips every remaining window; the Execute method still reports
            // success in that case.
            set { _cancel = value; }
        }
    }
}
