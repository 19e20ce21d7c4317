using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    /// <summary>
    /// Hooks every adapter that a repository creates and runs its inserts itself, on the adapter's
    /// connection and transaction, writing the new identity back into the row. Derived managers
    /// put their own insert command in place before they call OnRowUpdating.
    /// </summary>
    public abstract class IdentityManager
    {
        private readonly DataTableRepository repository;

        protected IdentityManager(DataTableRepository repository)
        {
            this.repository = repository;
            repository.AdapterCreated += (sender, e) =>
            {
                e.Adapter.RowUpdating += OnRowUpdating;
            };
        }

        /// <summary>
        /// Runs the insert of the row and marks the row as written, so that the adapter does not
        /// run it a second time.
        /// </summary>
        protected virtual void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType != StatementType.Insert || e.Command == null)
                return;

            var adapter = (OleDbDataAdapter)sender;
            e.Command.Connection = adapter.SelectCommand.Connection;
            e.Command.Transaction = adapter.SelectCommand.Transaction;
            e.Command.ExecuteNonQuery();

            var column = e.Row.Table.PrimaryKey.FirstOrDefault(c => c.AutoIncrement);
            if (column != null)
            {
                using (var identity = new OleDbCommand("SELECT @@IDENTITY", e.Command.Connection, e.Command.Transaction))
                {
                    var readOnly = column.ReadOnly;
                    column.ReadOnly = false;
                    e.Row[column] = Convert.ChangeType(identity.ExecuteScalar(), column.DataType);
                    column.ReadOnly = readOnly;
                }
            }
            e.Status = UpdateStatus.SkipCurrentRow;
        }
    }
}
