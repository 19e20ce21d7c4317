/*
 * Defines a property descriptor that keeps the value itself instead of reading it from a
 * component. GetValue ignores the component it is given. SetValue stores the new value and then
 * raises value-changed for that component. One instance therefore holds exactly one value,
 * whichever component it is asked about. The property is read-only only when its attributes
 * contain a read-only attribute, and reset and serialization are turned off.
 */
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.DynamicTypeDescriptor
{
    /// <summary>
    /// A property added to one object through its TypeDescriptor: it holds its value itself.
    /// </summary>
    public class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly Type propertyType;
        private object value;

        public PropertyDescriptor(Type componentType, string name, Type propertyType, object value, Attribute[] attributes)
            : base(name, attributes)
        {
            this.componentType = componentType;
            this.propertyType = propertyType;
            this.value = value;
        }

        public override Type ComponentType => componentType;

        public override Type PropertyType => propertyType;

        /// <summary>
        /// Contains compares by equality, so an attribute built as new ReadOnlyAttribute(true) also
        /// counts as read-only.
        /// </summary>
        public override bool IsReadOnly => Attributes.Contains(ReadOnlyAttribute.Yes);

        public override object GetValue(object component) => value;

        public override void SetValue(object component, object value)
        {
            this.value = value;
            // Tells handlers registered for this component through AddValueChanged, such as a
            // property grid, that the value has changed.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component) => false;

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Returning false means designers never write this value out.
        /// </summary>
        public override bool ShouldSerializeValue(object component) => false;
    }
}
