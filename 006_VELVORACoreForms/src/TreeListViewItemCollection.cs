/*
 * Holds the nodes of one level of a tree list view, either the top level owned by the view or the
 * sub-nodes of one node, and keeps each node's Parent and Besitzer in step with membership. Every
 * insert, remove and clear asks the view that the collection belongs to, found directly or through
 * the parent node, to build its rows anew. Sorted adds place a node by the view's Comparer, and a
 * separate wrapper exposes the view's selected rows as tree nodes.
 */
using System.Collections;
using System.Collections.Generic;
using VELVORA.Core.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// The nodes of a tree list view (its top level) or of one node (its sub-nodes). A sortable collection with a
    /// SortOrder other than None inserts new nodes in the order of the view's Comparer.
    /// </summary>
    public class TreeListViewItemCollection : IEnumerable
    {
        /// <summary>
        /// Compares two nodes by the text of one column.
        /// </summary>
        public class TreeListViewItemCollectionComparer : IComparer
        {
            public int Column { get; set; }

            public SortOrder SortOrder { get; set; } = SortOrder.Ascending;

            public int Compare(object x, object y)
            {
                // Culture-aware and case-insensitive; Descending negates the result, so equal
                // texts still give 0.
                int ergebnis = string.Compare(Text(x as ListViewItem), Text(y as ListViewItem), StringComparison.CurrentCultureIgnoreCase);
                return SortOrder == SortOrder.Descending ? -ergebnis : ergebnis;
            }

            private string Text(ListViewItem item)
            {
                if (item == null)
                    return "";
                // A null item or a column past the item's sub-items reads as empty text, which
                // sorts ahead of any text in ascending order.
                return Column < item.SubItems.Count ? item.SubItems[Column].Text : "";
            }
        }

        private readonly List<TreeListViewItem> items = new List<TreeListViewItem>();
        private readonly TreeListView view;
        private readonly TreeListViewItem parent;

        internal TreeListViewItemCollection(TreeListView view, TreeListViewItem parent)
        {
            this.view = view;
            this.parent = parent;
        }

        public bool Sortable { get; set; } = true;

        public SortOrder SortOrder { get; set; } = SortOrder.None;

        public int Count => items.Count;

        public TreeListViewItem this[int index] => items[index];

        private TreeListView View => view ?? parent?.TreeListView;

        public TreeListViewItem Add(string text)
        {
            return Add(text, -1);
        }

        public TreeListViewItem Add(string text, int imageIndex)
        {
            TreeListViewItem item = new TreeListViewItem(text, imageIndex);
            Add(item);
            return item;
        }

        public int Add(TreeListViewItem item)
        {
            int index = items.Count;
            if (Sortable && SortOrder != SortOrder.None)
            {
                // A collection that is not yet in a view uses a fresh ascending comparer on column
                // 0.
                IComparer comparer = View?.Comparer ?? new TreeListViewItemCollectionComparer();
                // Walks back from the end while the previous node is greater, taking the existing
                // nodes as already in order: adding b to a, c, d stops at index 1, and equal texts
                // keep the new node after them.
                while (index > 0 && comparer.Compare(items[index - 1], item) > 0)
                    index--;
            }
            Insert(index, item);
            return index;
        }

        public void Insert(int index, TreeListViewItem item)
        {
            item.Parent = parent;
            // For a sub-node collection view is null, so a sub-node reaches its view through
            // Parent instead.
            item.Besitzer = view;
            items.Insert(index, item);
            // Rebuilds every row of the view, not only this level.
            View?.Aufbauen();
        }

        public void Remove(TreeListViewItem item)
        {
            if (items.Remove(item))
            {
                item.Parent = null;
                item.Besitzer = null;
                View?.Aufbauen();
            }
        }

        public void Clear()
        {
            foreach (TreeListViewItem item in items)
            {
                item.Parent = null;
                item.Besitzer = null;
            }
            items.Clear();
            View?.Aufbauen();
        }

        public bool Contains(TreeListViewItem item) => items.Contains(item);

        public int IndexOf(TreeListViewItem item) => items.IndexOf(item);

        /// <summary>
        /// Enumerates a copy, so nodes can be added or removed inside a foreach.
        /// </summary>
        public IEnumerator GetEnumerator() => items.ToArray().GetEnumerator();
    }

    /// <summary>
    /// The selected rows of a tree list view.
    /// </summary>
    public class SelectedTreeListViewItemCollection : IEnumerable
    {
        private readonly ListView.SelectedListViewItemCollection items;

        public SelectedTreeListViewItemCollection(TreeListView view)
        {
            // The cast reaches ListView's own SelectedItems; the view hides that property with one
            // that creates this class, so without the cast this constructor would call itself
            // without end.
            items = ((ListView)view).SelectedItems;
        }

        public int Count => items.Count;

        public TreeListViewItem this[int index] => (TreeListViewItem)items[index];

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
