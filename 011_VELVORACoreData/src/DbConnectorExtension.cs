/*
 * Extension methods build and run OLE DB commands and data adapters for any IDbConnector. Every
 * path goes through CreateCommand, which attaches the connector's transaction when the command
 * uses the connector's current connection. Each argument becomes one parameter via
 * CreateParameter, so the ? placeholders are filled in order. SqlKata queries are first compiled
 * to raw SQL plus bindings. ExecuteNonQuery and ExecuteScalar trace the SQL and arguments, then
 * create, run and dispose the command, while adapters are handed to the caller.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using NLog;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.Core.Data {
	public static class DbConnectorExtension {
		private static readonly object commandLock = new object();
		private static readonly object dataAdapterLock = new object();
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public static bool ExistTransaction(this IDbConnector connector) {
			// Returns false when no transaction is set or when its Connection is null.
			return connector.Transaction?.Connection != null;
		}

		public static void ReplaceForeignKeyValue(this IDbConnector connector, string tableName,
			int oldId, int newId) {
			var table = new DataTable();
			// sp_fkeys lists each foreign-key table and column that refers to tableName, and each
			// of them gets an UPDATE that moves oldId to newId.
			using (var adapter = CreateDataAdapter(connector, "EXEC sp_fkeys @pktable_name=?", null, null, new object[] { tableName })) {
				adapter.Fill(table);
			}
			foreach (DataRow row in table.Rows) {
				var fkTableName = row["FKTABLE_NAME"].ToString();
				var fkColumnName = row["FKCOLUMN_NAME"].ToString();
				var update =
					$@"
UPDATE {fkTableName}
SET {fkColumnName}={newId}
WHERE {fkColumnName}={oldId}
";
				connector.ExecuteNonQuery(update);
			}
		}

		public static OleDbCommand CreateCommand(this IDbConnector connector, Query query) {
			var sqlResult = query.Compile();
			return CreateCommand(connector, sqlResult.RawSql, connector.Connection, sqlResult.Bindings);
		}

		public static OleDbCommand CreateCommand(this IDbConnector connector, string sql) {
			return CreateCommand(connector, sql, connector.Connection);
		}

		public static OleDbCommand CreateCommand(this IDbConnector connector, string sql,
			OleDbConnection con, IEnumerable<object> args = null) {
			lock (commandLock) {
				if (con == null) {
					throw new Exception("Datenbank ist nicht geöffnet");
				}
				// The transaction is attached only when con is the same object that
				// connector.Connection returns now. For DbConnectorBase inside a transaction, that
				// object is the transaction's own connection, and a command on any other
				// connection runs without the transaction.
				var cmd = ReferenceEquals(con, connector.Connection) ?
				new OleDbCommand(sql, con, connector.Transaction) : new OleDbCommand(sql, con);
				
				if (connector.CommandTimeout.HasValue) {
					cmd.CommandTimeout = connector.CommandTimeout.Value;
				}
				if (args != null) {
					foreach (object arg in args) {
						cmd.Parameters.Add(connector.CreateParameter(arg));
					}
				}
				return cmd;
			}
		}

		public static OleDbDataAdapter CreateDataAdapter(this IDbConnector connector, Query query) {
			var sqlResult = query.Compile();
			// A null adapter initializer and a null connection make the main overload fall back to
			// connector.Connection.
			return CreateDataAdapter(connector, sqlResult.RawSql, null, null, sqlResult.Bindings);
		}

		public static OleDbDataAdapter CreateDataAdapter(this IDbConnector connector, string sql) {
			return CreateDataAdapter(connector, sql, connector.Connection);
		}

		public static OleDbDataAdapter CreateDataAdapter(this IDbConnector connector, string sql,
			OleDbConnection connection) {
			return CreateDataAdapter(connector, sql, null, connection);
		}

		public static OleDbDataAdapter CreateDataAdapter(this IDbConnector connector, string sql,
			Action<OleDbDataAdapter> initDataAdapter = null, OleDbConnection connection = null, IEnumerable<object> args = null) {
			lock (dataAdapterLock) {

				connection = connection ?? connector.Connection;

				if (connection == null) {
					throw new Exception("Datenbank ist nicht geöffnet");
				}

				// The command is built without args, so each argument is added exactly once, here.
				var cmd = connector.CreateCommand(sql, connection);
				if (args != null) {
					foreach (object arg in args) {
						cmd.Parameters.Add(connector.CreateParameter(arg));
					}
				}

				var adapter = new OleDbDataAdapter(cmd);
				// The compatibility object is not stored, so only what its constructor does to the
				// adapter takes effect.
				new OleDbDateTimeCompatibility(adapter);

				initDataAdapter?.Invoke(adapter);
				return adapter;
			}
		}

		public static int ExecuteNonQuery(this IDbConnector connector, string sql,
			Action<OleDbCommand> initCommand, OleDbConnection connection,
			params object[] args) {
			LogWriter.Trace(Logger, typeof(DbConnectorExtension), $"SQL: {sql}, Args:{{@args}}", null,
				nameof(ExecuteNonQuery), args);
			using (var cmd = connector.CreateCommand(sql, connection)) {
				for (int i = 0; i < args.Length; i++) {
					cmd.Parameters.Add(connector.CreateParameter(args[i]));
				}
				initCommand?.Invoke(cmd);
				return cmd.ExecuteNonQuery();
			}
		}

		public static T ExecuteScalar<T>(this IDbConnector connector, string select, Action<OleDbCommand> initCommand, OleDbConnection connection, params object[] args) {
			LogWriter.Trace(Logger, typeof(DbConnectorExtension), $"{select}, {{@args}}", null,
				nameof(ExecuteScalar), args);
			using (OleDbCommand cmd = connector.CreateCommand(select, connection)) {
				if (args != null) {
					foreach (object arg in args) {
						OleDbParameter parm = connector.CreateParameter(arg);
						cmd.Parameters.Add(parm);
					}
				}
				initCommand?.Invoke(cmd);
				object o = cmd.ExecuteScalar();
				// For a Nullable T the value is converted to the underlying type. Example: T int?
				// and a scalar 5L give Convert.ChangeType(5L, int) = 5. NULL or no row gives
				// default, which is null for int? and 0 for int.
				Type t = typeof(T);
				Type underlyingType = Nullable.GetUnderlyingType(t);
				if (underlyingType != null) {
					t = underlyingType;
				}
				return o == null || o is DBNull ? default : ConvertTo<T>(o, t);
			}
		}

		private static T ConvertTo<T>(object obj, Type t) {
			// For object the raw provider value is returned as is; every other type goes through
			// Convert.ChangeType.
			if (t.Name == typeof(object).Name) {
				return (T)obj;
			}
			return (T)Convert.ChangeType(obj, t);
		}

		public static int ExecuteNonQuery(this IDbConnector connector, string sql,
			params object[] args) {
			// The null binds to the initCommand overload, which runs on connector.Connection.
			return connector.ExecuteNonQuery(sql, null, args);
		}

		public static T ExecuteScalar<T>(this IDbConnector connector, string select,
			params object[] args) {
			return connector.ExecuteScalar<T>(select, null, args);
		}

		public static T ExecuteScalar<T>(this IDbConnector connector, string select, IList<object> args) {
			return connector.ExecuteScalar<T>(select, args.ToArray());
		}

		public static int ExecuteNonQuery(this IDbConnector connector, string sql,
			Action<OleDbCommand> initCommand, params object[] args) {
			return connector.ExecuteNonQuery(sql, initCommand, connector.Connection, args);
		}

		public static T ExecuteScalar<T>(this IDbConnector connector, string select,
			Action<OleDbCommand> initCommand, params object[] args) {
			return connector.ExecuteScalar<T>(select, initCommand, connector.Connection, args);
		}
	}
}
