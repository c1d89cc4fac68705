/*
 * Compares Environment.OSVersion with fixed major.minor pairs, and each test first requires the
 * Win32NT platform. The Is... tests match a single version range, while the IsAbove... tests
 * compare Version objects, so any later release also passes.
 */
using System;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 実行中のOSのバージョンを判定します。
    /// </summary>
    /// <remarks>Windows以外のOSでは、すべての判定がfalseを返します。</remarks>
    public static class SSOSVer
    {
        /// <summary>Windows XP(5.1, 5.2)であるかを判定します。</summary>
        public static bool IsWinXP()
        {
            // Minor >= 1 takes in both 5.1 and 5.2 but not 5.0.
            return IsWindows() && Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1;
        }

        /// <summary>Windows Vista(6.0)であるかを判定します。</summary>
        public static bool IsWinVista()
        {
            return IsWindows() && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0;
        }

        /// <summary>Windows XP以降であるかを判定します。</summary>
        public static bool IsAboveWinXP()
        {
            // Version objects compare major first and then minor, so 10.0 also counts as above
            // 5.1, 6.0 and 6.1.
            return IsWindows() && Environment.OSVersion.Version >= new Version(5, 1);
        }

        /// <summary>Windows Vista以降であるかを判定します。</summary>
        public static bool IsAboveWinVista()
        {
            return IsWindows() && Environment.OSVersion.Version >= new Version(6, 0);
        }

        /// <summary>Windows 7以降であるかを判定します。</summary>
        public static bool IsAboveWin7()
        {
            return IsWindows() && Environment.OSVersion.Version >= new Version(6, 1);
        }

        /// <summary>Windows NT系のOSであるかを判定します。</summary>
        private static bool IsWindows()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }
    }
}
