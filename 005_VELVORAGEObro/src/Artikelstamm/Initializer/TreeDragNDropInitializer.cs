/*
 * Drop side of dragging articles onto the tree. DragOver works out the node under the pointer and
 * stores its tree item as the controller's TargetItem. It allows Move only when the controller
 * holds dragged articles and reports them movable. DragDrop then lets the controller perform the
 * move.
 */
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeDragNDropInitializer
    {
        private readonly TreeList treeList;
        private readonly ArtikelMoveController controller;

        public TreeDragNDropInitializer(TreeList treeList, ArtikelMoveController controller)
        {
            this.treeList = treeList;
            this.treeList.DragOver += treeList1_DragOver;
            this.treeList.DragDrop += treeList_DragDrop;
            this.controller = controller;
        }

        private void treeList_DragDrop(object sender, DragEventArgs e)
        {
            controller.MoveArtikel();
        }

        private void treeList1_DragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs carry screen coordinates, so they are converted to tree client
            // coordinates before hit-testing.
            Point point = treeList.PointToClient(new Point(e.X, e.Y));
            TreeListHitInfo hitInfo = treeList.CalcHitInfo(point);
            // Outside any node, or on a node whose Tag is not an ITreeItem, the target becomes
            // null.
            controller.TargetItem = hitInfo.Node != null ? hitInfo.Node.Tag as ITreeItem : null;

            // An effect of None refuses the drop, so DragDrop is not raised for that position.
            e.Effect = DropHasArtikels() && controller.Movable ? DragDropEffects.Move : DragDropEffects.None;
        }

        private bool DropHasArtikels()
        {
            return controller.Artikel != null;
        }
    }
}
