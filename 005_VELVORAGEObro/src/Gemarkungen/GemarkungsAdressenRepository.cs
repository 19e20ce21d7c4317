/*
 * Gathers the address assignments of all five levels into one DataTable, loaded from one database
 * table per level. Each row holds the level's id in "ID", its level in "Typ", and its address and
 * address type. ResetData refills the table and records each source table's columns. SaveChanges
 * writes the table's changes back as deletes and inserts. Before inserting, it asks the
 * GemarkungsRepository for the id a level received when it was saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Gemarkungen.Data.Models;

namespace VELVORA.GEObüro.Gemarkungen
{
    /// <summary>
    /// The addresses (with their address type) assigned to the land registry levels, in one table:
    /// "ID" and "Typ" name the level's row, as in <see cref="GemarkungsRepository"/>.
    /// </summary>
    public class GemarkungsAdressenRepository : BaseGemarkungsRepository
    {
        /// <summary>
        /// Indexed by a level's Typ number, in the same way as KeyColumnNames.
        /// </summary>
        private static readonly string[] AdressenTableNames = { "GBGemarkungsLandAdresse", "GBGemarkungsBezirkAdresse", "GBGemarkungsKreisAdresse", "GBGemarkungsGemeindeAdresse", "GBGemarkungAdresse" };

        private readonly GemarkungsRepository gemarkungsRepository;

        /// <summary>
        /// The columns of each address table, read on loading; an "Info" column is written only
        /// where the table has one.
        /// </summary>
        private readonly Dictionary<Typen, HashSet<string>> tableColumns = new Dictionary<Typen, HashSet<string>>();

        public DataTable DataTableGemarkungsAdressen { get; } = CreateTable();

        public GemarkungsAdressenRepository(GemarkungsRepository gemarkungsRepository)
        {
            this.gemarkungsRepository = gemarkungsRepository;
            // In the designer nothing is loaded, so the table and the column sets stay empty.
            if (!System.Windows.Forms.Designer.DesignMode)
                ResetData();
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("GemarkungsAdressen");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Typ", typeof(int));
            table.Columns.Add("#Adresse", typeof(int));
            table.Columns.Add("#Adresstyp", typeof(int));
            table.Columns.Add("Info", typeof(string));
            return table;
        }

        public override void ResetData()
        {
            // AcceptChanges after loading marks every loaded row Unchanged, so HasChanges is false
            // and SaveChanges does not write them again.
            DataTableGemarkungsAdressen.BeginLoadData();
            DataTableGemarkungsAdressen.Clear();
            foreach (Typen typ in Enum.GetValues(typeof(Typen)))
            {
                var source = Load("SELECT * FROM " + AdressenTableNames[(int)typ]);
                // The set is case-insensitive, so a column spelled "INFO" is still found when
                // Insert checks for "Info".
                tableColumns[typ] = new HashSet<string>(source.Columns.Cast<DataColumn>().Select(c => c.ColumnName), StringComparer.OrdinalIgnoreCase);
                foreach (DataRow sourceRow in source.Rows)
                {
                    var row = DataTableGemarkungsAdressen.NewRow();
                    // Each source table names its level key differently; its value is stored under
                    // the common "ID".
                    row["ID"] = sourceRow[KeyColumnNames[(int)typ]];
                    row["Typ"] = (int)typ;
                    row["#Adresse"] = sourceRow["#Adresse"];
                    row["#Adresstyp"] = sourceRow["#Adresstyp"];
                    // Rows from a table without an Info column keep DBNull there.
                    if (source.Columns.Contains("Info"))
                        row["Info"] = sourceRow["Info"];
                    DataTableGemarkungsAdressen.Rows.Add(row);
                }
            }
            DataTableGemarkungsAdressen.EndLoadData();
            DataTableGemarkungsAdressen.AcceptChanges();
        }

        public override bool HasChanges()
        {
            // GetChanges returns null when no row is added, modified or deleted.
            return DataTableGemarkungsAdressen.GetChanges() != null;
        }

        /// <summary>
        /// Runs after the levels are saved: assignments of new levels are written with the ids the
        /// levels got. A changed assignment is removed and written anew.
        /// </summary>
        public void SaveChanges()
        {
            // A Modified row passes both checks: it is deleted by its original values and inserted
            // with its current ones. A Deleted row is only deleted, and an Added row is only
            // inserted.
            foreach (var row in DataTableGemarkungsAdressen.Rows.Cast<DataRow>().ToList())
            {
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Modified)
                    Delete(row);
                if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                    Insert(row);
            }
        }

        private void Delete(DataRow row)
        {
            // The original version is used because a deleted row has no current values, and a
            // modified row still stands in the database under its old key. For example, a row
            // moved from ID 5 to 7 is deleted where the key is 5.
            var typ = (Typen)(int)row["Typ", DataRowVersion.Original];
            using (var command = CreateCommand($"DELETE FROM {AdressenTableNames[(int)typ]} WHERE [{KeyColumnNames[(int)typ]}]=? AND [#Adresse]=? AND [#Adresstyp]=?",
                row["ID", DataRowVersion.Original], row["#Adresse", DataRowVersion.Original], row["#Adresstyp", DataRowVersion.Original]))
            {
                command.ExecuteNonQuery();
            }
        }

        private void Insert(DataRow row)
        {
            var typ = (Typen)(int)row["Typ"];
            // An assignment to a level created in this session holds that level's temporary id.
            // The level repository supplies the id it was saved under, and that id is also written
            // back into the row.
            var id = gemarkungsRepository.GetSavedId(typ, (int)row["ID"]);
            row["ID"] = id;
            // Info is written only if the table had that column at load time. Without a load, the
            // set is missing and Info is left out.
            var withInfo = tableColumns.TryGetValue(typ, out var columns) && columns.Contains("Info");
            // With Info this reads, for example, "INSERT INTO GBGemarkungAdresse
            // ([key],[#Adresse],[#Adresstyp],[Info]) VALUES (?,?,?,?)"; the values below fill the
            // placeholders in this order.
            var sql = $"INSERT INTO {AdressenTableNames[(int)typ]} ([{KeyColumnNames[(int)typ]}],[#Adresse],[#Adresstyp]{(withInfo ? ",[Info]" : "")}) VALUES (?,?,?{(withInfo ? ",?" : "")})";
            var values = withInfo
                ? new[] { (object)id, row["#Adresse"], row["#Adresstyp"], row["Info"] }
                : new[] { (object)id, row["#Adresse"], row["#Adresstyp"] };
            using (var command = CreateCommand(sql, values))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
