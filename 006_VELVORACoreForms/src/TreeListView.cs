using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// A list view in details view whose rows form a tree: Items holds the top-level nodes, each node its
    /// sub-nodes in TreeListViewItem.Items. The rows shown are the nodes whose parents are all expanded, indented
    /// by their level. Double-clicking a node (or, with ExpandMethod ButtonClicked, clicking left of its text)
    /// expands or collapses it.
    /// </summary>
    public class TreeListView : ListView
    {
        private CheckBoxesTypes checkBoxes = CheckBoxesTypes.None;
        private int aufbauSperre;
        private bool weitergeben;

        public TreeListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Items = new TreeListViewItemCollection(this, null);
        }

        /// <summary>
        /// The top-level nodes.
        /// </summary>
        public new TreeListViewItemCollection Items { get; }

        public new CheckBoxesTypes CheckBoxes
        {
            get => checkBoxes;
            set
            {
                checkBoxes = value;
                base.CheckBoxes = value != CheckBoxesTypes.None;
            }
        }

        public TreeListViewExpandMethod ExpandMethod { get; set; } = TreeListViewExpandMethod.EntireItemDbleClick;

        /// <summary>
        /// Compares the nodes of a collection that is sorted (TreeListViewItemCollection.Sortable with a SortOrder).
        /// </summary>
        public TreeListViewItemCollection.TreeListViewItemCollectionComparer Comparer { get; set; } = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();

        public new SelectedTreeListViewItemCollection SelectedItems => new SelectedTreeListViewItemCollection(this);

        /// <summary>
        /// The checked nodes of the whole tree, collapsed ones included, in tree order.
        /// </summary>
        public new TreeListViewItem[] CheckedItems
        {
            get
            {
                List<TreeListViewItem> result = new List<TreeListViewItem>();
                foreach (TreeListViewItem item in Alle(Items))
                {
                    if (item.Checked)
                        result.Add(item);
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Number of rows shown.
        /// </summary>
        public int ItemsCount => base.Items.Count;

        /// <summary>
        /// The node shown in row index.
        /// </summary>
        public TreeListViewItem GetTreeListViewItemFromIndex(int index)
        {
            return (TreeListViewItem)base.Items[index];
        }

        public new TreeListViewItem GetItemAt(int x, int y)
        {
            return base.GetItemAt(x, y) as TreeListViewItem;
        }

        public void ExpandAll()
        {
            aufbauSperre++;
            try
            {
                foreach (TreeListViewItem item in Alle(Items))
                    item.IsExpanded = true;
            }
            finally
            {
                aufbauSperre--;
            }
            Aufbauen();
        }

        /// <summary>
        /// Before a node collapses; setting Cancel keeps it expanded.
        /// </summary>
        protected virtual void OnBeforeCollapse(TreeListViewCancelEventArgs e)
        {
        }

        internal bool Zuklappen(TreeListViewItem item)
        {
            TreeListViewCancelEventArgs e = new TreeListViewCancelEventArgs(item, TreeListViewAction.Collapse);
            OnBeforeCollapse(e);
            return !e.Cancel;
        }

        /// <summary>
        /// Shows the rows anew after a change of the tree.
        /// </summary>
        internal void Aufbauen()
        {
            if (aufbauSperre > 0)
                return;
            BeginUpdate();
            try
            {
                base.Items.Clear();
                Zeilen(Items, 0);
            }
            finally
            {
                EndUpdate();
            }
        }

        private void Zeilen(TreeListViewItemCollection items, int ebene)
        {
            foreach (TreeListViewItem item in items)
            {
                item.IndentCount = ebene;
                base.Items.Add(item);
                if (item.IsExpanded)
                    Zeilen(item.Items, ebene + 1);
            }
        }

        internal static IEnumerable<TreeListViewItem> Alle(TreeListViewItemCollection items)
        {
            foreach (TreeListViewItem item in items)
            {
                yield return item;
                foreach (TreeListViewItem unter in Alle(item.Items))
                    yield return unter;
            }
        }

        /// <summary>
        /// Recursive boxes pass a change on to the sub-nodes, UncheckedOnly boxes only unchecking.
        /// </summary>
        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            TreeListViewItem item = e.Item as TreeListViewItem;
            if (item == null || weitergeben)
                return;
            if (checkBoxes == CheckBoxesTypes.Recursive || (checkBoxes == CheckBoxesTypes.UncheckedOnly && !item.Checked))
            {
                weitergeben = true;
                try
                {
                    foreach (TreeListViewItem unter in Alle(item.Items))
                        unter.Checked = item.Checked;
                }
                finally
                {
                    weitergeben = false;
                }
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Point punkt = PointToClient(MousePosition);
            TreeListViewItem item = GetItemAt(punkt.X, punkt.Y);
            if (item == null || item.Items.Count == 0)
                return;
            switch (ExpandMethod)
            {
                case TreeListViewExpandMethod.None:
                case TreeListViewExpandMethod.ButtonClicked:
                    break;
                case TreeListViewExpandMethod.ExpandAll:
                    item.ExpandAll();
                    break;
                default:
                    Umschalten(item);
                    break;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ExpandMethod != TreeListViewExpandMethod.ButtonClicked)
                return;
            ListViewHitTestInfo treffer = HitTest(e.Location);
            if (treffer.Item is TreeListViewItem item && item.Items.Count > 0 && treffer.Location != ListViewHitTestLocations.StateImage
                && e.X < item.GetBounds(ItemBoundsPortion.Icon).Left)
                Umschalten(item);
        }

        private static void Umschalten(TreeListViewItem item)
        {
            if (item.IsExpanded)
                item.Collapse();
            else
                item.Expand();
        }
    }
}
