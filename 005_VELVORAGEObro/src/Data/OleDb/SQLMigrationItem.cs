/*
 * Runs a migration as plain SQL in three groups: the main statements, statements that always
 * follow them, and statements run only after a committed transaction. ProcessMigration executes
 * the main group and then the finally group, even when a main statement throws; the exception
 * still propagates afterwards. ProcessMigrationAfterTransaction runs the base class step first and
 * runs the after-commit group only when commit is true.
 */
using System;
using System.Data.OleDb;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data.OleDb
{
    public class SQLMigrationItem : MigrationItem
    {
        protected string[] sqlStmts;
        protected string[] sqlStmtsAfterCommit;
        private readonly string[] finallyStmts;
        public SQLMigrationItem(Guid guid, string name, string[] sqlStmts, string[] sqlStmtsAfterCommit = null, string[] finallyStmts = null)
            : base(guid, name)
        {
            this.finallyStmts = finallyStmts;
            this.sqlStmts = sqlStmts;
            this.sqlStmtsAfterCommit = sqlStmtsAfterCommit;
        }
        /// <summary>
        /// The statements given one by one, as most migrations list them.
        /// </summary>
        public SQLMigrationItem(Guid guid, string name, params string[] sqlStmts)
            : this(guid, name, sqlStmts, null, null)
        {
        }
        private void ProcessStatements(string[] sqlStmts)
        {
            // Null or empty arrays are a no-op, and blank entries are skipped, so any optional
            // group can be left null.
            if (sqlStmts == null)
            {
                return;
            }
            if (sqlStmts.Length == 0)
            {
                return;
            }
            foreach (var stmt in sqlStmts)
            {
                if (!String.IsNullOrWhiteSpace(stmt))
                {
                    // Info is set before execution, so after a failure it holds the statement that
                    // failed; GetStatement lets subclasses rewrite each statement. A
                    // CommandTimeout of 0 means no time limit.
                    Info = GetStatement(stmt);
                    using (OleDbCommand cmd = GBDB.Instance.CreateCommand(Info))
                    {
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        protected virtual string GetStatement(string stmt)
        {
            return stmt;
        }

        protected override void ProcessMigration()
        {
            try
            {
                ProcessStatements(sqlStmts);
            }
            finally //no catch here, but finally
            {
                ProcessStatements(finallyStmts);
            }
        }

        protected override void ProcessMigrationAfterTransaction(bool commit)
        {
            base.ProcessMigrationAfterTransaction(commit);
            if (commit)
            {
                ProcessStatements(sqlStmtsAfterCommit);
            }
        }
    }
}
