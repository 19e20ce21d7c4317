/*
 * Runs a caller's work inside one transaction on the given connector, committing when the work
 * returns and rolling back when anything in the try block throws.
 */
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.Core.Data
{
    public class TransactionExecuter
    {
        private readonly IDbConnector connector;

        public TransactionExecuter(IDbConnector connector)
        {
            this.connector = connector;
        }

        public void ExecuteTransaction(Action<IDbConnector> onExecution, Action<Exception> onException = null)
        {
            try
            {
                this.connector.BeginTransaction();
                onExecution.Invoke(this.connector);
                this.connector.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Rollback runs before the handler; with no handler the bare throw rethrows the
                // original exception with its stack trace.
                this.connector.RollbackTransaction();
                if (onException != null)
                    onException.Invoke(ex);
                else
                    throw;
            }
        }
    }
}
