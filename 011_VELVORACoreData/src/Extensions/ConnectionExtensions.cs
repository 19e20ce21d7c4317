/*
 * Extension methods that run session-level SET statements on an already open connection, so the
 * isolation level or language they set applies to the commands sent afterwards on that same
 * connection. The first method accepts any DbConnection; the other two take an OleDbConnection
 * only.
 */
using System.Data.Common;
using System.Data.OleDb;

namespace VELVORA.Core.Data.Extensions
{
    public static class ConnectionExtensions
    {
        public static void SetIsolationLevelToReadWithNoLock(this DbConnection con)
        {
            string sql = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;";
            using(var cmd = con.CreateCommand()) {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        public static void SetIsolationLevelReadCommitted(this OleDbConnection con)
        {
            string sql = "SET TRANSACTION ISOLATION LEVEL READ COMMITTED;";
            using(OleDbCommand cmd = new OleDbCommand(sql, con)) {
                cmd.ExecuteNonQuery();
            }
        }

        public static void SetLanguage(this OleDbConnection con, string language)
        {
            // The language text goes into the statement as given rather than as a parameter, so it
            // must be a language name the server recognises.
            string sql = $"set language {language}";
            using(OleDbCommand cmd = new OleDbCommand(sql, con)) {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
