using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen.Data.Models
{
    /// <summary>
    /// The land registry levels (Land, Bezirk, Kreis, Gemeinde, Gemarkung), each stored in its own
    /// table with a foreign key column that the levels below use to point at it.
    /// </summary>
    public abstract class BaseGemarkungsRepository
    {
        /// <summary>
        /// The levels in their order from the top; the value is the index into the table and
        /// column names.
        /// </summary>
        public enum Typen
        {
            [ml_Description(12711, "Land")] Land = 0,
            [ml_Description(12712, "Bezirk")] Bezirk = 1,
            [ml_Description(12713, "Kreis")] Kreis = 2,
            [ml_Description(1121, "Gemeinde")] Gemeinde = 3,
            [ml_Description(1120, "Gemarkung")] Gemarkung = 4
        }

        protected static readonly string[] TableNames = { "GBGemarkungsLand", "GBGemarkungsBezirk", "GBGemarkungsKreis", "GBGemarkungsGemeinde", "GBGemarkung" };

        /// <summary>
        /// The foreign key column that points at a row of each level.
        /// </summary>
        protected static readonly string[] KeyColumnNames = { "#GemarkungsLand", "#GemarkungsBezirk", "#GemarkungsKreis", "#GemarkungsGemeinde", "#Gemarkung" };

        /// <summary>
        /// Rows added in the grid or the tree get negative ids; on saving they are replaced by the
        /// ids the database gives, per level.
        /// </summary>
        protected readonly Dictionary<(Typen, int), int> savedIds = new Dictionary<(Typen, int), int>();

        public abstract void ResetData();

        public abstract bool HasChanges();

        /// <summary>
        /// The id of a row of the level after saving: a new row's database id, else the id itself.
        /// </summary>
        public int GetSavedId(Typen typ, int id)
        {
            return savedIds.TryGetValue((typ, id), out var savedId) ? savedId : id;
        }

        protected static DataTable Load(string select)
        {
            var table = new DataTable();
            using (var adapter = GBDB.Instance.CreateDataAdapter(select))
            {
                adapter.Fill(table);
            }
            return table;
        }

        protected static OleDbCommand CreateCommand(string sql, params object[] values)
        {
            var command = GBDB.Instance.CreateCommand(sql);
            foreach (var value in values)
            {
                command.Parameters.Add(DataBase.CreateParameter(value));
            }
            return command;
        }

        protected static int InsertAndGetId(string sql, params object[] values)
        {
            using (var command = CreateCommand(sql + "; SELECT CAST(SCOPE_IDENTITY() AS int);", values))
            {
                return (int)command.ExecuteScalar();
            }
        }
    }
}
