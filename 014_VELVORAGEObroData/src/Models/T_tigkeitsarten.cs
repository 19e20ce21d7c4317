using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// The table of activity types (GBTätigkeitsart); Load reads it, Loaded tells of each load.
    /// </summary>
    public class Tätigkeitsarten : DataTableRepository
    {
        public Tätigkeitsarten(IDbConnector connector)
            : base(connector, "SELECT * FROM GBTätigkeitsart")
        {
        }

        /// <summary>
        /// Id and Außen flag of each loaded activity type; empty before Load.
        /// </summary>
        public IEnumerable<(int Id, bool aussen)> GetTätigkeitsarten()
        {
            if (DataTable == null)
            {
                return Enumerable.Empty<(int, bool)>();
            }

            return DataTable.Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => ((int)row["ID"], row["aussen"] is bool aussen && aussen))
                .ToList();
        }
    }
}
