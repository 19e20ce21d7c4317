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

        /// <summary>
        /// The activity types whose hours the cost statistics (KoStat) count apart from the
        /// billed hours: FODIS1, FODIS2, FODIS and Übernahmeerfassung, each recognised by its
        /// name. The table is loaded on the first call.
        /// </summary>
        public IEnumerable<Tätigkeitsart> GetFodis1Tätigkeitsarten() => GetTätigkeitsartenNamens("FODIS1");

        public IEnumerable<Tätigkeitsart> GetFodis2Tätigkeitsarten() => GetTätigkeitsartenNamens("FODIS2");

        public IEnumerable<Tätigkeitsart> GetFodisTätigkeitsarten() => GetTätigkeitsartenNamens("FODIS");

        public IEnumerable<Tätigkeitsart> GetÜbernahmeerfassungTätigkeitsarten() => GetTätigkeitsartenNamens("Übernahmeerfassung");

        private IEnumerable<Tätigkeitsart> GetTätigkeitsartenNamens(string name)
        {
            // The table has no columns until it was loaded.
            if (DataTable.Columns.Count == 0)
            {
                Load();
            }

            return DataTable.Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted
                    && string.Equals(row["Name"].ToString().Trim(), name, System.StringComparison.OrdinalIgnoreCase))
                .Select(row => new Tätigkeitsart(row))
                .ToList();
        }
    }
}
