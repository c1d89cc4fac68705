/*
 * Sequential layout matching the Win32 structure that a launch call fills with the new process and
 * thread handles and their IDs.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// 起動したプロセスの情報 (PROCESS_INFORMATION 構造体) です。
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct PROCESS_INFORMATION
	{
		public IntPtr hProcess;
		public IntPtr hThread;
		public uint dwProcessId;
		public uint dwThreadId;
	}
}
