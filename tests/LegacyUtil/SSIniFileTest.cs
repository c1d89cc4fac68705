/*
 * Tests SSIniFile on Shift-JIS INI files: how ReadValue matches sections and keys and cleans
 * values, when the default comes back, and how WriteValue creates, replaces and adds keys. Each
 * test starts with no file, because xUnit builds a new instance per test and the constructor
 * deletes the fixed path.
 */
using System.IO;
using System.Text;
using SELROTEC.ACLibrary.Util;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    /// <summary>The INI rules that installed-program information and the dial-up settings rest on.</summary>
    public class SSIniFileTest
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), "selrotec-ini-test.ini");

        public SSIniFileTest()
        {
            File.Delete(_path);
        }

        [Fact]
        public void ReadValue_IgnoresCaseSpacesQuotesAndComments()
        {
            File.WriteAllText(_path, "; comment=1\r\n[App]\r\n Title = \"業務 A\" \r\nKey=\r\n[Other]\r\nTitle=B\r\n", Encoding.GetEncoding("shift-jis"));

            // Section and key match case-insensitively; the spaces around the value and its quotes
            // are removed, while the space inside the quotes stays.
            Assert.Equal("業務 A", SSIniFile.ReadValue("APP", "title", "x", _path));
            // A key present with an empty value returns "", not the default.
            Assert.Equal("", new SSIniFile(_path).ReadValue("App", "Key", "x"));
            Assert.Equal("def", SSIniFile.ReadValue("App", "None", "def", _path));
            Assert.Equal("def", SSIniFile.ReadValue("None", "Title", "def", _path));
            Assert.Equal("def", SSIniFile.ReadValue("App", "Title", "def", _path + ".missing"));
            // The comment line counts as neither a section nor a key.
            Assert.Equal(new[] { "App", "Other" }, SSIniFile.ReadSections(_path));
            Assert.Empty(SSIniFile.ReadSections(_path + ".missing"));
        }

        [Fact]
        public void WriteValue_CreatesReplacesAndAddsWithinItsSection()
        {
            SSIniFile.WriteValue("PPP", "Connect", "0", _path);
            SSIniFile.WriteValue("Other", "A", "1", _path);
            // A write that matches case-insensitively replaces the value but keeps the section and
            // key as first spelled, and a new key goes at the end of its own section, before
            // [Other].
            SSIniFile.WriteValue("ppp", "CONNECT", "1", _path);
            SSIniFile.WriteValue("PPP", "Error", "5", _path);

            Assert.Equal(new[] { "[PPP]", "Connect=1", "Error=5", "[Other]", "A=1" },
                         File.ReadAllLines(_path, Encoding.GetEncoding("shift-jis")));
            Assert.Equal("5", SSIniFile.ReadValue("PPP", "Error", "0", _path));
        }
    }
}
