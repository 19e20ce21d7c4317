/*
 * Holds the loaded member rows in a DataTable and keeps their #Adressliste column tied to the
 * current list. After loading, the column's default is set to the query's list id, so rows added
 * later receive it. SetAdresslisteId rewrites both that default and every existing row.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Adressliste
{
    public class AdresseAdresslisteRepository : DataRowItemRepository<AdresseAdresslisteItem, IAdresseAdresslisteItem>
    {
        public AdresseAdresslisteQuery AdresseAdresslisteQuery
        {
            get
            {
                return (AdresseAdresslisteQuery)Query;
            }
        }

        readonly string adresslisteColumnName = "#Adressliste";

        public AdresseAdresslisteRepository(IDbConnector connector, AdresseAdresslisteQuery query)
            : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after the base load so the DataTable and its columns exist before the default
            // is assigned.
            SetAdresslisteDefaultValue(AdresseAdresslisteQuery.AdresslisteId);
        }

        private void SetAdresslisteDefaultValue(object id)
        {
            DataTable.Columns[adresslisteColumnName].DefaultValue = id;
        }

        private void SetAdresslisteIdToAllItems(int id)
        {
            foreach (DataRow dataRow in DataTable.Rows)
            {
                dataRow[adresslisteColumnName] = id;
            }
        }

        public void SetAdresslisteId(int id)
        {
            // The default is updated before the rows, so rows added after this call also get the
            // new id, not only the rows already in the table.
            SetAdresslisteDefaultValue(id);
            SetAdresslisteIdToAllItems(id);
        }
    }
}
