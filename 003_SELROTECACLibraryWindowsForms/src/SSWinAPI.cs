/*
 * Static helpers over native window calls: discarding queued key messages, forcing a window to the
 * foreground, reading a window's caption and class name, and finding a top-level window by class
 * name and caption prefix. FindWindow passes a parameter object through EnumWindows by way of a
 * GCHandle, and EnumFindWindowProc reads and writes that object for each window using GetClassName
 * and GetWindowText. SetForgroundWindowEx changes the foreground lock timeout and the thread input
 * attachment, and undoes both in finally blocks.
 */
namespace SELROTEC.ACLibrary.Windows.Forms
{
    using System;

    using System.Runtime.InteropServices;
    using System.Text;


    /// <summary>
    /// SSWinAPI の概要の説明です。
    /// </summary>
    public class SSWinAPI
    {
        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private SSWinAPI()
        {
        }


		/// <summary>
		/// Carries the search criteria into the EnumWindows callback and the found handle out of
		/// it. The handle stays IntPtr.Zero when nothing matches.
		/// </summary>
		private class FindWindowParam
		{
			private IntPtr _windowHandle;
			private string _className;
			private string _caption;

			public IntPtr WindowHandle
			{
				get { return this._windowHandle; }
				set { this._windowHandle = value; }
			}
			public string ClassName
			{
				get { return this._className; }
				set { this._className = value; }
			}
			public string Caption
			{
				get { return this._caption; }
				set { this._caption = value; }
			}

			public FindWindowParam()
			{
				this._windowHandle = IntPtr.Zero;
				this._className = null;
				this._caption = null;
			}
		}
		
		public static void ClearKeyBuf(IntPtr handle)
        {
			const uint WM_KEYFIRST = 0x0100;
			const uint WM_KEYLAST = 0x0108;
			const uint PM_REMOVE = 0x0001;

			UnsafeNativeMethods.MSGAPI msg = new UnsafeNativeMethods.MSGAPI();
			// PeekMessage with PM_REMOVE takes one message in the WM_KEYFIRST to WM_KEYLAST range
			// off the calling thread's queue on each pass. The loop ends when none is left.
			// Passing IntPtr.Zero matches any window of the thread.
			while(UnsafeNativeMethods.PeekMessage(ref msg, handle, 
				WM_KEYFIRST, 
				WM_KEYLAST,
				PM_REMOVE));
        }


		#region フォーカスセット？？

