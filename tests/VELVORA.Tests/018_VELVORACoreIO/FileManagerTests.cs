/*
 * Builds a temporary folder with one subfolder and checks that FileManager.CanCompress reports
 * true for it.
 */
using System;
using System.IO;
using VELVORA.Core.IO;
using Xunit;

namespace VELVORA.Tests.CoreIO
{
    public class FileManagerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "velvora018-" + Guid.NewGuid());

        public FileManagerTests()
        {
            // Creating the nested path creates root as well, giving the folder one subfolder.
            Directory.CreateDirectory(Path.Combine(root, "unter"));
        }

        public void Dispose()
        {
            // Recursive delete removes root together with its subfolder.
            Directory.Delete(root, true);
        }

        [Fact]
        public void CanCompress_UncompressedFolder_IsTrue()
        {
            Assert.True(FileManager.CanCompress(root));
        }
    }
}
