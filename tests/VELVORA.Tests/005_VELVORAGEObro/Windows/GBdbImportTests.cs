using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using VELVORA.Core.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Tests.GEObuero.Auftrag;
using Xunit;
using Einstellungen = VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.Tests.GEObuero.Windows
{
    /// <summary>
    /// The database import (GBdbImport): after the tables, the document archive exported beside
    /// GEObüro.xml is copied into the program's zip filing (Ablage). The tables need the database,
    /// so the test gives the ID map of GBDokument that their import fills.
    /// </summary>
    [Collection(nameof(ProgrammEinstellungen))]
    public class GBdbImportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-import-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public GBdbImportTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "export"));
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void TheArchivedDocumentIsFiledUnderItsNewId()
        {
            using (var zip = new Zip(Path.Combine(dir, "export", "24_03.zip")))
                zip.AddByteArray(Encoding.UTF8.GetBytes("Lageplan"), new ZipInfo("17.pdf", 8, 0));
            var einstellungen = new Einstellungen(false);
            GEObüroMain.GBEinstellungenStatic = einstellungen;
            DataDirectory.AllowWriteOrDeleteDataPathFile = false;
            DataDirectory.DeleteOrWritePathToDataDir(dir);
            try
            {
                einstellungen.Ablage = dir + "ablage";
                Directory.CreateDirectory(einstellungen.Ablage);
                using (var import = new GBdbImport())
                {
                    var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    // The document row 17 of the export got the ID 42 in the target database.
                    ((Hashtable)typeof(GBdbImport).GetField("umsetzungsTabellen", flags).GetValue(import)).Add("GBDokument", new Hashtable { { 17, 42 } });
                    typeof(GBdbImport).GetMethod("ImportDokumente", flags).Invoke(import, new object[] { Path.Combine(dir, "export") + Path.DirectorySeparatorChar });
                }

                using (var unzip = new Unzip(Path.Combine(einstellungen.Ablage, "24_03.zip")))
                {
                    Assert.Equal(new[] { "42.pdf" }, unzip.Files);
                    Assert.Equal("Lageplan", Encoding.UTF8.GetString(unzip.ToByteArray("42.pdf")));
                }
            }
            finally
            {
                DataDirectory.DeleteOrWritePathToDataDir(null);
                DataDirectory.AllowWriteOrDeleteDataPathFile = true;
                GEObüroMain.GBEinstellungenStatic = null;
            }
        }
    }
}
