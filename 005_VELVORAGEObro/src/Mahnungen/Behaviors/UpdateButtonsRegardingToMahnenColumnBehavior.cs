/*
 * Keeps the reminder list's buttons in step with the Mahnen checkbox column. Each committed change
 * to a Mahnen cell runs the view model's MahnenChangedCommand, which refreshes the buttons'
 * can-execute state. When a checkbox editor opens in that column, each toggle posts the editor
 * value at once, so the change is committed without leaving the cell.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Mahnungen.Behaviors
{
    internal class UpdateButtonsRegardingToMahnenColumnBehavior
    {
        private readonly MahnlisteViewModel viewModel;

        public UpdateButtonsRegardingToMahnenColumnBehavior(GridView gridView, MahnlisteViewModel viewModel)
        {
            this.viewModel = viewModel;
            gridView.CellValueChanged += new CellValueChangedEventHandler(GridView_CellValueChanged);
            gridView.ShownEditor += new System.EventHandler(GridView_ShownEditor);
        }

        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == nameof(DAL.MahnlisteItem.Mahnen))
                viewModel.MahnenChangedCommand.Execute(null);
        }

        private void GridView_ShownEditor(object sender, System.EventArgs e)
        {
            var view = sender as GridView;
            if (view.FocusedColumn.FieldName == nameof(DAL.MahnlisteItem.Mahnen))
            {
                if (view.ActiveEditor is CheckEdit checkEdit)
                    // Instant feedback bei der Checkbox wäre toll!
                    checkEdit.CheckedChanged += (_, __) => view.PostEditor();
            }
        }
    }
}
