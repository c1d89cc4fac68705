/*
 * Lists Win32 windows and raises Found once for each window, with its handle, class name, caption
 * and style. There are three entry points: all top-level windows, the direct children of a parent
 * window, and the windows of a thread. Each Execute method resets the shared error buffer, cancel
 * flag and parent filter, then passes OnFoundInner to the native enumerator as its callback.
 * OnFoundInner builds the event data, raises Found, and stops the enumeration when a handler sets
 * Cancel. An exception inside the callback is recorded and the enumeration continues. The Boolean
 * result and ErrorMessage both reflect what was collected during the last call.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SELROTEC.ACLibrary.Windows.Forms {
    /// <summary>
    /// システムに登録されているすべてのトップレベルウィンドウを列挙するクラスです。
    /// </summary>
    public class SSEnumWindows {
        /// <summary>
        /// Raised synchronously from inside the native callback, on the thread that called the
        /// Execute method.
        /// </summary>
        public event EventHandler<SSEnumWindowsEventArgs> Found;
        /// <summary>
        /// Collects exception texts and Win32 error codes during one Execute call; every Execute
        /// method clears it first.
        /// </summary>
        private StringBuilder _errorMessageBuffer;
        /// <summary>
        /// Set when a Found handler stops the current enumeration by setting Cancel.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// When non-zero, only windows whose parent is this handle are raised.
        /// </summary>
        private IntPtr _directParent;

        /// <summary>
        /// SSEnumWindows クラスのインスタンスを初期化します。
        /// </summary>
        public SSEnumWindows() {
            this._errorMessageBuffer = new StringBuilder();
        }

        /// <summary>
        /// OnFoundメソッド
        /// ウィンドウが見つかったときに送られるイベントです。
        /// </summary>
        /// <param name="e">イベントのデータ</param>
        protected virtual void OnFound(SSEnumWindowsEventArgs e) {
            if (Found != null) {
                Found(this, e);
            }
        }

        /// <summary>
        /// OnFoundInner
        /// </summary>
        /// <returns>Boolean型</returns>
        private bool OnFoundInner(IntPtr hWnd, IntPtr lParam) {
            try {
                // EnumChildWindows also visits grandchildren, so a window whose GA_PARENT ancestor
                // is not the requested parent is skipped. Returning true keeps the enumeration
                // going.
                if (this._directParent != IntPtr.Zero && UnsafeNativeMethods.GetAncestor(hWnd, UnsafeNativeMethods.GA_PARENT) != this._directParent) {
                    return true;
                }
                SSEnumWindowsEventArgs e = new SSEnumWindowsEventArgs();
                e.Handle = hWnd;
                e.ClassName = SSWinAPI.GetClassName(hWnd);
                e.WindowText = SSWinAPI.GetWindowText(hWnd);

                IntPtr wl = UnsafeNativeMethods.GetWindowLongPtr(hWnd, UnsafeNativeMethods.GWL_STYLE);
                // The style value is narrowed to its low 32 bits through uint before it is cast to
                // WindowStyles.
                e.WindowStyle = (WindowStyles)(uint)wl.ToInt64();
                e.Cancel = false;

                this.OnFound(e);
                // The flag is recorded so that the Execute methods can tell a stop requested by a
                // handler apart from a real failure, because in both cases the native call returns
                // false.
                this._cancelled = e.Cancel;
                return !e.Cancel;
            }
            catch (Exception ex) {
                // An exception must not pass back through the native callback, so it is logged to
                // the buffer and true is returned so that the remaining windows are still visited.
                this._errorMessageBuffer.AppendLine(ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Windows APIのエラーメッセージ
        /// </summary>
        public string ErrorMessage {
            get {
                // Returns null rather than an empty string when nothing has been recorded.
                if (0 < this._errorMessageBuffer.Length) {
                    return this._errorMessageBuffer.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// 画面上の全ウィンドウを対象にFoundイベントを発生させます。
        /// </summary>
        /// <returns>Boolean型</returns>
        public bool ExecuteEnumWindows() {
            _errorMessageBuffer.Length = 0;
            this._cancelled = false;
            this._directParent = IntPtr.Zero;
            bool succeed = UnsafeNativeMethods.EnumWindows(this.OnFoundInner, IntPtr.Zero);
            // The native call also returns false when the callback stopped it, so a Win32 error is
            // recorded only when no handler cancelled.
            if (!succeed && !this._cancelled) {
                this._errorMessageBuffer.AppendLine();
                this._errorMessageBuffer.AppendFormat("EnumWindows Win32Error : \"{0}\"", Marshal.GetLastWin32Error());
            }
            // For example, if a handler cancels, the native call returns false, _cancelled is true
            // and the buffer is empty, so the result is true. If one handler throws, the result is
            // false even though every window was visited.
            return (succeed || this._cancelled) && this._errorMessageBuffer.Length == 0;
        }

        /// <summary>
        /// 指定したHWND直下の子ウィンドウを対象にFoundイベントを発生させます。
        /// </summary>
        /// <param name="hwndParent">試験対象の親のHWND</param>
        /// <returns>Boolean型</returns>
        public bool ExecuteEnumChildWindows(IntPtr hwndParent) {
            _errorMessageBuffer.Length = 0;
            this._cancelled = false;
            // Limits Found to windows whose direct parent is hwndParent; see the check in
            // OnFoundInner.
            this._directParent = hwndParent;
            bool succeed = UnsafeNativeMethods.EnumChildWindows(hwndParent, this.OnFoundInner, IntPtr.Zero);
            if (!succeed && !this._cancelled) {
                this._errorMessageBuffer.AppendLine();
                this._errorMessageBuffer.AppendFormat("EnumChildWindows Win32Error : \"{0}\"", Marshal.GetLastWin32Error());
            }
            // The filter is cleared so that no parent restriction remains once the call has
            // finished.
            this._directParent = IntPtr.Zero;
            return (succeed || this._cancelled) && this._errorMessageBuffer.Length == 0;
        }

        /// <summary>
        /// 指定したスレッドが保有するウィンドウを対象にFoundイベントを発生させます。
        /// </summary>
        /// <param name="threadId">スレッドID</param>
        /// <returns>Boolean型</returns>
        public bool ExecuteEnumThreadWindows(uint threadId) {
            _errorMessageBuffer.Length = 0;
            this._cancelled = false;
            this._directParent = IntPtr.Zero;
            // Thread enumeration uses no parent filter, so every window the native call reports is
            // raised.
            bool succeed = UnsafeNativeMethods.EnumThreadWindows(threadId, this.OnFoundInner, IntPtr.Zero);
            if (!succeed && !this._cancelled) {
                this._errorMessageBuffer.AppendLine();
                this._errorMessageBuffer.AppendFormat("EnumThreadWindows Win32Error : \"{0}\"", Marshal.GetLastWin32Error());
            }
            return (succeed || this._cancelled) && this._errorMessageBuffer.Length == 0;
        }
    }
}
