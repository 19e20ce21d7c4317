using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A combo box listing the values of an enum, each under the text its type converter gives.
    /// </summary>
    public class EnumComboBox : BaseComboBox
    {
        private Type enumType;

        public EnumComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type EnumType
        {
            get => enumType;
            set
            {
                enumType = value;
                ClearItems();
                if (value == null)
                {
                    return;
                }
                foreach (EnumItem item in createItems(Enum.GetValues(value)))
                {
                    Items.Add(item);
                }
                empty = Items.Count == 0;
            }
        }

        /// <summary>
        /// Lists the values of the enum type (the same as setting EnumType).
        /// </summary>
        public void SetDataSourceFor(Type enumType)
        {
            EnumType = enumType;
        }

        /// <summary>
        /// An entry of the box: an enum value with its display text.
        /// </summary>
        public class EnumItem : ComboItem
        {
            public EnumItem(object wert, string name) : base(name, wert)
            {
            }

            public void SetName(string name)
            {
                this.name = name;
            }

            public void SetWert(object wert)
            {
                this.wert = wert;
            }
        }

        /// <summary>
        /// The entries for the values, in their order; values for which createItem gives null are left out.
        /// </summary>
        protected virtual ArrayList createItems(Array einheiten)
        {
            var items = new ArrayList();
            foreach (var einheit in einheiten)
            {
                var item = createItem(einheit);
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// The entry of a value, shown by the text of the enum type's converter.
        /// </summary>
        protected virtual EnumItem createItem(object einheit)
        {
            return new EnumItem(einheit, TypeDescriptor.GetConverter(einheit.GetType()).ConvertToString(einheit));
        }
    }
}
