/*
 * Makes the unbound selection column of a grid show true only for the focused row. The value is
 * computed in the grid's unbound-data event by comparing each row's handle with FocusedRowHandle.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddCheckEditForSelectionToGridView
    { 
        private readonly GridColumn gridColumnAuswahl;
        private readonly GridView gridView;

        public AddCheckEditForSelectionToGridView(GridView gridView, GridColumn gridColumnAuswahl)
        {
            this.gridView = gridView;
            this.gridColumnAuswahl = gridColumnAuswahl;
            gridView.CustomUnboundColumnData += GridViewMain_CustomUnboundColumnData_ShowSelectedRow;
        }

        /// <summary>
        /// Converts the list-source index to a row handle and returns true when that handle is the
        /// focused one, so exactly one row shows as selected.
        /// </summary>
        private void GridViewMain_CustomUnboundColumnData_ShowSelectedRow(object sender, CustomColumnDataEventArgs e)
        {
            // Other unbound columns are left unchanged for their own handlers.
            if (e.Column != gridColumnAuswahl)
                return;

            int rowHandle = gridView.GetRowHandle(e.ListSourceRowIndex);
            bool focusedRowHandle = gridView.FocusedRowHandle == rowHandle;
            e.Value = focusedRowHandle;
        }
    }
}
