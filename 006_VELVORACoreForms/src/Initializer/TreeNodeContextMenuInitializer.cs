/*
 * Shows context menus for a tree list on right-click. A click on a node focuses that node and
 * shows the module menu at the cursor. A click elsewhere shows the background menu if one was
 * given. The built-in expand and collapse menu items are turned off.
 */
using DevExpress.XtraTreeList;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class TreeNodeContextMenuInitializer
    {

        public TreeNodeContextMenuInitializer(TreeList treeList1, ContextMenuStrip contextMenuStripModule, ContextMenuStrip contextMenuStripBackground = null)
        {
            treeList1.OptionsMenu.ShowExpandCollapseItems = false;

            treeList1.MouseClick += (sender, e) =>
            {
                // ContextMenuStrip.Show(Point) expects screen coordinates, so the client click
                // point is converted.
                var point = treeList1.PointToScreen(e.Location);

                if (e.Button == MouseButtons.Right)
                {
                    TreeListHitInfo info = treeList1.CalcHitInfo(e.Location);

                    if (info.Node != null)
                    {
                        // The clicked node is focused first, so menu commands act on the node
                        // under the cursor.
                        treeList1.FocusedNode = info.Node;
                        contextMenuStripModule.Show(point);
                    }
                    else if (contextMenuStripBackground != null)
                    {
                        contextMenuStripBackground.Show(point);
                    }
                }
            };
        }
    }
}
