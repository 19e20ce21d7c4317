/*
 * Connects SqlKata queries and raw select strings to an IDbConnector. Query objects are compiled
 * to SQL text plus positional arguments and passed to the connector's own execute methods. The
 * DataTable helpers run a data adapter from the connector to read rows, read only the schema, or
 * write changes back.
 */
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using SqlKata;

namespace VELVORA.Core.Data.QueryExtensions {
    
    public static class DbConnectorQueryExtensions 
    {
        public static int ExecuteNonQuery(this IDbConnector connector, Query query) {
            (string sql, object[] args) = Compile(query);
            return connector.ExecuteNonQuery(sql, args);
        }

        private static (string sql, object[] args) Compile(Query query) {
            SqlResult result = query.Compile(false);
            // RawSql keeps the placeholders, and Bindings supplies their values in the same order.
            string sql = result.RawSql;
            object[] args = result.Bindings.Cast<object>().ToArray();
            return (sql, args);
        }

        public static T ExecuteScalar<T>(this IDbConnector connector, Query query) {
            (string sql, object[] args) = Compile(query);
            return connector.ExecuteScalar<T>(sql, args);
        }

        public static DataTable CreateTableAndFill(this IDbConnector connector, string select, System.Collections.Generic.IEnumerable<object> args = null) {
            using(var da = connector.CreateDataAdapter(select, args: args)) {
                var result = new DataTable();
                da.Fill(result);
                return result;
            }
        }

        public static DataTable CreateTableAndFillWithSchema(this IDbConnector connector, string select, System.Collections.Generic.IEnumerable<object> args = null) {
            using(var da = connector.CreateDataAdapter(select, args: args)) {
                var result = new DataTable();
                // FillSchema loads only columns, keys and constraints from the source, so the
                // returned table has no rows.
                da.FillSchema(result, SchemaType.Source);
                return result;
            }
        }

        public static void UpdateTable(this IDbConnector connector, string select, DataTable dataTable, System.Collections.Generic.IEnumerable<object> args = null) {
            using(var da = connector.CreateDataAdapter(select, args: args)) {
                new CommandBuilder(da, true, false);
                // Update writes the table's added, changed and deleted rows through the adapter,
                // so the select must describe the same table the DataTable came from.
                da.Update(dataTable);
            }
        }
    }
}
