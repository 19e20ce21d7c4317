/*
 * Wires two double-click gestures on a grid view to the view model's OpenTagebuchCommand. One is a
 * double-click on a Double-typed data cell outside the Diff row. The other is a double-click on a
 * column header whose field name parses as an integer. Both paths take the day of month from the
 * clicked column through HeaderDateGridColumns and pass it as the command parameter.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Behaviors {
    internal class OpenTagebuchByDoubleClickInDataCell {
        private readonly GridView gridView;
        private StundennachweisViewModel viewModel;

        public OpenTagebuchByDoubleClickInDataCell(GridView gridView, StundennachweisViewModel viewModel) {
            this.gridView = gridView;
            this.viewModel = viewModel;
            new GridViewEditableDoubleClick(gridView)
                .OpenByClick += GridViewEditableDoubleClick_CellDoubleClick_ShowDetails;
            new DoubleClickOnGridViewHeader(gridView)
                .HeaderDoubleClick += GBStundennachweis_HeaderDoubleClick_OpenTagebuch;
        }

        void GBStundennachweis_HeaderDoubleClick_OpenTagebuch(GridColumn gridColumn) {
            // Only day columns are named by their day number; the description and sum columns
            // have no day to open.
            if (!int.TryParse(gridColumn.FieldName, out _))
                return;

            var dayOfMonth = HeaderDateGridColumns.GetDayOfMonth(gridColumn);

            Command.Execute(viewModel.OpenTagebuchCommand, dayOfMonth);
        }

        private void GridViewEditableDoubleClick_CellDoubleClick_ShowDetails(GridHitInfo hitInfo) {
            // Cells of columns not typed Double carry no day value, so they are ignored.
            if (hitInfo.Column.ColumnType != typeof(Double))
                return;

            // The Diff row is skipped here, because ShowDetailsByCellDoubleClick reacts to exactly
            // that row.
            if (GridViewDescription.IsDiffZeile(hitInfo))
                return;

            // The same day lookup as the header path, so a cell and its column header open the
            // same day.
            var dayOfMonth = HeaderDateGridColumns.GetDayOfMonth(hitInfo.Column);

            Command.Execute(viewModel.OpenTagebuchCommand, dayOfMonth);
        }
    }
}
