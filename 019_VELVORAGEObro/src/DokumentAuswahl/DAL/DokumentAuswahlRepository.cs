/*
 * Loads document selection rows through the base repository and, once loading finishes, makes the
 * auswahl column writable so that selection values in the loaded table can be changed.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DokumentAuswahl.DAL
{
    public class DokumentAuswahlRepository : DataRowItemRepository<DokumentAuswahlItem, IDokumentAuswahlItem>,
                                             IDokumentAuswahlRepository
    {
        public DokumentAuswahlRepository(IDbConnector connector, IDokumentAuswahlQuery query)
            : base(connector, query)
        { }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after base.OnLoaded so the flag is set on the table as loaded.
            SetAuswahlEditable();
        }

        private void SetAuswahlEditable()
        {
            // The column lookup returns null when the query yields no auswahl column, so this
            // would then throw.
            DataTable.Columns["auswahl"].ReadOnly = false;
        }
    }
}
