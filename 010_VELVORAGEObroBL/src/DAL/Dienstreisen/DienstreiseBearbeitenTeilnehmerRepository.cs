/*
 * Manages the participant rows of one trip as a data table, and the query's Id decides which trip
 * is loaded. After loading, column defaults tie new rows to that trip and to place 1 for start and
 * end. SaveDienstreise writes the given trip id into every loaded item and then saves. New rows
 * come from the same table, either as a preset driver or as a copy of another row's values under a
 * fresh ID.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Dienstreisen;
using System.Data;

namespace VELVORA.GEObüro.DAL.Dienstreisen
{
    public class DienstreiseBearbeitenTeilnehmerRepository : DataRowItemRepository<DienstreiseTeilnehmerItem, IDienstreiseTeilnehmerItem>
    {
        /// <summary>
        /// This is the start and end place id given to new participant rows through the column
        /// defaults.
        /// </summary>
        private const int dienstortId = 1;

        private readonly DienstreiseBearbeitenTeilnehmerQuery teilnehmerQuery;

        public DienstreiseBearbeitenTeilnehmerRepository(IDbConnector connector, DienstreiseBearbeitenTeilnehmerQuery query) : base(connector, query)
        {
            teilnehmerQuery = query;
        }

        public void SaveDienstreise(int dienstreiseId)
        {
            SetTeilnehmerDienstreiseId(dienstreiseId);
            Save();
        }

        private void SetTeilnehmerDienstreiseId(int dienstreiseId)
        {
            foreach (var item in Items)
            {
                item.DienstreiseId = dienstreiseId;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // The cast throws unless Id holds an int, so this repository can only load with a trip
            // id set on the query.
            var dienstreiseId = (int)teilnehmerQuery.Id;

            SetColumnDefaultValue("#Dienstreise", dienstreiseId);
            SetColumnDefaultValue("#BeginnEndeOrt#BeginnOrt", dienstortId);
            SetColumnDefaultValue("#BeginnEndeOrt#EndeOrt", dienstortId);
        }

        private void SetColumnDefaultValue(string fieldName, object defaultValue)
        {
            var column = GetColumn(fieldName);
            SetColumnDefaultValue(column, defaultValue);
        }

        private void SetColumnDefaultValue(DataColumn column, object defaultValue)
        {
            column.DefaultValue = defaultValue;
        }

        private DataColumn GetColumn(string columnName)
        {
            return dataTable.Columns[columnName];
        }

        public void AddTeilnehmer(IDienstreiseTeilnehmerItem item)
        {
            dataTable.Rows.Add(item.Row);
        }

        public IDienstreiseTeilnehmerItem GetDefaultFahrer(int mitarbeiterId)
        {
            // NewRow applies the load defaults (trip id, start and end place), but the row stays
            // outside the table until AddTeilnehmer adds it.
            return new DienstreiseTeilnehmerItem(base.DataTable.NewRow())
            {
                MitarbeiterId = mitarbeiterId,
                Fahrer = true,
            };
        }

        public int? GetFahrerFromKraftfahrzeug(int kraftfahrzeugId)
        {
            var sql = $@"SELECT [#Mitarbeiter#Fahrer] FROM GBKraftfahrzeug WHERE id = {kraftfahrzeugId}";
            return connector.ExecuteScalar<int?>(sql);
        }

        public IDienstreiseTeilnehmerItem CreateTeilnehmerDetached(object[] teilnehmerItemArray)
        {
            var item = CreateNewItem();

            CopyValuesIntoItem(teilnehmerItemArray, item);

            return item;
        }

        private void CopyValuesIntoItem(object[] teilnehmerItemArray, DienstreiseTeilnehmerItem item)
        {
            // Assigning ItemArray overwrites every column, ID included. The new row's ID is saved
            // first and written back so the copy does not take the source row's ID.
            var id = item.ID;
            item.Row.ItemArray = teilnehmerItemArray;
            item.ID = id;
        }

        private DienstreiseTeilnehmerItem CreateNewItem()
        {
            return new DienstreiseTeilnehmerItem(base.DataTable.NewRow());
        }
    }
}
