using System;
using System.IO;

namespace SELROTEC.Tests.LegacyUtil
{
    /// <summary>
    /// The boot drive the common folders stand on: the folder named by SystemDrive, set here to a
    /// folder under the temp folder when the environment names none.
    /// </summary>
    internal static class TestDrive
    {
        static TestDrive()
        {
            string drive = Environment.GetEnvironmentVariable("SystemDrive");
            if (string.IsNullOrEmpty(drive))
            {
                drive = Path.Combine(Path.GetTempPath(), "selrotec-c");
                Environment.SetEnvironmentVariable("SystemDrive", drive);
            }
            Directory.CreateDirectory(drive);
            Root = drive;
        }

        /// <summary>The boot drive's folder.</summary>
        internal static string Root { get; }

        /// <summary>The sample files of these tests.</summary>
        internal static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "LegacyUtil", "Data", name);
        }
    }
}
