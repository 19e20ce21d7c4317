using System.Windows.Input;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class GridViewDeleteSelection
    {
        public static string Text => "Auswahl aufheben";

        /// <summary>
        /// Clears the selection of the focused view; the rows themselves stay.
        /// </summary>
        public static ICommand CreateCommand(GridControl gridControl)
        {
            return new DefaultCommand(o => ((GridView)gridControl.FocusedView).ClearSelection(),
                o => gridControl.FocusedView is GridView gridView && gridView.SelectedRowsCount > 0);
        }
    }
}
