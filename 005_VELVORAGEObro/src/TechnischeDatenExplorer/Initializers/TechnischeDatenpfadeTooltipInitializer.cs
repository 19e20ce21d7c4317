/*
 * Supplies tooltips for tree lists: when the cursor is over a node, the tooltip text is that
 * node's Pfad cell.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    internal class TechnischeDatenpfadeTooltipInitializer
    {
        public TechnischeDatenpfadeTooltipInitializer(ToolTipController controller)
        {
            controller.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo;
        }

        private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Controls other than a TreeList get no tooltip from this handler.
            if (!(e.SelectedControl is TreeList treeList))
            {
                return;
            }

            // The hit test uses the current cursor position, converted to tree coordinates, rather
            // than a point from the event. The hovered node becomes the tooltip's object.
            var point = treeList.PointToClient(Control.MousePosition);
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(point);

            if (hitInfo.Node != null)
            {
                var path = hitInfo.Node["Pfad"] as string;

                ToolTipControlInfo toolTipInfo = new ToolTipControlInfo();
                toolTipInfo.Text = path;
                toolTipInfo.Object = hitInfo.Node;

                e.Info = toolTipInfo;
            }
        }
    }
}
