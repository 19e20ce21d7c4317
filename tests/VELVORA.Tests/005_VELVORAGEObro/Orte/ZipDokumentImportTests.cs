using System;
using System.IO;
using VELVORA.Core.Contracts;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ZipDocumentImport;
using Xunit;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The documents filed in the monthly zip archives are moved into the database store: the
    /// real zip archive and database store classes, the document repository and the document
    /// management faked at the database's edge.
    /// </summary>
    public class ZipDokumentImportTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "velvora-orte-" + Guid.NewGuid());
        private string Ablage => Path.Combine(root, "ablage");
        private string Cache => Path.Combine(root, "cache");

        public ZipDokumentImportTests()
        {
            Directory.CreateDirectory(Ablage);
            Directory.CreateDirectory(Cache);
        }

        public void Dispose()
        {
            DokumentenManagement.Instance = null;
            Directory.Delete(root, true);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Import_MovesTheArchivedDocumentIntoTheDatabaseStore(bool löschen)
        {
            var erzeugt = new DateTime(2024, 3, 15);
            var info = Fake<IDokumentenManagementInfo>.Of(("ActiveFilestream", true), ("AblagePfad", Ablage),
                ("TempPfad", root), ("DokumentenCachePath", Cache));
            var repository = Fake<IDokumentRepository>.Of(("InsertDokument", 17), ("GetVorgangDokumentIds", new[] { 17 }),
                ("GetDokument", new Dokument(17, "pdf", erzeugt: erzeugt)));
            var user = Fake<IUserCommunicator>.Of(out var userCalls);
            var zipAblage = new ZipAblage(new DatenbankAblage(repository, user, info), info, user);
            var plan = Path.Combine(root, "Plan.pdf");
            File.WriteAllText(plan, "Lageplan");
            // Filed as the program files a document in the zip archive: as "17.pdf" in "24_03.zip".
            zipAblage.Insert(plan, "Plan", ".pdf", true, erzeugt, null, null);
            DokumentenManagement.Instance = Fake<IDokumentenManagement>.Of(out var management,
                ("DatenbankAblage", new DatenbankAblage(repository, user, info)));

            var controller = new ZipDocumentImportController(user, info, repository, zipAblage, new TextFileLogger(root, "ZipDocumentImport", true));
            var viewModel = new ZipDocumentImportViewModel { DeleteSuccessfullyImported = löschen };
            controller.ViewModel = viewModel;
            viewModel.RunImport(controller.Import);

            // The document's content now sits in the cache file that the database store was given.
            Assert.Equal(new[] { "get_DatenbankAblage", "Update" }, management.Calls);
            var update = management.Arguments[1];
            Assert.Equal(17, update[0]);
            Assert.Equal(Assert.Single(Directory.GetFiles(Cache)), update[1]);
            Assert.Equal(DokumentStatus.ArchiviertZipDatei, update[3]);
            Assert.Equal("Lageplan", File.ReadAllText((string)update[1]));
            Assert.Equal(new[] { "Info" }, userCalls.Calls);
            using (var unzip = new Unzip(Path.Combine(Ablage, "24_03.zip")))
                Assert.Equal(löschen ? new string[0] : new[] { "17.pdf" }, unzip.Files);
        }
    }
}
