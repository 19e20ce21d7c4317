/*
 * Pushes a control's bound values back into their data sources, or pulls source values into the
 * control. For each binding whose member is a plain property of the source, WriteBoundValues reads
 * the control property by reflection, converts it and sets it. Any other binding falls back to
 * Binding.WriteValue. ReadBoundValues calls ReadValue on every binding.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Extensions
{
    public static class BindingExtentions
    {
        public static void WriteBoundValues(this Control control)
        {
            Type controlType = control.GetType();

            foreach (Binding binding in control.DataBindings)
            {
                object dataSource = binding.DataSource;
                // The bound member is looked up directly on the source object, so a dotted path
                // such as "A.B" finds no property and goes to WriteValue instead.
                var pi = dataSource.GetType().GetProperty(binding.BindingMemberInfo.BindingMember);
                if (pi != null)
                {
                    object value = controlType.GetProperty(binding.PropertyName).GetValue(control, null);

                    Type propertyType = pi.PropertyType;

                    // For a Nullable<T> target the conversion goes to T: a decimal 3 bound to an
                    // int? property becomes int 3 through Convert.ChangeType.
                    Type typeToCastTo = propertyType.IsNullable() ? Nullable.GetUnderlyingType(pi.PropertyType) : pi.PropertyType;
                    // A null value is written only when the property type is itself nullable; otherwise
                    // the source keeps its old value.
                    if (value != null || propertyType.IsNullable())
                    {
                        value = value == null ? null : Convert.ChangeType(value, typeToCastTo);
                        pi.SetValue(dataSource, value, null);
                    }
                }
                else
                    binding.WriteValue();
            }
        }


        public static void ReadBoundValues(this Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                binding.ReadValue();
            }
        }
    }
}
