/*
 * Mirrors the Win32 MSG structure in sequential field order, so native message APIs can read and
 * fill it.
 */
using System;
using System.Runtime.InteropServices;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	/// <summary>
	/// Win32 のウィンドウメッセージ (MSG 構造体) です。
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct MSG
	{
		public IntPtr hwnd;
		public uint message;
		public IntPtr wparam;
		public IntPtr lparam;
		public uint time;
		/// <summary>
		/// The cursor position, stored as x then y ints, matching the native POINT layout.
		/// </summary>
		public int pt_x;
		public int pt_y;
	}
}
