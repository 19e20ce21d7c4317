/*
 * Keeps an int "Sortierung" column of the grid's DataTable as a 0-based row order and lets the
 * user reorder rows by drag and drop. The constructor hooks four handlers: new rows get the
 * current data row count, deleting a row that is not the last renumbers rows by handle, clearing
 * every sort brings back an ascending sort on Sortierung, and a drop shifts the rows between
 * source and target. Before a drop, if Sortierung is not the first sort column, the visible order
 * is first written into Sortierung and made the sort order, so the shift acts on what the user
 * sees. gridControl.DataSource must be a DataTable with that column.
 */
using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;

namespace VELVORA.GEObüro.Behaviors
{
    public class GridControlDragDropBehavior
    {
        private const string SortierungFieldName = "Sortierung";

        private GridView gridView;
        private GridControl gridControl;

        public GridControlDragDropBehavior(DragDropEvents dragDropEvents, GridView gridView, GridControl gridControl)
        {
            this.gridView = gridView;
            this.gridControl = gridControl;

            dragDropEvents.DragDrop += DragDropEvents_DragDrop_ChangeSortierung;
            gridView.InitNewRow += GridView_InitNewRow_SetSortierung;
            gridView.RowDeleted += GridView_RowDeleted_ReorderDataRows;
            gridView.EndSorting += GridView_EndSorting_RestoreSortierung;
        }

        private void GridView_EndSorting_RestoreSortierung(object sender, System.EventArgs e)
        {
            // Only when the user has removed every sort column is the stored order brought back;
            // any user-chosen sort is left in place.
            if (gridView.SortInfo.Count == 0)
            {
                AddSortierungSortInfo();
            }
        }

        private void AddSortierungSortInfo()
        {
            var gridColumn = gridView.Columns[SortierungFieldName];
            gridView.SortInfo.Add(gridColumn, DevExpress.Data.ColumnSortOrder.Ascending);
        }

        private bool IsSortedBySortierung()
        {
            // Only the first sort column counts, so Sortierung used as a secondary sort key is
            // treated as not sorted by it.
            return gridView.SortInfo.Count > 0 && gridView.SortInfo[0].Column.FieldName == SortierungFieldName;
        }

        private void GridView_RowDeleted_ReorderDataRows(object sender, DevExpress.Data.RowDeletedEventArgs e)
        {
            // After the delete DataRowCount has already dropped by one, so equality means the last
            // row went and no gap is left. With 5 rows, deleting handle 4 leaves a count of 4 and
            // skips; deleting handle 2 also gives 4, which differs, so rows are renumbered.
            if (GetDataRowCount() != e.RowHandle)
            {
                ReorderDataRowsAfterDelete();
            }
        }

        private void ReorderDataRowsAfterDelete()
        {
            // Data row handles run 0..n-1 in the current display order, so this writes the visual
            // position into Sortierung; handles without a DataRow are skipped.
            for (int rowIndex = 0; rowIndex < gridView.RowCount; rowIndex++)
            {
                DataRow dataRow = gridView.GetDataRow(rowIndex);
                if (dataRow != null)
                {
                    dataRow[SortierungFieldName] = rowIndex;
                }
            }
        }

        private void GridView_InitNewRow_SetSortierung(object sender, InitNewRowEventArgs e)
        {
            var view = sender as GridView;
            // The new row is numbered with the count of data rows at that moment, e.g. with rows
            // numbered 0..2 and a count of 3 it gets 3.
            var newSortierung = GetDataRowCount();
            SetSortierungForDataRow(e, view, newSortierung);
        }

        private void SetSortierungForDataRow(InitNewRowEventArgs e, GridView view, int newSortierung)
        {
            view.SetRowCellValue(e.RowHandle, SortierungFieldName, newSortierung);
        }

        private int GetDataRowCount()
        {
            return gridView.DataRowCount;
        }

        private void DragDropEvents_DragDrop_ChangeSortierung(object sender, DragDropEventArgs e)
        {
            var dragDropEventArgs = DragDropGridEventArgs.GetDragDropGridEventArgs(e);
            // Only the first dragged handle is moved, so with several rows selected just one
            // changes place.
            var droppedRowHandles = dragDropEventArgs.Data as int[];

            var droppedRowHandle = droppedRowHandles[0];
            var targetRowHandle = dragDropEventArgs.HitInfo.RowHandle;

            if (!CanDragDrop(droppedRowHandle, targetRowHandle))
            {
                return;
            }

            // This has to run before DoDragDrop, which reads the Sortierung of both rows and needs
            // those values to match their visible positions.
            EnsureVisibleOrderAsSortierung();
            DoDragDrop(droppedRowHandle, targetRowHandle);
            // Handled is set only after a reorder; rejected drops return earlier and leave the
            // event unhandled.
            e.Handled = true;
        }

        private void EnsureVisibleOrderAsSortierung()
        {
            if (!IsSortedBySortierung())
            {
                AdoptVisibleOrderAsSortierung();
            }
        }

        private void AdoptVisibleOrderAsSortierung()
        {
            // The update bracket stops the view from re-sorting while values are rewritten, so
            // each handle keeps pointing at the same row through the loop.
            BeginGridViewDataUpdate();
            try
            {
                ReorderDataRowsAfterDelete();
            }
            finally
            {
                EndGridViewDataUpdate();
            }

            // Sortierung now equals the visible order, so sorting by it keeps the layout and the
            // handles read at the drop stay valid.
            SetSortierungAsSortOrder();
        }

