/*
 * Removes the control's ContextMenu while the layout control's customization mode is shown and
 * puts it back when customization closes.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;


namespace VELVORA.Core.Forms.Behaviors
{
    public class HideContextMenu
    {
        public HideContextMenu(Control control, LayoutControl layoutControl)
        {
            // This local is shared by both lambdas and holds the menu removed by the most recent
            // ShowCustomization.
            ContextMenu contextMenu = null;
            layoutControl.ShowCustomization += (_, __) =>
            {
                contextMenu = control.ContextMenu;
                control.ContextMenu = null;
            };
            layoutControl.HideCustomization += (_, __) =>
            {
                control.ContextMenu = contextMenu;
            };
        }
    }
}
