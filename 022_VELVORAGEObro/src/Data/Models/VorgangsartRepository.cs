/*
 * Reads attributes of step types from the GBVorgangsart table through the injected IDbConnector.
 * Single values are fetched with ExecuteScalar and fall back to a default when the result is null.
 * A list query builds its SQL text, fills a DataTable through an adapter obtained from the
 * connector, and then projects the ID column.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Linq;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.Data.Models
{
    public class VorgangsartRepository : INameProvider
    {
        private readonly IDbConnector connector;

        public VorgangsartRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        public String GetNameFrom(int id)
        {
            string sql;

            sql =
$@"
SELECT Name 
FROM GBVorgangsart
WHERE ID={id};
";

            return connector.ExecuteScalar<string>(sql);
        }

        public int GetIdFor(string vorgangsKurzName)
        {
            string sql = "select ID from GBVorgangsart where Kurzname=?";

            // A null short name is sent as DBNull. When no row matches, the scalar is null and the
            // method returns -1, so callers must treat -1 as "not found".
            return connector.ExecuteScalar<int?>(sql, (object)vorgangsKurzName ?? DBNull.Value) ?? -1;
        }

        public int GetFrist(int id)
        {
            string sql = string.Format("select frist from gbvorgangsart where id= {0}", id);
            // Both a missing row and a NULL frist column give 0, so a deadline of zero days cannot
            // be told apart from no deadline.
            return connector.ExecuteScalar<int?>(sql) ?? 0;
        }

        public Boolean GetPlanbar(int id)
        {
            return connector.ExecuteScalar<bool>("\r\nSELECT planbar \r\nFROM GBVorgangsart \r\nWHERE ID=" + id.ToString());

        }

        public IEnumerable<int> GetVorgangsartenForAuftrag(int[] auftragIds)
        {
            string sql = CreateSelectForVorgangsartIDs(auftragIds);

            DataTable table = ReadTable(sql);

            return GetIdsFromRows(table);
        }

        private DataTable ReadTable(string sql)
        {
            var table = new DataTable();
            // The adapter comes from the connector and is disposed when the block ends. The filled
            // DataTable is independent of the adapter and stays usable after that.
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(sql))
            {
                adapter.Fill(table);
                return table;
            }
        }

        private string CreateSelectForVorgangsartIDs(int[] auftragIds)
        {
            // The IDs are joined without spaces, for example [3, 7] becomes "3,7". The result is
            // inserted directly into the IN list below.
            string idList = string.Join(",", auftragIds);
            // Selects step types not linked to any of the orders' order types; an empty array
            // produces "in ()".
            return @"select ID from GBVorgangsart
where ID not in (select #Vorgangsart from GBAuftragsartVorgangsart where #Auftragsart in (select #Auftragsart from GBAuftrag where ID in (" + idList + @")))";
        }

        private IEnumerable<int> GetIdsFromRows(DataTable table)
        {
            var rows = table.Rows.Cast<DataRow>();
            // The Select is deferred, so Convert.ToInt32 runs only when the caller enumerates the
            // result. The table is already filled by then.
            return rows.Select(row => Convert.ToInt32(row["ID"]));
        }

        public bool IsVorOrtTermin(int id)
        {
            string sql =
$@"
SELECT VorOrtTermin 
FROM GBVorgangsart
WHERE ID={id};
";
            return connector.ExecuteScalar<bool>(sql);
        }
    }
}
