/*
 * Loads DokumentAuswahl items through the base row repository. After each load it makes the
 * "auswahl" column of the underlying DataTable writable, so the selection flag can be changed.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DokumentAuswahl.DAL
{
    public class DokumentAuswahlRepository
        : DataRowItemRepository<DokumentAuswahlItem, IDokumentAuswahlItem>, IDokumentAuswahlRepository
    {
        public DokumentAuswahlRepository(IDbConnector connector, IDokumentAuswahlQuery query)
            : base(connector, query)
        {
        }

        protected override void OnLoaded() {
            base.OnLoaded();
            SetAuswahlEditable();
        }

        private void SetAuswahlEditable()
        {
            // Runs after base.OnLoaded has filled the table; if the column is missing, the indexer
            // yields null and this line throws.
            DataTable.Columns["auswahl"].ReadOnly = false;
        }
    }
}
