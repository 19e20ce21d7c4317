/*
 * Handles double-clicks on the Diff row of the summary grid. A double-click on a Double-typed cell
 * in that row calls ShowDetails on the control and then filters the pivot grid to the clicked
 * column's day of month. It is the counterpart of OpenTagebuchByDoubleClickInDataCell, which
 * ignores the Diff row.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Behaviors {
    internal class ShowDetailsByCellDoubleClick {
        private readonly StundennachweisControl stundennachweisControl;

        public ShowDetailsByCellDoubleClick(StundennachweisControl stundennachweisControl) {
            this.stundennachweisControl = stundennachweisControl;
            ShowDiffDetailsPerDoubleClickInCell();
        }

        private void ShowDiffDetailsPerDoubleClickInCell() {
            new GridViewEditableDoubleClick(stundennachweisControl.SummeGridView)
                .OpenByClick += GridViewEditableDoubleClick_CellDoubleClick_ShowDetails;
        }

        private void GridViewEditableDoubleClick_CellDoubleClick_ShowDetails(GridHitInfo hitInfo) {
            if (hitInfo.Column.ColumnType != typeof(Double))
                return;

            // Only the Diff row opens details, and every other row is left to other handlers.
            if (!GridViewDescription.IsDiffZeile(hitInfo))
                return;

            // The day comes from the column, not the row, so any cell in a day column filters to
            // that day.
            var dayOfMonth = HeaderDateGridColumns.GetDayOfMonth(hitInfo.Column);

            stundennachweisControl.ShowDetails();
            stundennachweisControl.FilterPivotGrid(dayOfMonth);
        }
    }
}
