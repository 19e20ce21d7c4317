using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A data grid that asks before it deletes rows by the Delete key: DeletingRow is raised for
    /// each selected row, and rows whose event is cancelled stay.
    /// </summary>
    public class DeletingRowDataGrid : SelectableDataGrid
    {
        public event RowHandler DeletingRow;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Delete && !ReadOnly && DeletingRow != null && BindingContext?[DataSource, DataMember] is CurrencyManager manager)
            {
                var selected = Enumerable.Range(0, manager.Count).Where(IsSelected).ToList();
                if (selected.Count > 0)
                {
                    foreach (var index in selected.OrderByDescending(i => i))
                    {
                        var row = (manager.List[index] as DataRowView)?.Row;
                        var args = new RowEventArg(row);
                        DeletingRow(this, args);
                        if (!args.Cancel)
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
