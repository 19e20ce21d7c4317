/*
 * Copies one row from another database on the same server, addressed as database..table, into the
 * current database. It also brings along rows the row depends on and rows that refer to it.
 * Restore disables two triggers, loads which tables have an ID column and calls RestoreIntern.
 * RestoreIntern restores missing parent rows through foreign keys, updates or inserts the row
 * itself, then handles referencing rows. The set of table and id pairs in progress stops parent
 * cycles. Every write statement is first passed to the message trigger, and inserts and updates
 * are logged.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data.Queries;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace VELVORA.Core.Data
{
    public class RestoreTableData : IRestoreTableData
    {
        private readonly IDbConnector dbConnector;
        private readonly ITrigger<string> messageTrigger;
        private readonly IDbLogger dbLogger;
        /// <summary>
        /// Filled per Restore; decides whether a referencing table is followed row by row by ID or
        /// copied by its key column.
        /// </summary>
        private List<string> tablenamesWithIdColumn = new List<string>();
        /// <summary>
        /// Table name and id pairs already entered in the current restore; checked only before
        /// following a parent key.
        /// </summary>
        private readonly HashSet<Tuple<string, int>> restoreInProgress = new HashSet<Tuple<string, int>>();

        public RestoreTableData(IDbConnector dbConnector,
            ITrigger<string> messageTrigger,
            IDbLogger dbLogger)
        {
            this.dbLogger = dbLogger;
            this.messageTrigger = messageTrigger;
            this.dbConnector = dbConnector;
        }

        void DisableTrigger()
        {
            var sql = @"
DISABLE TRIGGER [dbo].[InsteadOfInsertGBRechnung] ON GBRechnung;
DISABLE TRIGGER [dbo].[InsteadOfUpdateGBRechnung] ON GBRechnung;
";
            // Each write statement is passed to the message trigger before it runs; the methods
            // below follow the same pattern.
            messageTrigger.Execute(sql);
            dbConnector.ExecuteNonQuery(sql);
        }

        void EnableTrigger()
        {
            var sql = @"
Enable TRIGGER [dbo].[InsteadOfInsertGBRechnung] ON GBRechnung;
Enable TRIGGER [dbo].[InsteadOfUpdateGBRechnung] ON GBRechnung;
";
            messageTrigger.Execute(sql);
            dbConnector.ExecuteNonQuery(sql);
        }

        public void Restore(string backupDatenbank, string tableName, int id)
        {
            try
            {
                // Enabling sits in finally, so the triggers are switched back on even when the
                // restore, or disabling itself, throws.
                DisableTrigger();
                FillListWithIdTablenames();
                // Clearing here keeps pairs from an earlier call from blocking parents in this
                // one.
                restoreInProgress.Clear();
                RestoreIntern(backupDatenbank, tableName, id);
            }
            finally
            {
                EnableTrigger();
            }
        }

        private void FillListWithIdTablenames()
        {
            tablenamesWithIdColumn.Clear();
            var sql = Database.SelectTableNamesWith("ID");

            using (var cmd = dbConnector.CreateCommand(sql))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    tablenamesWithIdColumn.Add(reader[0].ToString());
                }
            }
        }

        private void RestoreVerweise(string backupDatenbank, string tableName, int id)
        {
            // Referencing tables with an ID column are restored row by row. For the others, the
            // backup rows are inserted by key column only when no row with that key value exists
            // yet.
            var foreignKeys = FindKeysFor(tableName);
            foreach (var fk in foreignKeys)
            {
                if (tablenamesWithIdColumn.Contains(fk.Table))
                {
                    RestoreVerweisByID(backupDatenbank, id, fk);
                }
                else
                {
                    if (IsDatenVorhandenImVerweis(id, fk) == false)
                    {
                        CreateVerweis(backupDatenbank, id, fk);
                    }
                }
            }
        }

        /// <summary>
        /// TOP 1 suffices because only existence matters.
        /// </summary>
        private bool IsDatenVorhandenImVerweis(int id, ForeignKey fk)
        {
            var sql = $@"
SELECT TOP 1 {QuoteName(fk.ColumnName)}
FROM {QuoteName(fk.Table)}
where {QuoteName(fk.ColumnName)}={id}
";
            var result = dbConnector.ExecuteScalar<int?>(sql);
            return result != null;
        }

        private void CreateVerweis(string backupDatenbank, int id, ForeignKey fk)
        {
            Insert(backupDatenbank, fk.Table, id, fk.ColumnName, false);
        }

        private void RestoreVerweisByID(string backupDatenbank, int id, ForeignKey fk)
        {
            // Each backup row that references id is fully restored if it is missing, otherwise
            // only its key column is pointed back at id. Example: backup rows 7 and 9 reference id
            // 3; if 7 exists its column is set to 3, and 9 is restored through RestoreIntern.
            var sql = $@"
SELECT ID
FROM {QuoteName(backupDatenbank)}..{QuoteName(fk.Table)}
where {QuoteName(fk.ColumnName)}={id}
";
            using (var da = dbConnector.CreateDataAdapter(sql))
            {
                var dataTable = new DataTable();
                da.Fill(dataTable);
                foreach (DataRow row in dataTable.Rows)
                {
                    // The cast requires an int ID column; other types throw.
                    var verweisId = (int)row[0];
                    if (!Exist(fk.Table, verweisId))
                    {
                        RestoreIntern(backupDatenbank, fk.Table, verweisId);
                    }
                    else
                    {
                        var updateSql = $@"
UPDATE {QuoteName(fk.Table)}
Set {QuoteName(fk.ColumnName)} = {id}
where ID={verweisId};
";
                        messageTrigger.Execute(updateSql);
                        dbConnector.ExecuteNonQuery(updateSql);
                    }
                }
            }
        }

        private bool Exist(string tableName, int id)
        {
            var sql = $@"
SELECT ID
FROM {QuoteName(tableName)}
WHERE ID = {id}
";
            var result = dbConnector.ExecuteScalar<int?>(sql);
            return result != null;
        }

        private int? GetId(string srcDatabase, ForeignKey foreignKey, int id)
        {
            var sql = $@"
SELECT {QuoteName(foreignKey.ColumnName)} fk_column
FROM {QuoteName(srcDatabase)}..{QuoteName(foreignKey.Table)}
WHERE ID={id}
";
            return dbConnector.ExecuteScalar<int?>(sql);
        }

        /// <summary>
        /// With withIdentity the insert is wrapped in IDENTITY_INSERT ON and OFF, so the ID values
        /// are copied and the table must have an identity column. Without it, every backup row
        /// whose idColumn equals id is copied.
        /// </summary>
        private void Insert(string srcDatabase, string tableName, int id, string idColumn = "ID", bool withIdentity = true)
        {
            // The column list is read from the current database and used on both sides, so the
            // backup table must have the same columns.
            var spaltenNamen = GetColumnNames(tableName);
            var joinedColumns = string.Join(",", spaltenNamen);

            var sql = "";
            if (withIdentity)
                sql = "\r\nSET IDENTITY_INSERT " + QuoteName(tableName) + " ON;\r\n";

            sql += $@"
INSERT INTO {QuoteName(tableName)} ({joinedColumns})
SELECT {joinedColumns}
FROM {QuoteName(srcDatabase)}..{QuoteName(tableName)}
WHERE {QuoteName(idColumn)}={id};
";
            if (withIdentity)
                sql += "\r\nSET IDENTITY_INSERT " + QuoteName(tableName) + " OFF;\r\n";

            messageTrigger.Execute(sql);
            dbConnector.ExecuteNonQuery(sql);
            dbLogger.InsertLog(tableName, id);
        }

        private void RestoreIntern(string srcDatabase, string tableName, int id)
        {
            // The pair is added before parents are followed, so a parent chain that leads back to
            // this row stops instead of recursing.
            restoreInProgress.Add(Tuple.Create(tableName, id));
            var foreignKeys = FindForeignKeysFor(tableName);
            foreach (var foreignKey in foreignKeys)
            {
                var referenzId = GetId(srcDatabase, foreignKey, id);
                if (referenzId != null)
                {
                    if (!Exist(foreignKey.PrimaryTable, referenzId.Value)
                        && !restoreInProgress.Contains(Tuple.Create(foreignKey.PrimaryTable, referenzId.Value)))
                    {
                        RestoreIntern(srcDatabase, foreignKey.PrimaryTable, referenzId.Value);
                    }
                }
            }
            // Example: restoring order 5, whose parent key is 2 while parent 2 is gone, first
            // restores parent 2, then inserts order 5, then handles rows referring to order 5.
            if (Exist(tableName, id))
            {
                Update(srcDatabase, tableName, id);
            }
            else
            {
                Insert(srcDatabase, tableName, id);
            }

            RestoreVerweise(srcDatabase, tableName, id);
        }

        private string[] GetColumnNames(string tableName)
        {
            using (var table = new DataTable())
            {
                // Names come back already wrapped by QUOTENAME, so callers join them as they are
                // and CreateUpdateParameter compares with [id]. Computed columns are left out
                // because they cannot be written.
                var sql = @"
SELECT QUOTENAME(col.name)
FROM sysobjects obj 
INNER JOIN syscolumns col ON obj.id = col.id 
WHERE obj.name = '" + (tableName ?? "").Replace("'", "''") + @"'
AND col.iscomputed = 0
";
                using (var da = dbConnector.CreateDataAdapter(sql))
                {
                    da.Fill(table);
                    return table.Rows
                        .Cast<DataRow>()
                        .Select(a => a[0].ToString())
                        .ToArray();
                }
            }
        }

        private void Update(string srcDatabase, string tableName, int id)
        {
            var spaltenNamen = GetColumnNames(tableName);
            var updateParameter = CreateUpdateParameter(spaltenNamen, "a");
            var sql = $@"
UPDATE {QuoteName(tableName)}
SET {updateParameter}
from {QuoteName(tableName)}
join {QuoteName(srcDatabase)}..{QuoteName(tableName)} a ON {QuoteName(tableName)}.ID=a.ID
WHERE a.ID={id}
";
            messageTrigger.Execute(sql);
            dbConnector.ExecuteNonQuery(sql);
            dbLogger.UpdateLog(tableName, id);
        }

        private static string QuoteName(string name)
        {
            // Brackets the name and doubles closing brackets, so a]b becomes [a]]b]; null becomes
            // [].
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        private string CreateUpdateParameter(string[] columns, string prefix)
        {
            var result = new StringBuilder();

            foreach (var column in columns)
            {
                // ID is the join key and is left out. Names arrive bracketed, hence the lower-case
                // [id] check. Example: [ID],[Name],[Price] with prefix a give
                // [Name]=a.[Name],[Price]=a.[Price].
                if (column.ToLower() == "[id]")
                    continue;

                if (result.Length > 0)
                    result.Append(",");

                result.Append(column ?? "");
                result.Append("=");
                result.Append(prefix + "." + column);
            }

            return result.ToString();
        }

        private ForeignKey[] FindForeignKeysFor(string tableName)
        {
            string sql = Database.GetForeignKeys(tableName);
            return GetForeignKeys(sql);
        }

        private ForeignKey[] FindKeysFor(string tableName)
        {
            string sql = Database.GetKeys(tableName);
            return GetForeignKeys(sql);
        }

        /// <summary>
        /// The query must return table, column_name, primary_table and pk_column_name as text; a
        /// DBNull in any of them fails the string cast.
        /// </summary>
        private ForeignKey[] GetForeignKeys(string select)
        {
            var table = new DataTable();
            using (var da = dbConnector.CreateDataAdapter(select))
            {
                da.Fill(table);
            }

            var result = new List<ForeignKey>();
            foreach (DataRow row in table.Rows)
            {
                var fk = new ForeignKey()
                {
                    Table = (string)row["table"],
                    ColumnName = (string)row["column_name"],
                    PrimaryTable = (string)row["primary_table"],
                    PrimaryColumnName = (string)row["pk_column_name"]
                };
                result.Add(fk);
            }
            return result.ToArray();
        }

        class ForeignKey
        {
            public string Table { get; set; }
            public string ColumnName { get; set; }
            public string PrimaryTable { get; set; }
            public string PrimaryColumnName { get; set; }
        }
    }
}
