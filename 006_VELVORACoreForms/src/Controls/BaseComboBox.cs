using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The combo box of the program's own forms. Its items are ComboItems, a name shown and a
    /// value (Wert) stored; SelectedValue reads and selects by that value. A value that is not
    /// among the loaded items is kept in _selectedValue until a derived box loads it.
    /// </summary>
    public class BaseComboBox : ComboBox
    {
        /// <summary>
        /// An entry: the name shown and the value stored.
        /// </summary>
        [Serializable]
        public class ComboItem
        {
            protected string name = string.Empty;
            protected object wert;

            public ComboItem()
            {
            }

            public ComboItem(string name, object wert)
            {
                this.name = name;
                this.wert = wert;
            }

            public ComboItem(ComboItem item)
                : this(item.name, item.wert)
            {
            }

            public virtual string Name => name;

            public object Wert => wert;

            public override string ToString() => name;
        }

        /// <summary>
        /// The item type that derived boxes create when they load items.
        /// </summary>
        protected Type comboItemClass = typeof(ComboItem);

        /// <summary>
        /// Items that always head the list, before the loaded ones.
        /// </summary>
        protected ComboItem[] defaultItems;

        /// <summary>
        /// A value to select once the item holding it has been loaded.
        /// </summary>
        protected object _selectedValue;

        /// <summary>
        /// True while no items are loaded.
        /// </summary>
        protected bool empty = true;

        protected bool readOnly;

        /// <summary>
        /// How far the item text is moved right, to make room for a colour or an icon.
        /// </summary>
        protected int drawStringOffsetX;

        /// <summary>
        /// The table or kind of entity whose entries the box lists.
        /// </summary>
        [DefaultValue(null)]
        public virtual string Typ { get; set; }

        /// <summary>
        /// Whether a double click opens the selected entry.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDoubleClickOpen { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringFormat StringFormat { get; set; }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get => readOnly;
            set => readOnly = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual object SelectedValue
        {
            get => SelectedItem is ComboItem item ? item.Wert : base.SelectedValue;
            set
            {
                if (DataSource != null)
                {
                    base.SelectedValue = value;
                    return;
                }
                for (var i = 0; i < Items.Count; i++)
                {
                    if (Items[i] is ComboItem item && Equals(item.Wert, value))
                    {
                        _selectedValue = null;
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
                _selectedValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Removes all items; derived boxes load them again when needed.
        /// </summary>
        public virtual void ClearItems()
        {
            Items.Clear();
            empty = true;
        }

        /// <summary>
        /// The text with its tab stops as single blanks, so that positions stay the same.
        /// </summary>
        protected static string replaceTabulators(string text)
        {
            return text?.Replace('\t', ' ');
        }
    }
}
