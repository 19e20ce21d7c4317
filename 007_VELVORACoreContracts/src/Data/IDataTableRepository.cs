/*
 * Extends the base repository with a DataTable, its select query, an uncommitted-read flag, a
 * Saving event that carries the data adapter, and marking of every row as deleted.
 */
using System;
using System.Data;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDataTableRepository : IBaseRepository
    {
        bool ReadUncommited { get; set; }
        event EventHandler<OleDbDataAdapterEventArgs> Saving;

        ISelectQuery Query { get; }
        DataTable DataTable { get; }

        void MarkAllRowsDeleted();
    }
}
