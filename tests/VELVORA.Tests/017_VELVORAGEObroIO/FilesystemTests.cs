/*
 * Gives each test its own temporary directory, renames a file inside it with Filesystem.TryMove,
 * and checks that the source is gone and the target holds the same text.
 */
using System;
using System.IO;
using VELVORA.GEObüro.IO;
using Xunit;

namespace VELVORA.Tests.GEObueroIO
{
    /// <summary>
    /// Moving files through the fault-tolerant helpers of Filesystem.
    /// </summary>
    public class FilesystemTests : IDisposable
    {
        /// <summary>
        /// The "N" format writes the GUID without hyphens, and every test instance gets its own
        /// folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-fs-" + Guid.NewGuid().ToString("N"));

        public FilesystemTests() => Directory.CreateDirectory(dir);

        /// <summary>
        /// Deleting recursively removes whatever files a test leaves behind.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void TryMove_RenamesAFileInTheSameDirectory()
        {
            string quelle = Path.Combine(dir, "alt.txt");
            string ziel = Path.Combine(dir, "neu.txt");
            File.WriteAllText(quelle, "Inhalt");

            Filesystem.TryMove(quelle, ziel);

            Assert.False(File.Exists(quelle));
            Assert.Equal("Inhalt", File.ReadAllText(ziel));
        }
    }
}
