/*
 * Collects the P/Invoke declarations that the controls use for windows, menus, modules, common
 * dialogs, shell icons, file associations, the input method editor, COM creation and browser
 * launch, plus two HRESULT tests. HandleRef and SafeHandle parameters keep their owners alive
 * until the call returns. ExactSpelling entries bind to the named export without probing A or W
 * suffixes, and SetLastError entries let callers read Marshal.GetLastWin32Error afterward.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// Win32 API の宣言です。
	/// </summary>
	internal static class UnsafeNativeMethods
	{
		#region HRESULT

		/// <summary>
		/// HRESULT が失敗を示すかどうかを判定します。
		/// </summary>
		/// <param name="hr">HRESULT</param>
		/// <returns>失敗の場合は true</returns>
		public static bool FAILED(int hr)
		{
			// An HRESULT is negative exactly when its severity bit is set. For example, 0x80004005
			// read as an int is negative, so FAILED is true, while S_FALSE, which is 1, still
			// counts as success.
			return hr < 0;
		}

		/// <summary>
		/// HRESULT が成功を示すかどうかを判定します。
		/// </summary>
		/// <param name="hr">HRESULT</param>
		/// <returns>成功の場合は true</returns>
		public static bool SUCCEEDED(int hr)
		{
			return hr >= 0;
		}
		#endregion

		#region user32

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern IntPtr GetSystemMenu(HandleRef hWnd, bool bRevert);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern int EnableMenuItem(HandleRef hMenu, uint uIDEnableItem, uint uEnable);

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern bool DrawMenuBar(HandleRef hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool IsDialogMessage(IntPtr hDlg, ref MSG lpMsg);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern IntPtr SetFocus(HandleRef hWnd);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SWP uFlags);

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern bool SetForegroundWindow(HandleRef hWnd);

		/// <summary>
		/// Waits until the target window has processed the message and returns the window
		/// procedure's result.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Queues the message and returns at once, and false means the message could not be posted.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern bool IsWindow(IntPtr hWnd);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern bool IsWindow(HandleRef hWnd);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern uint GetWindowThreadProcessId(HandleRef hWnd, out uint lpdwProcessId);

		/// <summary>
		/// Every process that registers the same string gets the same message number, so that
		/// number works as a shared message.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegisterWindowMessageW", ExactSpelling = true)]
		public static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern bool AllowSetForegroundWindow(uint dwProcessId);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern bool DestroyIcon(IntPtr hIcon);
		#endregion

		#region kernel32

		[DllImport("kernel32.dll", ExactSpelling = true)]
		public static extern uint GetCurrentThreadId();

		/// <summary>
		/// The SafeLibraryHandle return frees the module through FreeLibrary on release, and an
		/// invalid handle marks a failed load.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern SafeLibraryHandle LoadLibrary(string lpFileName);

		/// <summary>
		/// Export names are ANSI, so the name is marshaled with the ANSI character set. The module
		/// handle must stay open as long as the returned address is used.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
		public static extern IntPtr GetProcAddress(SafeLibraryHandle hModule, string lpProcName);

		[DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool FreeLibrary(IntPtr hModule);

		[DllImport("kernel32.dll", ExactSpelling = true, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool CloseHandle(IntPtr handle);

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern uint WaitForInputIdle(SafeProcessHandle hProcess, uint dwMilliseconds);
		#endregion

		#region comdlg32

		/// <summary>
		/// The SafeHandle points to a native FINDREPLACE buffer, which must stay allocated while
		/// the modeless dialog is open because the dialog keeps using it.
		/// </summary>
		[DllImport("comdlg32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindTextW", ExactSpelling = true)]
		public static extern IntPtr FindText(SafeHandle lpfr);

		[DllImport("comdlg32.dll", CharSet = CharSet.Unicode, EntryPoint = "ReplaceTextW", ExactSpelling = true)]
		public static extern IntPtr ReplaceText(SafeHandle lpfr);

		[DllImport("comdlg32.dll", ExactSpelling = true)]
		public static extern uint CommDlgExtendedError();
		#endregion

		#region shell32

		/// <summary>
		/// Icons returned here, and the hIcon from SHGetFileInfo, belong to the caller and are
		/// freed with DestroyIcon.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "ExtractIconExW", ExactSpelling = true)]
		public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, out IntPtr phiconLarge, out IntPtr phiconSmall, uint nIcons);

		/// <summary>
		/// cbFileInfo must be the marshaled size of SHFILEINFO, and with SHGFI_ICON the icon handle
		/// is written into hIcon.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		/// <summary>
		/// lpResult must have room for MAX_PATH characters, and a return above 32 means an
		/// executable was found.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindExecutableW", ExactSpelling = true)]
		public static extern int FindExecutable(string lpFile, string lpDirectory, StringBuilder lpResult);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "ShellExecuteW", ExactSpelling = true)]
		public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		/// <summary>アイコンを取得します。</summary>
		public const uint SHGFI_ICON = 0x000000100;

		/// <summary>大きいアイコンを取得します。</summary>
		public const uint SHGFI_LARGEICON = 0x000000000;

		/// <summary>
		/// SHGetFileInfo で取得するファイル情報です。
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}
		#endregion

		#region imm32

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern IntPtr ImmGetContext(IntPtr hWnd);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);

		/// <summary>
		/// The buffer length is counted in bytes, and the result is the number of bytes copied. A
		/// zero length asks only for the size needed.
		/// </summary>
		[DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW", ExactSpelling = true)]
		public static extern int ImmGetCompositionString(InputMethodContextHandle hIMC, uint dwIndex, byte[] lpBuf, int dwBufLen);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmGetConversionStatus(InputMethodContextHandle hIMC, out uint lpfdwConversion, out uint lpfdwSentence);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmGetOpenStatus(InputMethodContextHandle hIMC);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmNotifyIME(InputMethodContextHandle hIMC, uint dwAction, uint dwIndex, uint dwValue);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmSetOpenStatus(InputMethodContextHandle hIMC, bool fOpen);

		[DllImport("imm32.dll", ExactSpelling = true)]
		public static extern bool ImmSetConversionStatus(InputMethodContextHandle hIMC, uint fdwConversion, uint fdwSentence);

		[DllImport("imm32.dll", EntryPoint = "ImmSetCompositionStringW", ExactSpelling = true)]
		public static extern bool ImmSetCompositionString(InputMethodContextHandle hIMC, uint dwIndex, IntPtr lpComp, uint dwCompLen, IntPtr lpRead, uint dwReadLen);
		#endregion

		#region ole32

		/// <summary>
		/// Returns an HRESULT, which should be checked with FAILED before the CLSID is used.
		/// </summary>
		[DllImport("ole32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern int CLSIDFromProgID(string lpszProgID, out Guid lpclsid);

		/// <summary>
		/// LPStruct passes each Guid by pointer, as the native REFCLSID and REFIID parameters
		/// expect. The created object comes back in ppv as its IUnknown when the HRESULT succeeds.
		/// </summary>
		[DllImport("ole32.dll", ExactSpelling = true)]
		public static extern int CoCreateInstance(
			[In, MarshalAs(UnmanagedType.LPStruct)] Guid rclsid,
			[MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter,
			CLSCTX dwClsContext,
			[In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
			[MarshalAs(UnmanagedType.IUnknown)] out object ppv);
		#endregion

		#region ieframe

		/// <summary>
		/// cbSize in the info struct must be set to the struct's size before the call. On success
		/// the returned process and thread handles belong to the caller and need CloseHandle, for
		/// example through SafeProcessHandle and SafeThreadHandle.
		/// </summary>
		[DllImport("ieframe.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern int IELaunchURL(string pszUrl, ref PROCESS_INFORMATION pProcInfo, ref IELAUNCHURLINFO lpInfo);
		#endregion
	}
}
