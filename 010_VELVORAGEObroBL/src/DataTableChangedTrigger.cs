using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.BL
{
    /// <summary>
    /// Raises DataChanged when a row of the table is added or deleted, or when one of the watched
    /// columns (all columns without a list) changes. Between BeginUpdate and EndUpdate changes are
    /// only noted, and EndUpdate raises DataChanged once for them.
    /// </summary>
    public class DataTableChangedTrigger
    {
        private readonly List<string> columnNames;
        private int update;
        private bool changedWhileUpdating;

        public event Action DataChanged;

        public DataTable DataTable { get; }

        public DataTableChangedTrigger(DataTable dataTable, List<string> columnNames = null)
        {
            DataTable = dataTable;
            this.columnNames = columnNames;
            dataTable.ColumnChanged += (_, e) =>
            {
                if (this.columnNames == null || this.columnNames.Contains(e.Column.ColumnName))
                {
                    OnDataChanged();
                }
            };
            dataTable.RowChanged += (_, e) =>
            {
                if (e.Action == DataRowAction.Add)
                {
                    OnDataChanged();
                }
            };
            dataTable.RowDeleted += (_, __) => OnDataChanged();
            dataTable.TableCleared += (_, __) => OnDataChanged();
        }

        public void BeginUpdate()
        {
            update++;
        }

        public void EndUpdate()
        {
            if (update > 0 && --update == 0 && changedWhileUpdating)
            {
                changedWhileUpdating = false;
                DataChanged?.Invoke();
            }
        }

        private void OnDataChanged()
        {
            if (update > 0)
            {
                changedWhileUpdating = true;
                return;
            }

            DataChanged?.Invoke();
        }
    }
}
