/*
 * Implements IDbConnector without a database: transaction calls do nothing, parameters and
 * connections are null, and reading Transaction throws. Because Connection is null, the
 * CreateCommand and CreateDataAdapter extensions throw their "not open" exception on this
 * connector.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Data {

	public class DummyDbConnector : IDbConnector {
		public bool IsSysAdmin => false;

		public string UDLFile { get; set; }
		public OleDbConnection Connection => null;
		public OleDbTransaction Transaction => throw new NotImplementedException();
		public int? CommandTimeout => null;
		public List<Action> AfterCommit => null;

		public void BeginTransaction() {
		}

		public void BeginTransaction(IsolationLevel isolationLevel) {
		}

		public void CommitTransaction() {
		}

		public OleDbConnection CreateConnection() {
			return null;
		}

		public OleDbParameter CreateParameter(object o, Type type) {
			return null;
		}

		public OleDbParameter CreateParameter(object o) {
			return null;
		}

		public void Dispose() {
		}

		public void ResetPasswort() {
		}

		public void RollbackTransaction() {
		}
	}
}
