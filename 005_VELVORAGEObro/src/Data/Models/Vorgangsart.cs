/*
 * Reports whether the GBVorgangsart row with the given ID is planbar. It queries the shared GBDB
 * instance on every call, and no result is cached.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data.Models
{
    class Vorgangsart
    {
        private readonly int id;

        public Vorgangsart(int id)
        {
            this.id = id;
        }

        public bool GetPlanbar()
        {
            string sql = @"
SELECT planbar 
FROM GBVorgangsart 
WHERE ID=" + id;

            var c = GBDB.Instance.CreateCommand(sql);
            // Convert.ToBoolean turns a null scalar, which means no matching row, into false.
            return Convert.ToBoolean(c.ExecuteScalar());
        }
    }
}
