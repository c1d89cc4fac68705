/*
 * Tests where SSCommonFolder places the shared folders. All of them hang off the boot drive
 * reported by SSDrive.GetBootDrive, which here is TestDrive.Root. ProgramFilesX64 comes from the
 * ProgramW6432 variable and otherwise falls back to a folder under that root. The constructor only
 * checks that TestDrive.Root is set, because every expected path is built from it.
 */
using System;
using System.IO;
using System.Text;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    public class SSCommonFolderTest
    {
        public SSCommonFolderTest()
        {
            Assert.NotNull(TestDrive.Root);
        }

        [Fact]
        public void CommonFolders_StandOnTheBootDrive_AndTheDataFolderTakesALog()
        {
            // The boot drive ends with a backslash, so folder names are appended without another
            // one.
            string boot = TestDrive.Root + "\\";
            Assert.Equal(boot, SSDrive.GetBootDrive());
            Assert.Equal(boot + "TKCSYS", SSCommonFolder.DataFolder);
            Assert.Equal(boot + "TKCWIN\\TKCPRG", SSCommonFolder.SharedFolder);
            Assert.Equal(boot + "SELROTEC", SSCommonFolder.BinFolder);
            Assert.Equal(boot + "TKCTMP", SSCommonFolder.TempFolder);
            Assert.Equal(boot + "TKCWIN", SSCommonFolder.CompanyRootFolder);
            Assert.Equal(Path.Combine(boot + "TKCWIN", "OMS"), SSCommonFolder.OMSDir);

            // As the program writes its CTS log: DataFolder\ErrorLog\CTS_<ID>.log
            DirectoryInfo logDir = new DirectoryInfo(Path.Combine(SSCommonFolder.DataFolder, "ErrorLog"));
            Directory.CreateDirectory(logDir.FullName);
            // The path is built with backslashes as the program builds it; reading it back through
            // Path.Combine shows the file landed under the DataFolder.
            string path = string.Concat(logDir.FullName, "\\CTS_", "TEST", ".log");
            File.WriteAllText(path, "[log]", Encoding.UTF8);
            Assert.Equal("[log]", File.ReadAllText(Path.Combine(TestDrive.Root, "TKCSYS", "ErrorLog", "CTS_TEST.log")));
        }

        [Fact]
        public void GetAllUsersAppDataFolder_AddsTheGivenPathOnlyWhenThereIsOne()
        {
            string root = SSDrive.GetBootDrive() + "TKCWIN";
            // Null and empty both give the bare TKCWIN root; any other value is appended after a
            // backslash.
            Assert.Equal(root, SSCommonFolder.GetAllUsersAppDataFolder(null));
            Assert.Equal(root, SSCommonFolder.GetAllUsersAppDataFolder(""));
            Assert.Equal(root + "\\ACCommon", SSCommonFolder.GetAllUsersAppDataFolder("ACCommon"));
        }

        [Fact]
        public void ProgramFilesX64_TakesProgramW6432_ThenTheSystemDrive()
        {
            // The variable is process-wide, so its old value is put back in finally even when an
            // assertion fails.
            string saved = Environment.GetEnvironmentVariable("ProgramW6432");
            try
            {
                // No shell known folder and no registry value on this machine: the environment decides.
                Environment.SetEnvironmentVariable("ProgramW6432", "/opt/programs");
                Assert.Equal("/opt/programs", SSCommonFolder.ProgramFilesX64);

                Environment.SetEnvironmentVariable("ProgramW6432", null);
                // With the variable removed, the path falls back to "Program Files" under the test
                // root.
                Assert.Equal(TestDrive.Root + "\\Program Files", SSCommonFolder.ProgramFilesX64);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramW6432", saved);
            }
        }
    }
}
