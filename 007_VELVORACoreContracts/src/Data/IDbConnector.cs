using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDbConnector : IDisposable
    {
        void ResetPasswort();

        bool IsSysAdmin { get; }

        /// <summary>
        /// Gets or Sets the UdlFile path
        /// </summary>
        string UDLFile { get; set; }

        /// <summary>
        /// Gets the OleDbConnection of this instance.
        /// </summary>
        OleDbConnection Connection { get; }

        /// <summary>
        /// This is the current open transaction, if there is one.
        /// </summary>
        OleDbTransaction Transaction { get; }

        /// <summary>
        /// A null timeout means the provider's default is used.
        /// </summary>
        int? CommandTimeout { get; }

        /// <summary>
        /// Contains all actions to execute after commit of current transaction.
        /// </summary>
        List<Action> AfterCommit { get; }

        void BeginTransaction();
        void BeginTransaction(IsolationLevel isolationLevel);
        void CommitTransaction();
        void RollbackTransaction();

        /// <summary>
        /// The type argument fixes the parameter type for the value given.
        /// </summary>
        OleDbParameter CreateParameter(object o, System.Type type);
        OleDbParameter CreateParameter(object o);
        OleDbConnection CreateConnection();
    }
}
