using System;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// プロセスのハンドルです。破棄時に CloseHandle します。
	/// </summary>
	internal sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// 空のハンドルを作成します。値は <see cref="InitialSetHandle"/> で設定します。
		/// </summary>
		public SafeProcessHandle() : base(true)
		{
		}

		/// <summary>
		/// API から受け取ったハンドルを設定します。
		/// </summary>
		/// <param name="h">ハンドル</param>
		public void InitialSetHandle(IntPtr h)
		{
			this.SetHandle(h);
		}

		protected override bool ReleaseHandle()
		{
			return UnsafeNativeMethods.CloseHandle(this.handle);
		}
	}
}
