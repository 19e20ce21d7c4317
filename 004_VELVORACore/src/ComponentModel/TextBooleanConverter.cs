/*
 * Converts a bool to one of two display texts given at construction and reads exactly those texts
 * back. Any other value or text is left to BooleanConverter's own handling.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.Core.ComponentModel
{
    /// <summary>
    /// Shows a boolean as one of two texts and reads those texts back.
    /// </summary>
    public class TextBooleanConverter : BooleanConverter
    {
        private readonly string trueText;
        private readonly string falseText;

        public TextBooleanConverter(string trueText, string falseText)
        {
            this.trueText = trueText;
            this.falseText = falseText;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool b)
            {
                // With the texts "Ja" and "Nein", true gives "Ja" and false gives "Nein".
                return b ? trueText : falseText;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Matching is exact and case-sensitive. The true text is checked first, so if both
                // texts are equal that text reads as true.
                if (text == trueText)
                {
                    return true;
                }

                if (text == falseText)
                {
                    return false;
                }
            }

            // Any other string, such as "True", falls through to BooleanConverter, which parses it
            // as a bool.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
