/*
 * Holds the item rows of one Auftragsliste and keeps their #Auftragsliste column in step with an
 * ID. After each load, the column default is the query's list ID, so new rows receive it.
 * SetIdToListenItems moves both the default and every current row to a new ID. SetIdToQuery
 * changes which list the next load reads.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteRepository : DataRowItemRepository<AuftragAuftragslisteItem, IAuftragAuftragslisteItem>, IBaseListenRepository
    {
        public AuftragAuftragslisteQuery AuftragAuftragslisteQuery => (AuftragAuftragslisteQuery)Query;
        readonly string auftragslisteColumnName = "#Auftragsliste";

        public AuftragAuftragslisteRepository(IDbConnector connector, AuftragAuftragslisteQuery query) : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            SetAuftragslisteDefaultValue(AuftragAuftragslisteQuery.AuftragslisteId);
        }

        private void SetAuftragslisteDefaultValue(object id)
        {
            DataTable.Columns[auftragslisteColumnName].DefaultValue = id;
        }

        private void SetAuftragslisteIdToAllItems(int id)
        {
            // Select() without a filter returns only current rows, so deleted rows are skipped
            // rather than written to.
            foreach (DataRow row in DataTable.Select())
            {
                row[auftragslisteColumnName] = id;
            }
        }

        public void SetIdToListenItems(int id)
        {
            SetAuftragslisteDefaultValue(id);
            SetAuftragslisteIdToAllItems(id);
        }

        public void SetIdToQuery(int id)
        {
            AuftragAuftragslisteQuery.AuftragslisteId = id;
        }
    }
}
