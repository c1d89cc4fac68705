using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// Comctl32.dll の LoadIconWithScaleDown 関数です。
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate int LoadIconWithScaleDownFunc(IntPtr hinst, IntPtr pszName, uint cx, uint cy, out IntPtr phico);
}
