/*
 * Lets a single left click on the Status cell switch the status of every selected Druckliste row
 * at once, through the view model's SetSelectedItemsStatusCommand. The clicked cell decides the
 * target for all selected rows: Bereit becomes Erledigt and Erledigt becomes Bereit. Other
 * statuses, other clicks and cases where the command refuses are left to the grid's normal
 * handling.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Drucken.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Drucken.Initializer
{
    public class DrucklisteChangeDruckStatusForMultipleRowsInitializer
    {
        private readonly DrucklisteViewModel viewModel;

        public DrucklisteChangeDruckStatusForMultipleRowsInitializer(GridView view, DrucklisteViewModel viewModel)
        {
            this.viewModel = viewModel;
            view.RowCellClick += View_RowCellClick;
        }

        private void View_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // CanExecute is false with fewer than two selected rows, so a click on a single row
            // falls through to ordinary cell editing. During a MoveToAblage run the check can also
            // show the busy message.
            if (!IsLeftClickOnStatusColumn(e) || !viewModel.SetSelectedItemsStatusCommand.CanExecute(null))
            {
                return;
            }

            var druckStatus = (DruckStatus)e.CellValue;
            if (IsDruckStatusBereitErledigt(druckStatus))
            {
                var gridView = (GridView) sender;
                druckStatus = ToggleDruckStatusBereitErledigt(druckStatus);
                gridView.BeginDataUpdate();
                viewModel.SetSelectedItemsStatusCommand.Execute(druckStatus);
                gridView.EndDataUpdate();
                e.Handled = true;
            }
        }

        private DruckStatus ToggleDruckStatusBereitErledigt(DruckStatus druckStatus)
        {
            return druckStatus == DruckStatus.Bereit ? DruckStatus.Erledigt : DruckStatus.Bereit;
        }

        private bool IsDruckStatusBereitErledigt(DruckStatus druckStatus)
        {
            return druckStatus == DruckStatus.Bereit || druckStatus == DruckStatus.Erledigt;
        }

        private static bool IsLeftClickOnStatusColumn(RowCellClickEventArgs e)
        {
            return e.Column.FieldName == nameof(IDrucklisteItem.Status) && e.Clicks == 1 && e.Button == MouseButtons.Left;
        }
    }
}
