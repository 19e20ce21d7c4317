using System;
using System.IO;
using Autofac;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.Tests.GEObuero.Start;
using Xunit;

namespace VELVORA.Tests.GEObuero.Backbone
{
    /// <summary>
    /// The licence rules over licence files that the test puts into the data directory (which the
    /// program's classes share through DataDirectory, hence the tests run alone).
    /// </summary>
    [Collection(nameof(ProgrammStart))]
    public class LizenzTests : IDisposable
    {
        private readonly string daten = Path.Combine(Path.GetTempPath(), "velvora-lizenz-" + Guid.NewGuid());

        private class Starter : GEObüroProgramStarter
        {
            protected override bool RunInit() => false;
        }

        public LizenzTests()
        {
            Directory.CreateDirectory(daten);
            DataDirectory.AllowWriteOrDeleteDataPathFile = false;
            DataDirectory.DeleteOrWritePathToDataDir(daten);
        }

        public void Dispose()
        {
            DataDirectory.DeleteOrWritePathToDataDir(null);
            DataDirectory.AllowWriteOrDeleteDataPathFile = true;
            Directory.Delete(daten, true);
        }

        /// <summary>
        /// The start's requirements check makes the licence manager; the program shows the
        /// innermost message and ends. A package (bs.istx) in the plain licence format is taken as
        /// the licence file (the reader then refuses it as unverifiable, not as missing).
        /// </summary>
        [Theory]
        [InlineData(null, "Fehler '2' beim Lesen der Lizenzdatei.")]
        [InlineData("bs.ist", "Fehler '1' beim Lesen der Lizenzdatei.")]
        [InlineData("bs.istx", "Fehler '1' beim Lesen der Lizenzdatei.")]
        public void TheStartRefusesAMissingOrUnverifiableLicence(string datei, string meldung)
        {
            if (datei != null)
                File.WriteAllText(Path.Combine(daten, datei), "LICENSE Vermessungsbüro Muster\r\nBSGRUND=unbegrenzt\r\n");
            using var starter = new Starter();
            starter.Run();

            Exception e = Assert.ThrowsAny<Exception>(() => starter.IoC.Resolve<ILizenzManager>());
            while (e.InnerException != null)
                e = e.InnerException;
            Assert.Equal(meldung, e.Message);
        }

        [Theory]
        [InlineData(-1, true)]
        [InlineData(0, false)]
        public void AMaintenanceEndBeforeTheProgramsDateIsRefused(int tage, bool abgelehnt)
        {
            var programm = Path.Combine(daten, "GEObüro.exe");
            File.WriteAllText(programm, "");
            File.SetLastWriteTime(programm, new DateTime(2024, 5, 10, 14, 30, 0));

            Action prüfung = () => LizenzManagerExtensions.VerifyWartungsendeForFile(null, programm, new DateTime(2024, 5, 10).AddDays(tage));

            if (abgelehnt)
                Assert.Equal("Das Wartungsende Ihrer Lizenzdatei wurde erreicht.\nBitte aktualisieren Sie die Lizenz.", Assert.Throws<Exception>(prüfung).Message);
            else
                prüfung();
        }

        [Fact]
        public void WithoutTheSeatsMarkerFileTheUserLicencesCountAsManipulated()
        {
            var manager = new BenutzerLizenzManager(Fake<IDbConnector>.Of(), Fake<ILizenzManager>.Of(), null);

            Assert.True(manager.IsLizenzManipuliert());
        }
    }
}
