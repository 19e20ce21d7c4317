/*
 * Stores and checks per-user bookmarks in the GBBookmark table, each keyed by table name, row id
 * and the BenutzerId taken from the BookmarkQuery given to the constructor. Exist, Add and Delete
 * each build a command with positional parameters. Each one adds the "GB" prefix to the table name
 * when it is missing and binds the user id last. Add and Delete then raise QueryLoad so listeners
 * can reload, while Exist raises nothing.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;

namespace VELVORA.GEObüro.Data.Models
{
    public class BookmarkRepository : DataTableRepository
    {
        /// <summary>
        /// Kept as the concrete type, besides being handed to the base, so BenutzerId can be read
        /// for every command.
        /// </summary>
        private readonly BookmarkQuery bookmarkQuery;

        public BookmarkRepository(IDbConnector connector, BookmarkQuery query) : base(connector, query)
        {
            bookmarkQuery = query;
        }

        public event EventHandler QueryLoad;

        public bool Exist(string tableName, int id)
        {
            string sql = @"
SELECT ID
FROM GBBookmark
WHERE TableName=? and TableId=? and #Benutzer=?
";
            using (var cmd = connector.CreateCommand(sql))
            {
                cmd.Parameters.Add(connector.CreateParameter(GetTableName(tableName)));
                cmd.Parameters.Add(connector.CreateParameter(id));
                cmd.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));
                // True only when the first row's ID comes back as an int; with no matching row the
                // scalar is null, so the result is false.
                return cmd.ExecuteScalar() is int;
            }
        }

        public void Add(string name, string tableName, int id)
        {
            string sql = @"
INSERT INTO GBBookmark(Name, TableName, TableId, #Benutzer)
VALUES(?,?,?,?)
";
            using (var cmd = connector.CreateCommand(sql))
            {
                cmd.Parameters.Add(connector.CreateParameter(name));
                cmd.Parameters.Add(connector.CreateParameter(GetTableName(tableName)));
                cmd.Parameters.Add(connector.CreateParameter(id));
                cmd.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));
                cmd.ExecuteNonQuery();
            }
            // Raised only after the insert has run, so handlers that reload already see the new
            // bookmark.
            OnQueryLoad();
        }

        public void Delete(string tableName, int id)
        {
            string sql = @"
DELETE GBBookmark
WHERE TableName=? and TableID=? AND #Benutzer=?
";
            using (var cmd = connector.CreateCommand(sql))
            {
                cmd.Parameters.Add(connector.CreateParameter(GetTableName(tableName)));
                cmd.Parameters.Add(connector.CreateParameter(id));
                cmd.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));
                cmd.ExecuteNonQuery();
            }
            // Raised after the delete has run, even when no row matched.
            OnQueryLoad();
        }

        protected virtual void OnQueryLoad()
        {
            QueryLoad?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds the "GB" prefix only when missing, so "Auftrag" and "GBAuftrag" store the same
        /// value and both match the same bookmark.
        /// </summary>
        private string GetTableName(string tableName)
        {
            if (!tableName.StartsWith("GB"))
                tableName = "GB" + tableName;
            return tableName;
        }
    }
}
