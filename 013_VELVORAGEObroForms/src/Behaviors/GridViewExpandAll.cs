/*
 * Supplies the caption, icon and command that expand all groups of a grid's focused view.
 */
using System.Drawing;
using System.Windows.Input;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class GridViewExpandAll
    {
        public static string Text => "Alle Gruppen aufklappen";

        public static Bitmap Icon => Icons16.Plus_16x16;

        public static ICommand CreateCommand(GridControl gridControl)
        {
            // The command can execute only while the focused view is a GridView grouped by at
            // least one column. The execute part casts without a check. The view is read on each
            // call.
            return new DefaultCommand(o => ((GridView)gridControl.FocusedView).ExpandAllGroups(),
                o => gridControl.FocusedView is GridView gridView && gridView.GroupedColumns.Count > 0);
        }
    }
}
