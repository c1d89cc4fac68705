/*
 * Starts Internet Explorer on an absolute URL, returns the browser's IWebBrowser2 COM object, and
 * then tries to bring its window to the foreground. CreateWebBrowser checks the arguments and, on
 * 64-bit Windows 7 or later, a registry entry before handing off to CreateWebBrowserInner. That
 * method picks a launch path from the OS version, the cached IE major version and administrator
 * status. Direct COM creation goes through GetInstanceFromClsid, and each created object is
 * navigated with Navigate2 and shown by SetBrowserVisible, with TerminateInternetExplorer closing
 * it when a later step fails. The non-administrator IE7 path starts a process instead and polls
 * the shell window list for a browser owned by that process.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;

using SELROTEC.ACLibrary.Util;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>システムにインストールされているブラウザを起動します。(Internet Explorer用)</summary>
	internal class LaunchInternetExplorer
	{
		/// <summary>trace option.</summary>
		internal static readonly TraceSource _trace = new TraceSource("ACInternetExplorer");
		/// <summary>
		/// Format templates shared by the methods below. Most take a function or item name in {0}
		/// and, where present, the returned code or exception in {1}.
		/// </summary>
		private static readonly string _functionStart = "関数 '{0}' の処理を開始しました。";
		private static readonly string _functionEnd = "関数 '{0}' の処理を終了しました。";
		private static readonly string _functionErrorMessage = "関数 '{0}' の呼び出しで、'{1}' が返りました。";
		private static readonly string _functionReturnObjectMessage = "インスタンスが返りました。'{0}'";
		private static readonly string _functionExceptionMessage = "関数 '{0}' の呼び出しで、例外 '{1}' が発生しました。";
		private static readonly string _instanceNullMessage = "インスタンスを取得しましたがNULLが返りました。'{0}'";
		/// <summary>
		/// Lock object used only for the first fill of _ieVersion in GetIEVersion.
		/// </summary>
		private static readonly object _syncRoot = new object();

		#region 一時キャッシュ

		/// <summary>
		/// Filled once by GetIEVersion and read without a lock afterwards. Volatile makes a write
		/// on one thread visible to the unlocked check on another. Nothing in this class resets it.
		/// </summary>
		private static volatile Version _ieVersion = null; // Internet Explorerのバージョンの一時キャッシュ

		#endregion

		#region パブリックメソッド

		/// <summary>システムにインストールされているブラウザで指定されたURLを表示し、COMオブジェクトを取得します。</summary>
		public static object CreateWebBrowser(Uri url, InternetExplorerProcessMode processMode, Int32 milliseconds)
		{
			// The try/finally brackets the whole method, so the end trace entry is written even
			// when a validation exception escapes.
			_trace.TraceInformation(_functionStart, "CreateWebBrowserInner");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, url, processMode, milliseconds);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しています。");
				if (url == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, "'{0}'にNULLは指定できません。", "url");
					throw new ArgumentNullException("url");
				}

				// A Uri that passes the null check is still rejected when its string form is
				// empty.
				if (string.IsNullOrEmpty(url.ToString()))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, "'{0}'に空文字は指定できません。", "url");
					throw new ArgumentException("url");
				}

				// Only absolute URIs pass; a Uri built with UriKind.Relative, such as "page.htm",
				// throws here.
				if (url.IsAbsoluteUri == false)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, "'{0}'に相対URLは指定できません。", "url");
					throw new ArgumentException(
						string.Format("相対URLをもとにInternet Explorerを起動できません。url = '{0}'", url),
						"url");
				}

				// Timeout.Infinite (-1) and every non-negative value are accepted, and -2 or lower
				// throws. The value matters only on the IE7 non-administrator path, where 0 and -1
				// both mean polling with no deadline.
				if (milliseconds < Timeout.Infinite)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, "'{0}'に{1}より小さい値は指定できません。{0} = {2}", "milliseconds", Timeout.Infinite, milliseconds);
					throw new ArgumentOutOfRangeException(
						"milliseconds",
						milliseconds,
						Timeout.Infinite.ToString() + "より小さい値は指定できません。");
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しました。");

				// Main
				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorer起動のメイン処理を実行します。");
				// On 64-bit Windows 7 or later, any mode other than Invoke64BitIE needs the
				// Wow6432Node registry entry read below. Invoke64BitIE skips the check, and 32-bit
				// or older systems never run it.
				if (SSEnvironment.Is64OS && SSOSVer.IsAboveWin7() &&
					processMode != InternetExplorerProcessMode.Invoke64BitIE)
				{

					// Registry.GetValue returns null when the key or its default value is missing.
					// That case stops the launch with InvalidOperationException before any browser
					// is created.
					object value = Registry.GetValue(@"HKEY_CLASSES_ROOT\Wow6432Node\CLSID\{D5E8041D-920F-45e9-B8FB-B1DEB82C6E5E}\LocalServer32", "", null);
					if (value == null)
					{
						_trace.TraceEvent(TraceEventType.Warning, 10, "64ビットOS環境で32ビット版Internet Explorerを起動するのに必要なレジストリキーが存在しません。", milliseconds);
						throw new InvalidOperationException("64ビットOS環境で32ビット版Internet Explorerを起動するのに必要なレジストリキーが存在しません。");
					}
				}

				// Most creation failures come back as null rather than as exceptions, and that
				// null is passed on to the caller unchanged.
				IWebBrowser2 result = CreateWebBrowserInner(url, processMode, milliseconds);

				if (result == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "CreateWebBrowserInner");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorerを起動し、IWebBrowser2のインスタンスを取得しました。");

				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorerのウィンドウを最前面にします。");
				_trace.TraceInformation("GetHWNDメソッドを実行します。");
				// Up to 60 get_HWND attempts with growing sleeps. A zero handle is not fatal here:
				// the browser is still returned, just not brought forward.
				HandleRef hWnd = GetHWND(result, 60);
				if (hWnd.Handle == IntPtr.Zero)
				{
					// hWndを取得できないのは致命的とみなさない。
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "GetHWND", IntPtr.Zero);
					_trace.TraceInformation(_functionReturnObjectMessage, result);
					return result;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetHWNDメソッドの処理に成功しました。pHWND = '{0}'", hWnd.Handle);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetWindowThreadProcessId関数を実行します。");
				uint processId;
				// The owning process id is needed because AllowSetForegroundWindow takes a process
				// id, not a window handle.
				uint threadId = UnsafeNativeMethods.GetWindowThreadProcessId(hWnd, out processId);
				if (threadId == 0)
				{
					// 情報を取得できないのは致命的とみなさない。
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "GetWindowThreadProcessId", threadId);
					_trace.TraceInformation(_functionReturnObjectMessage, result);
					return result;
				}

				// A zero thread id means the lookup failed, and 0 and 0xFFFFFFFF are also rejected
				// as process ids. In each case the browser is returned without being brought
				// forward.
				if (processId == 0 || processId == 0xFFFFFFFF)
				{
					// エラーコードではない場合の無効値をチェックする。
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionReturnObjectMessage, "GetWindowThreadProcessId.ProcessId", processId);
					_trace.TraceInformation(_functionReturnObjectMessage, result);
					return result;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetWindowThreadProcessIdの処理に成功しました。ProcessId = '{0}', ThreadId = '{1}'",
					processId, threadId);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "AllowSetForegroundWindow関数を実行します。");
				// A failure here is only traced; SetForegroundWindow is still attempted
				// afterwards.
				if (!UnsafeNativeMethods.AllowSetForegroundWindow(processId))
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "AllowSetForegroundWindow", Marshal.GetLastWin32Error());
					_trace.TraceEvent(TraceEventType.Warning, 10, "AllowSetForegroundWindowの呼び出しでエラーが発生しました。processId = '{0}'",
						processId);
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "AllowSetForegroundWindow関数の処理に成功しました。");

				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetForegroundWindow関数を実行します。");
				// The same browser object is returned whether or not this succeeds; the two
				// branches differ only in their trace entries.
				if (!UnsafeNativeMethods.SetForegroundWindow(hWnd))
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "SetForegroundWindow", Marshal.GetLastWin32Error());
					_trace.TraceEvent(TraceEventType.Warning, 10, "SetForegroundWindowの呼び出しでエラーが発生しました。processId = '{0}'",
						processId);
					_trace.TraceInformation(_functionReturnObjectMessage, result);
					return result;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetForegroundWindow関数の処理に成功しました。");
				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorerのウィンドウを最前面にしました。");


				_trace.TraceInformation(_functionReturnObjectMessage, result);

				return result;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "CreateWebBrowserInner");
			}
		}

		#endregion

		#region プライベートメソッド

		#region CreateWebBrowserInner

		/// <summary>Internet Explorerのインスタンスを生成します。</summary>
		/// <remarks>引数値は事前チェック済み</remarks>
		private static IWebBrowser2 CreateWebBrowserInner(Uri url, InternetExplorerProcessMode processMode, Int32 milliseconds)
		{
			_trace.TraceInformation(_functionStart, "CreateWebBrowserInner");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, url, processMode, milliseconds);

				// IEのバージョンを取得
				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorerのバージョンを確認します。");
				// The version is read before the OS check, so the cache is filled on every path,
				// but only the Vista-or-later branch uses the value.
				Version ieVersion = GetIEVersion();
				_trace.TraceInformation("Internet Explorerのバージョンは '{0}' です。", ieVersion);

				#region Vista以前のOS

				_trace.TraceInformation("OSのバージョンを確認します。Environment.OSVersion = '{0}', Version = '{1}'",
					Environment.OSVersion, Environment.OSVersion.Version);
				// Before Vista, processMode goes straight to CreateIEInstance with the standard
				// Internet Explorer ProgID, whatever the IE version or privileges.
				if (SSOSVer.IsAboveWinVista() == false)
				{
					_trace.TraceInformation("Windows Vista以前のOSで実行されています。");
					return CreateIEInstance(url, Constants.ProgID_InternetExplorer, Constants.CLSID_InternetExplorer, processMode);
				}

				#endregion

				#region Vista以降のOS

				_trace.TraceInformation("Windows Vista以降のOSで実行されています。");
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IsUserAnAdmin関数を実行します。");
				// Administrators always take the CreateIEInstance path. For other users, the IE
				// major version chooses between LaunchUrlInner and CreateIE8Instance.
				bool isAdmin = SSEnvironment.IsAdministrator;
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IsUserAnAdmin関数の処理に成功しました。IsUserAnAdmin = '{0}'",
					isAdmin);

				// Only a major version of exactly 7 lands here. Any other value, including
				// versions below 7, follows the IE8-or-later branch.
				if (ieVersion.Major == 7)
				{
					_trace.TraceInformation("IEのメジャーバージョンは7です。{0}。", ieVersion);
					if (isAdmin == true)
					{
						_trace.TraceInformation("管理者権限で実行されています。");
						return CreateIEInstance(url, Constants.ProgID_InternetExplorer, Constants.CLSID_InternetExplorer, processMode);
					}

					_trace.TraceInformation("管理者権限で実行されていません。");
					// This is the only path that uses milliseconds, and the only one where
					// processMode has no effect.
					return LaunchUrlInner(url, milliseconds);
				}

				_trace.TraceInformation("IEのメジャーバージョンは8以降です。{0}。", ieVersion);

				if (isAdmin == true)
				{
					_trace.TraceInformation("管理者権限で実行されています。");
					return CreateIEInstance(url, Constants.ProgID_InternetExplorer, Constants.CLSID_InternetExplorer, processMode);
				}

				_trace.TraceInformation("管理者権限で実行されていません。");

				// Example: Windows 7 with IE 11 and a standard user ends here. The object is
				// created through ProgID_InternetExplorerMedium, and a NewProcess switch during
				// navigation is handled.
				return CreateIE8Instance(url, Constants.ProgID_InternetExplorerMedium, Constants.CLSID_InternetExplorerMidium, processMode);

				#endregion
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "CreateWebBrowserInner");
			}
		}

		#endregion

		#region CreateIEInstance

		/// <summary>Internet Explorerのインスタンスを取得します。</summary>
		private static IWebBrowser2 CreateIEInstance(Uri url, String programId, Guid clsid, InternetExplorerProcessMode processMode)
		{
			_trace.TraceInformation(_functionStart, "CreateIEInstance");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, url, programId, clsid, processMode);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetInstanceFromClsidメソッドを実行します。");
				// Type.Missing fills the four optional Navigate2 arguments (flags, target frame,
				// post data, headers). The URL is boxed into an object because Navigate2 takes
				// every argument by ref.
				Object omissible = Type.Missing;
				Object address = url.ToString();
				// Creation failures arrive as null, so no exception from this step reaches the
				// caller.
				IWebBrowser2 result = GetInstanceFromClsid<IWebBrowser2>(programId, clsid, processMode);
				if (result == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "GetInstanceFromClsid");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetInstanceFromClsidメソッドの処理に成功しました。");


				_trace.TraceInformation("IWebBrowser2.Navigate2メソッドを実行します。");
				int hr;
				try
				{
					// A COM exception thrown by Navigate2 is traced and turned into a null result.
					hr = result.Navigate2(ref address, ref omissible, ref omissible, ref omissible, ref omissible);
				}
				catch (Exception ex)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionExceptionMessage, "Navigate2", ex);
					return null;
				}
				// From here on the instance exists, so each failure quits it before returning
				// null.
				if (UnsafeNativeMethods.FAILED(hr))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "Navigate2", hr);
					TerminateInternetExplorer(result);
					return null;
				}
				_trace.TraceInformation("IWebBrowser2.Navigate2メソッドの処理に成功しました。");


				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドを実行します。");
				// Navigation comes before display; SetBrowserVisible changes Visible only when it
				// is currently false.
				if (SetBrowserVisible(result) == false)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "SetBrowserVisible", false);
					TerminateInternetExplorer(result);
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドの処理に成功しました。");

				_trace.TraceInformation(_functionReturnObjectMessage, result);

				return result;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "CreateIEInstance");
			}
		}

		#endregion

		#region CreateIE8Instance

		/// <summary>
		/// Works like CreateIEInstance but keeps a NewProcess handler attached for the Navigate2
		/// call. If the browser hands navigation to another process, the object passed in that
		/// event replaces the one created here. That replacement is the object made visible and
		/// returned.
		/// </summary>
		private static IWebBrowser2 CreateIE8Instance(Uri url, String programId, Guid clsid, InternetExplorerProcessMode processMode)
		{
			_trace.TraceInformation(_functionStart, "CreateIE8Instance");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, url, programId, clsid, processMode);
				#region IEインスタンスの取得
				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetInstanceFromClsidメソッドを実行します。");
				Object missible = Type.Missing;
				Object address = url.ToString();
				InternetExplorer result = GetInstanceFromClsid<InternetExplorer>(programId, clsid, processMode);
				if (result == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "GetInstanceFromClsid");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "GetInstanceFromClsidメソッドの処理に成功しました。");
				#endregion

				#region 起動中に発生するイベントの処理を登録

				_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントに割り当てるイベントハンドラを生成します。");
				// State shared with the handler lambda through closure capture. The flag marks the
				// first object as no longer usable, and resultNew holds its replacement when the
				// event supplied one.
				bool newProcessEventFired = false;
				InternetExplorer resultNew = null;
				DWebBrowserEvents2_NewProcessEventHandler handler = null;
				#region newProcessEvent
				// Runs when the created browser raises NewProcess during Navigate2. It
				// unsubscribes itself straight away, so at most one switch is handled, and it
				// leaves Cancel as it was.
				handler = (int lCauseFlag, object pWB2, ref bool Cancel) =>
				{
					_trace.TraceInformation("DWebBrowserEvents2_NewProcessEventHandlerが発生しました。lCauseFlag = '{0}', pWB2 = '{1}', Cancel = '{2}'",
						lCauseFlag, pWB2, Cancel);
					try
					{
						// このイベントが発生した時、今作成しようとしているインスタンスは使えなくなるので、イベント割り当てを解除
						newProcessEventFired = true;

						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントのイベントハンドラ割り当てを解除します。");
						result.NewProcess -= handler;
						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントのイベントハンドラ割り当てを解除しました。");

						// The flag is already set at this point, so a null or non-InternetExplorer
						// pWB2 makes the method return null after Navigate2 rather than fall back
						// to the original object.
						if (pWB2 == null)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "DWebBrowserEvents2_NewProcessEventHandler pWB2");
							return;
						}

						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer型のインスタンスを取得します。");
						InternetExplorer browser = pWB2 as InternetExplorer;
						if (browser == null)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "as InternetExplorer");
							return;
						}
						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer型のインスタンスを取得しました。");

						// 新しいインスタンスを保持する。
						resultNew = browser;
					}
					finally
					{
						_trace.TraceInformation("DWebBrowserEvents2_NewProcessEventHandlerの処理を終了しました。Cancel = '{0}'", Cancel);
					}
				};
				#endregion
				_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントにイベントハンドラを設定します。");
				// Subscribed before Navigate2 because the process switch can happen inside that
				// call.
				result.NewProcess += handler;
				_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントにイベントハンドラを設定しました。");
				#endregion

				#region IE8にてNavigate2を叩きます。

				_trace.TraceInformation("InternetExplorer.Navigate2メソッドを実行します。");
				int hr;
				try
				{
					hr = result.Navigate2(ref address, ref missible, ref missible, ref missible, ref missible);
				}
				catch (Exception ex)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionExceptionMessage, "Navigate2", ex);
					return null;
				}
				finally
				{
					// Unsubscribes on every exit from the Navigate2 block unless the handler
					// already did so, so the handler never stays attached after navigation.
					if (newProcessEventFired == false)
					{
						// NewProcessEventが発生しなかった場合、イベントハンドラの割り当てを解除
						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントのイベントハンドラ割り当てを解除します。");
						result.NewProcess -= handler;
						_trace.TraceEvent(TraceEventType.Verbose, 0, "InternetExplorer.NewProcessイベントのイベントハンドラ割り当てを解除しました。");
					}
				}
				if (UnsafeNativeMethods.FAILED(hr))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "Navigate2", hr);
					// result is still the original object here, because the switch is applied only
					// after this check.
					TerminateInternetExplorer(result);
					return null;
				}
				_trace.TraceInformation("InternetExplorer.Navigate2メソッドの処理に成功しました。newProcessEventFired = '{0}'", newProcessEventFired);
				#endregion

				#region インスタンスの保持
				// There are three outcomes. No event keeps the original object; an event with a
				// usable pWB2 swaps in resultNew; an event without one leaves result null, which
				// fails below.
				if (newProcessEventFired)
				{
					_trace.TraceInformation("保護モードの機能によりインスタンスが切り替わりました。");
					// もうresult参照は使わないので解除しとく
					result = null;
				}
				if (resultNew != null)
				{
					_trace.TraceInformation("保護モードの機能によりインスタンスが切り替わりました。戻り値を新しいインスタンスに切り替えています。");
					result = resultNew;
				}
				if (result == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10,
						"保護モードの機能によりインスタンスが切り替わりました。インスタンスの切り替えを行いましたが、正常に処理できませんでした。");
					return null;
				}
				// IEの表示を行います。
				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドを実行します。");
				// Visibility is set on whichever object survived the switch, and a failure quits
				// that object.
				if (SetBrowserVisible(result) == false)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "SetBrowserVisible", false);
					TerminateInternetExplorer(result);
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドの処理に成功しました。");
				#endregion
				_trace.TraceInformation(_functionReturnObjectMessage, result);
				return result;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "CreateIE8Instance");
			}
		}

		#endregion

		#region LaunchUrlInner [for Internet Explorer 7]

		/// <summary>IELaunchURLAPIで起動したInternet Explorerのインスタンスを取得します。</summary>
		private static IWebBrowser2 LaunchUrlInner(Uri url, Int32 milliseconds)
		{
			_trace.TraceInformation(_functionStart, "LaunchUrlInner");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, url, milliseconds);

				#region IELaunchURL

				_trace.TraceEvent(TraceEventType.Verbose, 0, "Internet Explorerを起動してプロセスIDを取得します。");
				Int32 hr;
				uint processId;
				uint waitResult;
				// Both handle wrappers are disposed when this block ends, so the native handles
				// live only until the process id has been read and the input-idle wait is done.
				using (SafeProcessHandle sta = new SafeProcessHandle())
				{
					using (SafeThreadHandle stt = new SafeThreadHandle())
					{
						PROCESS_INFORMATION info = new PROCESS_INFORMATION();
						IELAUNCHURLINFO urlinfo = new IELAUNCHURLINFO();
						// cbSize must hold the structure size before the call; Marshal.SizeOf
						// gives its unmanaged size.
						urlinfo.cbSize = (uint)Marshal.SizeOf(urlinfo);
						_trace.TraceInformation("IELaunchURL関数を実行します。");
						hr = UnsafeNativeMethods.IELaunchURL(url.ToString(), ref info, ref urlinfo);
						if (UnsafeNativeMethods.FAILED(hr))
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "IELaunchURL", hr);
							return null;
						}
						_trace.TraceInformation("IELaunchURL関数の処理に成功しました。");

						// The wrappers take the thread and process handles, and the struct fields
						// are then cleared, leaving the wrappers as the only holders.
						stt.InitialSetHandle(info.hThread);
						sta.InitialSetHandle(info.hProcess);
						info.hProcess = IntPtr.Zero;
						info.hThread = IntPtr.Zero;
						// A zero or 0xFFFFFFFF id could not be matched against window owners
						// later, so the launch is abandoned here; the using blocks still release
						// both handles.
						if (info.dwProcessId == 0 || info.dwProcessId == 0xFFFFFFFF)
						{
							// エラーコードではない場合の無効値をチェックする。
							_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "PROCESS_INFORMATION.dwProcessId", info.dwProcessId);
							return null;
						}
						processId = info.dwProcessId;

						// http://support.microsoft.com/kb/243661

						_trace.TraceEvent(TraceEventType.Verbose, 0, "WaitForInputIdle関数を実行します。");
						// Waits up to 10 seconds for the new process to accept input. Only the
						// failure value 0xFFFFFFFF stops the method, so a timeout still goes on to
						// the window search.
						waitResult = UnsafeNativeMethods.WaitForInputIdle(sta, 10000);

						// http://msdn2.microsoft.com/en-us/library/ms687036.aspx
						if (waitResult == 0xFFFFFFFF)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "WaitForInputIdle", Marshal.GetLastWin32Error());
							return null;
						}
						_trace.TraceEvent(TraceEventType.Verbose, 0, "WaitForInputIdle関数の処理に成功しました。waitResult = '{0}'",
							waitResult);
					}
				}
				_trace.TraceInformation("Internet Explorerを起動してプロセスIDを取得しました。ProcessId = '{0}'",
					processId);
				#endregion

				#region IShellWindows

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindowsのインスタンスを取得します。");

				// The shell window collection is created once and re-read on each pass of the
				// polling loop.
				IShellWindows shellWindows = CreateShellWindows();

				if (shellWindows == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "CreateShellWindows");
					return null;
				}

				#endregion

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindowsのインスタンスを取得しました。");

				#region IWebBrowser2.Navigate ST作成

				_trace.TraceEvent(TraceEventType.Verbose, 0, "System.Diagnostics.Stopwatch.StartNewメソッドを実行します。");
				Stopwatch sw = Stopwatch.StartNew();
				_trace.TraceEvent(TraceEventType.Verbose, 0, "System.Diagnostics.Stopwatch.StartNewメソッドの実行に成功しました。");
				// Polls every 100 ms for a shell window owned by the launched process. Example:
				// milliseconds = 3000 gives roughly 30 passes before elapsed time exceeds 3000 and
				// the loop breaks. With 0 or -1 there is no deadline, and the loop ends only on a
				// match or a get_Count failure.
				while (true)
				{
					long currentMilliseconds = sw.ElapsedMilliseconds;
					if (milliseconds != 0 && milliseconds != Timeout.Infinite)
					{
						if (currentMilliseconds > milliseconds)
						{
							_trace.TraceEvent(TraceEventType.Error, 10,
								"Internet Explorerのインスタンスの取得を試みましたが指定時間を超えても取得できませんでした。 currentMilliseconds = '{0}'",
								currentMilliseconds);
							break;
						}
					}

					// ビジーループを避けるために停止
					_trace.TraceInformation("IWebBrowser2インスタンス取得のために待機します。milliseconds = '{0}'", currentMilliseconds);
					Thread.Sleep(100);
					_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2インスタンス取得のために待機しました。");

					#region ループの開始

					_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows.get_Countメソッドを実行します。");
					Int32 count;
					// Count is read again on every pass, so windows opened since the previous pass
					// are included.
					hr = shellWindows.get_Count(out count);
					if (UnsafeNativeMethods.FAILED(hr))
					{
						_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "IShellWindows.get_Count", hr);
						return null;
					}
					_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows.get_Countメソッドの処理に成功しました。Count = '{0}'",
						count);

					for (Int32 i = 0; i < count; i++)
					{
						_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows.Itemに対するループ処理を開始しました。index = '{0}', Count = '{1}'", i, count);
						_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows.Itemメソッドを実行します。");
						Object item = null;
						// Any nonzero HRESULT, including success codes such as S_FALSE, skips this
						// index instead of ending the search.
						hr = shellWindows.Item(i, out item);
						if (hr != 0)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "IShellWindows.Item", hr);
							_trace.TraceEvent(TraceEventType.Error, 0,
								"IShellWindows.Itemの呼び出しででエラーが発生しました。index = '{0}', Count = '{1}'", i, count);
							continue;
						}
						if (item == null)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "IShellWindows.Item(i, out item)");
							_trace.TraceEvent(TraceEventType.Error, 0,
								"IShellWindows.Itemでnullが返りました。index = '{0}', Count = '{1}'", i, count);
							continue;
						}
						_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows.Itemメソッドの処理に成功しました。item = '{0}'", item);

						_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2型のインスタンスを取得します。");
						// Shell windows that do not expose IWebBrowser2 are skipped.
						IWebBrowser2 browser = item as IWebBrowser2;
						if (browser == null)
						{
							_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "as IWebBrowser2");
							continue;
						}
						_trace.TraceInformation("IWebBrowser2型のインスタンスの取得に成功しました。index = '{0}', Count = '{1}'", i, count);

						_trace.TraceEvent(TraceEventType.Verbose, 0, "GetHWNDメソッドを実行します。");
						// Each candidate gets up to 60 get_HWND attempts, so one window that never
						// yields a handle adds about 28.5 seconds of sleeps to a pass.
						HandleRef hWnd = GetHWND(browser, 60);
						if (hWnd.Handle == IntPtr.Zero)
						{
							_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "GetHWND", IntPtr.Zero);
							continue;
						}
						_trace.TraceEvent(TraceEventType.Verbose, 0, "GetHWNDメソッドの処理に成功しました。pHWND = '{0}'", hWnd.Handle);

						// IWebBrowser2.HWNDのプロセスが IELaunchURL で取得したプロセスと一致するか確認
						_trace.TraceEvent(TraceEventType.Verbose, 0, "GetWindowThreadProcessId関数を実行します。");
						uint ieProcessId = 0;
						uint ieThreadId = UnsafeNativeMethods.GetWindowThreadProcessId(hWnd, out ieProcessId);
						if (ieThreadId == 0)
						{
							_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "GetWindowThreadProcessId", ieThreadId);
							continue;
						}
						if (ieProcessId == 0 || ieProcessId == 0xFFFFFFFF) // エラーコードではない場合の無効値をチェックする。
						{
							_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "GetWindowThreadProcessId.ProcessId", ieProcessId);
							continue;
						}
						_trace.TraceEvent(TraceEventType.Verbose, 0, "GetWindowThreadProcessIdの処理に成功しました。ProcessId = '{0}', ThreadId = '{1}'",
							ieProcessId, ieThreadId);

						// The match is by process id alone, so the first browser window found in
						// the launched process is the one returned.
						if (processId == ieProcessId)
						{
							_trace.TraceInformation("IELaunchURLで取得したプロセスIDと現在参照しているIWebBrowser2のProcessIdが一致しました。" +
								"IELaunchURL.ProcessId = '{0}', IWebBrowser2.ProcessId = '{1}', IWebBrowser2.HWND = '{2}', ElapsedMilliseconds = '{3}'",
								processId, ieProcessId, hWnd.Handle, sw.ElapsedMilliseconds);


							#region IEのインスタンスを取得完了

							item = null;
							#endregion
							_trace.TraceInformation(_functionReturnObjectMessage, browser);
							return browser;


							#endregion
						}
						_trace.TraceInformation("IELaunchURLで取得したプロセスIDと現在参照しているIWebBrowser2のProcessIdが一致しません。" +
							"IELaunchURL.ProcessId = '{0}', IWebBrowser2.ProcessId = '{1}', IWebBrowser2.HWND = '{2}', ElapsedMilliseconds = '{3}'",
							processId, ieProcessId, hWnd.Handle, sw.ElapsedMilliseconds);
					}
				}
				#endregion

				// Reached only when the deadline passes without a match.
				_trace.TraceEvent(TraceEventType.Error, 40, "IWebBrowser2インスタンス取得に失敗しました。");
				return null;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "LaunchUrlInner");
			}
		}

		#endregion

		#region CreateShellWindows [for Internet Explorer 7]

		/// <summary>
		/// Gets the shell's window collection by creating the Shell COM object with FollowInvoker
		/// and calling its Windows method. Each failing step returns null instead of throwing.
		/// </summary>
		private static IShellWindows CreateShellWindows()
		{
			_trace.TraceInformation(_functionStart, "CreateShellWindows");
			try
			{
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellDispatch型のインスタンスを取得します。");
				IShellDispatch shellDispatch = GetInstanceFromClsid<IShellDispatch>(Constants.ProgID_Shell, Constants.CLSID_Shell, InternetExplorerProcessMode.FollowInvoker);
				if (shellDispatch == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "GetInstanceFromClsid");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellDispatch型のインスタンスの取得に成功しました。");
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellDispatch.Windowsメソッドを実行します。");
				Object shellWindowsObj = null;
				// Both a failing HRESULT and a null out value are checked, since either leaves
				// nothing to cast.
				Int32 hr = shellDispatch.Windows(out shellWindowsObj);
				if (UnsafeNativeMethods.FAILED(hr))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "shellDispatch.Windows", hr);
					return null;
				}
				if (shellWindowsObj == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "shellDispatch.Windows(out shellWindowsObj)");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellDispatch.Windowsメソッドの処理に成功しました。");

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows型のインスタンスを取得します。");
				// The as cast asks the COM object for IShellWindows and gives null when the object
				// does not provide it.
				IShellWindows shellWindows = shellWindowsObj as IShellWindows;
				if (shellWindows == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "as IShellWindows");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IShellWindows型のインスタンスの取得に成功しました。");

				_trace.TraceInformation(_functionReturnObjectMessage, shellWindows);
				return shellWindows;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "CreateShellWindows");
			}
		}

		#endregion

		#region TerminateInternetExplorer

		/// <summary>
		/// Closes a browser that was already created after a later step has failed. It makes the
		/// window visible, then calls Quit. Failures of either step are only traced, and a null
		/// browser returns at once.
		/// </summary>
		private static void TerminateInternetExplorer(IWebBrowser2 browser)
		{
			_trace.TraceInformation(_functionStart, "TerminateInternetExplorer");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, browser);
				if (browser == null)
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _instanceNullMessage, "TerminateInternetExplorer(browser)");
					return;
				}

				_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドを実行します。");
				if (SetBrowserVisible(browser))
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "SetBrowserVisibleメソッドの処理に成功しました。");
				}
				else
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "SetBrowserVisible", false);
				}

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.Quitメソッドを実行します。");
				Int32 hr = browser.Quit();
				if (UnsafeNativeMethods.SUCCEEDED(hr))
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.Quitメソッドの処理に成功しました。");
				}
				else
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "IWebBrowser2.Quit", hr);
				}
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "TerminateInternetExplorer");
			}
		}

		#endregion

		#region GetHWND

		/// <summary>
		/// Reads the browser's top-level window handle, retrying get_HWND up to retryCount times.
		/// The returned HandleRef keeps the browser reachable while native calls use the handle. An
		/// empty HandleRef with IntPtr.Zero means no valid window was found.
		/// </summary>
		private static HandleRef GetHWND(IWebBrowser2 browser, Int32 retryCount)
		{
			_trace.TraceInformation(_functionStart, "GetHWND");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, browser, retryCount);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しています。");
				if (browser == null) { throw new ArgumentNullException("browser"); }
				// retryCount must be at least 1; both callers in this class pass 60.
				if (retryCount <= 0) { throw new ArgumentOutOfRangeException("retryCount"); }
				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しました。");

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.get_HWNDメソッドを実行します。");
				IntPtr hwnd = IntPtr.Zero;
				for (Int32 i = 0; i < retryCount; i++)
				{
					Int32 hr;
					try
					{
						hr = browser.get_HWND(out hwnd);
					}
					catch (Exception ex)
					{
						_trace.TraceEvent(TraceEventType.Error, 10, _functionExceptionMessage, "get_HWND", ex);
						// The backoff is min(100 × i, 500) ms. Attempt 0 retries at once, attempt
						// 3 waits 300 ms, and attempts 5 onward wait 500 ms; thrown exceptions and
						// failing HRESULTs share the same delay.
						Thread.Sleep(Math.Min(100 * i, 500));
						continue;
					}
					if (UnsafeNativeMethods.SUCCEEDED(hr))
					{
						_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.get_HWNDメソッドの処理に成功しました。pHWND = '{0}', 試行回数 = '{1}'",
							hwnd, i);
						break;
					}
					_trace.TraceEvent(TraceEventType.Warning, 10, "IWebBrowser2.get_HWND に失敗しました。HRESULT = '{0}', hwnd = '{1}', 試行回数 = '{2}'",
						hr, hwnd, i);
					Thread.Sleep(Math.Min(100 * i, 500));
				}
				// A successful call that still reports a zero handle is treated the same as
				// running out of retries.
				if (hwnd == IntPtr.Zero)
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, "IWebBrowser2.get_HWND を繰り返し実行しましたが、ウィンドウハンドルを取得できませんでした。");
					return new HandleRef(null, IntPtr.Zero);
				}
				HandleRef result = new HandleRef(browser, hwnd);
				_trace.TraceInformation("IWebBrowser2.get_HWNDメソッドの処理に成功しました。pHWND = '{0}'", hwnd);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IsWindow関数を実行します。");
				// IsWindow confirms the handle still names an existing window before callers pass
				// it to other window functions.
				if (!UnsafeNativeMethods.IsWindow(result))
				{
					_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "IsWindow", false);
					_trace.TraceEvent(TraceEventType.Warning, 10, "IsWindowの呼び出しでエラーが発生しました。hWnd = '{0}'",
						result.Handle);
					return new HandleRef(null, IntPtr.Zero);
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "IsWindow関数の処理に成功しました。");

				return result;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "GetHWND");
			}
		}

		#endregion

		#region GetInstanceFromClsid

		/// <summary>COMオブジェクトのインスタンスを取得します。</summary>
		private static TComType GetInstanceFromClsid<TComType>(string programId, Guid clsid, InternetExplorerProcessMode processMode)
			where TComType : class
		{
			_trace.TraceInformation(_functionStart, "GetInstanceFromClsid");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, programId, clsid, processMode);

				InternetExplorerProcessMode calculatedProcessMode;

				// processMode matters only on 64-bit Windows. Elsewhere it is forced to
				// FollowInvoker, so no bitness flag is ever set there.
				if (SSEnvironment.Is64OS)
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "X64システムで実行されています。processMode引数を使用します。processMode = '{0}'", processMode);
					calculatedProcessMode = processMode;
				}
				else
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "X64システム以外で実行されています。processMode引数を無視します。FollowInvokerが指定されたものとみなします。");
					calculatedProcessMode = InternetExplorerProcessMode.FollowInvoker;
				}

				// Both local and in-process servers are allowed. Example: Invoke32BitIE on 64-bit
				// Windows gives INPROC_SERVER | LOCAL_SERVER | ACTIVATE_32_BIT_SERVER.
				// FollowInvoker and unknown values clear both bitness flags, leaving just the two
				// server flags.
				CLSCTX clsctx = CLSCTX.INPROC_SERVER | CLSCTX.LOCAL_SERVER;
				switch (calculatedProcessMode)
				{
					case InternetExplorerProcessMode.Invoke32BitIE:
						clsctx |= CLSCTX.ACTIVATE_32_BIT_SERVER;
						break;

					case InternetExplorerProcessMode.Invoke64BitIE:
						clsctx |= CLSCTX.ACTIVATE_64_BIT_SERVER;
						break;

					case InternetExplorerProcessMode.FollowInvoker:
					default:
						clsctx &= ~CLSCTX.ACTIVATE_32_BIT_SERVER;
						clsctx &= ~CLSCTX.ACTIVATE_64_BIT_SERVER;
						break;
				}

				_trace.TraceEvent(TraceEventType.Verbose, 0, "インスタンスを作成します。ProgID = '{0}', CLSID = '{1}'",
					programId, clsid);

				Guid targetClsid;
				// The ProgID is used when it resolves. The clsid argument is the fallback both
				// when the lookup fails and when the ProgID is null or empty.
				if (!string.IsNullOrEmpty(programId))
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "CLSIDFromProgID関数を実行します。programId = '{0}'",
						programId);
					Int32 hr = UnsafeNativeMethods.CLSIDFromProgID(programId, out targetClsid);
					if (UnsafeNativeMethods.FAILED(hr))
					{
						_trace.TraceEvent(TraceEventType.Warning, 10, _functionErrorMessage, "CLSIDFromProgID", hr);
						_trace.TraceEvent(TraceEventType.Warning, 10,
							"CLSIDFromProgIDの呼び出しでエラーが発生しました。programId = '{0}'", programId);
						_trace.TraceEvent(TraceEventType.Verbose, 0, "ProgIDからCLSIDを取得できませんでした。第二引数を使用します。CLSID = '{0}'",
							clsid);
						// 見つからない場合は、引数で受け取ったclsidを使用する。
						targetClsid = clsid;
					}
					else
					{
						_trace.TraceInformation("CLSIDFromProgID関数の処理に成功しました。CLSID = '{0}'", targetClsid);
					}
				}
				else
				{
					_trace.TraceInformation("ProgIDが指定されませんでした。第二引数を使用します。CLSID = '{0}'", clsid);
					targetClsid = clsid;
				}

				_trace.TraceEvent(TraceEventType.Verbose, 0, "CoCreateInstance関数を実行します。CLSID = '{0}', CLSCTX = '{1}'",
					targetClsid, clsctx);

				Object result = null;
				// Creation asks only for IUnknown and relies on the cast below for the wanted
				// interface. A class lacking TComType therefore yields null here rather than a
				// CoCreateInstance error.
				Int32 hr2 = UnsafeNativeMethods.CoCreateInstance(targetClsid, null, clsctx, Constants.IID_IUnknown, out result);
				if (UnsafeNativeMethods.FAILED(hr2))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "CoCreateInstance", hr2);
					_trace.TraceEvent(TraceEventType.Error, 10,
						"CoCreateInstanceの呼び出しでエラーが発生しました。rclsid = '{0}', clsctx = '{1}'",
						targetClsid, clsctx);
					return null;
				}
				if (result == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "CoCreateInstance");
					return null;
				}
				_trace.TraceEvent(TraceEventType.Verbose, 0, "CoCreateInstance関数の処理に成功しました。ProgID = '{0}', CLSID = '{1}'",
					programId, clsid);


				_trace.TraceEvent(TraceEventType.Verbose, 0, "{0}型のインスタンスを取得します。", typeof(TComType));
				// For a COM object the as cast performs a QueryInterface and returns null when the
				// interface is unavailable.
				TComType resultCast = result as TComType;
				if (resultCast == null)
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _instanceNullMessage, "as TComType");
					return null;
				}
				_trace.TraceInformation("{0}型のインスタンスの取得に成功しました。", typeof(TComType));

				return resultCast;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "GetInstanceFromClsid");
			}
		}


		#endregion

		#region SetBrowserVisible

		/// <summary>
		/// Internet Explorerのウィンドウを表示します。
		/// </summary>
		private static bool SetBrowserVisible(IWebBrowser2 browser)
		{
			_trace.TraceInformation(_functionStart, "SetBrowserVisible");
			try
			{
				_trace.TraceData(TraceEventType.Verbose, 0, browser);

				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しています。");
				if (browser == null) { throw new ArgumentNullException("browser"); }
				_trace.TraceEvent(TraceEventType.Verbose, 0, "引数を確認しました。");

				_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.get_Visibleメソッドを実行します。");
				bool visible;
				// Returns true when the window ends up visible or already was. False means reading
				// or setting Visible returned a failing HRESULT, and a null browser throws.
				Int32 hr = browser.get_Visible(out visible);
				if (UnsafeNativeMethods.FAILED(hr))
				{
					_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "get_Visible", hr);
					return false;
				}
				_trace.TraceInformation("IWebBrowser2.get_Visibleメソッドの処理に成功しました。状態は '{0}' でした。", visible);

				// windowが非表示の場合のみ表示に切り替える。
				if (visible == false)
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "IWebBrowser2.set_Visibleメソッドを実行します。");
					hr = browser.put_Visible(true);
					if (UnsafeNativeMethods.FAILED(hr))
					{
						_trace.TraceEvent(TraceEventType.Error, 10, _functionErrorMessage, "set_Visible", hr);
						return false;
					}
					_trace.TraceInformation("IWebBrowser2.set_Visibleメソッドの処理に成功しました。");
				}
				return true;
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "SetBrowserVisible");
			}
		}

		#endregion

		#region GetIEVersion

		/// <summary>Internet Explorerのバージョンを取得します。</summary>
		internal static Version GetIEVersion()
		{
			// 一時キャッシュ。アプリケーション全体で同じものを使用。
			_trace.TraceInformation(_functionStart, "GetIEVersion");
			try
			{
				// Double-checked locking: the unlocked read serves every call after the first. The
				// second check inside the lock stops two threads that both saw null from each
				// creating a control.
				if (_ieVersion != null)
				{
					_trace.TraceEvent(TraceEventType.Verbose, 0, "IEVersionの値はキャッシュされています。IEVersion = '{0}'", _ieVersion);
					return _ieVersion;
				}

				lock (_syncRoot)
				{
					if (_ieVersion != null)
					{
						_trace.TraceEvent(TraceEventType.Verbose, 0, "IEVersionの値はキャッシュされています。IEVersion = '{0}'", _ieVersion);
						return _ieVersion;
					}

					// The version comes from a temporary WinForms WebBrowser control that is
					// disposed right after use. Creating that control requires an STA thread, so
					// the first call must come from one.
					using (System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser())
					{
						// Written inside the lock, so only one value is ever cached.
						_ieVersion = browser.Version;

						return _ieVersion;
					}
				}
			}
			finally
			{
				_trace.TraceInformation(_functionEnd, "GetIEVersion");
			}
		}

		#endregion

		#endregion
	}
}
