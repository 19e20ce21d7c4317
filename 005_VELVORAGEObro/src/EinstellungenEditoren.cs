/*
 * Lets a property grid show and edit a list of KostenordnungsLizenzen values. The converter turns
 * the list into one display string. The editor opens a drop-down checklist of every enum value,
 * ticks those already in the list, and returns a new list of whatever is ticked when the drop-down
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using VELVORA.GEObüro.Lizenzen;
using System.Linq;

namespace VELVORA.GEObüro
{
    public class KostenordnungsLizenzenConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is List<KostenordnungsLizenzen>)
                {
                    List<KostenordnungsLizenzen> list = value as List<KostenordnungsLizenzen>;
                    // A null or empty list shows as an empty cell; otherwise each value's ToString
                    // is joined with single spaces, so two values A and B display as "A B".
                    if (list == null || list.Count == 0)
                    {
                        return "";
                    }
                    else
                    {
                        return string.Join(" ", list.Select(x => x.ToString()));
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    public class KostenordnungsLizenzenEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService))
                                                        as IWindowsFormsEditorService;
            // Without the editor service the value is returned untouched.
            if (editorService == null)
                return value;

            // A null or differently typed value is treated as an empty list, so nothing starts
            // ticked.
            List<KostenordnungsLizenzen> values = value as List<KostenordnungsLizenzen>
                                         ?? new List<KostenordnungsLizenzen>();

            var checkedListBox = new CheckedListBox
            {
                CheckOnClick = true
            };

            // Enum-Werte als Items hinzufügen
            foreach (KostenordnungsLizenzen item in Enum.GetValues(typeof(KostenordnungsLizenzen)))
            {
                bool isChecked = values.Contains(item);
                checkedListBox.Items.Add(item, isChecked);
            }

            // DropDownControl blocks until the drop-down closes, so the checked items read below
            // are the final choice.
            editorService.DropDownControl(checkedListBox);

            // Alle ausgewählten Enum-Werte in einer neuen Liste speichern
            List<KostenordnungsLizenzen> selectedValues = new List<KostenordnungsLizenzen>();
            foreach (KostenordnungsLizenzen item in checkedListBox.CheckedItems)
            {
                selectedValues.Add(item);
            }

            // The result is always a new list in enum declaration order, because CheckedItems
            // follows the order in which the items were added, never the incoming list, even if
            // nothing changed.
            return selectedValues;
        }
    }
}
