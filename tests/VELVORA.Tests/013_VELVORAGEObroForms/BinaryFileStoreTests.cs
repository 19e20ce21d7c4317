/*
 * Saves settings through a BinaryFileStore into a temporary file unique to each test instance. It
 * checks that Load returns a stored Hashtable, but returns null after a StringBuilder was saved to
 * the same path.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using VELVORA.GEObüro.Forms.Settings;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    public class BinaryFileStoreTests : IDisposable
    {
        /// <summary>
        /// A new GUID in the name keeps test runs from sharing one settings file, and Dispose
        /// deletes it afterwards.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "velvora013-" + Guid.NewGuid() + ".settings");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void Load_ReadsStoredSettingsButNoOtherType()
        {
            var store = new BinaryFileStore("Test", path);

            store.Save(new Hashtable { ["Splitter"] = 120 });
            Assert.Equal(120, ((Hashtable)store.Load())["Splitter"]);

            // The StringBuilder overwrites the Hashtable in the same file, and the next Load must
            // return null, not the StringBuilder.
            store.Save(new StringBuilder("x"));
            Assert.Null(store.Load());
        }
    }
}
