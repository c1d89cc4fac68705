using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// IELaunchURL に渡す起動情報 (IELAUNCHURLINFO 構造体) です。
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IELAUNCHURLINFO
	{
		public uint cbSize;
		public uint dwCreationFlags;
		public uint dwLaunchOptionFlags;
	}
}
