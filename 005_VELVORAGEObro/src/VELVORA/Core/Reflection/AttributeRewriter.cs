using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.Core.Reflection
{
    /// <summary>
    /// Gives a type, and every type reachable through its public properties, further attributes
    /// for the property grid without touching the classes: the handlers name the attributes of
    /// each type (RewriteTypeAttributes) and of each property (RewritePropertyAttributes); a
    /// handler result of null adds nothing. The attributes are registered with the TypeDescriptor
    /// and so hold for the whole process; a type is registered once, by the first rewriter that
    /// reaches it.
    /// </summary>
    public class AttributeRewriter
    {
        private static readonly HashSet<Type> registeredTypes = new HashSet<Type>();

        public event Func<Type, Attribute[]> RewriteTypeAttributes;

        public event Func<Type, PropertyDescriptor, Attribute[]> RewritePropertyAttributes;

        /// <summary>
        /// Registers type and, following the property types (and the element types of generic
        /// collections), every complex type below it. Simple types are left as they are.
        /// </summary>
        public void RewriteAttributesFor(Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            var pending = new Stack<Type>();
            pending.Push(type);
            while (pending.Count > 0)
            {
                Type current = pending.Pop();
                lock (registeredTypes)
                {
                    if (!registeredTypes.Add(current))
                        continue;
                }

                // The properties are read before the provider is added, so the rules see the
                // class's own descriptors.
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(current);
                TypeDescriptor.AddProvider(new RewritingTypeDescriptionProvider(TypeDescriptor.GetProvider(current), this, current), current);

                foreach (PropertyDescriptor property in properties)
                {
                    foreach (Type next in GetTypesToFollow(property.PropertyType))
                        pending.Push(next);
                }
            }
        }

        private static IEnumerable<Type> GetTypesToFollow(Type propertyType)
        {
            if (IsGenericCollection(propertyType))
            {
                Type elementType = GetElementType(propertyType);
                if (elementType != null && !IsSimpleType(elementType))
                    yield return elementType;
            }
            else if (!IsSimpleType(propertyType))
            {
                yield return propertyType;
            }
        }

        internal Attribute[] GetTypeAttributes(Type type) => RewriteTypeAttributes?.Invoke(type);

        internal Attribute[] GetPropertyAttributes(Type type, PropertyDescriptor property) => RewritePropertyAttributes?.Invoke(type, property);

        /// <summary>
        /// True for a generic type that enumerates its elements (List&lt;T&gt;, T[] is not generic),
        /// but not for a string.
        /// </summary>
        public static bool IsGenericCollection(Type type)
        {
            return type != null
                && type != typeof(string)
                && type.IsGenericType
                && typeof(IEnumerable).IsAssignableFrom(type)
                && GetElementType(type) != null;
        }

        /// <summary>
        /// True for numbers, booleans, characters, strings, enums, date and time values, Guids and
        /// byte arrays, also where they are nullable.
        /// </summary>
        public static bool IsSimpleType(Type type)
        {
            if (type == null)
                return true;
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive
                || type.IsEnum
                || type == typeof(string)
                || type == typeof(decimal)
                || type == typeof(DateTime)
                || type == typeof(DateTimeOffset)
                || type == typeof(TimeSpan)
                || type == typeof(Guid)
                || type == typeof(byte[])
                || type == typeof(object);
        }

        /// <summary>
        /// The T of the IEnumerable&lt;T&gt; that type implements; null if it implements none.
        /// </summary>
        internal static Type GetElementType(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                return type.GetGenericArguments()[0];
            return type.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
        }

        private class RewritingTypeDescriptionProvider : TypeDescriptionProvider
        {
            private readonly AttributeRewriter rewriter;
            private readonly Type type;

            public RewritingTypeDescriptionProvider(TypeDescriptionProvider parent, AttributeRewriter rewriter, Type type)
                : base(parent)
            {
                this.rewriter = rewriter;
                this.type = type;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new RewritingTypeDescriptor(base.GetTypeDescriptor(objectType, instance), rewriter, type);
            }
        }

        private class RewritingTypeDescriptor : CustomTypeDescriptor
        {
            private readonly AttributeRewriter rewriter;
            private readonly Type type;

            public RewritingTypeDescriptor(ICustomTypeDescriptor parent, AttributeRewriter rewriter, Type type)
                : base(parent)
            {
                this.rewriter = rewriter;
                this.type = type;
            }

            public override AttributeCollection GetAttributes()
            {
                AttributeCollection attributes = base.GetAttributes();
                Attribute[] added = rewriter.GetTypeAttributes(type);
                // Added attributes replace those of the same kind (e.g. the TypeConverter).
                return added == null || added.Length == 0 ? attributes : AttributeCollection.FromExisting(attributes, added);
            }

            public override TypeConverter GetConverter()
            {
                var converterAttribute = (TypeConverterAttribute)GetAttributes()[typeof(TypeConverterAttribute)];
                Type converterType = converterAttribute == null || string.IsNullOrEmpty(converterAttribute.ConverterTypeName)
                    ? null
                    : Type.GetType(converterAttribute.ConverterTypeName);
                return converterType != null && typeof(TypeConverter).IsAssignableFrom(converterType)
                    ? (TypeConverter)Activator.CreateInstance(converterType)
                    : base.GetConverter();
            }

            public override PropertyDescriptorCollection GetProperties() => Rewrite(base.GetProperties());

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => Rewrite(base.GetProperties(attributes));

            private PropertyDescriptorCollection Rewrite(PropertyDescriptorCollection properties)
            {
                var rewritten = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor property in properties)
                {
                    Attribute[] added = rewriter.GetPropertyAttributes(type, property);
                    rewritten.Add(added == null || added.Length == 0
                        ? property
                        : TypeDescriptor.CreateProperty(property.ComponentType, property, added));
                }
                return new PropertyDescriptorCollection(rewritten.ToArray(), true);
            }
        }
    }
}
