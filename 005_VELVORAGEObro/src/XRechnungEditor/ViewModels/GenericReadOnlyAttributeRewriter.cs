using VELVORA.Core.Reflection;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace VELVORA.GEObüro.XRechnungEditor.ViewModels
{
    /// <summary>
    /// Only the constructor has an effect: it registers rewrite rules for T, and the instance
    /// itself holds no state.
    /// </summary>
    internal class GenericReadOnlyAttributeRewriter<T>
    {
        /// <summary>
        /// Initialisiert den AttibuteRewriter mit Regeln um alle public-Properties auf <see cref="ReadOnlyAttribute"/> = true zu lassen.
        /// Bei komplexeren Objekten (keine Listen)
        /// wird der <see cref="ExpandableObjectEmptyValueConverter"/> für die Property festgelegt um auch ohne data einen Anzeige-String zu erzeugen
        /// </summary>
        public GenericReadOnlyAttributeRewriter()
        {
            AttributeRewriter writer = new AttributeRewriter();
            writer.RewriteTypeAttributes += AttributeRewriter_RewriteTypeAttributes;
            writer.RewritePropertyAttributes += AttributeRewriter_RewritePropertyAttributes;
            writer.RewriteAttributesFor(typeof(T));
        }

        /// <summary>
        /// Liefert das Attribut <see cref="TypeConverterAttribute"/> mit Klasse <see cref="ExpandableObjectEmptyValueConverter"/>.
        /// Ausnahmen: byte[] und Enums erhalten kein Attribut. Dies würde zu Fehlern am Designer führen.
        /// </summary>
        private Attribute[] AttributeRewriter_RewriteTypeAttributes(Type arg)
        {
            // A null result means no type-level converter is set for this type.
            if (arg == typeof(byte[])) { return null; }
            if (arg.IsEnum) { return null; }

            var t = new TypeConverterAttribute(typeof(ExpandableObjectEmptyValueConverter));

            return new Attribute[] { t };
        }

        /// <summary>
        /// Die Property wird als Readonly markiert. Bei bool wird der <see cref="VELVORA.Core.ComponentModel.JaNeinConverter"/> gesetzt,
        /// bei Listen der <see cref="ExpandableCollectionConverter"/>.
        /// Bei anderen, nicht einfachen Typen wird der <see cref="ExpandableObjectEmptyValueConverter"/> gesetzt.
        /// </summary>
        private Attribute[] AttributeRewriter_RewritePropertyAttributes(Type arg1, PropertyDescriptor pd)
        {
            List<Attribute> result = new List<Attribute>();

            // Every property is marked read-only, whatever its type, so T can only be displayed.
            result.Add(new ReadOnlyAttribute(true));

            if (pd.PropertyType == typeof(bool))
            {
                result.Add(new TypeConverterAttribute(typeof(VELVORA.Core.ComponentModel.JaNeinConverter)));
            }

            //Add EmptyValueCheck when Expandable
            if (AttributeRewriter.IsGenericCollection(pd.PropertyType))
            {
                result.Add(new TypeConverterAttribute(typeof(ExpandableCollectionConverter)));
                // A plain UITypeEditor is set as the editor for collections.
                result.Add(new EditorAttribute(typeof(UITypeEditor), typeof(UITypeEditor)));
            }
            else if (!AttributeRewriter.IsSimpleType(pd.PropertyType))
            {
                result.Add(new TypeConverterAttribute(typeof(ExpandableObjectEmptyValueConverter)));
            }

            return result.ToArray();
        }
    }
}