        /// <summary>
        /// 指定したウィンドウを前面に持ってきてフォーカスを与えます。
        /// </summary>
        /// <param name="windowHandle">ウィンドウハンドル</param>
        /// <returns>True - 成功</returns>
        public static bool SetForgroundWindowEx(IntPtr windowHandle)
        {
            //	ウィンドウハンドルが不正な場合、終了します。
            if (windowHandle == IntPtr.Zero || !UnsafeNativeMethods.IsWindow(windowHandle))
            {
                return false;
            }

            //	既に指定されたウィンドウが選択されている場合、即終了。
            if (UnsafeNativeMethods.GetForegroundWindow() == windowHandle)
            {
                return true;
            }

            //	切り替え対象のスレッドのプロセスを取得します。
            uint foregroundThreadID = 0;
			// The value returned for the foreground window is what the attach and detach calls
			// use. They run only when it differs from the current thread id, so each attach is
			// paired with a detach.
			uint foregroundProccessID = UnsafeNativeMethods.GetWindowThreadProcessId(UnsafeNativeMethods.GetForegroundWindow(), out foregroundThreadID);

            //	今実行している自分のスレッドのプロセスを取得します。
            uint currentThreadID = UnsafeNativeMethods.GetCurrentThreadId();

            //	切り替え対象のプロセスと、実行中のプロセスのスレッドを結合します。結合しないと、他プロセスの入力状態を取得できません。
            if (foregroundProccessID != currentThreadID)
            {
                UnsafeNativeMethods.AttachThreadInput(currentThreadID, foregroundProccessID, true);
            }
            try
            {
                // The saved lock timeout is kept in unmanaged memory because
                // SPI_GETFOREGROUNDLOCKTIMEOUT writes through a pointer.
                IntPtr result = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
                try
                {
                    //	前面に表示したい場合にオブジェクトがタスクバーの先頭に転送されたようにフラッシングを抑制するために、現在の設定を保存しておく。
                    UnsafeNativeMethods.SystemParametersInfo(
                        UnsafeNativeMethods.SPI.SPI_GETFOREGROUNDLOCKTIMEOUT, 0, 
                        result,
                        UnsafeNativeMethods.SPIF.None);
                    // The nested finally blocks restore the timeout before freeing the buffer that
                    // holds it, then detach input, so each step is undone even if a call throws.
                    // The restore reads the saved value as Int32 and widens it through uint, so
                    // 0x80000000 becomes 2147483648 rather than a negative pointer value.
                    try
                    {
                        //	前面に表示するプロセス変更を一時的に変更
                        UnsafeNativeMethods.SystemParametersInfo(
                            UnsafeNativeMethods.SPI.SPI_SETFOREGROUNDLOCKTIMEOUT, 0, IntPtr.Zero,
                            UnsafeNativeMethods.SPIF.None);

                        // The handle is checked again because the window can be destroyed after
                        // the first check.
                        if (UnsafeNativeMethods.IsWindow(windowHandle))
                        {
                            //	アイコン状態になっている場合、ウィンドウを復元します。
                            if (UnsafeNativeMethods.IsIconic(windowHandle))
                            {
                                UnsafeNativeMethods.OpenIcon(windowHandle);
                            }

                            //	指定されたウィンドウの表示を最前面にします
                            UnsafeNativeMethods.BringWindowToTop(windowHandle);

                            //	指定したウィンドウをフォアグランドに持ってきて、アクティブにします。
                            UnsafeNativeMethods.SetForegroundWindow(windowHandle);
                        }
                    }
                    finally
                    {
                        //	変更したプロセス変更の状態を戻します。
                        UnsafeNativeMethods.SystemParametersInfo(
                            UnsafeNativeMethods.SPI.SPI_SETFOREGROUNDLOCKTIMEOUT, 0,
                            new IntPtr((long)(uint)Marshal.ReadInt32(result)),
                            UnsafeNativeMethods.SPIF.None);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(result);
                }
            }
            finally
            {
                //	スレッドを切り離します。
                if (foregroundProccessID != currentThreadID)
                {
                    UnsafeNativeMethods.AttachThreadInput(currentThreadID, foregroundProccessID, false);
                }
            }

            // Success is judged by the actual foreground window afterwards, since
            // SetForegroundWindow can be refused.
            return UnsafeNativeMethods.GetForegroundWindow() == windowHandle;
        }
		#endregion



		#region WindowsAPI
		
		internal static string GetWindowText(IntPtr windowHandle)
		{
			int textLength = UnsafeNativeMethods.GetWindowTextLength(windowHandle);

			// A zero or negative length yields null, so an empty caption comes back as null, not
			// as an empty string.
			if (textLength <= 0)
			{
				return null;
			}

			// Reserves one extra slot for the terminating null character.
			StringBuilder sb = new StringBuilder(textLength + 1);
			
            if (UnsafeNativeMethods.GetWindowText(windowHandle, sb, sb.Capacity) == 0)
            {
                return null;
            }

            return sb.ToString();
		}

		private static string GetClassNameInner(IntPtr windowHandle, int bufferSize)
		{
			StringBuilder sb = new StringBuilder(bufferSize);

			int dwResult = UnsafeNativeMethods.GetClassName(windowHandle, sb, sb.Capacity);
			if (dwResult == 0)
			{
				return null;
			}

			// A result that reaches bufferSize - 1 may be truncated, so the call repeats with
			// double the buffer. With 250, names of up to 248 characters are returned directly,
			// and a 249-character name is read again with 500.
			if (dwResult < (bufferSize - 1))
			{
				return sb.ToString();
			}

			return GetClassNameInner(windowHandle, bufferSize * 2);
		}

		internal static string GetClassName(IntPtr windowHandle)
		{
			return GetClassNameInner(windowHandle, 250);
		}

		public static IntPtr FindWindow(string className, string caption)
		{
			// Only className is required. A null or empty caption matches the first window of that
			// class.
			if (className == null) throw new ArgumentNullException("className", "classNameはnullを指定できません。");
			if (className.Length <= 0) throw new ArgumentException("classNameに空文字は指定できません。", "className");

            FindWindowParam FindWndParam = new FindWindowParam();
            FindWndParam.ClassName = className;
            FindWndParam.Caption = caption;
            FindWndParam.WindowHandle = IntPtr.Zero;

			// The GCHandle gives the managed parameter object an IntPtr form that can pass through
			// EnumWindows and back into the callback. It is freed in finally once enumeration
			// ends.
			GCHandle gch = GCHandle.Alloc(FindWndParam);
			try
			{
                UnsafeNativeMethods.EnumWindows(new UnsafeNativeMethods.EnumWindowsProc(EnumFindWindowProc), GCHandle.ToIntPtr(gch));
                // EnumWindows has finished at this point, so the handle set by the callback is
                // final.
                return ((FindWindowParam)gch.Target).WindowHandle;
			}
			finally
			{
				gch.Free();
			}
		}

		private static bool EnumFindWindowProc(IntPtr windowHandle, IntPtr pFindWndParam)
		{
			GCHandle gch = GCHandle.FromIntPtr(pFindWndParam);
			FindWindowParam FindWndParam = (FindWindowParam)gch.Target;

			string className = GetClassName(windowHandle);
			// Class names are compared ordinally, ignoring case. A null class name never equals
			// the non-empty search name.
			if (string.Compare(className, FindWndParam.ClassName, StringComparison.OrdinalIgnoreCase) == 0)
			{
				if (FindWndParam.Caption == null || FindWndParam.Caption.Length <= 0)
				{
					FindWndParam.WindowHandle = windowHandle;
					// Returning false stops EnumWindows at the first match; returning true moves
					// on to the next window.
					return false;
				}

				// The caption match is a case-insensitive prefix test, so "report" matches "Report
				// - 1".
				string caption = GetWindowText(windowHandle);
				if (caption != null && caption.StartsWith(FindWndParam.Caption, StringComparison.OrdinalIgnoreCase))
				{
					FindWndParam.WindowHandle = windowHandle;
					return false;
				}
			}

			return true;
		}
		#endregion

	}
}
