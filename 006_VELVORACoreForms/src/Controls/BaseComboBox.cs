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

            /// <summary>
            /// Data that travels with the entry, such as the row of an address not saved yet.
            /// </summary>
            public object Tag { get; set; }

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
        /// Sets the items that head the list before the loaded ones.
        /// </summary>
        public void SetStartItems(ComboItem[] items)
        {
            defaultItems = items;
        }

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
        /// How far below the top of an item its text is drawn.
        /// </summary>
        protected int drawStringOffsetY;

        /// <summary>
        /// The format items are drawn with (StringFormat).
        /// </summary>
        protected StringFormat stringFormat => StringFormat;

        /// <summary>
        /// The table or kind of entity whose entries the box lists.
        /// </summary>
        [DefaultValue(null)]
        public virtual string Typ { get; set; }

        private string tableNameForEdit;

        /// <summary>
        /// The screen that a double click opens for the selected entry: the box's Typ unless set.
        /// </summary>
        [DefaultValue(null)]
        public string TableNameForEdit
        {
            get => tableNameForEdit ?? Typ;
            set => tableNameForEdit = value;
        }

        /// <summary>
        /// Whether a double click opens the selected entry.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDoubleClickOpen { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringFormat StringFormat { get; set; }

        private float[] tabulatorStops = { 15f };

        /// <summary>
        /// The tab stops of the item text (15 as a grid column draws it without a format of the
        /// box); setting them gives StringFormat these stops.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float[] TabulatorStops
        {
            get => tabulatorStops;
            set
            {
                tabulatorStops = value;
                StringFormat = StringFormat ?? new StringFormat();
                StringFormat.SetTabStops(0, value);
            }
        }

        [DefaultValue(false)]
        public virtual bool ReadOnly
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
        /// The item holding the value (Wert), or null when no item holds it.
        /// </summary>
        public ComboItem GetItem(object wert)
        {
            foreach (var item in Items)
            {
                if (item is ComboItem comboItem && Equals(comboItem.Wert, wert))
                {
                    return comboItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Paints the box again, so that items whose state changed show it.
        /// </summary>
        public void Redraw()
        {
            Invalidate();
        }

        /// <summary>
        /// False keeps the items through a general clear (a list that is not loaded by SQL); only a
        /// forced clear empties it then.
        /// </summary>
        protected bool allowClearItems = true;

        /// <summary>
        /// Removes all items; derived boxes load them again when needed.
        /// </summary>
        public virtual void ClearItems()
        {
            ClearItems(false);
        }

        public virtual void ClearItems(bool force)
        {
            if (!allowClearItems && !force)
            {
                return;
            }

            Items.Clear();
            empty = true;
        }

        /// <summary>
        /// Fills the box with the values of the enum type, each under the text its type converter gives.
        /// </summary>
        public void SetDataSourceFor(Type enumType)
        {
            ClearItems(true);
            var converter = TypeDescriptor.GetConverter(enumType);
            foreach (var wert in Enum.GetValues(enumType))
            {
                Items.Add(new ComboItem(converter.ConvertToString(wert), wert));
            }
            empty = Items.Count == 0;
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
