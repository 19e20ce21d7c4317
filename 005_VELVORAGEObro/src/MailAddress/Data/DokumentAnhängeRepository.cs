/*
 * Loads the selectable attachment rows for one print job. Load(int) writes the id onto the query
 * object that was also handed to the base repository, then runs the base Load, so the SQL reflects
 * that id.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.MailAddress.Data
{
    public class DokumentAnhängeRepository : DataRowItemRepository<DokumentAnhang, IDokumentAnhang>, IDokumentAnhängeRepository
    {
        private readonly IDokumentAnhängeQuery dokumentAnhängeQuery;

        public DokumentAnhängeRepository(IDbConnector connector, IDokumentAnhängeQuery query) : base(connector, query)
        {
            dokumentAnhängeQuery = query;
        }

        public void Load(int printjobId)
        {
            dokumentAnhängeQuery.PrintjobId = printjobId;
            Load();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Column 0 is the auswahl flag, because it comes first in the query's select list.
            // Making it writable lets the user tick rows in the loaded table.
            DataTable.Columns[0].ReadOnly = false;
        }
    }
}
