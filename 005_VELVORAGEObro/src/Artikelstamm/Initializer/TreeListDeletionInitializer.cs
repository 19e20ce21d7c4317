/*
 * Keeps a sensible selection in the tree across a delete made through the module controller. Just
 * before the delete, it records the ids of the selected node's previous sibling, next sibling and
 * the node itself, and whether the selected item was an ArtikelgruppeItem. After the delete, it
 * expands the main Artikelgruppen node when a group was removed, then reselects the last recorded
 * id that still exists. The Deleting and Deleted handlers share these two fields, so they must run
 * in that order.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Artikelstamm.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    class TreeListDeletionInitializer
    {
        readonly TreeList treeList;
        readonly TreeController treeController;
        /// <summary>
        /// Set by Deleting and read by Deleted.
        /// </summary>
        bool deletedArtikelgruppe;
        /// <summary>
        /// Ordered as previous sibling, next sibling, then the node itself. Set to null once it has
        /// been used.
        /// </summary>
        IEnumerable<string> idsToFocusAfterDelete = new List<string>();

        public TreeListDeletionInitializer(TreeList treeList, RechnungsmodulController modulController, TreeController treeController)
        {
            this.treeList = treeList;
            this.treeController = treeController;
            modulController.Deleting += modulController_Deleting;
            modulController.Deleted += modulController_Deleted;
        }

        void modulController_Deleted(object sender, EventArgs e)
        {
            if (deletedArtikelgruppe)
            {
                ExpandArtikelgruppenNode();
            }
            SelectClosestNode();
        }

        void modulController_Deleting(object sender, EventArgs e)
        {
            StoreSelections();
            // Tests the item that was selected before the delete, because it is gone once Deleted
            // fires.
            deletedArtikelgruppe = treeController.SelectedItem is ArtikelgruppeItem;
        }

        void ExpandArtikelgruppenNode()
        {
            // Assumes a node tagged MainArtikelgruppenItem exists.
            TreeListNode node = treeList.FindNode(o => o.Tag is MainArtikelgruppenItem);
            treeList.FocusedNode = node;
            node.Expanded = true;
        }

        private void StoreSelections()
        {
            TreeListNode node = treeList.FindNode(o => o.Tag == treeController.SelectedItem);
            idsToFocusAfterDelete = GetSurroundingIdsFor(node);
        }

        /// <summary>
        /// Example: for siblings A, B, C with B selected, the result is [A, C, B].
        /// </summary>
        IEnumerable<string> GetSurroundingIdsFor(TreeListNode node)
        {
            List<string> result = new List<string>();
            if (node.PrevNode != null)
            {
                result.Add(GetIdFrom(node.PrevNode));
            }
            if (node.NextNode != null)
            {
                result.Add(GetIdFrom(node.NextNode));
            }
            result.Add(GetIdFrom(node));
            return result;
        }

        string GetIdFrom(TreeListNode node)
        {
            // Every node's Tag must be an ITreeItem, or this dereferences null.
            return (node.Tag as ITreeItem).Id;
        }

        void SelectClosestNode()
        {
            if (idsToFocusAfterDelete != null)
            {
                // Each id that is still found overwrites the previous selection, so the last match
                // wins. After deleting B from [A, C, B], C is selected. If B still exists, B stays
                // selected.
                foreach (string id in idsToFocusAfterDelete)
                {
                    TreeListNode node = treeList.FindNode(o => GetIdFrom(o) == id);
                    if (node != null)
                    {
                        treeController.SelectedItem = (ITreeItem)node.Tag;
                    }
                }
                // Cleared so that a Deleted event with no Deleting before it selects nothing.
                idsToFocusAfterDelete = null;
            }
        }
    }
}
