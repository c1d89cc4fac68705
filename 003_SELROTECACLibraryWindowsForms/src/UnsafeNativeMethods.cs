/*
 * Declares Win32 structures, enums, a callback type and P/Invoke entry points, grouped by DLL.
 * user32 covers messages, carets, painting, and window lookup and activation; gdi32 covers
 * regions; imm32 covers IME composition; kernel32 covers threads and device I/O. shlwapi and ole32
 * supply drive numbers and COM creation. The structs use sequential layout, so their field order
 * is their native layout.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACLibrary.Windows.Forms
{
	/// <summary>
	/// コントロールが使用するWindows APIの宣言です。
	/// </summary>
	internal static class UnsafeNativeMethods
	{
		#region 定数
		/// <summary>文字入力。</summary>
		public const int WM_CHAR = 0x0102;
		/// <summary>IMEの変換状態の変更。</summary>
		public const int WM_IME_COMPOSITION = 0x010F;
		/// <summary>確定文字列。</summary>
		public const uint GCS_RESULTSTR = 0x0800;
		/// <summary>ウィンドウスタイル。</summary>
		public const int GWL_STYLE = -16;
		/// <summary>GetAncestor で親ウィンドウを取得する。</summary>
		public const uint GA_PARENT = 1;
		#endregion

		#region 構造体・列挙型
		/// <summary>矩形。</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			/// <summary>
			/// Right and Bottom come from Rectangle.Right and Bottom (X+Width, Y+Height), so the
			/// far edges are exclusive as in a Win32 RECT: Rectangle(10, 20, 30, 40) gives 10, 20,
			/// 40, 60.
			/// </summary>
			public RECT(Rectangle r)
			{
				left = r.Left;
				top = r.Top;
				right = r.Right;
				bottom = r.Bottom;
			}
		}

		/// <summary>メッセージ。</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct MSGAPI
		{
			/// <summary>
			/// Field order must match the native MSG; the point is laid out as two ints, ptX then
			/// ptY, in place of a POINT member.
			/// </summary>
			public IntPtr hwnd;
			public uint message;
			public IntPtr wParam;
			public IntPtr lParam;
			public uint time;
			public int ptX;
			public int ptY;
		}

		/// <summary>WM_NOTIFY の通知ヘッダ。</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NMHDR
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
		}

		/// <summary>SCSIパススルー要求。</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SCSI_PASS_THROUGH
		{
			/// <summary>
			/// Field order and sizes must match the native SCSI_PASS_THROUGH layout;
			/// DataBufferOffset is pointer-sized, so the struct size differs between 32-bit and
			/// 64-bit processes.
			/// </summary>
			public ushort Length;
			public byte ScsiStatus;
			public byte PathId;
			public byte TargetId;
			public byte Lun;
			public byte CdbLength;
			public byte SenseInfoLength;
			public byte DataIn;
			public uint DataTransferLength;
			public uint TimeOutValue;
			public IntPtr DataBufferOffset;
			public uint SenseInfoOffset;
			/// <summary>
			/// ByValArray embeds exactly 16 bytes, so Cdb must be allocated with 16 elements before
			/// the call; a shorter array makes marshaling throw ArgumentException.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] Cdb;
		}

		/// <summary>SCSIパススルー要求とそのバッファ。</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SCSI_PASS_THROUGH_WITH_BUFFERS
		{
			public SCSI_PASS_THROUGH Spt;
			/// <summary>
			/// The offsets stored in Spt are counted from the start of this struct, so the
			/// positions of SenseBuf and DataBuf follow from this field order; Filler shifts both,
			/// and moving any field changes them.
			/// </summary>
			public uint Filler;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] SenseBuf;
			/// <summary>
			/// SenseBuf and DataBuf need exactly 32 and 512 elements, for the same marshaling
			/// reason as Cdb.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
			public byte[] DataBuf;
		}

		/// <summary>SystemParametersInfo の操作。</summary>
		public enum SPI : uint
		{
			SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000,
			SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001,
		}

		/// <summary>SystemParametersInfo の更新フラグ。</summary>
		[Flags]
		public enum SPIF : uint
		{
			/// <summary>
			/// The flags combine with |; None means the change is neither written to the user
			/// profile nor broadcast.
			/// </summary>
			None = 0,
			SPIF_UPDATEINIFILE = 0x01,
			SPIF_SENDCHANGE = 0x02,
		}

		/// <summary>EnumWindows のコールバック。</summary>
		public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);
		#endregion

		#region user32
		/// <summary>
		/// CharSet.Auto binds the Unicode SendMessageW on current Windows; the overloads differ
		/// only in how lParam is marshaled, and HandleRef keeps the owning object alive until the
		/// call returns.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, ref RECT lParam);
		/// <summary>
		/// The delegate is marshaled as a function pointer, so it must stay referenced for as long
		/// as the control can call it, or it may be collected.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, EditWordBreakProc lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		public static extern bool IsWindowUnicode(HandleRef hWnd);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
		/// <summary>
		/// A zero hBitmap gives a solid caret of nWidth by nHeight pixels; the new caret starts
		/// hidden, so ShowCaret must follow it.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool CreateCaret(HandleRef hWnd, IntPtr hBitmap, int nWidth, int nHeight);
		[DllImport("user32.dll")]
		public static extern bool ShowCaret(HandleRef hWnd);
		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(int nIndex);
		[DllImport("user32.dll")]
		public static extern int GetUpdateRgn(IntPtr hWnd, IntPtr hRgn, bool bErase);
		[DllImport("user32.dll")]
		public static extern bool ValidateRect(IntPtr hWnd, ref RECT lpRect);
		[DllImport("user32.dll")]
		public static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, ref RECT prcScroll, ref RECT prcClip, IntPtr hrgnUpdate, ref RECT prcUpdate, uint flags);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PeekMessage(ref MSGAPI lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);
		[DllImport("user32.dll")]
		public static extern bool IsWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll")]
		public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
		[DllImport("user32.dll")]
		public static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);
		[DllImport("user32.dll")]
		public static extern bool SystemParametersInfo(SPI uiAction, uint uiParam, IntPtr pvParam, SPIF fWinIni);
		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool OpenIcon(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool BringWindowToTop(IntPtr hWnd);
		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetWindowTextLength(IntPtr hWnd);
		/// <summary>
		/// nMaxCount includes the terminator, so the builder needs GetWindowTextLength + 1
		/// characters to hold the whole title.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
		/// <summary>
		/// The callback returns true to continue and false to stop; the delegate must stay
		/// reachable until EnumWindows returns.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
		[DllImport("user32.dll")]
		public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);
		[DllImport("user32.dll")]
		public static extern bool EnumThreadWindows(uint dwThreadId, EnumWindowsProc lpfn, IntPtr lParam);
		[DllImport("user32.dll")]
		public static extern IntPtr GetAncestor(IntPtr hwnd, uint gaFlags);
		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
		public static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);
		#endregion

		#region gdi32
		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(SafeDeviceContextHandle hdc, int nIndex);
		/// <summary>
		/// The caller owns the returned region handle and must free it with DeleteObject.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		[DllImport("gdi32.dll")]
		public static extern bool RectInRegion(IntPtr hrgn, ref RECT lprc);
		#endregion

		#region imm32
		/// <summary>
		/// Every context obtained from ImmGetContext must be handed back with ImmReleaseContext on
		/// the same window.
		/// </summary>
		[DllImport("imm32.dll")]
		public static extern IntPtr ImmGetContext(IntPtr hWnd);
		[DllImport("imm32.dll")]
		public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
		[DllImport("imm32.dll")]
		public static extern int ImmGetOpenStatus(IntPtr hIMC);
		/// <summary>
		/// The W entry point fills lpBuf with UTF-16 and returns a size in bytes; calling it with
		/// dwBufLen 0 returns the size needed.
		/// </summary>
		[DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW")]
		public static extern int ImmGetCompositionString(IntPtr hIMC, uint dwIndex, byte[] lpBuf, int dwBufLen);
		[DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringA")]
		public static extern int ImmGetCompositionString(IntPtr hIMC, uint dwIndex, IntPtr lpBuf, uint dwBufLen);
		#endregion

		#region kernel32
		/// <summary>
		/// Computes nNumber*nNumerator/nDenominator with a 64-bit intermediate and rounding, so
		/// MulDiv(10, 96, 72) is 13; it returns -1 on overflow or a zero denominator.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);
		[DllImport("kernel32.dll")]
		public static extern uint GetCurrentThreadId();
		/// <summary>
		/// A failed open returns an invalid SafeFileHandle, and because SetLastError is set,
		/// Marshal.GetLastWin32Error gives the reason.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, ref SCSI_PASS_THROUGH_WITH_BUFFERS lpInBuffer, uint nInBufferSize, ref SCSI_PASS_THROUGH_WITH_BUFFERS lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);
		#endregion

		#region shlwapi / ole32
		/// <summary>
		/// Returns 0 for A: through 25 for Z:, or -1 when the path has no drive letter.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
		public static extern int PathGetDriveNumber(string pszPath);
		[DllImport("ole32.dll")]
		public static extern int CoCreateInstance([In, MarshalAs(UnmanagedType.LPStruct)] Guid rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, CLSCTX dwClsContext, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

		/// <summary>HRESULT が失敗を示すかを返します。</summary>
		public static bool FAILED(int hr)
		{
			// An HRESULT with the severity bit set is negative as an int, so S_OK (0) and S_FALSE
			// (1) both count as success.
			return hr < 0;
		}
		#endregion
	}
}
