/*
 * Answers questions about a drive given as a letter, a letter with a colon, or a root path. It
 * builds a System.IO.DriveInfo through GetDriveInfo and maps that drive's DriveType onto
 * SSDriveType. Every predicate goes through GetDriveTypeEx or GetDriveInfo, so a null, empty or
 * rejected drive string counts as a drive that does not exist instead of raising
 * ArgumentException. GetBootDrive stands apart and only reads the SystemDrive environment
 * variable.
 */
using System;
using System.IO;

namespace SELROTEC.ACLibrary.Util
{
    /// <summary>
    /// ドライブの情報を取得します。
    /// </summary>
    /// <remarks>
    /// ドライブは「C」「C:」「C:\」のいずれの形式でも指定できます。
    /// </remarks>
    public static class SSDrive
    {
        /// <summary>
        /// OSが起動したドライブのルートを返します。
        /// </summary>
        /// <returns>起動ドライブのルート(例:「C:\」)</returns>
        /// <remarks>環境変数SystemDriveのドライブにルートの「\」を付けて返します。</remarks>
        public static string GetBootDrive()
        {
            // If SystemDrive is not set, the variable reads as null and the concatenation yields
            // just "\\".
            return Environment.GetEnvironmentVariable("SystemDrive") + "\\";
        }

        /// <summary>
        /// ドライブの種類を返します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>ドライブの種類。ドライブが存在しない場合はNoRootDirectory</returns>
        public static SSDriveType GetDriveTypeEx(string drive)
        {
            DriveInfo info = GetDriveInfo(drive);
            // A null DriveInfo means the string was empty or rejected by DriveInfo, and that is
            // reported the same way as a drive that is not there.
            if (info == null)
            {
                return SSDriveType.NoRootDirectory;
            }

            // Network maps to Remote and CDRom maps to CDROM. Any DriveType value not listed,
            // including DriveType.Unknown, falls through to SSDriveType.Unknown.
            switch (info.DriveType)
            {
                case DriveType.Removable:
                    return SSDriveType.Removable;
                case DriveType.Fixed:
                    return SSDriveType.Fixed;
                case DriveType.Network:
                    return SSDriveType.Remote;
                case DriveType.CDRom:
                    return SSDriveType.CDROM;
                case DriveType.Ram:
                    return SSDriveType.RAMDisk;
                case DriveType.NoRootDirectory:
                    return SSDriveType.NoRootDirectory;
                default:
                    return SSDriveType.Unknown;
            }
        }

        /// <summary>
        /// 固定ドライブであるかどうかを判定します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>固定ドライブならtrue</returns>
        public static bool IsFixed(string drive)
        {
            return GetDriveTypeEx(drive) == SSDriveType.Fixed;
        }

        /// <summary>
        /// ドライブが存在するかどうかを判定します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>存在すればtrue</returns>
        public static bool IsExist(string drive)
        {
            // A drive whose type is Unknown still counts as existing; only NoRootDirectory, which
            // includes an invalid drive string, gives false.
            return GetDriveTypeEx(drive) != SSDriveType.NoRootDirectory;
        }

        /// <summary>
        /// ドライブの準備ができているか(メディアが読める状態か)を判定します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>準備ができていればtrue</returns>
        public static bool IsReady(string drive)
        {
            DriveInfo info = GetDriveInfo(drive);
            // IsReady is read only when info is non-null, so an invalid string gives false instead
            // of throwing.
            return info != null && info.IsReady;
        }

        /// <summary>
        /// フロッピーディスクドライブであるかどうかを判定します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>フロッピーディスクドライブ(リムーバブルのAドライブ、Bドライブ)ならtrue</returns>
        public static bool IsFloppy(string drive)
        {
            if (string.IsNullOrEmpty(drive))
            {
                return false;
            }

            // Only the first character is checked, so "a:\\" and "B" both pass this test, but the
            // drive must also report Removable; a fixed drive A gives false.
            char letter = char.ToUpperInvariant(drive[0]);
            return (letter == 'A' || letter == 'B') && GetDriveTypeEx(drive) == SSDriveType.Removable;
        }

        /// <summary>
        /// ドライブに書き込みができるかどうかを判定します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>準備ができていて、CD-ROMドライブでなければtrue</returns>
        public static bool IsWriteOK(string drive)
        {
            // Readiness is checked first, so a missing drive, or one without media, is reported as
            // not writable before its type is read.
            if (!IsReady(drive))
            {
                return false;
            }

            // CDROM is the only type excluded; no other write test is made.
            return GetDriveTypeEx(drive) != SSDriveType.CDROM;
        }

        /// <summary>
        /// 指定されたドライブのDriveInfoを返します。
        /// </summary>
        /// <param name="drive">ドライブ</param>
        /// <returns>ドライブとして正しくない指定の場合はnull</returns>
        private static DriveInfo GetDriveInfo(string drive)
        {
            if (string.IsNullOrEmpty(drive))
            {
                return null;
            }

            // DriveInfo throws ArgumentException for a string that is not a drive letter or root.
            // That case becomes null, so callers see a nonexistent drive; other exceptions are not
            // caught here.
            try
            {
                return new DriveInfo(drive);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
