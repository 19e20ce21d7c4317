using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// An entry of a tree list view: a list view row that stands in a tree.
    /// </summary>
    public class TreeListViewItem : ListViewItem
    {
        private TreeListViewItemCollection items;
        private bool isExpanded;

        public TreeListViewItem()
        {
        }

        public TreeListViewItem(string text) : base(text)
        {
        }

        public TreeListViewItem(string text, int imageIndex) : base(text, imageIndex)
        {
        }

        /// <summary>
        /// The sub-nodes.
        /// </summary>
        public TreeListViewItemCollection Items => items ?? (items = new TreeListViewItemCollection(null, this));

        /// <summary>
        /// The node whose sub-node this is; null at the top level.
        /// </summary>
        public TreeListViewItem Parent { get; internal set; }

        /// <summary>
        /// The view the tree of this node stands in; null while it stands in none.
        /// </summary>
        public TreeListView TreeListView => Parent != null ? Parent.TreeListView : Besitzer;

        internal TreeListView Besitzer { get; set; }

        public bool IsExpanded
        {
            get => isExpanded;
            internal set => isExpanded = value;
        }

        public void Expand()
        {
            if (isExpanded)
                return;
            isExpanded = true;
            TreeListView?.Aufbauen();
        }

        /// <summary>
        /// Collapses the node unless the view's OnBeforeCollapse cancels it.
        /// </summary>
        public void Collapse()
        {
            if (!isExpanded || (TreeListView != null && !TreeListView.Zuklappen(this)))
                return;
            isExpanded = false;
            TreeListView?.Aufbauen();
        }

        /// <summary>
        /// Expands the node and all its sub-nodes.
        /// </summary>
        public void ExpandAll()
        {
            isExpanded = true;
            foreach (TreeListViewItem item in TreeListView.Alle(Items))
                item.isExpanded = true;
            TreeListView?.Aufbauen();
        }

        /// <summary>
        /// Draws the row of the node again, where it is shown.
        /// </summary>
        public void Redraw()
        {
            if (ListView != null && Index >= 0)
                ListView.RedrawItems(Index, Index, false);
        }
    }
}
