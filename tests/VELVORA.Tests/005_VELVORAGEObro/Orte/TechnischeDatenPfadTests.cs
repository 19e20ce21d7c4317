using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.IO;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using Xunit;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The technical-data folders of an order: a program's paths (with the order's placeholders)
    /// turned into the order's own folders, which the compress menu and the archiving pack.
    /// The paths are written as the settings hold them, with backslashes (MONO_IOMAP maps them).
    /// </summary>
    public class TechnischeDatenPfadTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "velvora-orte-" + Guid.NewGuid());

        public TechnischeDatenPfadTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void Compress_PacksEachOrdersOwnFolder()
        {
            Directory.CreateDirectory(Path.Combine(root, "42", "Messung"));
            File.WriteAllText(Path.Combine(root, "42", "Messung", "plan.dwg"), "Plan");
            Directory.CreateDirectory(Path.Combine(root, "43"));
            var programm = new TechnischesProgramm { TechPfade = root + @"\$i ; " + root + @"\Archiv\$i\;" };
            var pfade = programm.Pfade.Cast<PfadInfo>().ToList();
            Assert.Equal(new[] { root + @"\$i\", root + @"\Archiv\$i\" }, pfade.Select(p => p.Pfad));

            var technischeDaten = new TechnischeDaten(null, new TechnischeDatenVerifier());
            foreach (var auftrag in new[] { 42, 43 })
                technischeDaten.Compress(auftrag, "_gbtb.zip", pfade);

            using (var unzip = new Unzip(Path.Combine(root, "42", "_gbtb.zip")))
                Assert.Equal(new[] { "Messung/plan.dwg" }, unzip.Files.Where(f => !f.EndsWith("/")));
            // An empty folder is not packed, a missing one is passed over.
            Assert.Empty(Directory.GetFiles(Path.Combine(root, "43")));
            Assert.False(Directory.Exists(Path.Combine(root, "Archiv")));
        }

        [Fact]
        public void ExplorerDrop_CopiesTheFilesAndPassesOverAFolder()
        {
            var quelle = Path.Combine(root, "Quelle");
            Directory.CreateDirectory(Path.Combine(quelle, "Messung"));
            File.WriteAllText(Path.Combine(quelle, "plan.dwg"), "Plan");
            var ziel = Path.Combine(root, "42");
            var drop = new ExplorerDateiDatenpfadDrop(new Lazy<IUserCommunicator>(() => Fake<IUserCommunicator>.Of()));
            var dropped = false;
            drop.Dropped += (_, __) => dropped = true;
            var daten = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(quelle, "Messung"), Path.Combine(quelle, "plan.dwg") });

            drop.Drop(new DragEventArgs(daten, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy), new TechnischeDatenpfadNode(1, "42", ziel, 0));

            Assert.True(dropped);
            Assert.Equal(new[] { "plan.dwg" }, Directory.GetFileSystemEntries(ziel).Select(Path.GetFileName));
        }

        [Theory]
        [InlineData(@"\\server\daten\$i\", @"\\server\daten\42\")]        // a UNC path keeps its two backslashes
        [InlineData(@"{root}\\$i\\\Plan", @"{root}\42\Plan")]               // doubled backslashes collapse
        [InlineData(@"{root}\$i_*\", @"{root}\42_Musterstraße")]             // a wildcard takes the existing folder
        [InlineData(@"{root}\$i_*\Plan", @"{root}\42_Musterstraße\Plan")]     // and keeps what follows it
        [InlineData(@"{root}\$i-*\", @"{root}\42-\")]                        // else the wildcards are dropped
        public void GetKonvertiertenPfad_ResolvesTheOrdersFolder(string pfad, string erwartet)
        {
            Directory.CreateDirectory(Path.Combine(root, "42_Musterstraße"));

            var konvertiert = new TechnischeDatenPfadBuilder().GetKonvertiertenPfad(pfad.Replace("{root}", root), 42);

            // Mono hands back a found folder with its own separator.
            Assert.Equal(erwartet.Replace("{root}", root).Replace('\\', '/'), konvertiert.Replace('\\', '/'));
        }

        [Fact]
        public void Konvertiere_EndsOnAnIndexWithoutRangeAndKeepsTheCountryCodeWhole()
        {
            // Without an order every database value is empty; "[3]" has no "-", so it is no range.
            var konvertierung = Task.Run(() => new VariablenErsetzer().Konvertiere(@"\\server\$a[3]\$lk", -1));

            Assert.True(konvertierung.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(@"\\server\[3]\", konvertierung.Result);
        }
    }
}
