/*
 * Lets subscribers veto editing of bool cells and decide whether a bool cell is painted as
 * editable. The constructor hooks the view's CustomDrawCell and ShowingEditor events. The
 * editor-showing handler raises ShowingBoolCell for bool columns, and OnPaintBoolCellEditable
 * raises PaintBoolCellEditable with the draw arguments as sender.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Initializer
{
    public partial class GridViewPaintDiabledCheckBoxInitializer
    {
        private readonly GridView view;

        public event EventHandler<CancelEventArgs> ShowingBoolCell;
        public event EventHandler<CancelEventArgs> PaintBoolCellEditable;

        public GridViewPaintDiabledCheckBoxInitializer(GridView view)
        {
            this.view = view;
            view.CustomDrawCell += CustomGridControl_CustomDrawCell;
            view.ShowingEditor += CustomGridControl_ShowingEditor;
        }

        /// <summary>
        /// Returns true when there are no subscribers. Otherwise it returns false only if a
        /// subscriber set Cancel; the view is passed as sender.
        /// </summary>
        private bool OnShowingBoolCell(GridView view)
        {
            bool result = true;
            if (ShowingBoolCell != null)
            {
                var args = new CancelEventArgs();
                ShowingBoolCell(view, args);
                result = !args.Cancel;
            }
            return result;
        }
        /// <summary>
        /// Follows the same pattern as OnShowingBoolCell, but passes the cell's draw arguments as
        /// sender so subscribers can inspect the row and column.
        /// </summary>
        private bool OnPaintBoolCellEditable(RowCellCustomDrawEventArgs e)
        {
            bool result = true;
            if (PaintBoolCellEditable != null)
            {
                var args = new CancelEventArgs();
                PaintBoolCellEditable(e, args);
                result = !args.Cancel;
            }
            return result;
        }

        private void CustomGridControl_ShowingEditor(object sender, CancelEventArgs e)
        {
            GridView view = sender as GridView;
            // Only bool columns are checked; other columns open their editors as usual.
            if (view.FocusedColumn != null && view.FocusedColumn.ColumnType == typeof(bool))
            {
                e.Cancel = !OnShowingBoolCell(view);
            }
        }
    }
}
