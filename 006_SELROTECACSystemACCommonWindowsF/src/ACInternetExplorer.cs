using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// あらかじめ作成したInternet Explorerのインスタンスを保持しておくためのコンポーネントです。
    /// </summary>
    /// <example>
    /// <code>
    /// using System;
    /// using System.Drawing;
    /// using System.Collections;
    /// using System.ComponentModel;
    /// using System.Windows.Forms;
    /// using System.Data;
    /// using ptk = SELROTEC.ACSystem.ACCommon.Windows.Forms;
    /// 
    /// namespace ptk.ACCommonTest
    /// {
    ///     /// &lt;summary>
    ///     /// TestForm の概要の説明です。
    ///     /// &lt;/summary>
    ///     public class TestForm : System.Windows.Forms.Form
    ///     {
    ///         #region TestForm コンポーネント
    /// 
    ///         private ptk.ACInternetExplorer _ie;
    /// 
    ///         #region デザイナによって生成されたコード
    /// 
    ///         /// &lt;summary>
    ///         /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    ///         /// コード エディタで変更しないでください。
    ///         /// &lt;/summary>
    ///         private void InitializeComponent()
    ///         {
    ///             this.components =  new System.ComponentModel.Container();
    ///         }
    ///         #endregion
    /// 
    ///         private void button1_Click(object sender, EventArgs e)
    ///         {
    ///             // Internet Explorerで指定したURLを開く
    ///             var url = new Uri(this.textBox1.Text, UriKind.Absolute);
    ///             this._ie.GotoUrl(url);
    ///         }
    ///         #endregion
    ///     }
    /// }
    /// </code>
    /// </example>
    public class ACInternetExplorer : System.ComponentModel.Component
    {
        /// <summary>
        /// デバッグ情報を書き込むトレースソースを取得します。
        /// </summary>
        internal static readonly TraceSource _trace = new TraceSource("ACInternetExplorer");

        private readonly object _lockObj = new object();
        /// <summary>
        /// Read outside the lock as a quick null check, then read again inside the lock, because
        /// the OnQuit handler can clear it from another thread at any time.
        /// </summary>
        private volatile InternetExplorer _ie;
        private bool _disposed;

        /// <summary>
        /// <see cref="ACInternetExplorer"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ACInternetExplorer()
        {
            InitializeComponent();
            // These are set explicitly so that they match the DefaultValue attributes used by the
            // designer.
            ProcessMode = InternetExplorerProcessMode.Invoke32BitIE;
            CloseBrowserOnDispose = false;
        }

        /// <summary>
        /// <see cref="ACInternetExplorer"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="container">
        /// <see cref="ACInternetExplorer"/> を格納する <see cref="IContainer"/> です。
        /// </param>
        public ACInternetExplorer(IContainer container)
        {
            // Adding the component to the container means it is disposed along with it, for
            // example when the owning form is disposed.
            container.Add(this);

            InitializeComponent();
            ProcessMode = InternetExplorerProcessMode.Invoke32BitIE;
            CloseBrowserOnDispose = false;
        }

        /// <summary>
        /// 32ビット版のInternet Explorerを指定したURLへ移動させます。(iexplore.exeを使用します)
        /// </summary>
        /// <param name="url">
        /// Internet Explorerへ移動させるURL。
        /// </param>
        /// <returns>
        /// 指定したURLへ移動したInternet Explorerのインスタンス。
        /// Internet Explorerが存在しない場合は <c>null</c> 。
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="url"/> が <c>null</c> です。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="url"/> が絶対URLではありません。
        /// または
        /// <paramref name="url"/> が空文字列です。
        /// </exception>
        public static object Launch(Uri url)
        {
            return Launch(url, InternetExplorerProcessMode.Invoke32BitIE);
        }

        /// <summary>
        /// 指定したURLへ移動する<see cref="InternetExplorer"/>のインスタンスを返します。
        /// </summary>
        /// <param name="url">Internet Explorerへ移動させるURL。</param>
        /// <param name="processMode"> 64ビット版のInternet Explorerを使用するか(iexplore.exe)、32ビット版のInternet Explorerを使用するか(iexplore.exe)を定義します。</param>
        /// <returns>指定したURLへ移動したInternet Explorerのインスタンス。
        /// Internet Explorerが存在しない場合は <c>null</c> 。
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="url"/>が<c>null</c>です。</exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="url"/>が絶対URLではありません。
        /// または
        /// <paramref name="url"/>が空文字列です。
        /// </exception>
        public static object Launch(Uri url, InternetExplorerProcessMode processMode)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            // An absolute Uri never yields an empty string; this check and the one below guard
            // different cases, but both throw ArgumentException.
            if (string.IsNullOrEmpty(url.ToString()))
                throw new ArgumentException("url");

            if (url.IsAbsoluteUri == false)
                throw new ArgumentException(string.Format("相対URLをもとにInternet Explorerを起動できません。url = '{0}'", url), "url");

            if (!ExistsInternetExplorer)
                return null;
            // Returns null when the browser file is missing. Otherwise the result of
            // CreateWebBrowser is returned as is.
            return LaunchInternetExplorer.CreateWebBrowser(url, processMode, 10000);
        }

        /// <summary>
        /// Internet Explorer が存在するかどうかを取得します。
        /// Windows 7 以降の場合は、iexplore.exe の存在を確認しています。
        /// </summary>
        /// <returns>
        /// Microsoft Internet Explorer が存在する場合は <c>true</c> 。それ以外の場合は <c>false</c> 。
        /// </returns>
        public static bool ExistsInternetExplorer
        {
            get
            {
                // Before Windows 7, the browser is assumed to be present and no file check is
                // made.
                if (!SSOSVer.IsAboveWin7())
                {
                    return true;
                }

                // Windows 7 以降は iexplore.exe の存在を確認します。
                var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                var ieFolder = Path.Combine(programFiles, @"Internet Explorer");
                var iePath = Path.Combine(ieFolder, "iexplore.exe");
                // Only the native Program Files folder is checked, whichever ProcessMode is
                // requested.
                return File.Exists(iePath);
            }
        }

        /// <summary>
        /// 現在操作対象となっているInternet Explorerオブジェクトを取得します。
        /// <see cref="GotoUrl"/> メソッドで <c>true</c> が返された場合のみ有効なオブジェクトが返されます。
        /// </summary>
        [Browsable(false)]
        public object Instance
        {
            get
            {
                // After disposal, null is returned without taking the lock.
                if (_disposed)
                    return null;

                if (_ie == null)
                    return null;

                lock (_lockObj)
                {
                    return _ie;
                }
            }
        }

        /// <summary>
        /// 現在表示しているWebページのURLを取得します。
        /// </summary>
        [Browsable(false)]
        // ReSharper disable once UnusedMember.Global
        public string NowUrl
        {
            get
            {
                if (_disposed)
                    return null;

                // A local copy gives a quick exit without locking. Inside the lock, _ie is read
                // again because it may have been cleared in between.
                var ie = _ie;
                if (ie == null)
                    return null;

                lock (_lockObj)
                {
                    if (_ie == null)
                        return null;

                    string str;
                    var ret = _ie.get_LocationURL(out str);
                    // An HRESULT failure is reported as null rather than as an exception.
                    if (UnsafeNativeMethods.FAILED(ret))
                        return null;

                    return str;
                }
            }
        }

        /// <summary>
        /// このオブジェクトが破棄される際に、参照しているInternet Explorerを閉じるかどうかを設定または、取得します。
        /// </summary>
        /// <remarks>
        /// <para>
        /// 既定値として<c>false</c>を返します。
        /// </para>
        /// </remarks>
        [DefaultValue(false)]
        [Description("オブジェクトを破棄する際に、参照しているInternet Explorerを閉じるかどうかを設定または、取得します。")]
        public bool CloseBrowserOnDispose { get; set; }

        /// <summary>
        /// 32ビット版か64ビット版のどちらのInternet Explorerを起動するか取得または、設定します。
        /// </summary>
        [DefaultValue(InternetExplorerProcessMode.Invoke32BitIE)]
        [Description("32ビット版か64ビット版のどちらのInternet Explorerを起動するかを取得または設定します。")]
        public InternetExplorerProcessMode ProcessMode { get; set; }

        /// <summary>
        /// 現在参照しているInternet Explorerを閉じます。
        /// </summary>
        public void CloseBrowser()
        {
            // Calling this after disposal throws, even when no window is open.
            if (_disposed)
                throw new ObjectDisposedException("this");

            if (_ie == null)
                return;

            lock (_lockObj)
            {
                if (_ie == null)
                    return;

                // Quit closes the browser window itself. The reference is dropped right after, so
                // later calls launch a new window.
                _ie.Quit();
                _ie = null;
            }
        }

        /// <summary>
        /// 参照しているInternet Explorerのウィンドウを閉じられた事を検知するイベントを処理します。
        /// </summary>
        private void InternetExplorerOnQuit()
        {
            // This runs on the browser's event thread. The double check avoids taking the lock
            // when the instance is already gone.
            if (_ie == null)
                return;

            lock (_lockObj)
            {
                if (_ie == null)
                    return;

                try
                {
                    // The handler detaches itself so the dead instance holds no delegate back to
                    // this component. A COM failure here is only logged; the reference is cleared
                    // either way.
                    _ie.OnQuit -= InternetExplorerOnQuit;
                }
                catch (COMException e)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 10, "InternetExplorer.OnQuitイベントのデタッチに失敗しました。e = {0}", e);
                }

                _ie = null;
            }
        }

        /// <summary>
        /// Internet Explorerが現在参照しているURLから、別のURLに移動します。
        /// </summary>
        /// <param name="url">
        /// Internet Explorerに移動させるURL。
        /// </param>
        /// <returns>
        /// Internet Explorerが指定したURLへ移動がうまく行った場合は <c>true</c> 。
        /// それ以外の場合は <c>false</c> 。
        /// </returns>
        /// <exception cref="T:System.ArgumentNullException">
        /// <paramref name="url">url</paramref> が <c>null</c> です。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="url"/> が絶対URLではありません。
        /// または
        /// <paramref name="url"/> が空文字列です。
        /// </exception>
        public bool GotoUrl(Uri url)
        {
            if (url == null)
                throw new ArgumentNullException("url");

            if (string.IsNullOrEmpty(url.ToString()))
                throw new ArgumentException("url");

            if (url.IsAbsoluteUri == false)
                throw new ArgumentException(string.Format("相対URLをもとにInternet Explorerを起動できません。url = '{0}'", url), "url");

            // The installation check comes before the disposed check, so on a machine without the
            // browser even a disposed instance returns false instead of throwing.
            if (!ExistsInternetExplorer)
                return false;

            if (_disposed)
                throw new ObjectDisposedException("this");

            // The first navigation attempt runs on a local copy without the lock, so reusing an
            // open window costs no locking. If it fails, the attempt is repeated under the lock
            // before a new window is launched.
            var ie = _ie;
            if (ie != null)
            {
                bool ret = false;

                try
                {
                    ret = Navigate(url);
                }
                catch (COMException e)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 10, "Navigate2によるナビゲーションに失敗しました。e = {0}", e);
                    ret = false;
                }


                if (ret)
                    return ret;
            }

            lock (_lockObj)
            {
                // This is checked again because another thread may have replaced or cleared the
                // instance since the unlocked attempt.
                if (_ie != null)
                {
                    bool ret = false;

                    try
                    {
                        ret = Navigate(url);
                    }
                    catch (COMException e)
                    {
                        _trace.TraceEvent(TraceEventType.Warning, 10, "Navigate2によるナビゲーションに失敗しました。e = {0}", e);
                        ret = false;
                    }


                    if (ret)
                        return ret;
                }

                // The reference is cleared before launching, so a failed launch that returns false
                // leaves no stale window behind for the next call.
                _ie = null;


                var ie2 = LaunchInternetExplorer.CreateWebBrowser(url, ProcessMode, 10000) as InternetExplorer;
                if (ie2 == null)
                    return false;

                try
                {
                    // This subscription lets a user closing the window reset _ie through
                    // InternetExplorerOnQuit. If attaching fails, it is only logged; the instance
                    // is still kept, and a user close would then go unnoticed until a navigation
                    // fails.
                    ie2.OnQuit += InternetExplorerOnQuit;
                }
                catch (COMException e)
                {
                    _trace.TraceEvent(TraceEventType.Warning, 10, "InternetExplorer.OnQuitイベントのアタッチに失敗しました。e = {0}", e);
                }


                // The new instance is published only after the handler is attached, all inside the
                // lock.
                _ie = ie2;
                return true;
            }
        }

        /// <summary>
        /// 指定したURLへInternet Explorerをナビゲートします。
        /// </summary>
        /// <param name="url">Internet Explorerを移動させるURL。</param>
        /// <returns>Internet Explorerが指定したURLへ移動がうまく行った場合は <c>true</c> 。それ以外の場合は <c>false</c> 。</returns>
        private bool Navigate(Uri url)
        {
            var ie = _ie;
            if (ie == null)
                return false;

            object noValue = Type.Missing;
            object u = url.ToString();
            // Type.Missing fills the optional flags, target frame, post data and headers
            // arguments, so only the URL is passed.
            int ret = ((IWebBrowser2) ie).Navigate2(ref u, ref noValue, ref noValue, ref noValue, ref noValue);
            if (UnsafeNativeMethods.FAILED(ret))
                return false;

            IntPtr p;
            ret = ie.get_HWND(out p);
            // A failure to get the window handle still counts as a successful navigation; the only
            // thing skipped is bringing the window to the front.
            if (UnsafeNativeMethods.FAILED(ret))
                return true;

            // HandleRef keeps the browser instance reachable until the native call returns.
            var handle = new HandleRef(ie, p);
            UnsafeNativeMethods.SetForegroundWindow(handle);

            return true;
        }

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        /// <param name="disposing">
        /// アプリケーションのコードからオブジェクトを削除する場合は <c>true</c>、ファイナライザによってオブジェクトを削除する場合は <c>false</c>。
        /// </param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // On the finalizer path the COM object is not touched; only the disposed flag is
                // set.
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    // Internet Explorerを参照している場合、
                    if (_disposed == false && _ie != null)
                    {
                        // Internet Explorerを閉じる設定だった場合は、Internet Explorerを閉じる
                        if (CloseBrowserOnDispose)
                        {
                            // CloseBrowser runs before _disposed is set to true below; if the
                            // order were reversed, it would throw ObjectDisposedException here.
                            CloseBrowser();
                        }
                        else // その他の場合は、InternetExplorerを解放する
                        {
                            lock (_lockObj)
                            {
                                if (_ie != null)
                                {
                                    try
                                    {
                                        // This releases the window without closing it. The handler
                                        // is detached first so that a later user close does not
                                        // call back into a disposed component.
                                        _ie.OnQuit -= InternetExplorerOnQuit;
                                    }
                                    catch (COMException e)
                                    {
                                        _trace.TraceEvent(TraceEventType.Warning, 10, "InternetExplorer.OnQuitイベントのデタッチに失敗しました。e = {0}", e);
                                    }

                                    _ie = null;
                                }
                            }
                        }
                    }
                }
                // The flag is set on both the disposing and finalizer paths. After this,
                // CloseBrowser and GotoUrl throw, and Instance and NowUrl return null.
                _disposed = true;
            }
            finally
            {
                // The finally block makes sure the base component is still disposed even if
                // quitting or detaching the browser throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region Windows フォーム デザイナで生成されたコード

        //コンポーネント デザイナで必要です。

        private System.ComponentModel.IContainer components;
        #endregion Windows フォーム デザイナで生成されたコード

    }
}
