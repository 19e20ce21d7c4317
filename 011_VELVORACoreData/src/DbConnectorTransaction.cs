/*
 * Scopes one BeginTransaction call: the constructor begins, Commit ends the scope once, and
 * Dispose rolls back if Commit was never called. Inside an outer transaction, disposing
 * uncommitted rolls back the whole transaction. The finalizer never rolls back.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.Core.Data {

	public class DbConnectorTransaction : IDbConnectorTransaction {
		private readonly IDbConnector connector;
		private bool commited;
		private bool disposed;

		public DbConnectorTransaction(IDbConnector connector) {
			this.connector = connector;
			this.connector.BeginTransaction();
		}

		public void Commit() {
			if (!commited) {
				connector.CommitTransaction();
				commited = true;
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (!(disposed) & disposing) {
				// managed Objekte freigeben
				Rollback();
			}
			disposed = true;
		}

		private void Rollback() {
			if (!commited) {
				connector.RollbackTransaction();
			}
		}
		~DbConnectorTransaction() {
			Dispose(false);
		}
	}
}
