/*
 * Creates, attaches and deletes DataRow-backed items in the DataTable of a lazily resolved
 * repository. CreateNew wraps a new detached row in TDataRowItem and sets its defaults. Attach
 * puts a detached row into the table at an index or at the end, and MarkForDelete deletes rows
 * that are in the table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using System;
using System.Data;

namespace VELVORA.Core.Data
{
    public class RepositoryManager<TDataRowItem, TIDataRow> : IRepositoryManager<TIDataRow>
        where TDataRowItem : class, TIDataRow 
        where TIDataRow : IDataRow
    {
        public void Attach(TIDataRow item, int index = -1)
        {
            if (item.Row.RowState == DataRowState.Detached)
            {
                try
                {
                    var table = _dataTableRepository.Value.DataTable;
                    // Out-of-range indexes, including the default -1, append. Example: with 3
                    // rows, index 5 appends and index 1 inserts before the second row.
                    if (index < 0 || index >= table.Rows.Count)
                    {
                        table.Rows.Add(item.Row);
                    }
                    else
                    {
                        table.Rows.InsertAt(item.Row, index);
                    }
                }
                catch (Exception e)
                {
                    // Errors from adding the row go to the item's own handler instead of the
                    // caller.
                    item.ExceptionHandler(e, null);
                }
            }
        }

        public bool CanCreate()
        {
            return true;
        }

        public Action<TIDataRow> InitItem { get; set; }

        public TIDataRow CreateNew()
        {
            var result = _dataTableRepository.Value.DataTable.NewRow()
                .CreateItem<TIDataRow, TDataRowItem>();

            // Defaults are set before InitItem, so the callback can override them.
            result.InitDefaults();

            InitItem?.Invoke(result);
            
            return result;
        }

        public void MarkForDelete(TIDataRow item)
        {
            // Detached rows are not in the table and deleted rows are already gone, so both are
            // skipped; row errors are cleared before deleting.
            if (item.Row.RowState != DataRowState.Detached
                && item.Row.RowState != DataRowState.Deleted)
            {
                item.Row.ClearErrors();
                item.Row.Delete();
            }
        }

        public RepositoryManager(Lazy<IDataTableRepository> dataTableRepository)
        {
            _dataTableRepository = dataTableRepository;
        }

        private readonly Lazy<IDataTableRepository> _dataTableRepository;
    }
}
