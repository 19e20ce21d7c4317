/*
 * Saves the expanded and focused nodes of a DevExpress TreeList by their key field value and
 * restores them after the data source is rebound. SaveState must run before the rebind and
 * LoadState after it; GetNodes walks the whole node tree and GetKey reads each node's key from its
 * bound row.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    /// <summary>
    /// Keeps which nodes of a tree are expanded and which is focused across a rebind of its data
    /// source; nodes are recognised by the value of the tree's key field.
    /// </summary>
    public class TreeListViewState
    {
        private readonly TreeList treeList;
        private readonly List<object> expandedKeys = new List<object>();
        private object focusedKey;

        public TreeListViewState(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public void SaveState()
        {
            expandedKeys.Clear();
            // Keys rather than nodes are kept, so they can be found again among the nodes built
            // from the new data.
            expandedKeys.AddRange(GetNodes(treeList.Nodes).Where(node => node.Expanded).Select(GetKey));
            focusedKey = treeList.FocusedNode == null ? null : GetKey(treeList.FocusedNode);
        }

        public void LoadState()
        {
            treeList.BeginUpdate();
            try
            {
                foreach (var key in expandedKeys)
                {
                    // Keys whose rows are gone give no node and are skipped.
                    var node = treeList.FindNodeByKeyID(key);
                    if (node != null)
                        node.Expanded = true;
                }
                if (focusedKey != null)
                    treeList.SetFocusedNode(treeList.FindNodeByKeyID(focusedKey));
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        /// <summary>
        /// A node without a row, or a row without a property named as KeyFieldName, gives a null
        /// key.
        /// </summary>
        private object GetKey(TreeListNode node) => treeList.GetRow(node.Id) is object row
            ? System.ComponentModel.TypeDescriptor.GetProperties(row).Find(treeList.KeyFieldName, false)?.GetValue(row)
            : null;

        private static IEnumerable<TreeListNode> GetNodes(System.Windows.Forms.TreeNodeCollection nodes)
        {
            foreach (var node in nodes.OfType<TreeListNode>())
            {
                yield return node;
                foreach (var child in GetNodes(node.Nodes))
                    yield return child;
            }
        }
    }
}
