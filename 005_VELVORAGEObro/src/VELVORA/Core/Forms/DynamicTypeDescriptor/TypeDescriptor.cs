using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.Core.Forms.DynamicTypeDescriptor
{
    /// <summary>
    /// The properties of one object as property grids and other type-descriptor users see them: those of its
    /// type, to which properties of this object alone can be added (GetProperties().Add) and which can be reset
    /// to the type's (ResetProperties). IntallTypeDescriptor puts it in place for the object.
    /// </summary>
    public class TypeDescriptor : CustomTypeDescriptor
    {
        private class Provider : TypeDescriptionProvider
        {
            private readonly TypeDescriptor descriptor;

            public Provider(TypeDescriptionProvider parent, TypeDescriptor descriptor) : base(parent)
            {
                this.descriptor = descriptor;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) => descriptor;
        }

        private class Eintrag
        {
            public WeakReference Instanz;
            public TypeDescriptor Descriptor;
            public Provider Provider;
        }

        private static readonly List<Eintrag> eintraege = new List<Eintrag>();

        private PropertyDescriptorCollection properties;

        private TypeDescriptor(ICustomTypeDescriptor parent) : base(parent)
        {
            ResetProperties();
        }

        /// <summary>
        /// Gives the object a descriptor of its own (once).
        /// </summary>
        public static void IntallTypeDescriptor(object instance)
        {
            GetTypeDescriptor(instance);
        }

        /// <summary>
        /// The object's own descriptor; it is put in place first where the object has none.
        /// </summary>
        public static TypeDescriptor GetTypeDescriptor(object instance)
        {
            lock (eintraege)
            {
                foreach (Eintrag eintrag in eintraege)
                {
                    if (ReferenceEquals(eintrag.Instanz.Target, instance))
                        return eintrag.Descriptor;
                }
                TypeDescriptionProvider parent = System.ComponentModel.TypeDescriptor.GetProvider(instance);
                TypeDescriptor descriptor = new TypeDescriptor(parent.GetTypeDescriptor(instance));
                Provider provider = new Provider(parent, descriptor);
                System.ComponentModel.TypeDescriptor.AddProvider(provider, instance);
                eintraege.Add(new Eintrag { Instanz = new WeakReference(instance), Descriptor = descriptor, Provider = provider });
                return descriptor;
            }
        }

        /// <summary>
        /// Drops the descriptors of objects that are gone.
        /// </summary>
        public static void CleanUpRef()
        {
            lock (eintraege)
            {
                eintraege.RemoveAll(eintrag => !eintrag.Instanz.IsAlive);
            }
        }

        /// <summary>
        /// Back to the properties of the type alone.
        /// </summary>
        public void ResetProperties()
        {
            PropertyDescriptorCollection eigene = base.GetProperties();
            PropertyDescriptor[] liste = new PropertyDescriptor[eigene.Count];
            eigene.CopyTo(liste, 0);
            properties = new PropertyDescriptorCollection(liste, false);
        }

        public override PropertyDescriptorCollection GetProperties() => properties;

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (attributes == null || attributes.Length == 0)
                return properties;
            List<PropertyDescriptor> passende = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in properties)
            {
                if (property.Attributes.Contains(attributes))
                    passende.Add(property);
            }
            return new PropertyDescriptorCollection(passende.ToArray(), true);
        }
    }
}
