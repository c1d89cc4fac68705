/*
 * Exercises SSLHA32's archive round trip and its error reporting. Every test works in one temp
 * folder, which the constructor empties and recreates with a src subfolder. Files written into src
 * are packed by Compress into an .lzh archive, unpacked by Extract into dst and compared byte for
 * byte. The last test checks the error codes that Extract raises through SSLHA32Exception.
 */
using System.IO;
using System.Linq;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using Xunit;

namespace SELROTEC.Tests.LegacyUtil
{
    public class SSLHA32Test
    {
        private readonly string _work = Path.Combine(Path.GetTempPath(), "selrotec-lha");

        /// <summary>
        /// xUnit builds a new instance for each test, so this wipe runs before every test and no
        /// files from an earlier test remain; Delete with true also removes the folder's contents.
        /// </summary>
        public SSLHA32Test()
        {
            if (Directory.Exists(_work))
            {
                Directory.Delete(_work, true);
            }
            Directory.CreateDirectory(Path.Combine(_work, "src"));
        }

        [Fact]
        public void CompressThenExtract_GivesTheFilesBack()
        {
            string src = Path.Combine(_work, "src");
            File.WriteAllText(Path.Combine(src, "a.txt"), "first file");
            // A name outside ASCII, together with the bytes 0 and 255, checks that both file names
            // and binary content survive the round trip.
            File.WriteAllBytes(Path.Combine(src, "データ.dat"), new byte[] { 0, 1, 2, 255 });
            string archive = Path.Combine(_work, "out.lzh");

            // A folder ending in a separator takes every file in it.
            SSLHA32.Compress(archive, src + "\\");
            // dst is not created beforehand, so the asserts below pass only if Extract makes the
            // folder itself.
            SSLHA32.Extract(archive, Path.Combine(_work, "dst") + "\\");

            Assert.Equal("first file", File.ReadAllText(Path.Combine(_work, "dst", "a.txt")));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(_work, "dst", "データ.dat")));
        }

        [Fact]
        public void Compress_OneFile_StoresOnlyThatFile()
        {
            string src = Path.Combine(_work, "src");
            File.WriteAllText(Path.Combine(src, "one.txt"), "1");
            File.WriteAllText(Path.Combine(src, "two.txt"), "2");
            string archive = Path.Combine(_work, "one.lzh");

            // Only one.txt is named, although two.txt sits beside it; the assert on the extracted
            // folder fails if two.txt is packed as well.
            SSLHA32.Compress(archive, Path.Combine(src, "one.txt"));
            // Unlike the first test, this destination has no trailing separator.
            SSLHA32.Extract(archive, Path.Combine(_work, "dst"));

            Assert.Equal(new[] { "one.txt" }, Directory.GetFiles(Path.Combine(_work, "dst")).Select(Path.GetFileName));
        }

        [Fact]
        public void Extract_ReportsAMissingArchiveAndAFileThatIsNoArchive()
        {
            SSLHA32Exception missing = Assert.Throws<SSLHA32Exception>(() => SSLHA32.Extract(Path.Combine(_work, "none.lzh"), _work));
            // The helper's exit code is its error code; on Linux it arrives as its low byte.
            Assert.Equal(-10, (sbyte)missing.ErrorCode);

            string text = Path.Combine(_work, "text.lzh");
            File.WriteAllText(text, "this is plain text, not an LHA archive");
            // A file with an .lzh name but plain text content must fail with a different code from
            // a missing file: -22 rather than -10.
            SSLHA32Exception notArchive = Assert.Throws<SSLHA32Exception>(() => SSLHA32.Extract(text, _work));
            Assert.Equal(-22, (sbyte)notArchive.ErrorCode);
        }
    }
}
