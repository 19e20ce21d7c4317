/*
 * Wraps an OLE DB connection with nested transaction counting. Only the outermost BeginTransaction
 * opens a connection and a real transaction. Inner calls only raise a counter, and only the
 * matching last CommitTransaction commits, while RollbackTransaction ends the transaction at any
 * depth. While a transaction is open, Connection returns the transaction's own connection, so
 * commands built through the extension methods join it. Subclasses supply the connection itself,
 * and actions queued in AfterCommit run after the outermost commit and are dropped on rollback.
 */
using VELVORA.Core.Contracts.Data;
using static VELVORA.Core.Data.Queries.Database;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Data {
	public abstract class DbConnectorBase : IDbConnector {

		/// <summary>
		/// Nesting depth of BeginTransaction calls; 0 means no transaction, and it goes back to 0
		/// whenever the real transaction ends.
		/// </summary>
		private int transactionCount;

		public abstract string UDLFile { get; set; }
		public List<Action> AfterCommit { get; } = new List<Action>();

		public abstract OleDbConnection CreateConnection();
		public abstract void ReplaceForeignKeyValue(string tableName, int oldId, int newId);
		public abstract void ResetPasswort();
		
		/// <summary>
		/// Runs the restore file-list query for the backup path and file number and keeps the
		/// logical names of rows marked present, in reader order. At least two present files are
		/// needed because the first two are read by index. A third becomes the last name, and
		/// without one it is String.Empty.
		/// </summary>
		public static FileNames GetFileNames(IDbConnector connector, string path, int file = 1) {
			var sql = RestoreFilelistFrom(path, file);
			var results = new List<string>();
			using (var cmd = connector.CreateCommand(sql)) {
				using (var reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						if ((bool)reader["IsPresent"]) {
							results.Add((string)reader["LogicalName"]);
						}
					}
				}
			}
			return new FileNames(results[0], results[1], results.Count > 2 ? results[2] : String.Empty);
		}

		public bool IsSysAdmin {
			get {
				string sql = "select IS_SRVROLEMEMBER('sysadmin')";
				// A NULL result converts to the default 0, so only a result of exactly 1 counts as
				// membership.
				var ret = this.ExecuteScalar<int>(sql);
				return 1.Equals(ret);
			}
		}

		public OleDbConnection Connection => GetConnection();

		public OleDbTransaction Transaction { get; private set; }

		public int? CommandTimeout { get; set; }

		public void BeginTransaction(IsolationLevel isolationLevel) {
			BeginTransactionWith(isolationLevel);
		}

		public void BeginTransaction() {
			BeginTransactionWith();
		}

		private void BeginTransactionWith(IsolationLevel? isolationlevel = null) {
			// Only the outermost call opens a transaction; nested calls go straight to the
			// counter. Example: Begin, Begin leaves the count at 2, the first Commit drops it to 1
			// and the second commits for real.
			if (Transaction == null) {
				TransactionsGuard.Begin();
				var con = CreateConnection();
				if (con.State == ConnectionState.Closed || con.State == ConnectionState.Broken) {
					con.Open();
				}
				if (isolationlevel.HasValue) {
					Transaction = con.BeginTransaction(isolationlevel.Value);
				} else {
					Transaction = con.BeginTransaction();
				}
				// Actions left over from an earlier transaction must not run after this one
				// commits.
				AfterCommit.Clear();
				transactionCount = 0;
			}
			transactionCount += 1;
		}

		public void CommitTransaction() {
			if (transactionCount == 1) {
				try {
					Transaction.Commit();
				} finally {
					TransactionsGuard.End();
					Transaction.Dispose();
					Transaction = null;
					transactionCount = 0;
					try {
						AfterCommit.ForEach(a => a());
					} finally {
						AfterCommit.Clear();
					}
				}
			} else if (transactionCount > 1) {
				transactionCount -= 1;
			}
		}

		private OleDbConnection GetConnection() {
			OleDbConnection result;
			// Outside a transaction, each access calls CreateConnection and opens the result if
			// needed. Inside one, the transaction's connection is returned so commands enlist in
			// it.
			if (Transaction == null) {
				result = CreateConnection();
				if (result.State != ConnectionState.Open) {
					result.Open();
				}
			} else {
				result = Transaction.Connection;
			}
			return result;
		}

		public OleDbParameter CreateParameter(object o) {
			OleDbParameter parm = new OleDbParameter { OleDbType = getOleDbType(o) };
			if (o == null) {
				o = DBNull.Value;
			}
			parm.Value = o;
			return parm;
		}

		/// <summary>
		/// Strings starting with "&lt;?xml" map to the Unicode VarWChar, while other strings and
		/// null map to VarChar, and enums map to Integer. Types not listed here, such as long or
		/// short, throw.
		/// </summary>
		internal static OleDbType getOleDbType(object o) {
			OleDbType result = OleDbType.VarChar;
			if (o is bool) {
				result = OleDbType.Boolean;
			} else if (o is byte) {
				result = OleDbType.TinyInt;
			} else if (o is byte[]) {
				result = OleDbType.Binary;
			} else if (o is int) {
				result = OleDbType.Integer;
			} else if (o is decimal) {
				result = OleDbType.Currency;
			} else if (o is double) {
				result = OleDbType.Double;
			} else if (o is float) {
				result = OleDbType.Single;
			} else if (o is DateTime) {
				result = OleDbType.Date;
			} else if (o is string) {
				if (IsXml(o)) {
					result = OleDbType.VarWChar;
				} else {
					result = OleDbType.VarChar;
				}
			} else if (o is Guid) {
				result = OleDbType.Guid;
			} else if (o == null || o is DBNull) {
				result = OleDbType.VarChar;
			} else if (o.GetType().IsEnum) {
				result = OleDbType.Integer;
			} else {
				throw new Exception(string.Format("Datentyp wird nicht unterstützt: {0}.", o.GetType().Name));
			}
			return result;
		}

		private static bool IsXml(object o) {
			if (o == null) {
				return false;
			}
			return o.ToString().StartsWith("<?xml");
		}

		public OleDbParameter CreateParameter(object o, Type type) {
			OleDbParameter parm = CreateParameter(o);
			// For DBNull the value stays DBNull, but the OLE DB type comes from a default value of
			// type. Example: typeof(int) gives Integer and typeof(DateTime) gives Date.
			if (o is DBNull) {
				if (type == typeof(string)) {
					o = String.Empty;
				} else if (type == typeof(DateTime)) {
					o = DateTime.MinValue;
				} else {
					o = Activator.CreateInstance(type);
				}
				parm.OleDbType = getOleDbType(o);
			}
			return parm;
		}

		public void RollbackTransaction() {
			try {
				Transaction.Rollback();
			} finally {
				TransactionsGuard.End();
				Transaction.Dispose();
				Transaction = null;
				AfterCommit.Clear();

				transactionCount = 0;
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing && Transaction != null) {
				RollbackTransaction();
			}
		}
	}
}
