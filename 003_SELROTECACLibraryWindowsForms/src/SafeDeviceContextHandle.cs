/*
 * Wraps a Win32 device context in a SafeHandle so that disposal or finalization releases it with
 * ReleaseDC. For a zero window, GetDC lets the marshaller build the handle through the
 * parameterless constructor, which leaves the stored window at zero. For any other window, the
 * constructor calls GetDC itself and records the window. ReleaseHandle passes back that stored
 * window.
 */
#region Using
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
#endregion

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// デバイスコンテキストを表すハンドル
    /// </summary>
    internal sealed class SafeDeviceContextHandle :
        SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// The window the DC was taken from; ReleaseDC must get this same window, and zero means
        /// the desktop.
        /// </summary>
        private IntPtr _hwnd;

        [DllImport("User32.dll", EntryPoint = "GetDC", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        private static extern IntPtr GetDCIntPtr([MarshalAs(UnmanagedType.SysInt)] IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "GetDC", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        private static extern  SafeDeviceContextHandle GetDCSafeDeviceContextHandle([MarshalAs(UnmanagedType.SysInt)] IntPtr hWnd);

        [DllImport("User32.dll", EntryPoint = "ReleaseDC", CharSet = CharSet.Unicode, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int ReleaseDC(
            [MarshalAs(UnmanagedType.SysInt)] IntPtr hWnd,
            [MarshalAs(UnmanagedType.SysInt)] IntPtr hDC);

        /// <summary>
        /// The interop marshaller needs this constructor to create the instance returned by
        /// GetDCSafeDeviceContextHandle.
        /// </summary>
        private SafeDeviceContextHandle()
            : base(true)
        {
            _hwnd = IntPtr.Zero;
        }

        private SafeDeviceContextHandle(IntPtr hWnd)
            : base(true)
        {
            SetHandle(GetDCIntPtr(hWnd));
            _hwnd = hWnd;
        }

        protected override bool ReleaseHandle()
        {
            // ReleaseDC returns 1 when the DC is released and 0 otherwise, so a zero result
            // reports failure to the SafeHandle.
            return ReleaseDC(this._hwnd, base.handle) != 0;
        }

        /// <summary>
        /// ウィンドウのデバイスコンテキストを取得する
        /// </summary>
        /// <param name="hWnd">ウィンドウハンドル；0の場合はデスクトップを指定する</param>
        /// <returns>デバイスコンテキストを表すハンドル</returns>
        public static SafeDeviceContextHandle GetDC(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return GetDCSafeDeviceContextHandle(IntPtr.Zero);
            }
            else
            {
                return new SafeDeviceContextHandle(hWnd);
            }
        }
    }
}
