using System.Data;
using System.Linq;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;

namespace VELVORA.GEObüro.Artikelstamm
{
    /// <summary>
    /// Runs before the article master is saved: an article marked for deletion that estimates or
    /// article links still refer to is not deleted but moved into the hidden archive module of its
    /// module ("&lt;Modul&gt; - Archiviert"), which is created on first use.
    /// </summary>
    public class ArtikelArchiver
    {
        private readonly ConflictResolvingArtikelstammRepository artikelstamm;
        private readonly RechnungsmoduleRepository rechnungsmodule;
        private readonly ArtikelReferenceManager referenceManager;

        public ArtikelArchiver(ConflictResolvingArtikelstammRepository artikelstamm, RechnungsmoduleRepository rechnungsmodule, ArtikelReferenceManager referenceManager)
        {
            this.artikelstamm = artikelstamm;
            this.rechnungsmodule = rechnungsmodule;
            this.referenceManager = referenceManager;
        }

        public void Archive()
        {
            var referenzierte = artikelstamm.DataTable.Rows.Cast<DataRow>()
                .Where(row => row.RowState == DataRowState.Deleted)
                .Where(row => referenceManager.GetRelationsForArtikel((int)row["ID", DataRowVersion.Original]).Any())
                .ToList();
            if (referenzierte.Count == 0)
                return;

            var archive = referenzierte
                .Select(row => (int)row["#Rechnungsmodul", DataRowVersion.Original])
                .Distinct()
                .ToDictionary(modulId => modulId, modulId => rechnungsmodule.GetArchiveFor(rechnungsmodule.GetRechnungsmodulName(modulId)));
            // A new archive module gets its ID when it is written, before the articles refer to it.
            rechnungsmodule.Save();

            foreach (DataRow row in referenzierte)
            {
                int modulId = (int)row["#Rechnungsmodul", DataRowVersion.Original];
                row.RejectChanges();
                row["#Rechnungsmodul"] = archive[modulId].Id;
            }
        }
    }
}
