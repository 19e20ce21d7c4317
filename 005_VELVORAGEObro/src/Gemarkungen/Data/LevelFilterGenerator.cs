using System.Data;
using System.Linq;
using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// The rows of a level below the lowest level chosen above it in the location (directly or
    /// through levels between); all rows of the level when nothing above is chosen.
    /// </summary>
    public abstract class LevelFilterGenerator : IGemarkungFilterGenerator
    {
        private readonly GemarkungLocation location;
        private readonly string[] columnNames;
        private readonly BaseGemarkungsRepository.Typen typ;

        protected LevelFilterGenerator(GemarkungLocation location, string[] columnNames, BaseGemarkungsRepository.Typen typ)
        {
            this.location = location;
            this.columnNames = columnNames;
            this.typ = typ;
        }

        public string GetFilter()
        {
            var filter = $"[Typ]={(int)typ}";
            var upper = GetLowestChosenUpperRow();
            if (upper == null)
                return filter;

            var ids = upper.Table.Select(filter).Where(row => IsBelow(row, upper)).Select(row => row["ID"].ToString()).ToList();
            return ids.Count == 0 ? filter + " AND [ID] IS NULL" : filter + $" AND [ID] IN ({string.Join(",", ids)})";
        }

        private DataRow GetLowestChosenUpperRow()
        {
            var chosen = new[] { location.LandId, location.BezirkId, location.KreisId, location.GemeindeId };
            for (var level = (int)typ - 1; level >= 0; level--)
            {
                if (chosen[level].HasValue)
                    return location.FindRow((BaseGemarkungsRepository.Typen)level, chosen[level].Value);
            }
            return null;
        }

        /// <summary>
        /// Follows the one parent column a row has set (columnNames holds each level's id column,
        /// indexed by its Typ value) up to the top level.
        /// </summary>
        private bool IsBelow(DataRow row, DataRow upper)
        {
            for (var parent = GetParentRow(row); parent != null; parent = GetParentRow(parent))
            {
                if (ReferenceEquals(parent, upper))
                    return true;
            }
            return false;
        }

        private DataRow GetParentRow(DataRow row)
        {
            for (var level = (int)row["Typ"] - 1; level >= 0; level--)
            {
                if (row[columnNames[level]] is int parentId)
                    return location.FindRow((BaseGemarkungsRepository.Typen)level, parentId);
            }
            return null;
        }
    }
}
