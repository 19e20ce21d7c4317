/*
 * Keeps ExpandableObjectConverter's expandable behaviour but makes ConvertTo return an empty
 * string for every value and destination type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace VELVORA.Core.Reflection
{
    public class ExpandableObjectEmptyValueConverter :ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return "";
        }
    }
}
