using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Provides information of TreeListView events
    /// </summary>
    [Serializable]
    public class TreeListViewEventArgs : EventArgs
    {
        /// <summary>
        /// The item
        /// </summary>
        private TreeListViewItem _item;

        /// <summary>
        /// The action
        /// </summary>
        private TreeListViewAction _action;

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public TreeListViewItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the action.
        /// </summary>
        /// <value>The action.</value>
        public TreeListViewAction Action
        {
            get { return _action; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListViewEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="action">The action.</param>
        public TreeListViewEventArgs(TreeListViewItem item, TreeListViewAction action)
        {
            // There are no setters, so Item and Action are fixed once the event is raised.
            _item = item;
            _action = action;
        }
    }

    /// <summary>
    /// Provides information of cancelable TreeListView events
    /// </summary>
    [Serializable]
    public class TreeListViewCancelEventArgs : TreeListViewEventArgs
    {
        /// <summary>
        /// Cancel
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Gets or sets a value indicating whether [cancel].
        /// </summary>
        /// <value><c>true</c> if [cancel]; otherwise, <c>false</c>.</value>
        public bool Cancel
        {
            // This is a separate flag; this class derives from EventArgs rather than
            // CancelEventArgs, so checks for CancelEventArgs won't match it. It defaults to false.
            get { return _cancel; }
            set { _cancel = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListViewCancelEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="action">The action.</param>
        public TreeListViewCancelEventArgs(TreeListViewItem item, TreeListViewAction action) : base(item, action)
        {
        }
    }
}
