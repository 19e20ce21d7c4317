/*
 * Copy command that sends Ctrl+C as a keystroke to whichever control has focus. When built for a
 * DevExpress GridControl, it is enabled only while the grid has focus and a real data row to copy.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class ClipboardCopy
    {
        public static string Text => "Kopieren (Strg+C)";

        public static Bitmap Icon => Icons16.Copy_16x16;

        public static ICommand CreateCommand(Control control = null)
        {
            // A missing control, or one that is not a GridControl, yields null here, and the
            // command is then always enabled.
            var gridControl = control as GridControl;
            return new DefaultCommand(o => SendKeys.Send("^C"), o => ExistsDataToCopy(gridControl));
        }

        private static bool ExistsDataToCopy(GridControl gridControl)
        {
            if (gridControl == null)
            {
                return true;
            }
            if (!gridControl.IsFocused)
            {
                return false;
            }
            if (gridControl.FocusedView == null)
            {
                return false;
            }
            // An empty view, a view other than GridView, or a focus on the new-item row each
            // disable copying.
            if (gridControl.FocusedView.RowCount == 0)
            {
                return false;
            }
            var gridView = gridControl.FocusedView as GridView;
            if (gridView == null)
            {
                return false;
            }
            if (gridView.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                return false;
            }
            return true;
        }
    }
}
