/*
 * Loads, at construction, the names of the tables that have a given column, drops listed tables
 * after each load, and returns the names sorted.
 */
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;

namespace VELVORA.GEObüro.Data
{
    public class TabellenMitColumnRepository : DataTableRepository
    {
        public TabellenMitColumnRepository(IDbConnector connector,
                                           string columnName)
            : base(connector, new TabellenMitColumnQuery(columnName))
        {
            // Load runs inside the base constructor chain, so a subclass's OnLoaded override
            // already runs here, before the subclass constructor body.
            Load();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            RemoveUnneccessaryTables();
        }

        private void RemoveUnneccessaryTables()
        {
            RemoveTableRow("GBArtikelstamm");
        }

        protected void RemoveTableRow(string tableName)
        {
            var row = GetRowOfTable(tableName);

            RemoveRow(row);
        }

        /// <summary>
        /// A table name with no row gives null here, which is ignored, so removing an absent table
        /// does nothing.
        /// </summary>
        protected void RemoveRow(DataRow tableNameRow)
        {
           if (tableNameRow == null)
              return;

            DataTable.Rows.Remove(tableNameRow);
        }

        private DataRow GetRowOfTable(string tableName)
        {
            return DataTable.Select("[TABLE_NAME] = '" + tableName + "'")
                            .FirstOrDefault();
        }

        /// <summary>
        /// Sorted by name with the default string comparer.
        /// </summary>
        public string[] GetTabellen()
        {
            return DataTable.Rows.Cast<DataRow>()
                            .Select(row => row.GetValue<string>(TabellenMitColumnQuery.TableColumName))
                            .OrderBy(name => name)
                            .ToArray();
        }
    }
}
