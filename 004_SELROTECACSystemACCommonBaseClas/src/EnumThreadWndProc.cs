using System;

namespace SELROTEC.ACSystem.ACCommon.BaseClass
{
    /// <summary>
    /// EnumThreadWindows で列挙されたウィンドウごとに呼び出されるコールバック
    /// </summary>
    /// <param name="hWnd">列挙されたウィンドウのハンドル</param>
    /// <param name="lParam">EnumThreadWindows に渡された値</param>
    /// <returns>列挙を続ける場合は true</returns>
    internal delegate bool EnumThreadWndProc(IntPtr hWnd, IntPtr lParam);
}
