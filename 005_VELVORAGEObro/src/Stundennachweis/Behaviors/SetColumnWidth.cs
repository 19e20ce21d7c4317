/*
 * Gives the columns of the summary grid and the pivot grid a fixed width and minimum width of 50,
 * with cell text right-aligned and vertically centred. The summary grid is reformatted on every
 * DataSourceChanged. The pivot grid handler unsubscribes itself, so its fields are formatted only
 * on the first data source change. Summary columns for which the injected isBeschreibungsSpalte
 * predicate returns true keep their own settings. In the pivot grid, only fields whose IsColumn is
 * true are changed.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPivotGrid;

using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Forms;

using System;



namespace VELVORA.GEObüro.Stundennachweis.Behaviors {
    internal class SetColumnWidth {
        /// <summary>
        /// Used for both Width and MinWidth, so formatted columns cannot be narrowed below 50.
        /// </summary>
        private const int ColumnWidth = 50;

        private readonly StundennachweisControl stundennachweisControl;
        /// <summary>
        /// Supplied by the caller and applied only to summary grid columns, never to pivot fields.
        /// </summary>
        private readonly Func<GridColumn, Boolean> isBeschreibungsSpalte;

        public SetColumnWidth(StundennachweisControl stundennachweisControl,
                              Func<GridColumn, Boolean> isBeschreibungsSpalte) {
            this.stundennachweisControl = stundennachweisControl;
            this.isBeschreibungsSpalte = isBeschreibungsSpalte;

            this.stundennachweisControl.SummeGridControl.DataSourceChanged
                += SummeGridControl_DataSourceChanged;
            this.stundennachweisControl.PivotGridControl.DataSourceChanged
                += PivotGridControl_DataSourceChanged;
        }

        private void PivotGridControl_DataSourceChanged(object sender, EventArgs e) {
            // Unsubscribing before formatting means later data source changes do not reapply width
            // or alignment to the pivot fields.
            stundennachweisControl.PivotGridControl.DataSourceChanged -=
                PivotGridControl_DataSourceChanged;
            SetPivotGridColumnsWidth();
        }

        private void SetPivotGridColumnsWidth() {
            foreach (PivotGridField field in stundennachweisControl.PivotGridControl.Fields) {
                SetPivotGridColumnWidth(field);
            }
        }

        /// <summary>
        /// Stays subscribed, so each new data source reformats all summary columns again.
        /// </summary>
        private void SummeGridControl_DataSourceChanged(object sender, EventArgs e) {
            SetGridViewColumnsWidth();
        }

        private void SetGridViewColumnsWidth() {
            foreach (GridColumn col in stundennachweisControl.SummeGridView.Columns) {
                SetGridViewColumnWidth(col);
            }
        }

        private void SetGridViewColumnWidth(GridColumn gridColumn) {
            // A description column keeps its own width and alignment.
            if (isBeschreibungsSpalte.Invoke(gridColumn))
                return;

            gridColumn.Width = ColumnWidth;
            gridColumn.MinWidth = ColumnWidth;

            gridColumn
                .AppearanceCell
                .TextOptions
                .HAlignment = HorzAlignment.Far;

            gridColumn
                .AppearanceCell
                .TextOptions
                .VAlignment = VertAlignment.Center;
        }

        private void SetPivotGridColumnWidth(PivotGridField pivotGridField) {
            // Fields whose IsColumn is false keep their width and appearance.
            if (pivotGridField.IsColumn == false)
                return;

            pivotGridField.Width = ColumnWidth;
            pivotGridField.MinWidth = ColumnWidth;

            pivotGridField
                .Appearance
                .Cell
                .TextOptions
                .HAlignment = HorzAlignment.Far;

            pivotGridField
                .Appearance
                .Cell
                .TextOptions
                .VAlignment = VertAlignment.Center;
        }
    }
}
