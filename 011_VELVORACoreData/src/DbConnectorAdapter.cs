using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// An IDbConnector that hands every call to a shared connector (the program's GBDB.Instance)
    /// but leaves it open when disposed. Callers that dispose their connector (using blocks,
    /// Autofac lifetime scopes) get an adapter, so the shared connection outlives them.
    /// </summary>
    public class DbConnectorAdapter : IDbConnector
    {
        private readonly IDbConnector inner;

        public DbConnectorAdapter(IDbConnector inner)
        {
            this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        public void ResetPasswort() => inner.ResetPasswort();

        public bool IsSysAdmin => inner.IsSysAdmin;

        public string UDLFile { get => inner.UDLFile; set => inner.UDLFile = value; }

        public OleDbConnection Connection => inner.Connection;

        public OleDbTransaction Transaction => inner.Transaction;

        public int? CommandTimeout => inner.CommandTimeout;

        public List<Action> AfterCommit => inner.AfterCommit;

        public void BeginTransaction() => inner.BeginTransaction();

        public void BeginTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);

        public void CommitTransaction() => inner.CommitTransaction();

        public void RollbackTransaction() => inner.RollbackTransaction();

        public OleDbParameter CreateParameter(object o, Type type) => inner.CreateParameter(o, type);

        public OleDbParameter CreateParameter(object o) => inner.CreateParameter(o);

        public OleDbConnection CreateConnection() => inner.CreateConnection();

        /// <summary>
        /// Does not dispose the shared connector.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
