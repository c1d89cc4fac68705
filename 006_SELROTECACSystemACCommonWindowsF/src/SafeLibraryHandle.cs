using System;
using Microsoft.Win32.SafeHandles;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// LoadLibrary で読み込んだモジュールのハンドルです。破棄時に FreeLibrary します。
	/// </summary>
	internal sealed class SafeLibraryHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// P/Invoke の戻り値として作成されます。
		/// </summary>
		public SafeLibraryHandle() : base(true)
		{
		}

		protected override bool ReleaseHandle()
		{
			return UnsafeNativeMethods.FreeLibrary(this.handle);
		}
	}
}
