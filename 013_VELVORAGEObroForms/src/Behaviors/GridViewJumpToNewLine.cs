using System.Windows.Input;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class GridViewJumpToNewLine
    {
        public static string Text => "In die neue Zeile springen";

        /// <summary>
        /// Focuses the row for new entries of the focused view, where the view shows one.
        /// </summary>
        public static ICommand CreateCommand(GridControl gridControl)
        {
            return new DefaultCommand(o => ((GridView)gridControl.FocusedView).FocusedRowHandle = GridControl.NewItemRowHandle,
                o => gridControl.FocusedView is GridView gridView && gridView.OptionsView.NewItemRowPosition != NewItemRowPosition.None);
        }
    }
}
