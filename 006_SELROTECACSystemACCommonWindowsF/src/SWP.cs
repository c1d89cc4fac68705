using System;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// SetWindowPos のフラグです。
	/// </summary>
	[Flags]
	internal enum SWP : uint
	{
		/// <summary>サイズを変更しません。</summary>
		SWP_NOSIZE = 0x0001,
		/// <summary>Z オーダーを変更しません。</summary>
		SWP_NOZORDER = 0x0004,
		/// <summary>ウィンドウをアクティブにしません。</summary>
		SWP_NOACTIVATE = 0x0010
	}
}
