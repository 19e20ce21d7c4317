/*
 * Remembers the last non-null value entered in each of a chosen set of grid columns and offers it
 * as the default for empty cells of those columns. CellValueChanged fills the cache. Focus changes
 * and the editor being shown call SetDefaultValue, which raises InitCellValue with the column, the
 * cached value and the row object. That happens only when the cell is empty and a row object
 * exists. The subscriber must write the value into the row. When the editor is shown,
 * WriteToEditor then copies the row's value into an empty editor so the user sees it.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Behaviors
{
    public class AutoFillGridDefaultValuesBehavior
    {
        /// <summary>
        /// Keys are the field names of tracked columns; each value stays null until a non-null
        /// value is entered in that column.
        /// </summary>
        protected readonly Dictionary<string, object> defaultValuesOfColumns;
        protected readonly GridView gridView;
        protected Action<object> setValueToCell;

        /// <summary>
        /// The default passed may still be null when nothing has been entered yet; handlers receive
        /// the row object and must set the value on it themselves.
        /// </summary>
        public event Action<GridColumn, object, object> InitCellValue;

        public AutoFillGridDefaultValuesBehavior(GridView gridView, string[] fieldNames)
        {
            this.defaultValuesOfColumns = new Dictionary<string, object>();
            // Only columns that already exist in the view at this point are tracked; columns added
            // later are ignored.
            this.CreateNullValuesForColumnNames(gridView, fieldNames);
            this.RegisterForSavingDefaultValue(gridView);
            this.RegisterForSettingDefaultValueByMouseClickIntoCell(gridView);
            this.RegisterForSettingDefaultValueByKeyTabCellChange(gridView);
            this.gridView = gridView;
        }

        private void RegisterForSettingDefaultValueByKeyTabCellChange(GridView gridView)
        {
            gridView.FocusedColumnChanged += this.GridView_FocusedColumnChanged;
            gridView.FocusedRowChanged += this.GridView_FocusedRowChanged;
        }

        private void RegisterForSettingDefaultValueByMouseClickIntoCell(GridView gridView)
        {
            gridView.ShownEditor += this.GridView_ShownEditor;
        }

        private void RegisterForSavingDefaultValue(GridView gridView)
        {
            gridView.CellValueChanged += this.GridView_CellValueChanged;
        }

        private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            // Uses the new row handle from the event arguments together with the column that is
            // focused now.
            Action setDefaultValue = () => this.SetDefaultValue(view, view.FocusedColumn, e.FocusedRowHandle);
            // Using begin invoke to override the existing blank value with the default value.
            _ = view.GridControl.BeginInvoke(setDefaultValue);
        }

        private void GridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            GridView view = (GridView)sender;
            // Pairs the newly focused column with the current row, so moving with Tab through a
            // row offers defaults cell by cell.
            this.SetDefaultValue(view, e.FocusedColumn, view.FocusedRowHandle);
        }

        private void CreateNullValuesForColumnNames(GridView gridView, string[] columnNames)
        {
            foreach (string columnName in columnNames)
            {
                // Field names with no matching column are skipped; the same name given twice would
                // make Dictionary.Add throw.
                if (gridView.Columns.ColumnByFieldName(columnName) != null)
                {
                    this.defaultValuesOfColumns.Add(columnName, null);
                }
            }
        }

        private void OnShownEditor(object sender, GridColumn column, int rowHandle)
        {
            // Without a subscriber nothing could write the default into the row, so the editor is
            // left alone.
            if (this.InitCellValue == null)
            {
                return;
            }
            if (column == null)
            {
                return;
            }
            // Negative row handles are not filled on this path; the focus handlers do not make
            // this check.
            if (this.IsNeueZeile(rowHandle))
            {
                return;
            }
            GridView gridView = (GridView)sender;
            this.SetDefaultValue(gridView, column, rowHandle);
            this.WriteToEditor(column, rowHandle, gridView);
        }

        private void WriteToEditor(GridColumn column, int rowHandle, GridView gridView)
        {
            // Only an editor with no value is filled, so anything already typed stays; the value
            // read back is whatever the InitCellValue handler wrote into the row.
            if (gridView.ActiveEditor != null && gridView.ActiveEditor.EditValue == null)
            {
                gridView.ActiveEditor.EditValue = gridView.GetRowCellValue(rowHandle, column);
            }
        }

        private bool IsNeueZeile(int rowHandle)
        {
            return rowHandle < 0;
        }

        private void SetDefaultValue(GridView gridView, GridColumn column, int rowHandle)
        {
            if (column == null)
            {
                return;
            }
            // Example: the user enters "Meier" in the Name column of one row, which caches it.
            // Focusing Name in another row with an empty cell raises InitCellValue(Name column,
            // "Meier", that row). A cell that already has a value is left unchanged.
            if (this.defaultValuesOfColumns.TryGetValue(column.FieldName, out object defaultValue))
            {
                if (gridView.GetRowCellValue(rowHandle, column) != null)
                {
                    return;
                }
                object row = gridView.GetRow(rowHandle);
                if (row == null)
                {
                    return;
                }
                this.InitCellValue?.Invoke(column, defaultValue, row);
            }
        }

        private void GridView_ShownEditor(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;
            this.OnShownEditor(sender, view.FocusedColumn, view.FocusedRowHandle);
        }

        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            this.CacheValueByColumn(e);
        }

        private void CacheValueByColumn(CellValueChangedEventArgs e)
        {
            // Null values never overwrite the cache, so clearing a cell keeps the earlier default.
            if (e.Value == null)
            {
                return;
            }
            // Columns that are not tracked are never cached.
            if (this.defaultValuesOfColumns.ContainsKey(e.Column.FieldName))
            {
                this.defaultValuesOfColumns[e.Column.FieldName] = e.Value;
            }
        }
    }
}
