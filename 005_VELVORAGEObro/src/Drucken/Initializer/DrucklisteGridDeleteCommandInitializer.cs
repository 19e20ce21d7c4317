/*
 * Routes the Delete key in the grid to the given command instead of the grid's own row deletion.
 * It acts only when no cell editor is open, so Delete still edits text inside a cell. Grid row
 * deletion must not be explicitly True, and no modifier key may be held. Handled stops further key
 * processing.
 */
using DevExpress.XtraGrid;
using System.Windows.Forms;
using VELVORA.Core.Commands;
using DefaultCommand = VELVORA.Core.Commands.DefaultCommand;
using System.Windows.Input;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Drucken.Initializer
{
    internal class DrucklisteGridDeleteCommandInitializer
    {
        public DrucklisteGridDeleteCommandInitializer(GridControl gridControl, ICommand deleteCommand)
        {
            gridControl.ProcessGridKey += (sender, e) =>
            {
                var gridView = (GridView)gridControl.FocusedView;
                if (e.KeyCode == Keys.Delete
                    && gridView.ActiveEditor == null
                    && gridView.OptionsBehavior.AllowDeleteRows != DevExpress.Utils.DefaultBoolean.True
                    && !e.Alt && !e.Shift && !e.Control)
                {
                    Command.Execute(deleteCommand, null);
                    e.Handled = true;
                }
            };
        }
    }
}
