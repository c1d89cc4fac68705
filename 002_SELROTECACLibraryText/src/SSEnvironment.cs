/*
 * Reports two facts about the running environment: whether the OS is 64-bit, taken from
 * Environment, and whether the current Windows identity is in the built-in Administrators role.
 */
using System;
using System.Security.Principal;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// 実行環境の情報を取得します。
    /// </summary>
    public static class SSEnvironment
    {
        /// <summary>
        /// 64ビットOSであるかどうかを取得します。
        /// </summary>
        public static bool Is64OS
        {
            get
            {
                return Environment.Is64BitOperatingSystem;
            }
        }

        /// <summary>
        /// 現在のユーザーが管理者権限で実行しているかどうかを取得します。
        /// </summary>
        public static bool IsAdministrator
        {
            get
            {
                // The identity is disposed after the role check, and each read of the property
                // fetches it again, so the result is not cached.
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    WindowsPrincipal principal = new WindowsPrincipal(identity);
                    return principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }
    }
}
