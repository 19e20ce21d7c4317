/*
 * Calls a calculation callback with the focused row object, cast to T, whenever a cell in the
 * watched column of a grid view changes to a different value.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;

namespace VELVORA.Core.Forms.Initializer {
    public class GridCellCalculationInitializer<T> {
        private readonly GridColumn column;
        private readonly GridView gridView;
        private readonly Action<T> calculateObject;

        public GridCellCalculationInitializer(GridView gridView, GridColumn column, Action<T> calculateObject) {
            this.gridView = gridView;
            this.column = column;
            this.calculateObject = calculateObject;
            gridView.CellValueChanged += GridView_CellValueChanged;
        }

        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            // The focused row is used rather than the changed row's handle. The cast to T throws
            // if that row is not a T.
            var o = GetFocusedRowObject();
            if (IsSelectedColumn(e) && ValueHasChanged(e)) {
                calculateObject((T)o);
            }
        }

        private object GetFocusedRowObject() {
            return gridView.GetRow(gridView.FocusedRowHandle);
        }

        private bool ValueHasChanged(CellValueChangedEventArgs e) {
            // Static object.Equals handles null values: null to null counts as unchanged, and
            // boxed values are compared with Equals, so 5 and 5 are equal.
            return !Equals(e.OldValue, e.Value);
        }

        private bool IsSelectedColumn(CellValueChangedEventArgs e) {
            return column == e.Column;
        }
    }
}
