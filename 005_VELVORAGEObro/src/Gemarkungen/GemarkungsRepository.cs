using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen
{
    /// <summary>
    /// All land registry levels in one table: one row per Land, Bezirk, Kreis, Gemeinde and
    /// Gemarkung, told apart by "Typ" and pointing at their parents through the columns
    /// #GemarkungsLand to #GemarkungsGemeinde. A Gemarkung row also carries its id as #Gemarkung;
    /// "Anzahl" counts the Gemarkungen below a level.
    /// </summary>
    public class GemarkungsRepository : BaseGemarkungsRepository
    {
        private static readonly string[] GemarkungsColumns = { "Bodenrichtwert", "Schlüssel", "Entfernung", "Rechtswert", "Hochwert" };

        public DataTable DataTableGemarkung { get; } = CreateTable();

        /// <summary>
        /// The column of each level's id, indexed by the level's Typ value.
        /// </summary>
        public string[] ColumnNames => KeyColumnNames;

        public GemarkungsRepository()
        {
            if (!System.Windows.Forms.Designer.DesignMode)
                ResetData();
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("Gemarkung");
            var id = table.Columns.Add("ID", typeof(int));
            // New rows get negative ids, unique within the table until they are saved.
            id.AutoIncrement = true;
            id.AutoIncrementSeed = -1;
            id.AutoIncrementStep = -1;
            table.Columns.Add("Typ", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Anzahl", typeof(int));
            foreach (var column in KeyColumnNames)
                table.Columns.Add(column, typeof(int));
            table.Columns.Add("Bodenrichtwert", typeof(double));
            table.Columns.Add("Schlüssel", typeof(string));
            table.Columns.Add("Entfernung", typeof(double));
            table.Columns.Add("Rechtswert", typeof(double));
            table.Columns.Add("Hochwert", typeof(double));
            table.PrimaryKey = new[] { table.Columns["Typ"], id };
            return table;
        }

        public override void ResetData()
        {
            DataTableGemarkung.BeginLoadData();
            DataTableGemarkung.Clear();
            foreach (Typen typ in Enum.GetValues(typeof(Typen)))
            {
                foreach (DataRow source in Load("SELECT * FROM " + TableNames[(int)typ]).Rows)
                {
                    var row = DataTableGemarkung.NewRow();
                    row["ID"] = source["ID"];
                    row["Typ"] = (int)typ;
                    row["Name"] = source["Name"];
                    for (var level = 0; level < (int)typ; level++)
                    {
                        if (source.Table.Columns.Contains(KeyColumnNames[level]))
                            row[KeyColumnNames[level]] = source[KeyColumnNames[level]];
                    }
                    if (typ == Typen.Gemarkung)
                    {
                        row["#Gemarkung"] = source["ID"];
                        foreach (var column in GemarkungsColumns)
                        {
                            if (source.Table.Columns.Contains(column))
                                row[column] = source[column];
                        }
                    }
                    DataTableGemarkung.Rows.Add(row);
                }
            }
            CountGemarkungen();
            DataTableGemarkung.EndLoadData();
            DataTableGemarkung.AcceptChanges();
        }

        /// <summary>
        /// Anzahl of a level: the Gemarkungen below it, directly or through the levels between.
        /// </summary>
        private void CountGemarkungen()
        {
            var gemarkungen = DataTableGemarkung.Select($"[Typ]={(int)Typen.Gemarkung}");
            foreach (DataRow row in DataTableGemarkung.Rows)
            {
                var typ = (Typen)(int)row["Typ"];
                row["Anzahl"] = typ == Typen.Gemarkung ? 0 : gemarkungen.Count(g => GetLinkRows(g).Contains(row));
            }
        }

        public override bool HasChanges()
        {
            return DataTableGemarkung.GetChanges() != null;
        }

        /// <summary>
        /// The levels above a row, following its parent columns and the parents' own parents.
        /// </summary>
        public DataRow[] GetLinkRows(DataRow row)
        {
            var links = new List<DataRow>();
            var typ = (int)row["Typ"];
            for (var level = typ - 1; level >= 0; level--)
            {
                var parent = FindRow((Typen)level, row[KeyColumnNames[level]]);
                if (parent == null)
                    continue;
                links.Add(parent);
                links.AddRange(GetLinkRows(parent).Where(link => !links.Contains(link)));
                break;
            }
            return links.ToArray();
        }

        /// <summary>
        /// The rows below the row of the given level and id.
        /// </summary>
        public DataRow[] GetSubRows(Typen typ, int id)
        {
            return DataTableGemarkung.Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted && (int)row["Typ"] > (int)typ)
                .Where(row => GetLinkRows(row).Any(link => (int)link["Typ"] == (int)typ && (int)link["ID"] == id))
                .ToArray();
        }

        private DataRow FindRow(Typen typ, object id)
        {
            return id is int value ? DataTableGemarkung.Rows.Find(new object[] { (int)typ, value }) : null;
        }

        /// <summary>
        /// Writes the changed rows to the level tables, top level first for new and changed rows and
        /// bottom level first for deleted ones. New rows get their database ids, and the rows below
        /// them are pointed at these ids. Returns the saved id of the current location (null
        /// without one).
        /// </summary>
        public object SaveChanges(int? currentLocationId)
        {
            savedIds.Clear();
            foreach (Typen typ in Enum.GetValues(typeof(Typen)).Cast<Typen>().Reverse())
            {
                foreach (var row in Rows(typ, DataRowState.Deleted))
                {
                    using (var command = CreateCommand($"DELETE FROM {TableNames[(int)typ]} WHERE ID=?", row["ID", DataRowVersion.Original]))
                        command.ExecuteNonQuery();
                }
            }
            foreach (Typen typ in Enum.GetValues(typeof(Typen)))
            {
                foreach (var row in Rows(typ, DataRowState.Added).Concat(Rows(typ, DataRowState.Modified)))
                {
                    var columns = GetColumns(typ);
                    var values = columns.Select(column => GetValue(row, column)).ToArray();
                    if (row.RowState == DataRowState.Added)
                    {
                        var newId = InsertAndGetId($"INSERT INTO {TableNames[(int)typ]} ({string.Join(",", columns.Select(c => "[" + c + "]"))}) VALUES ({string.Join(",", columns.Select(_ => "?"))})", values);
                        savedIds[(typ, (int)row["ID"])] = newId;
                        SetSavedId(typ, row, newId);
                    }
                    else
                    {
                        using (var command = CreateCommand($"UPDATE {TableNames[(int)typ]} SET {string.Join(",", columns.Select(c => "[" + c + "]=?"))} WHERE ID=?", values.Concat(new[] { row["ID"] }).ToArray()))
                            command.ExecuteNonQuery();
                    }
                }
            }
            return currentLocationId.HasValue ? (object)GetSavedId(Typen.Gemarkung, currentLocationId.Value) : null;
        }

        private IEnumerable<DataRow> Rows(Typen typ, DataRowState state)
        {
            var version = state == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
            return DataTableGemarkung.Rows.Cast<DataRow>()
                .Where(row => row.RowState == state && (int)row["Typ", version] == (int)typ)
                .ToList();
        }

        private static string[] GetColumns(Typen typ)
        {
            var columns = new List<string> { "Name" };
            columns.AddRange(KeyColumnNames.Take((int)typ));
            if (typ == Typen.Gemarkung)
                columns.AddRange(GemarkungsColumns);
            return columns.ToArray();
        }

        /// <summary>
        /// A parent column that still holds a new row's negative id gets that row's saved id.
        /// </summary>
        private object GetValue(DataRow row, string column)
        {
            var level = Array.IndexOf(KeyColumnNames, column);
            if (level >= 0 && row[column] is int id && id < 0)
                return GetSavedId((Typen)level, id);
            return row[column];
        }

        private void SetSavedId(Typen typ, DataRow row, int newId)
        {
            var oldId = (int)row["ID"];
            row["ID"] = newId;
            if (typ == Typen.Gemarkung)
                row["#Gemarkung"] = newId;
            foreach (DataRow child in DataTableGemarkung.Rows)
            {
                if (child.RowState != DataRowState.Deleted && child[KeyColumnNames[(int)typ]] is int parentId && parentId == oldId && (int)child["Typ"] > (int)typ)
                    child[KeyColumnNames[(int)typ]] = newId;
            }
        }
    }
}
