/*
 * Unit tests of library helpers that need no program state: language file parsing with
 * placeholders, file-name and path helpers, enum lookup, gzip reading and thumbnail fitting. The
 * class has no collection attribute and builds no form or behaviour.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using AlriFen.Common.WindowsForms;
using AlriFen.DUSystem;
using AlriFen.Extension;
using AlriFen.Localization;
using Xunit;

namespace AlriFen.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void PlaceholdersInALanguageFileExpand()
        {
            Language language = new Language();
            // The lines are a ";" comment, a blank line, then key=value pairs. %%EQ%% becomes "=",
            // %%APP_TITLE%% becomes "AlriFen", %%crlf%% becomes CRLF and %%lf%% becomes LF.
            using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("; note\n\n1=a%%EQ%%b\n2=%%APP_TITLE%%%%crlf%%x%%lf%%y\n"))))
                language.LoadLanguage(sr);
            Assert.Equal("a=b", language.Resources["1"]);
            Assert.Equal("AlriFen\r\nx\ny", language.Resources["2"]);
        }

        [Fact]
        public void ARepeatedKeyStopsLoading()
        {
            Language language = new Language();
            using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("1=a\n1=b\n"))))
                Assert.Throws<Exception>(() => language.LoadLanguage(sr));
        }

        [Fact]
        public void FileSystemSplitsPaths()
        {
            Assert.Equal("clip.mov", "http://host/a/clip.mov".ExtractFileName());
            Assert.Equal(".mov", "http://host/a/clip.mov".ExtractFileExtension());
            // Each ":" and "/" becomes ".", so "http:" plus "//" gives "http...", then "host.a.b".
            Assert.Equal("http...host.a.b", "http://host/a/b".StablizeFileName());
            Assert.Equal("C:\\a\\b", FileSystem.CombinePath("C:\\a", "b", "\\"));
        }

        [Fact]
        public void UnknownEnumNamesThrow()
        {
            // Lowercase "monday" is accepted, so the lookup ignores case; ThrowsAny also accepts
            // subclasses of ArgumentException.
            Assert.Equal(DayOfWeek.Monday, SystemUtility.GetEnumValue<DayOfWeek>("monday"));
            Assert.ThrowsAny<ArgumentException>(() => SystemUtility.GetEnumValue<DayOfWeek>("NOPE"));
        }

        [Fact]
        public void GZipDecompressReadsGzipAndRefusesPlainText()
        {
            string gz = Path.GetTempFileName(), plain = Path.GetTempFileName();
            using (FileStream fs = File.Create(gz))
            using (GZipStream zip = new GZipStream(fs, CompressionMode.Compress))
            {
                // The non-ASCII "ş" checks that the decompressed bytes are read back as UTF-8.
                byte[] data = Encoding.UTF8.GetBytes("<html>ş</html>");
                zip.Write(data, 0, data.Length);
            }
            File.WriteAllText(plain, "<html></html>");
            Assert.Equal("<html>ş</html>", SystemUtility.GZipDecompress(gz));
            // A file that is not gzip gives null or an empty string rather than an exception.
            Assert.True(string.IsNullOrEmpty(SystemUtility.GZipDecompress(plain)));
        }

        [Fact]
        public void SmallPicturesKeepTheirAspectOnTheBackground()
        {
            using (Bitmap wide = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(wide))
                    g.Clear(Color.White);
                // The white 200×100 image is scaled to 60×30 and centred at rows 15 to 44. So
                // (30,30) is white, while (30,2) lies in the black background band above it.
                Bitmap small = CommonFunctions.ArrengeSmallPicture(wide, 60, 60, Color.Black);
                Assert.Equal(new Size(60, 60), small.Size);
                Assert.True(small.GetPixel(30, 30).R > 200);
                Assert.True(small.GetPixel(30, 2).R < 50);
            }
        }
    }
}
