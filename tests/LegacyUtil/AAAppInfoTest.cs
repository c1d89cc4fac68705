/*
 * Tests AAAppInfo, which gathers a program's name, version, command line, icon and install state
 * from the sample files. The constructor copies those files into place under TestDrive, creates
 * empty program files in a temporary working folder and makes that folder the current directory,
 * and Dispose puts the old directory back. xUnit builds a new instance for each test, so the
 * copies are fresh every time and a value one test writes into wmenu.ini does not reach another.
 */
using System;
using System.IO;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    /// <summary>
    /// Installed-program information from wmenu.ini (shared folder), sysinfov.dat (data folder) and
    /// _version.selrotec (working folder), all from the sample files.
    /// </summary>
    public class AAAppInfoTest : IDisposable
    {
        private readonly string _savedDir = Environment.CurrentDirectory;
        private readonly string _work = Path.Combine(Path.GetTempPath(), "selrotec-appinfo");
        private readonly string _wmenu;

        public AAAppInfoTest()
        {
            Assert.NotNull(TestDrive.Root);
            Directory.CreateDirectory(SSCommonFolder.SharedFolder);
            Directory.CreateDirectory(SSCommonFolder.DataFolder);
            _wmenu = SSCommonFolder.SharedFolder + "\\wmenu.ini";
            // Copying with overwrite set restores wmenu.ini, undoing the ExeNameXP that the first
            // test writes into it.
            File.Copy(TestDrive.DataFile("wmenu.ini"), _wmenu, true);
            File.Copy(TestDrive.DataFile("sysinfov.dat"), SSCommonFolder.DataFolder + "\\sysinfov.dat", true);

            // The working folder holds the version file, the check file and the programs that
            // sysinfov.dat names ("C:OLDAP" is a name relative to the working folder here).
            Directory.CreateDirectory(_work);
            File.Copy(TestDrive.DataFile("_version.selrotec"), Path.Combine(_work, "_version.selrotec"), true);
            foreach (string name in new[] { "OLDAP.CHK", "C:OLDAP.EXE", "C:SYSAP.EXE", "NEWAP.EXE" })
            {
                // Empty files are enough, since the tests only need these paths to exist for the
                // install checks.
                File.WriteAllText(Path.Combine(_work, name), "");
            }
            // CurrentDirectory is process-wide, which is why Dispose restores it.
            Environment.CurrentDirectory = _work;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _savedDir;
        }

        private static AAAppInfo Info(string programID)
        {
            AAAppInfo info = new AAAppInfo();
            info.ProgramID = programID;
            return info;
        }

        [Fact]
        public void MenuProgram_NamesVersionIconAndInstallState()
        {
            string exe = Path.Combine(_work, "NEWAP.EXE");
            // Pointing NEWAP's ExeNameXP at a file that exists is what makes it installed; its
            // command line is that path plus " /S".
            SSIniFile.WriteValue("NEWAP", "ExeNameXP", exe, _wmenu);

            AAAppInfo info = Info("NEWAP");
            Assert.True(info.IsInstalled);
            Assert.Equal("新業務", info.AppName);
            Assert.Equal("2016年03月版2", info.Version.VersionString);
            Assert.Equal("平成28年3月版", info.Version.DispVersionString);
            Assert.Equal(exe + " /S", info.CmdLine);
            Assert.Equal("NEWAP.ICO", info.IConName);
            Assert.Equal(2, info.IConIndex);
        }

        [Fact]
        public void NewerSysinfoRecord_WinsOverTheMenu()
        {
            // wmenu.ini says 2014年10月版1, sysinfov.dat 第15.04版 (its name in Shift-JIS).
            AAAppInfo info = Info("oldap");
            // The lower-case ID still finds the OLDAP entries, and the newer sysinfov.dat record
            // supplies the name, version and command line.
            Assert.Equal("旧業務システム", info.AppName);
            Assert.Equal("2015年04月版", info.Version.VersionString);
            Assert.Equal("2015年04月版", info.Version.DispVersionString);
            Assert.Equal("C:OLDAP", info.CmdLine);
            Assert.True(info.IsInstalled);
        }

        [Fact]
        public void MenuProgramWithoutItsFile_IsNotInstalled_AndUnknownIDsNeither()
        {
            // NEWAP's ExeNameXP is empty in the sample, and its older sysinfov.dat record loses.
            Assert.False(Info("NEWAP").IsInstalled);
            // An ID found in neither file is not installed and has an empty AppName rather than
            // null.
            Assert.False(Info("NOAP").IsInstalled);
            Assert.Equal("", Info("NOAP").AppName);
        }

        [Fact]
        public void GetProgramIDs_ListsTitledMenuSectionsAndInstalledRecordsOnce()
        {
            // Each ID is listed once, in this order, though some have entries in both files.
            Assert.Equal(new[] { "OLDAP", "NEWAP", "SYSAP" }, AAAppInfo.GetProgramIDs());
        }

        [Fact]
        public void EmptyProgramID_ReadsTheOwnVersionFile()
        {
            // An empty ProgramID, like a new AAAppInfo with no ID set, reads _version.selrotec
            // from the working folder, counts as installed and has no command line.
            AAAppInfo info = Info("");
            Assert.Equal("2016年03月版A", info.Version.VersionString);
            Assert.True(info.IsInstalled);
            Assert.Equal("2016年03月版A", new AAAppInfo().Version.VersionString);
            Assert.Equal("", new AAAppInfo().CmdLine);
        }
    }
}
