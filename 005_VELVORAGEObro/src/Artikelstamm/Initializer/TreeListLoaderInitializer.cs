/*
 * Rebuilds the tree's nodes each time the TreeItemReader raises BuiltTree, and keeps the
 * previously selected item focused. BeginUpdate caches the selected id, detaches the binding
 * initializer's events and starts an unbound load. EndUpdate refocuses the cached id, ends the
 * load and reattaches the events. LoadItems always brackets its work with these two, using a
 * finally block.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;
using DevExpress.XtraTreeList.Nodes;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    class TreeListLoaderInitializer
    {
        readonly TreeItemReader treeItemReader;
        readonly TreeList treeList;
        private readonly TreeController controller;

        TreeListBindingInitializer treeListBindingInitializer;
        /// <summary>
        /// Holds an id only between BeginUpdate and ResetFocusedNode.
        /// </summary>
        string cacheSelectedNodeId;

        public TreeListLoaderInitializer(TreeList treeList, TreeController controller, TreeListBindingInitializer treeListBindingInitializer)
        {
            this.treeItemReader = controller.TreeItemReader;
            this.treeList = treeList;
            this.controller = controller;
            this.treeListBindingInitializer = treeListBindingInitializer;
            controller
                .TreeItemReader
                .BuiltTree += (object sender, EventArgs e) =>
                                {
                                    InitializeTreeList();
                                };
        }

        void InitializeTreeList()
        {
            LoadItems();
        }

        void BeginUpdate()
        {
            // Read before the nodes are cleared, while the selected item is still known.
            cacheSelectedNodeId = controller.SelectedItemId;
            treeListBindingInitializer.UnsubscribeToEvents();
            treeList.BeginUnboundLoad();
        }

        void EndUpdate()
        {
            // Runs while the binding events are still detached, so this focus change does not
            // reach the binding initializer.
            ResetFocusedNode();
            treeList.EndUnboundLoad();
            treeListBindingInitializer.SubscribeToEvents();
        }

        void ResetFocusedNode()
        {
            if (!string.IsNullOrEmpty(cacheSelectedNodeId))
            {
                TreeListNode node = FindSelectedNodeById(cacheSelectedNodeId);
                if (node != null)
                {
                    treeList.FocusedNode = node;
                }
                // Cleared even when the id is no longer in the tree, so a stale id is never
                // applied on a later load.
                cacheSelectedNodeId = null;
            }
        }

        TreeListNode FindSelectedNodeById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            // Nodes whose Tag is null or not an ITreeItem never match.
            return treeList.FindNode(node =>
            {
                if (node.Tag == null)
                {
                    return false;
                }
                ITreeItem treeItem = node.Tag as ITreeItem;
                if (treeItem == null)
                {
                    return false;
                }
                return treeItem.Id == id;
            });
        }
        
        void LoadItems()
        {
            try
            {
                BeginUpdate();
                treeList.ClearNodes();

                // Reset is needed so Next starts again from the first top-level item on every
                // reload.
                treeItemReader.Reset();

                ITreeItem item = treeItemReader.Next();
                while (item != null)
                {
                    string text = item.Name;
                    // A top-level group node carries only its name in the first column.
                    TreeListNode artikelgruppenNode = treeList.AppendNode(new object[] { text }, null, item);
                    IEnumerator<ITreeItem> childrenFromParent = treeItemReader.ChildrenFrom(item);
                    while (childrenFromParent.MoveNext())
                    {
                        ITreeItem child = childrenFromParent.Current;
                        
                        // This value order must match the tree's column order, because AppendNode
                        // fills cells by position.
                        treeList.AppendNode(new object[] { child.Name, child.Konto, child.Buchungstyp, child.Ausblenden, child.Kurzname, child.Abschlagskonto }, 
                            artikelgruppenNode, child);
                    }
                    // Every group except the main Artikelgruppen node is opened fully after
                    // loading.
                    if (!(item is MainArtikelgruppenItem))
                    {
                        artikelgruppenNode.ExpandAll();
                    }
                    item = treeItemReader.Next();
                }
            }
            finally
            {
                // Runs even if reading throws, so the unbound load is ended and the binding events
                // are reattached.
                EndUpdate();
            }
        }
    }
}
