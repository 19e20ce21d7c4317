/*
 * Lists, checks, adds and deletes bookmark rows keyed by table name, table row ID and the user ID.
 * The user ID is read from the shared BookmarkQuery on every call, so changing its BenutzerId
 * redirects later calls. Add and Delete raise QueryLoad after they write, so subscribers can
 * reload the list.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using SqlKata.Compilers;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.Models
{
    public class BookmarkRepository : DataTableRepository
    {
        private readonly BookmarkQuery bookmarkQuery;

        public event EventHandler QueryLoad;

        public BookmarkRepository(IDbConnector connector, BookmarkQuery query) : base(connector, query)
        {
            bookmarkQuery = query;
        }

        public bool Exist(string tableName, int id)
        {
            var sql = @"
SELECT ID
FROM GBBookmark
WHERE TableName=? and TableId=? and #Benutzer=?
";
            using var command = connector.CreateCommand(sql);
            // The normalized name is stored back into tableName, so an unprefixed name matches
            // rows saved with the prefix.
            command.Parameters.Add(connector.CreateParameter(tableName = GetTableName(tableName)));
            command.Parameters.Add(connector.CreateParameter(id));
            command.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));  
            // True only when ExecuteScalar returns an int; when no row matches, the result is not
            // an int and the method gives false.
            return command.ExecuteScalar() is int;
        }

        public void Add(string name, string tableName, int id)
        {
            var sql = @"
INSERT INTO GBBookmark(Name, TableName, TableId, #Benutzer)
VALUES(?,?,?,?)
";
            using var command = connector.CreateCommand(sql);
            command.Parameters.Add(connector.CreateParameter(name));
            command.Parameters.Add(connector.CreateParameter(tableName = GetTableName(tableName)));
            command.Parameters.Add(connector.CreateParameter(id));
            command.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));
            command.ExecuteNonQuery();

            // The event is raised only after the insert has run, so a reload triggered by it
            // already sees the new row.
            OnQueryLoad();
        }

        public void Delete(string tableName, int id)
        {
            var sql = @"
DELETE GBBookmark
WHERE TableName=? and TableID=? AND #Benutzer=?
";
            using var command = connector.CreateCommand(sql);
            command.Parameters.Add(connector.CreateParameter(tableName = GetTableName(tableName)));
            command.Parameters.Add(connector.CreateParameter(id));
            command.Parameters.Add(connector.CreateParameter(bookmarkQuery.BenutzerId));
            command.ExecuteNonQuery();

            OnQueryLoad();
        }

        protected virtual void OnQueryLoad()
        {
            QueryLoad?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adds the GB prefix only when it is missing, for example "Adresse" becomes "GBAdresse"
        /// and "GBAdresse" stays as it is; the check is case-sensitive.
        /// </summary>
        private string GetTableName(string tableName)
        {
            if (tableName.StartsWith("GB") == false)
            {
                tableName = $"GB{tableName}";
            }

            return tableName;
        }
    }
}
