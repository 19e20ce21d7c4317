/*
 * Connects drag and drop on a DevExpress TreeList to a DropManager: the constructor turns on
 * AllowDrop and subscribes to DragOver and DragDrop. Both handlers find the node under the cursor,
 * take its bound row object as the target and ignore positions that are not over a node.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    using DevExpress.XtraTreeList;
    using VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop;
    using System;
    using System.Windows.Forms;

    internal class TreeDragNDropInitializer
    {
        private readonly TreeList treeList;
        private readonly DropManager dropManager;

        public TreeDragNDropInitializer(TreeList treeList, DropManager dropManager)
        {
            this.treeList = treeList;
            this.treeList.AllowDrop = true;
            this.treeList.DragOver += new DragEventHandler(treeList1_DragOver);
            this.treeList.DragDrop += new DragEventHandler(treeList_DragDrop);
            this.dropManager = dropManager;
        }

        private void treeList_DragDrop(Object sender, DragEventArgs e)
        {
            // Drag coordinates are in screen space, and CalcHitInfo needs client coordinates.
            var eventLocation = treeList.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeListHitInfo hInfo = treeList.CalcHitInfo(eventLocation);
            if (hInfo.Node == null)
            {
                return;
            }
            // The row is the data object bound to the node, which the drop handlers match by type.
            var target = treeList.GetRow(hInfo.Node.Id);
            dropManager.Drop(e, target);
        }

        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
            var eventLocation = treeList.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeListHitInfo hInfo = treeList.CalcHitInfo(eventLocation);
            if (hInfo.Node == null)
            {
                return;
            }
            var target = treeList.GetRow(hInfo.Node.Id);
            // Explorer file drops always show Copy, whatever the node, before the manager is
            // asked; other data shows Move only if some handler accepts this target.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            bool allowDrop = dropManager.CanDrop(e, target);
            e.Effect = allowDrop ? DragDropEffects.Move : DragDropEffects.None;
        }
    }
}