        private void BeginGridViewDataUpdate()
        {
            gridView.BeginDataUpdate();
        }

        private void EndGridViewDataUpdate()
        {
            gridView.EndDataUpdate();
        }

        private void SetSortierungAsSortOrder()
        {
            var gridColumn = gridView.Columns[SortierungFieldName];
            var columnSortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            var sortInfo = new GridColumnSortInfo(gridColumn, columnSortOrder);
            gridView.SortInfo.ClearAndAddRange(new[] { sortInfo });
        }

        /// <summary>
        /// Rows and positions are fetched before any value changes because handles can move once
        /// the view re-sorts. Example with 0..4: dragging 1 onto 3 decrements 2 and 3 to 1 and 2,
        /// then sets the dragged row to 3; dragging 3 onto 1 increments 1 and 2 to 2 and 3, then
        /// sets it to 1.
        /// </summary>
        private void DoDragDrop(int droppedRowHandle, int targetRowHandle)
        {
            DataTable dataTable = GetDataTable();
            DataRow droppedRow = GetDataRow(droppedRowHandle);
            DataRow targetRow = GetDataRow(targetRowHandle);

            int droppedRowPosition = GetSortierung(droppedRow);
            int newPosition = GetSortierung(targetRow);

            this.gridView.BeginDataUpdate();
            try
            {
                SetNewItemPosition(dataTable, droppedRowPosition, newPosition);
                SetNewSortierung(droppedRow, newPosition);
            }
            finally
            {
                this.gridView.EndDataUpdate();
            }
            // Focus is lost after DataUpdate -> focus dropped row again
            FocusDataRow(droppedRow);
        }

        private void FocusDataRow(DataRow dataRow)
        {
            // FindRow gives the row's handle after the re-sort, which can differ from the handle
            // it had before the drop.
            var rowHandle = this.gridView.FindRow(dataRow);
            this.gridView.FocusedRowHandle = rowHandle;
        }

        private void SetNewSortierung(DataRow droppedRow, int newPosition)
        {
            droppedRow[SortierungFieldName] = newPosition;
        }

        private bool CanDragDrop(int droppedRowHandle, int targetRowHandle)
        {
            // This is true only for two different data row handles; group rows and empty space
            // (negative handles) are rejected.
            return droppedRowHandle != targetRowHandle && droppedRowHandle >= 0 && targetRowHandle >= 0;
        }

        private void SetNewItemPosition(DataTable dataTable, int droppedRowPosition, int newPosition)
        {
            // The dragged row itself falls outside both shift ranges and only gets its value
            // afterwards; equal positions reach MoveItemUp, whose range is empty, so nothing
            // shifts.
            if (droppedRowPosition < newPosition)
            {               
                MoveItemDown(dataTable, droppedRowPosition, newPosition);
            }
            else
            {
                MoveItemUp(dataTable, droppedRowPosition, newPosition);
            }
        }

        private int GetSortierung(DataRow droppedRow)
        {
            // The cast unboxes, so the column value must be a boxed int; DBNull or another numeric
            // type throws InvalidCastException.
            return (int)droppedRow[SortierungFieldName];
        }

        private DataTable GetDataTable()
        {
            return (DataTable)gridControl.DataSource;
        }

        private DataRow GetDataRow(int droppedRowHandle)
        {
            return gridView.GetDataRow(droppedRowHandle);
        }

        private void MoveItemUp(DataTable dataTable, int droppedRowPosition, int newPosition)
        {
            // This walks every row of the DataTable, not only visible ones, so rows hidden by a
            // filter inside the range also shift; deleted rows are skipped because reading their
            // fields throws.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                IncrementSortierung(droppedRowPosition, newPosition, dataRow);
            }
        }

        private void IncrementSortierung(int droppedRowPosition, int newPosition, DataRow row)
        {
            int sort = GetSortierungFromDataRow(row);
            if (ShouldIncrementSortierung(droppedRowPosition, newPosition, sort))
            {
                IncrementSortierung(row, sort);
            }
        }

        private static void IncrementSortierung(DataRow row, int sort)
        {
            row[SortierungFieldName] = ++sort;
        }

        private bool ShouldIncrementSortierung(int droppedRowPosition, int newPosition, int sort)
        {
            // Rows in [newPosition, droppedRowPosition) move down one place to open the gap at
            // newPosition.
            return sort >= newPosition && sort < droppedRowPosition;
        }

        private void MoveItemDown(DataTable dataTable, int droppedRowPosition, int newPosition)
        {
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                DecrementSortierung(droppedRowPosition, newPosition, dataRow);
            }
        }

        private void DecrementSortierung(int droppedRowPosition, int newPosition, DataRow row)
        {
            int sort = GetSortierungFromDataRow(row);
            if (ShouldDecrementSortierung(droppedRowPosition, newPosition, sort))
            {
                DecrementRowSortierung(row, sort);
            }
        }

        private void DecrementRowSortierung(DataRow row, int sort)
        {
            row[SortierungFieldName] = --sort;
        }

        private bool ShouldDecrementSortierung(int droppedRowPosition, int newPosition, int sort)
        {
            // This selects the range (droppedRowPosition, newPosition]; those rows move up one
            // place to fill the gap the dragged row leaves.
            return sort > droppedRowPosition && !(sort > newPosition);
        }

        private int GetSortierungFromDataRow(DataRow row)
        {
            return (int)row[SortierungFieldName];
        }
    }
}
