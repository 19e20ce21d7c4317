/*
 * Keeps the tree selection near an item that gets deleted. Before the delete, the selected node
 * and its siblings are remembered by id. After the delete, the tree is searched for those ids and
 * any that still exist are selected. Deleting must run before Deleted, because it fills the id
 * list and the group flag that Deleted reads.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.GEObüro.Artikelstamm.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListDeletionInitializer
    {
        private readonly TreeList treeList;
        private readonly TreeController treeController;
        /// <summary>
        /// Set in the Deleting handler when the selected item is an ArtikelgruppeItem; after the
        /// delete it decides whether the main group node is focused and expanded.
        /// </summary>
        private bool deletedArtikelgruppe;
        /// <summary>
        /// Ids captured before a delete, in the order previous sibling, next sibling, the node
        /// itself; set to null once used.
        /// </summary>
        private IEnumerable<string> idsToFocusAfterDelete = new List<string>();

        public TreeListDeletionInitializer(TreeList treeList, RechnungsmodulController modulController, TreeController treeController)
        {
            this.treeList = treeList;
            this.treeController = treeController;

            modulController.Deleting += modulController_Deleting;
            modulController.Deleted += modulController_Deleted;
        }

        private void modulController_Deleted(object sender, EventArgs e)
        {
            if (deletedArtikelgruppe)
            {
                ExpandArtikelgruppenNode();
            }

            SelectClosestNode();
        }

        private void modulController_Deleting(object sender, EventArgs e)
        {
            StoreSelections();

            deletedArtikelgruppe = treeController.SelectedItem is ArtikelgruppeItem;
        }

        private void ExpandArtikelgruppenNode()
        {
            var node = treeList.FindNode(o => o.Tag is MainArtikelgruppenItem);

            treeList.FocusedNode = node;
            node.Expanded = true;
        }

        private void StoreSelections()
        {
            var node = treeList.FindNode(o => o.Tag == treeController.SelectedItem);
            idsToFocusAfterDelete = GetSurroundingIdsFor(node);
        }

        private IEnumerable<string> GetSurroundingIdsFor(TreeListNode node)
        {
            var ids = new List<string>();

            // Only siblings that exist are added, so a first child yields next and self, and an
            // only child yields just self.
            if (node.PrevNode != null)
            {
                ids.Add(GetIdFrom(node.PrevNode));
            }

            if (node.NextNode != null)
            {
                ids.Add(GetIdFrom(node.NextNode));
            }

            ids.Add(GetIdFrom(node));

            return ids;
        }

        private string GetIdFrom(TreeListNode node)
        {
            return ((ITreeItem)node.Tag).Id;
        }

        private void SelectClosestNode()
        {
            if (idsToFocusAfterDelete != null)
            {
                // Each id that is found sets the selection again, so the last match wins: self if
                // it still exists, otherwise next, otherwise previous. Deleting B from A, B, C
                // matches A and then C, so C ends up selected.
                foreach (var id in idsToFocusAfterDelete)
                {
                    var node = treeList.FindNode(o => GetIdFrom(o) == id);

                    if (node != null)
                    {
                        treeController.SelectedItem = (ITreeItem)node.Tag;
                    }
                }

                // Cleared so that a later Deleted event without a preceding Deleting selects
                // nothing.
                idsToFocusAfterDelete = null;
            }
        }
    }
}
