/*
 * Builds a drop-down column for an enum type. Each public static field of the enum becomes a combo
 * item, except fields marked Browsable(false). The item text is the type converter's name with
 * underscores turned into spaces. The item value is the enum value, or its int when castInt is
 * set. The combo is assigned through Control, so the base column's editor wiring and width apply.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Forms.Controls;
using System.Reflection;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// Komponente um die eine enum anzuzeigen und Änderungen der selben zu erlauben.
    /// </summary>
    public class DataGridEnumColumn : DataGridComboBoxColumn
    {
        public DataGridEnumColumn(Type t)
            : this(t, false)
        {
        }

        public DataGridEnumColumn(Type enumType, bool castInt)
        {
            BaseComboBox cb = new BaseComboBox();
            TypeConverter conv = TypeDescriptor.GetConverter(enumType);
            FieldInfo[] fields = enumType.GetFields(BindingFlags.Public | BindingFlags.GetField | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                bool bVisible = true;
                // Only the first BrowsableAttribute found is consulted; fields without one are
                // shown.
                object[] attr = field.GetCustomAttributes(typeof(BrowsableAttribute), true);
                if (attr != null && attr.Length > 0)
                {
                    bVisible = ((BrowsableAttribute)attr[0]).Browsable;
                }
                if (bVisible)
                {
                    object wert = field.GetValue(null);
                    string name = conv.ConvertToString(wert);
                    name = name.Replace('_', ' ');
                    // With castInt a field whose value is 2 stores the boxed int 2 instead of the
                    // enum member.
                    if (castInt)
                        wert = (int)wert;
                    cb.Items.Add(new BaseComboBox.ComboItem(name, wert));
                }
            }
            // Bind to the ComboItem members holding the display text and the value.
            cb.DisplayMember = "Name";
            cb.ValueMember = "Wert";
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.MaxDropDownItems = 20;
            this.Control = cb;
        }
    }
}
