/*
 * Tests the archive classes: Zip writes entries, and Unzip lists, reads and extracts them. Each
 * using block closes an archive before the next one opens the same file. The static members
 * compress a single file and decompress it again. Each instance works under its own temporary
 * root, which Dispose deletes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using VELVORA.Core.IO;
using Xunit;

namespace VELVORA.Tests.CoreIO
{
    public class ZipTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "velvora018-" + Guid.NewGuid());

        public ZipTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The parent folders are created first, so paths with subfolders work.
        /// </summary>
        private string WriteFile(string relativePath, string text)
        {
            string path = Path.Combine(root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void AddFolder_ThenExtractTo_RestoresTheFolder()
        {
            WriteFile("in/doc.kml", "<kml/>");
            WriteFile("in/README", "no extension");
            WriteFile("in/files/a b.txt", "spaces");
            string zipPath = Path.Combine(root, "out.kmz");

            using (var zip = new Zip(zipPath))
                zip.AddFolder(Path.Combine(root, "in") + Path.DirectorySeparatorChar);
            using (var unzip = new Unzip(zipPath))
            {
                Assert.Equal(new[] { "README", "doc.kml", "files/a b.txt" }, unzip.Files.OrderBy(f => f, StringComparer.Ordinal));
                unzip.ExtractTo(Path.Combine(root, "back"));
            }

            Assert.Equal("<kml/>", File.ReadAllText(Path.Combine(root, "back", "doc.kml")));
            Assert.Equal("no extension", File.ReadAllText(Path.Combine(root, "back", "README")));
            Assert.Equal("spaces", File.ReadAllText(Path.Combine(root, "back", "files", "a b.txt")));
            // Adding a folder leaves the source files in place.
            Assert.True(File.Exists(Path.Combine(root, "in", "doc.kml")));
        }

        [Fact]
        public void DocumentArchive_GrowsReadsAndDeletesEntries()
        {
            string zipPath = Path.Combine(root, "24_03.zip");
            string first = WriteFile("sub/1.txt", "eins");
            using (var zip = new Zip(zipPath))
            {
                // With true, the source file is deleted after it is added. The entry is named
                // "1.txt" without its "sub" folder.
                zip.AddFile(first, true);
                zip.AddFiles(new[] { WriteFile("2.txt", "zwei"), WriteFile("3.txt", "Hallo Welt") });
            }
            Assert.False(File.Exists(first));

            using (var unzip = new Unzip(zipPath))
            {
                Assert.Equal(new[] { "1.txt", "2.txt", "3.txt" }, unzip.Files);
                Assert.Equal("eins", Encoding.UTF8.GetString(unzip.ToByteArray("1.txt")));
                // The expected "Welt" is the 4 characters at offset 6 of "Hallo Welt".
                Assert.Equal("Welt", unzip.ToString(4, 0, "3.txt", 6));
                // Index 1 is the second entry in the order the entries were added.
                Assert.Equal("2.txt", unzip.GetZipInfo(1).FileName);
            }

            // Opening an existing archive keeps its entries, so only "2.txt" goes.
            using (var zip = new Zip(zipPath))
                zip.DeleteFile("2.txt");
            using (var unzip = new Unzip(zipPath))
                Assert.Equal(new[] { "1.txt", "3.txt" }, unzip.Files);
        }

        [Fact]
        public void ToByteArray_AndAddByteArray_CopyEntriesBetweenArchives()
        {
            string source = Path.Combine(root, "import.zip");
            string target = Path.Combine(root, "ablage.zip");
            using (var zip = new Zip(source))
                zip.AddFiles(new[] { WriteFile("10.pdf", "zehn"), WriteFile("11.pdf", ""), WriteFile("12.pdf", "zwölf") });

            // As GBdbImport does: each entry is read while the listing of the same archive runs.
            using (var zip = new Zip(target))
            using (var unzip = new Unzip(source))
                foreach (ZipInfo info in unzip.GetZipInfos())
                    zip.AddByteArray(unzip.ToByteArray(info.FileName), info);

            using (var unzip = new Unzip(target))
            {
                Assert.Equal(new[] { "10.pdf", "11.pdf", "12.pdf" }, unzip.Files);
                Assert.Equal("zwölf", Encoding.UTF8.GetString(unzip.ToByteArray("12.pdf")));
            }
        }

        [Fact]
        public void ExtractTo_NameMissingFromArchive_ThrowsNoEntryAndExtractsNothing()
        {
            string zipPath = Path.Combine(root, "a.zip");
            using (var zip = new Zip(zipPath))
                zip.AddFile(WriteFile("x.txt", "x"));

            using (var unzip = new Unzip(zipPath))
            {
                // Names are matched with case, so "X.TXT" is not found. Every name is checked
                // before anything is written, so the "out" folder is never created.
                var error = Assert.Throws<UnzipException>(() => unzip.ExtractTo(Path.Combine(root, "out"), new[] { "X.TXT", "y.txt" }));
                Assert.Equal(CDUnZipNET.UNZIPRESPONSE.UZRE_NOENTRY, error.ErrorCode);
            }
            Assert.False(Directory.Exists(Path.Combine(root, "out")));
        }

        [Fact]
        public void DeleteFile_NotInArchive_ThrowsIOException()
        {
            string zipPath = Path.Combine(root, "a.zip");
            using (var zip = new Zip(zipPath))
            {
                zip.AddFile(WriteFile("x.txt", "x"));
                Assert.Throws<IOException>(() => zip.DeleteFile("y.txt"));
            }
        }

        [Fact]
        public void CompressToFile_ThenDecompressFile_RestoresContent()
        {
            string input = WriteFile("daten.bin", "Inhalt");
            string zipPath = Path.Combine(root, "daten.zip");
            // An existing file at the target path is replaced by the new archive.
            File.WriteAllText(zipPath, "old");

            Assert.Equal(zipPath, Zip.CompressToFile(input, zipPath, root));
            Assert.Equal(Encoding.UTF8.GetBytes("Inhalt"), Zip.DeCompress(File.ReadAllBytes(zipPath)));
            // 6 is the byte length of "Inhalt".
            Assert.Equal(6, Zip.GetDecompressedSize(zipPath));

            // With true, the archive file is replaced by its decompressed content, and its path is
            // returned.
            Assert.Equal(zipPath, Zip.DecompressFile(zipPath, root, true));
            Assert.Equal("Inhalt", File.ReadAllText(zipPath));
            // A missing input file gives null instead of an archive.
            Assert.Null(Zip.CompressToFile(Path.Combine(root, "none.bin"), zipPath));
        }

        [Fact]
        public void DeCompress_WithTemporaryPath_ReadsSmallDataWithoutWritingToIt()
        {
            string zipPath = Zip.CompressToFile(WriteFile("klein.bin", "Inhalt"), Path.Combine(root, "klein.zip"), root);
            string temp = Path.Combine(root, "temp");
            Directory.CreateDirectory(temp);

            Assert.Equal(Encoding.UTF8.GetBytes("Inhalt"), Zip.DeCompress(File.ReadAllBytes(zipPath), temp));
            // Data this small is decompressed without using the temporary folder.
            Assert.Empty(Directory.GetFileSystemEntries(temp));
        }

        [Fact]
        public void DecompressFile_WithoutDataEntry_Throws()
        {
            string zipPath = Path.Combine(root, "other.zip");
            // The only entry is not the data entry. DecompressFile must throw, and the size
            // reports 0.
            using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                archive.CreateEntry("other");

            var error = Assert.Throws<Exception>(() => Zip.DecompressFile(zipPath, root));
            Assert.Equal("Die Zip-Datei enthält keine Daten.", error.Message);
            Assert.Equal(0, Zip.GetDecompressedSize(zipPath));
        }
    }
}
