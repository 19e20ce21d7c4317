using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Structure to store informations relative to the ListViewLabelEdit event.
    /// </summary>
    public struct EditItemInformations
    {
        /// <summary>
        /// Label
        /// </summary>
        private string _label;

        /// <summary>
        /// Item
        /// </summary>
        private TreeListViewItem _item;

        /// <summary>
        /// Converted column index
        /// </summary>
        private int _colindex;

        /// <summary>
        /// For internal use only
        /// </summary>
        internal DateTime CreationTime;

        /// <summary>
        /// Gets the label
        /// </summary>
        public string Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Gets the ListViewItem
        /// </summary>
        public TreeListViewItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the column index
        /// </summary>
        public int ColumnIndex
        {
            get { return _colindex; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditItemInformations"/> struct.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="column">The column.</param>
        /// <param name="label">The label.</param>
        public EditItemInformations(TreeListViewItem item, int column, string label)
        {
            // Being a struct, each assignment copies these fields; a default instance has a null
            // Item and Label, column 0, and CreationTime at DateTime.MinValue.
            _item = item;
            _colindex = column;
            _label = label;
            // Stamped with local time when the instance is built, so two copies of one instance
            // carry the same time.
            CreationTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Provides information of LabelEdit event on component ListView
    /// </summary>
    [Serializable]
    public class TreeListViewLabelEditEventArgs : CancelEventArgs
    {
        /// <summary>
        /// The label
        /// </summary>			
        private string _label;

        /// <summary>
        /// The item
        /// </summary>
        private TreeListViewItem _item;

        /// <summary>
        /// Converted column index
        /// </summary>
        internal int _colindex;

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Gets the ListViewItem
        /// </summary>
        public TreeListViewItem Item
        {
            get { return _item; }
        }

        /// <summary>
        /// Gets the column index
        /// </summary>
        public int ColumnIndex
        {
            get { return _colindex; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListViewLabelEditEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="column">The column.</param>
        /// <param name="label">The label.</param>
        public TreeListViewLabelEditEventArgs(TreeListViewItem item, int column, string label)
        {
            this._item = item;
            // This field is internal rather than private so the BeforeLabelEdit subclass can write
            // it through its own ColumnIndex setter.
            this._colindex = column;
            this._label = label;
        }
    }

    /// <summary>
    /// Provides information of BeforeLabelEdit event on component ListView
    /// </summary>
    [Serializable]
    public class TreeListViewBeforeLabelEditEventArgs : TreeListViewLabelEditEventArgs
    {
        /// <summary>
        /// The editor
        /// </summary>
        private Control _editor;

        /// <summary>
        /// Gets or sets the column index
        /// </summary>
        public new int ColumnIndex
        {
            // This hides the read-only base property but reads the same field, so a value set here
            // is also what base-typed references see.
            get { return _colindex; }
            // A handler can redirect the edit to a different column before editing starts; no
            // range check is done.
            set { _colindex = value; }
        }

        /// <summary>
        /// Gets or sets the custom editor
        /// </summary>
        public Control Editor
        {
            get { return _editor; }
            // This stays null unless a handler assigns a control.
            set { _editor = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListViewBeforeLabelEditEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="column">The column.</param>
        /// <param name="label">The label.</param>
        public TreeListViewBeforeLabelEditEventArgs(TreeListViewItem item, int column, string label) : base(item, column, label)
        {
        }
    }
}
