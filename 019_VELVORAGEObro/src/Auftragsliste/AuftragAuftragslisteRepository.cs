/*
 * Repository for order-list links that keeps the #Auftragsliste column tied to the current list
 * id. After load, the column default comes from the query's id, so new rows go to that list.
 * SetAuftragslisteId changes both the default and the value in every existing row.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using 		VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragAuftragslisteRepository : DataRowItemRepository<AuftragAuftragslisteItem, IAuftragAuftragslisteItem>
    {
        public AuftragAuftragslisteQuery AuftragAuftragslisteQuery => (AuftragAuftragslisteQuery)Query;

        private readonly string auftragslisteColumnName = "#Auftragsliste";
        public AuftragAuftragslisteRepository(IDbConnector connector, AuftragAuftragslisteQuery query) : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // This runs after the base load, because the DataTable and its columns exist only
            // then.
            SetAuftragslisteDefaultValue(AuftragAuftragslisteQuery.AuftragslisteId);
        }

        private void SetAuftragslisteDefaultValue(object id)
        {
            DataTable.Columns[auftragslisteColumnName].DefaultValue = id;
        }

        private void SetAuftragslisteIdToAllItems(int id)
        {
            // Every loaded row moves to the new id. For rows from the database this marks them
            // Modified rather than reloading.
            foreach (var row in DataTable.Rows)
            {
                ((DataRow)row)[auftragslisteColumnName] = id;
            }
        }

        public void SetAuftragslisteId(int id)
        {
            SetAuftragslisteDefaultValue(id);
            SetAuftragslisteIdToAllItems(id);
        }
    }
}
