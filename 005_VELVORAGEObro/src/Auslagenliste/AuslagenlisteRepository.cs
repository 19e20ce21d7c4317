/*
 * Reads the expense rows through the shared table repository and updates them in GBNebenkosten.
 * GetAllIds returns the IDs of the loaded table, and MarkNebenkostenAusgewertet sets #Vorgang to
 * NULL for the IDs passed in.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Auslagenliste
{
    public class AuslagenlisteRepository : DataTableRepository
    {
        public AuslagenlisteRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
        {
        }

        public void MarkNebenkostenAusgewertet(IEnumerable<string> ids)
        {
            // Only IDs that parse as long reach the SQL. A null sequence, or one with no numeric
            // entries, results in no statement at all.
            var numericIds = (ids ?? Enumerable.Empty<string>())
                .Where(id => long.TryParse(id, out _))
                .ToList();
            if (numericIds.Count == 0)
                return;

            var idsString = String.Join(",", numericIds);

            var sql = $@"
UPDATE GBNebenkosten
SET #Vorgang = NULL
WHERE ID IN ({idsString})";

            connector.ExecuteNonQuery(sql);
        }

        public IEnumerable<string> GetAllIds()
        {
            // Enumerates lazily over the loaded DataTable and skips rows whose ID is DBNull or
            // empty.
            foreach (DataRow row in DataTable.Rows)
            {
                var id = GetIdFromRow(row);
                if (!string.IsNullOrEmpty(id))
                    yield return id;
            }
        }

        private string GetIdFromRow(DataRow row)
        {
            var val = row["ID"];
            if (val is DBNull)
                return null;

            return val.ToString();
        }
    }
}
