using System;
using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The program's shared database connection for code that reads without a repository. The
    /// connector deriving from it supplies the connection through ConnectionCallback.
    /// </summary>
    public class DataBase
    {
        private static OleDbConnection connection;

        /// <summary>
        /// Creates the connection when Connection is read while none is set.
        /// </summary>
        protected static Func<OleDbConnection> ConnectionCallback { get; set; }

        public static OleDbConnection Connection
        {
            get => connection ??= ConnectionCallback?.Invoke();
            set => connection = value;
        }

        public static OleDbCommand CreateCommand(string sql)
        {
            return new OleDbCommand(sql, Connection);
        }

        public static OleDbDataAdapter CreateDataAdapter(string sql)
        {
            return new OleDbDataAdapter(sql, Connection);
        }

        /// <summary>
        /// A second connection to the same database, opened, for reads beside the main one.
        /// </summary>
        public static OleDbConnection CreateAndOpenNewConnection(string connectionString)
        {
            var connection = new OleDbConnection(connectionString);
            connection.Open();
            return connection;
        }
    }
}
