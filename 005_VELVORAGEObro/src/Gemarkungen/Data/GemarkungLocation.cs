using System;
using System.ComponentModel;
using System.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// A place in the land registry levels: the ids of its Land, Bezirk, Kreis, Gemeinde and
    /// Gemarkung (null where a level is not given). Choosing a row sets its level and the levels
    /// above it and clears the levels below; choosing an id of a level does the same with that
    /// level's row.
    /// </summary>
    public class GemarkungLocation : INotifyPropertyChanged
    {
        private static readonly string[] IdPropertyNames = { nameof(LandId), nameof(BezirkId), nameof(KreisId), nameof(GemeindeId), nameof(GemarkungId) };

        private readonly DataTable table;
        private readonly int?[] ids = new int?[5];
        private DataRow selectedDataRow;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler SelectedDataRowChanged;

        /// <summary>
        /// The table holds the rows of all levels, keyed by "Typ" and "ID" (see GemarkungsRepository).
        /// </summary>
        public GemarkungLocation(DataTable table)
        {
            this.table = table;
        }

        public int? LandId { get => ids[0]; set => SetId(BaseGemarkungsRepository.Typen.Land, value); }
        public int? BezirkId { get => ids[1]; set => SetId(BaseGemarkungsRepository.Typen.Bezirk, value); }
        public int? KreisId { get => ids[2]; set => SetId(BaseGemarkungsRepository.Typen.Kreis, value); }
        public int? GemeindeId { get => ids[3]; set => SetId(BaseGemarkungsRepository.Typen.Gemeinde, value); }
        public int? GemarkungId { get => ids[4]; set => SetId(BaseGemarkungsRepository.Typen.Gemarkung, value); }

        /// <summary>
        /// The row of the lowest level given; null when no level is given.
        /// </summary>
        public DataRow SelectedDataRow
        {
            get => selectedDataRow;
            set
            {
                if (ReferenceEquals(selectedDataRow, value))
                    return;
                selectedDataRow = value;
                var newIds = new int?[5];
                if (value != null)
                {
                    for (var row = value; row != null; row = GetParentRow(row))
                        newIds[(int)row["Typ"]] = (int)row["ID"];
                }
                for (var level = 0; level < ids.Length; level++)
                {
                    if (ids[level] != newIds[level])
                    {
                        ids[level] = newIds[level];
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(IdPropertyNames[level]));
                    }
                }
                SelectedDataRowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The row of a level, or null when the table has none with that id.
        /// </summary>
        public DataRow FindRow(BaseGemarkungsRepository.Typen typ, int id)
        {
            var rows = table.Select($"[Typ]={(int)typ} AND [ID]={id}");
            return rows.Length > 0 ? rows[0] : null;
        }

        /// <summary>
        /// The row of the level directly above, through the one parent column the row has set.
        /// </summary>
        public DataRow GetParentRow(DataRow row)
        {
            for (var level = (int)row["Typ"] - 1; level >= 0; level--)
            {
                var parentColumn = GemarkungsColumnName(level);
                if (row.Table.Columns.Contains(parentColumn) && row[parentColumn] is int parentId)
                    return FindRow((BaseGemarkungsRepository.Typen)level, parentId);
            }
            return null;
        }

        private static string GemarkungsColumnName(int level) => new[] { "#GemarkungsLand", "#GemarkungsBezirk", "#GemarkungsKreis", "#GemarkungsGemeinde", "#Gemarkung" }[level];

        private void SetId(BaseGemarkungsRepository.Typen typ, int? id)
        {
            if (ids[(int)typ] == id)
                return;
            if (id.HasValue)
            {
                SelectedDataRow = FindRow(typ, id.Value);
                return;
            }
            // Clearing a level chooses the nearest level above that is given.
            DataRow upper = null;
            for (var level = (int)typ - 1; level >= 0 && upper == null; level--)
            {
                if (ids[level].HasValue)
                    upper = FindRow((BaseGemarkungsRepository.Typen)level, ids[level].Value);
            }
            SelectedDataRow = upper;
        }
    }
}
