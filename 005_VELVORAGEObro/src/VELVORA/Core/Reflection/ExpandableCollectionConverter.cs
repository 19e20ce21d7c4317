/*
 * Shows any enumerable value in the property grid. ConvertTo reduces it to a count of its entries.
 * GetProperties expands it into one ElementDescriptor per element, in the order the collection
 * enumerates them. Each descriptor keeps the element object it was built with and returns that
 * object whatever component it is asked about, so the grid shows the elements as they were when
 * the properties were fetched. Element rows can only be read; setting a value throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.Core.Reflection
{
    /// <summary>
    /// Shows a collection in the property grid as the number of its entries (empty text for none)
    /// and expands it into one read-only entry per element, named [0], [1], ...
    /// </summary>
    public class ExpandableCollectionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A value that is not enumerable counts as 0 and shows as empty text. For example,
                // three elements give "3 Einträge".
                int count = Count(value as IEnumerable);
                return count == 0 ? "" : count == 1 ? "1 Eintrag" : count + " Einträge";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context) => true;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var items = new List<PropertyDescriptor>();
            // Strings are left out here so that a text is not expanded into one row per character.
            if (value is IEnumerable enumerable && !(value is string))
            {
                int index = 0;
                foreach (object element in enumerable)
                {
                    // The post-increment names the rows [0], [1], [2] in enumeration order.
                    items.Add(new ElementDescriptor(value.GetType(), index++, element));
                }
            }
            return new PropertyDescriptorCollection(items.ToArray(), true);
        }

        private static int Count(IEnumerable enumerable)
        {
            if (enumerable == null)
                return 0;
            // An ICollection gives its Count directly; any other sequence is walked once to count
            // it.
            if (enumerable is ICollection collection)
                return collection.Count;
            int count = 0;
            foreach (object _ in enumerable)
                count++;
            return count;
        }

        /// <summary>
        /// One element of the collection, as the value of a read-only entry.
        /// </summary>
        private class ElementDescriptor : PropertyDescriptor
        {
            private readonly Type collectionType;
            private readonly object element;

            public ElementDescriptor(Type collectionType, int index, object element)
                : base("[" + index + "]", new Attribute[] { new ReadOnlyAttribute(true) })
            {
                this.collectionType = collectionType;
                this.element = element;
            }

            public override Type ComponentType => collectionType;

            public override bool IsReadOnly => true;

            /// <summary>
            /// A null element has no runtime type, so its row is typed as object.
            /// </summary>
            public override Type PropertyType => element?.GetType() ?? typeof(object);

            /// <summary>
            /// Null and simple elements keep the default converter. Any other element gets its own
            /// converter from TypeDescriptor, so a nested object or collection can be expanded
            /// again.
            /// </summary>
            public override TypeConverter Converter => element == null || AttributeRewriter.IsSimpleType(element.GetType())
                ? base.Converter
                : TypeDescriptor.GetConverter(element);

            public override bool CanResetValue(object component) => false;

            public override object GetValue(object component) => element;

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                throw new NotSupportedException();
            }

            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
