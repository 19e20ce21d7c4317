using System;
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
                var converter = TypeDescriptor.GetConverter(value);
                foreach (var item in Enum.GetValues(value))
                {
                    Items.Add(new ComboItem(converter.ConvertToString(item), item));
                }
                empty = Items.Count == 0;
            }
        }
    }
}
