using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The program's shared database connection for code that reads without a repository. The
    /// connector deriving from it supplies the connection through ConnectionCallback.
    /// </summary>
    public class DataBase
    {
        private static OleDbConnection connection;

        /// <summary>
        /// Creates the connection when Connection is read while none is set.
        /// </summary>
        protected static Func<OleDbConnection> ConnectionCallback { get; set; }

        public static OleDbConnection Connection
        {
            get => connection ??= ConnectionCallback?.Invoke();
            set => connection = value;
        }

        public static OleDbCommand CreateCommand(string sql)
        {
            return new OleDbCommand(sql, Connection, Transaction);
        }

        /// <summary>
        /// Nesting depth of the open transaction; only the outermost commit really commits, as in
        /// DbConnectorBase.
        /// </summary>
        private static int transactionCount;

        public static OleDbTransaction Transaction { get; private set; }

        /// <summary>
        /// Run once the outermost transaction has committed; dropped on rollback.
        /// </summary>
        public static List<Action> AfterCommit { get; } = new List<Action>();

        public static void BeginTransaction()
        {
            BeginTransactionWith(null);
        }

        public static void BeginTransaction(IsolationLevel isolationLevel)
        {
            BeginTransactionWith(isolationLevel);
        }

        private static void BeginTransactionWith(IsolationLevel? isolationLevel)
        {
            if (Transaction == null)
            {
                TransactionsGuard.Begin();
                if (Connection.State == ConnectionState.Closed || Connection.State == ConnectionState.Broken)
                    Connection.Open();
                Transaction = isolationLevel.HasValue ? Connection.BeginTransaction(isolationLevel.Value) : Connection.BeginTransaction();
                AfterCommit.Clear();
                transactionCount = 0;
            }
            transactionCount += 1;
        }

        public static void CommitTransaction()
        {
            if (transactionCount == 1)
            {
                try
                {
                    Transaction.Commit();
                }
                finally
                {
                    TransactionsGuard.End();
                    Transaction.Dispose();
                    Transaction = null;
                    transactionCount = 0;
                    try
                    {
                        AfterCommit.ForEach(a => a());
                    }
                    finally
                    {
                        AfterCommit.Clear();
                    }
                }
            }
            else if (transactionCount > 1)
            {
                transactionCount -= 1;
            }
        }

        /// <summary>
        /// Rolls back every nesting level at once and drops pending AfterCommit actions.
        /// </summary>
        public static void RollbackTransaction()
        {
            try
            {
                Transaction.Rollback();
            }
            finally
            {
                TransactionsGuard.End();
                Transaction.Dispose();
                Transaction = null;
                AfterCommit.Clear();
                transactionCount = 0;
            }
        }

        /// <summary>
        /// Typed as DbConnectorBase types its parameters; null becomes DBNull.
        /// </summary>
        public static OleDbParameter CreateParameter(object o)
        {
            return new OleDbParameter { OleDbType = DbConnectorBase.getOleDbType(o), Value = o ?? DBNull.Value };
        }

        /// <summary>
        /// For DBNull the parameter type comes from a default value of the given type.
        /// </summary>
        public static OleDbParameter CreateParameter(object o, Type type)
        {
            OleDbParameter parm = CreateParameter(o);
            if (o is DBNull)
                parm.OleDbType = DbConnectorBase.getOleDbType(type == typeof(string) ? string.Empty : type == typeof(DateTime) ? DateTime.MinValue : Activator.CreateInstance(type));
            return parm;
        }

        /// <summary>
        /// Puts the escape character before itself and before the LIKE wildcards %, _ and [, so
        /// that the text matches literally in "LIKE ... ESCAPE 'escapeChar'".
        /// </summary>
        public static string EscapeLikeString(string text, string escapeChar)
        {
            var result = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                if (escapeChar.IndexOf(c) >= 0 || c == '%' || c == '_' || c == '[')
                    result.Append(escapeChar);
                result.Append(c);
            }
            return result.ToString();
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
