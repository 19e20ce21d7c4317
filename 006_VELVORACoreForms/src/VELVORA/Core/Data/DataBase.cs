using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The program's database connection for code that reads without a repository: the
    /// connection of the connector the program resolved.
    /// </summary>
    public static class DataBase
    {
        public static OleDbConnection Connection => DataLoadTimestamp.DbConnector?.Connection;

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
