using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A data grid that asks before it deletes rows by the Delete key: DeletingRow is raised for
    /// each selected row, and rows whose event is cancelled stay. Where CustomDeleteRows is handled,
    /// the grid leaves the deleting of the remaining rows to that handler.
    /// </summary>
    public class DeletingRowDataGrid : MoveableRowDataGrid
    {
        public event RowHandler DeletingRow;

        public event EventHandler<RowsEventArg> CustomDeleteRows;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Delete && !ReadOnly && (DeletingRow != null || CustomDeleteRows != null) && BindingContext?[DataSource, DataMember] is CurrencyManager manager)
            {
                var selected = Enumerable.Range(0, manager.Count).Where(IsSelected).ToList();
                if (selected.Count > 0)
                {
                    var deleted = new List<int>();
                    foreach (var index in selected.OrderByDescending(i => i))
                    {
                        var row = (manager.List[index] as DataRowView)?.Row;
                        var args = new RowEventArg(row);
                        DeletingRow?.Invoke(this, args);
                        if (!args.Cancel)
                        {
                            deleted.Add(index);
                        }
                    }
                    if (CustomDeleteRows != null)
                    {
                        if (deleted.Count > 0)
                        {
                            var rows = deleted.OrderBy(i => i).Select(i => (manager.List[i] as DataRowView)?.Row).ToArray();
                            CustomDeleteRows(this, new RowsEventArg(rows));
                        }
                    }
                    else
                    {
                        foreach (var index in deleted)
                        {
                            manager.RemoveAt(index);
                        }
                    }
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Scrolls the rows by the given count, down for positive and up for negative counts.
        /// </summary>
        protected void ScrollDown(int rows)
        {
            var value = VertScrollBar.Value + rows;
            value = System.Math.Max(VertScrollBar.Minimum, System.Math.Min(VertScrollBar.Maximum - VertScrollBar.LargeChange + 1, value));
            GridVScrolled(VertScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, value));
        }
    }
}
