/*
 * Keeps the tree's focused node and TreeController.SelectedItem in step. A controller change
 * focuses the node whose Tag is the selected item, or the first node when nothing is selected. A
 * focus change in the tree is posted through BeginInvoke and written to the controller while both
 * handlers are detached, so the write does not bounce back into a refocus.
 */
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;
using System;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListBindingInitializer
    {
        private readonly TreeController controller;
        private readonly TreeList treeList;

        public TreeListBindingInitializer(TreeList treeList, TreeController controller)
        {
            this.controller = controller;
            this.treeList = treeList;

            SubscribeToEvents();
        }

        public void SubscribeToEvents()
        {
            // Detaching first keeps repeated calls from attaching the handlers twice; removing a
            // handler that is not attached does nothing.
            UnsubscribeToEvents();

            treeList.FocusedNodeChanged += treeList_FocusedNodeChanged;
            controller.SelectedItemChanged += Controller_SelectedItemChanged;
        }

        private void Controller_SelectedItemChanged(object sender, EventArgs e)
        {
            SelectItem();
        }

        public void UnsubscribeToEvents()
        {
            treeList.FocusedNodeChanged -= treeList_FocusedNodeChanged;
            controller.SelectedItemChanged -= Controller_SelectedItemChanged;
        }

        private void SelectItem()
        {
            treeList.FocusedNode = controller.SelectedItem == null ?
                treeList.Nodes.FirstNode : treeList.FindNode(o => o.Tag == controller.SelectedItem);
        }

        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            // While the controller reports IsUpdating, tree focus changes are not passed on.
            if (controller.IsUpdating)
                return;
            (sender as TreeList).BeginInvoke(new Action(() =>
            {
                // Without detaching, the controller's SelectedItemChanged would call SelectItem
                // and refocus the tree during this assignment.
                UnsubscribeToEvents();
                this.controller.SelectedItem = (ITreeItem)e.Node.Tag;
                SubscribeToEvents();
            }));
            
        }
    }
}
