/*
 * Reads settings of process types from GBVorgangsart by id or short name, and finds the types not
 * tied to the order types of given orders. Most queries write the id straight into the SQL text;
 * GetIdFor passes the short name as a parameter.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    public class VorgangsartRepository : INameProvider
    {
        private readonly IDbConnector connector;

        public VorgangsartRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// Implements INameProvider by reading the Name column.
        /// </summary>
        public string GetNameFrom(int id)
        {
            var sql = $@"
SELECT Name 
FROM GBVorgangsart
WHERE ID={id};
";
            return connector.ExecuteScalar<string>(sql);
        }

        public int GetIdFor(string vorgangsKurzName)
        {
            string sql = "select ID from GBVorgangsart where Kurzname=?";
            // A null short name is searched as empty, and a null result gives -1.
            return connector.ExecuteScalar<int?>(sql, vorgangsKurzName ?? string.Empty).GetValueOrDefault(-1);
        }

        public int GetFrist(int id)
        {
            var sql = $"select frist from gbvorgangsart where id= {id}";
            // A null result gives 0.
            return connector.ExecuteScalar<int?>(sql).GetValueOrDefault();
        }

        public bool GetPlanbar(int id)
        {
            return connector.ExecuteScalar<bool>("\r\nSELECT planbar \r\nFROM GBVorgangsart \r\nWHERE " +
                                                 "ID=" + id, new object[0]);
        }

        /// <summary>
        /// Returns the task types not linked to any order type of the given orders.
        /// </summary>
        public IEnumerable<int> GetVorgangsartenForAuftrag(int[] auftragIds)
        {
            // For example, orders 4 and 7 give "where ID in (4,7)", so the result holds every type
            // not linked to the order type of either order.
            string sql = CreateSelectForVorgangsartIDs(auftragIds);
            DataTable table = ReadTable(sql);
            return GetIdsFromRows(table);
        }

        private DataTable ReadTable(string sql)
        {
            DataTable table = new DataTable();
            // The adapter is disposed after Fill, and the filled table stays usable.
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(sql))
            {
                adapter.Fill(table);
                return table;
            }
        }

        private string CreateSelectForVorgangsartIDs(int[] auftragIds)
        {
            var comaSeperatedIds = string.Join(",", auftragIds);
            return "select ID from GBVorgangsart\r\n" +
                   "where ID not in (select #Vorgangsart from GBAuftragsartVorgangsart where #Auftragsart in (select #Auftragsart from GBAuftrag where ID in (" +
                   comaSeperatedIds + ")))";
        }

        private IEnumerable<int> GetIdsFromRows(DataTable table)
        {
            // The ids are converted only as the sequence is enumerated, reading from the already
            // filled table.
            return table.Rows.Cast<DataRow>()
                .Select(row => Convert.ToInt32(row["ID"]));
        }

        public bool IsVorOrtTermin(int id)
        {
            string sql = $@"
SELECT VorOrtTermin 
FROM GBVorgangsart
WHERE ID={id};
";
            return connector.ExecuteScalar<bool>(sql);
        }

        public bool ExistsAuftraguebersicht()
        {
            string sql = @"/* ExistsAuftraguebersicht */
SELECT COUNT(ID)
FROM GBVorgangsart
WHERE Auftragsübersicht = 1
";
            return connector.ExecuteScalar<int>(sql) > 0;
        }
    }
}
