/*
 * Converts between a text record and an object of type T whose public fields carry
 * FieldDescriptionAttribute. Parsing creates T through its public parameterless constructor and
 * fills the fields in PositionsNr order, cutting fixed-width slices when TrennZeichen is empty and
 * splitting on the separator otherwise. Writing turns each field into text, applies any
 * FieldFormatAttribute, then pads, truncates and wraps it in GetText and joins the pieces with
 * TrennZeichen. Both directions take order and widths from FieldDescriptionRepository, so a record
 * must be read with the same attribute layout it was written with.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.IO
{
    public class FieldDescriptorConverter<T> : TypeConverter
    {
        public string TrennZeichen { get; private set; }


        /// <summary>
        /// An empty separator selects the fixed-width layout.
        /// </summary>
        public FieldDescriptorConverter() : this(string.Empty)
        {
        }

        public FieldDescriptorConverter(string trennZeichen)
        {
            TrennZeichen = trennZeichen;
 
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return GetStringFromFieldDescription(value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private object CreateBy(string value)
        {
            // T needs a public parameterless constructor; without one the constructor is null and
            // Invoke fails.
            var constructor = typeof(T).GetConstructor(Type.EmptyTypes);

            var instance = constructor.Invoke(null);

            if (TrennZeichen == string.Empty)
                FillByOffset(value, instance);
            else
                FillByTrennZeichen(value, instance);

            return instance;
        }

        private void FillByTrennZeichen(string value, object target)
        {
            // Each character of TrennZeichen splits on its own, so a separator of several
            // characters splits at any of them.
            var separatedValues = value.Split(TrennZeichen.ToCharArray());
            var fieldDescriptionQuery = FieldDescriptionRepository.GetFieldDescriptionQuery(target);

            int i = 0;
            foreach (var tuple in fieldDescriptionQuery)
            {
                FieldInfo field = tuple.Item1;
                // The line must yield at least one piece per described field, or this index runs
                // past the array.
                string currValue = separatedValues[i];
                var wrapText = tuple.Item2.WrapText;
                // A value starting with WrapText is joined with the following pieces until it ends
                // with WrapText, then the wrap is stripped. With WrapText " and the line "a;b";1,
                // the pieces "a and b" rejoin to "a;b" and become a;b, and i moves past the
                // consumed piece. The length check stops a lone " from counting as both start and
                // end.
                if (!string.IsNullOrEmpty(wrapText) && currValue.StartsWith(wrapText))
                {
                    while (currValue.Length < 2 * wrapText.Length || !currValue.EndsWith(wrapText))
                        currValue += TrennZeichen + separatedValues[++i];
                    currValue = currValue.Substring(wrapText.Length, currValue.Length - 2 * wrapText.Length);
                }
                // Read-only fields are skipped, but i still advances so later fields keep their
                // positions.
                if (!field.IsInitOnly)
                {
                    // Empty text leaves non-string fields at their current value; string fields
                    // are always assigned.
                    if (field.FieldType == typeof(string) || currValue.Length > 0)
                    {
                        var converter = TypeDescriptor.GetConverter(field.FieldType);
                        var attrib = tuple.Item2;

                        var fieldValue = GetFieldValue(field, attrib, currValue);
                        field.SetValue(target, fieldValue);
                    }
                }

                i++;
            }
        }

        private void FillByOffset(string value, object target)
        {
            // Offsets accumulate from the widths of all described fields, including skipped
            // read-only ones.
            var fieldDescriptionQuery = FieldDescriptionRepository.GetFieldDescriptionQuery(target);

            int index = 0;
            foreach (var tuple in fieldDescriptionQuery)
            {
                FieldInfo field = tuple.Item1;
                var attrib = tuple.Item2;

                if (!field.IsInitOnly)
                {
                    // The line must reach index plus Length or Substring throws; trimming removes
                    // the padding the writer adds. With widths 3 and 5, the second field is read
                    // from characters 3 to 7.
                    string text = value.Substring(index, attrib.Length).Trim();
                    if (field.FieldType == typeof(string) || text.Length > 0)
                    {
                        object fieldValue = GetFieldValue(field, attrib, text);
                        field.SetValue(target, fieldValue);
                    }
                }

                index += attrib.Length;
            }
        }

        private object GetFieldValue(FieldInfo field, FieldDescriptionAttribute attrib, string text)
        {
            object fieldValue;
            if (field.FieldType == typeof(DateTime))
            {
                var invariant = CultureInfo.InvariantCulture;
                // Dates need Format set and must match it exactly, independent of the current
                // culture.
                fieldValue = DateTime.ParseExact(text, attrib.Format, invariant);
            }
            else if (field.FieldType == typeof(float))
            {
                fieldValue = (float)Convert.ToDouble(text);
            }
            else
                fieldValue = TypeDescriptor.GetConverter(field.FieldType).ConvertFromString(text);
            return fieldValue;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                return CreateBy(value as string);
            }

            return base.ConvertFrom(context, culture, value);
        }

        private string GetStringFromFieldDescription(object descriptionType)
        {
            var stringList = FieldDescriptionRepository.GetFieldDescriptionQuery(descriptionType)
                .Select(tuple => GetTextFrom(tuple, descriptionType)).ToList();

            // With an empty separator the padded fields are simply concatenated into one
            // fixed-width line.
            return String.Join(TrennZeichen, stringList.ToList());
        }

        private string GetTextFrom(Tuple<FieldInfo, FieldDescriptionAttribute> tuple, object descriptionType)
        {
            FieldInfo field = tuple.Item1;
            var fieldDescription = tuple.Item2;

            var fieldValue = field.GetValue(descriptionType);

            // NullValue replaces only a null field and then goes through the same formatting as a
            // real value.
            if (fieldValue == null && fieldDescription.NullValue != null)
                fieldValue = fieldDescription.NullValue;

            // ReSharper disable once UseMethodIsInstanceOfType
            var isString = fieldValue is String;

            var formatAttribute = field.GetCustomAttributes(typeof(FieldFormatAttribute), true);
            // Format attributes apply in the order returned, each seeing the previous result, and
            // only when its IsFormatable accepts the current value.
            if (formatAttribute != null)
                foreach (FieldFormatAttribute item in formatAttribute)
                {
                    if (item.IsFormatable(fieldValue))
                        fieldValue = item.FormatValue(fieldValue);
                }

            var text = GetText(fieldValue, fieldDescription, isString);

            return text;
        }

        private object GetFieldValue(object fieldValue)
        {
            return fieldValue ?? string.Empty;
        }

        private string ConvertValueToString(object fieldValue)
        {
            if (fieldValue != null)
                return TypeDescriptor.GetConverter(fieldValue).ConvertToString(fieldValue);
            return string.Empty;
        }

        /// <summary>
        /// Padding to Length happens only in fixed-width mode or with ForcePadding; PadLeft wins
        /// over PadRight, and with neither set strings align left and other values align right.
        /// Text longer than Length is cut to Length in every mode, and a null value gives empty
        /// text with no padding. For Length 5, the number 42 becomes "   42" and the string
        /// "abcdefg" becomes "abcde".
        /// </summary>
        protected virtual string GetText(object fieldValue, FieldDescriptionAttribute fieldDescription, bool isString)
        {
            string text;
            if (fieldValue != null)
            {
                // With UseEnumValue an enum is written as its integer value instead of its name.
                if (fieldDescription.UseEnumValue && fieldValue is Enum)
                {
                    fieldValue = Convert.ToInt32(fieldValue);
                }
                text = fieldDescription.Format != null ? Format(fieldValue, fieldDescription.Format) : ConvertValueToString(fieldValue);

                if (TrennZeichen == string.Empty || fieldDescription.ForcePadding)
                {
                    if (fieldDescription.PadLeft != 0)
                        text = text.PadLeft(fieldDescription.Length, fieldDescription.PadLeft);
                    else if (fieldDescription.PadRight != 0)
                        text = text.PadRight(fieldDescription.Length, fieldDescription.PadRight);
                    else
                        text = isString ? text.PadRight(fieldDescription.Length) : text.PadLeft(fieldDescription.Length);
                }

                if (fieldDescription.Length < text.Length)
                    text = text.Substring(0, fieldDescription.Length);
            }
            else
            {
                text = string.Empty;
            }

            // Wrapping comes after truncation, so wrapped text can exceed Length by twice the
            // WrapText length. WrapText inside the value becomes an apostrophe first, so a"b with
            // WrapText " is written as "a'b".
            if (!string.IsNullOrEmpty(fieldDescription.WrapText))
            {
                text = text.Replace(fieldDescription.WrapText, "'");
                text = fieldDescription.WrapText + text + fieldDescription.WrapText;
            }

            return text;
        }

        private string Format(object fieldValue, string format)
        {
            var formattable = fieldValue as IFormattable;
            if (formattable == null)
                return ConvertValueToString(fieldValue);

            // A null provider formats with the current culture; values that are not IFormattable
            // ignore the format.
            return formattable.ToString(format, null);
        }
    }
}
