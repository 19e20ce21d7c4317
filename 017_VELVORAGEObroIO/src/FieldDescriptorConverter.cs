/*
 * Converts between objects of type T and single text records, using each field's
 * FieldDescriptionAttribute for width, format, padding and wrapping. ConvertFrom builds a T
 * through its parameterless constructor and fills it, either by fixed offsets when TrennZeichen is
 * empty or by splitting on the separator. ConvertTo runs the same field query from
 * FieldDescriptionRepository and joins each field's text with TrennZeichen. Both directions read
 * and write fields in the order that query returns them, so that order defines the record layout.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.IO;

/// <summary>
/// Übergibt einem konkreten String das entsprechende Objekt ResType, in der
/// FieldDescriptionAttribute gesetzt sind. Die Attribute nutzen FieldDescriptionAttribute
/// </summary>

public class FieldDescriptorConverter<T> : TypeConverter
{
    /// <summary>
    /// An empty value selects fixed-width records. Any other value is used whole as the join
    /// string, but when reading, each of its characters splits on its own.
    /// </summary>
    public string TrennZeichen { get; private set; }

    /// <summary>
    /// Konstruktor
    /// </summary>
    public FieldDescriptorConverter() : this(string.Empty)
    {
    }

    public FieldDescriptorConverter(string trennZeichen)
    {
        TrennZeichen = trennZeichen;
    }

    public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            // Only string targets are rendered here; every other destination type goes to the base
            // converter.
            return GetStringFromFieldDescription(value);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Creates a instance of type T and assign the field by the string passed as parameter
    /// </summary>
    /// <param name="value">string that is parsed</param>
    /// <returns>the instance of the actual type</returns>
    private object CreateBy(string value)
    {
        // T needs a public parameterless constructor, otherwise GetConstructor returns null and
        // the call fails.
        var result = typeof(T).GetConstructor(Type.EmptyTypes)!.Invoke(null);
        if (TrennZeichen == string.Empty) FillByOffset(value, result);
        else FillByTrennZeichen(value, result);
        return result;
    }

    private void FillByTrennZeichen(string value, object target)
    {
        var elements = value.Split(TrennZeichen.ToCharArray());
        var i = 0;
        foreach (var tuple in FieldDescriptionRepository.GetFieldDescriptionQuery(target))
        {
            var field = tuple.Item1;
            // i counts tokens rather than fields, because a wrapped value may span several tokens.
            var token = elements[i];
            var wrapText = tuple.Item2.WrapText;
            if (!string.IsNullOrEmpty(wrapText) && token.StartsWith(wrapText))
            {
                // Tokens are rejoined with the separator until the text ends with the wrap marker
                // and is long enough to hold both markers. For example, with wrap text " and
                // separator ;, the tokens "a and b" become "a;b", and the substring then yields
                // a;b.
                while (token.Length < 2 * wrapText.Length || !token.EndsWith(wrapText))
                    token += TrennZeichen + elements[++i];
                token = token.Substring(wrapText.Length, token.Length - 2 * wrapText.Length);
            }

            // Readonly fields still use up their token, so the fields after them stay aligned.
            if (field.IsInitOnly)
            {
                i++;
                continue;
            }

            // An empty token leaves a non-string field at the value the constructor gave it, while
            // string fields receive the empty text.
            if (field.FieldType != typeof(string) && token.Length <= 0)
            {
                i++;
                continue;
            }
            System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType);
            var attrib = tuple.Item2;
            object? navvalue = GetFieldValue(field, attrib, token);
            field.SetValue(target, navvalue);

            i++;
        }
    }

    private void FillByOffset(string value, object target)
    {
        // start is the running offset. For example, with lengths 4 and 3, the first field reads
        // characters 0 to 3 and the second reads 4 to 6, so value must be at least as long as all
        // lengths added together.
        var start = 0;
        foreach (var tuple in FieldDescriptionRepository.GetFieldDescriptionQuery(target))
        {
            var field = tuple.Item1;
            var attrib = tuple.Item2;
            if (field.IsInitOnly)
            {
                start += attrib.Length;
                continue;
            }

            // Trimming removes the padding, so "  42" parses as 42.
            var text = value.Substring(start, attrib.Length).Trim();
            if (field.FieldType == typeof(string) || text.Length > 0)
            {
                object? navvalue = GetFieldValue(field, attrib, text);
                field.SetValue(target, navvalue);
            }
            start += attrib.Length;
        }
    }

    private object? GetFieldValue(System.Reflection.FieldInfo field, FieldDescriptionAttribute attrib, string text)
    {
        object? result;
        // DateTime needs the attribute's Format to be set and is parsed exactly with the invariant
        // culture.
        if (field.FieldType == typeof(DateTime))
        {
            var format = CultureInfo.InvariantCulture;
            result = DateTime.ParseExact(text, attrib.Format!, format);
        }
        else if (field.FieldType == typeof(float))
        {
            // Float text is read with the current culture, unlike DateTime.
            result = (float)Convert.ToDouble(text);
        }
        else
            result = TypeDescriptor.GetConverter(field.FieldType).ConvertFromString(text);
        return result;
    }

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        if (value is string)
        {
            return CreateBy((string)value);
        }

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// retrieves the string of the actual instance of a type in which offset 
    /// attributes have been set by FieldDescriptionAttribute
    /// </summary>
    /// <param name="descriptionType">the instance</param>
    /// <returns>a string in which the actual fields have been assigned</returns>
    private string GetStringFromFieldDescription(object? descriptionType)
    {
        // One text per described field, in query order.
        var descriptions = (from element in FieldDescriptionRepository.GetFieldDescriptionQuery(descriptionType!)
                            select GetTextFrom(element, descriptionType!))
            .ToList()
            .ToList();

        return string.Join(TrennZeichen, descriptions.ToList());
    }

    private string GetTextFrom(Tuple<FieldInfo, FieldDescriptionAttribute> tuple, object descriptionType)
    {
        var field = tuple.Item1;
        var fieldDescription = tuple.Item2;
        var fieldValue = field.GetValue(descriptionType);
        // NullValue stands in for a null field before any formatting is applied.
        if (fieldValue == null && fieldDescription.NullValue != null)
        {
            fieldValue = fieldDescription.NullValue;
        }

        // isString is captured before the FieldFormatAttributes run, so the default alignment
        // follows the original value's type.
        var isString = fieldValue is string;

        // Each FieldFormatAttribute that accepts the current value transforms it in turn, so later
        // attributes see the earlier results.
        var attribs = field.GetCustomAttributes(typeof(FieldFormatAttribute), true);
        if (attribs != null)
            foreach (FieldFormatAttribute attrib in attribs)
            {
                if (attrib.IsFormatable(fieldValue))
                    fieldValue = attrib.FormatValue(fieldValue);
            }
        return GetText(fieldValue, fieldDescription, isString);
    }

    private object GetFieldValue(object? fieldValue) => fieldValue ?? string.Empty;

    private string ConvertValueToString(object? fieldValue)
    {
        return fieldValue != null
            ? TypeDescriptor.GetConverter(fieldValue).ConvertToString(fieldValue)!
            : string.Empty;
    }

    protected virtual string GetText(object? fieldValue, FieldDescriptionAttribute fieldDescription, bool isString)
    {
        string result;
        if (fieldValue != null)
        {
            // With UseEnumValue set, an enum is written as its integer value instead of its name.
            if (fieldDescription.UseEnumValue && fieldValue is Enum)
                fieldValue = Convert.ToInt32(fieldValue);
            result = fieldDescription.Format != null ? Format(fieldValue, fieldDescription.Format) : ConvertValueToString(fieldValue);

            // A PadLeft character takes precedence over PadRight. Without either, strings are
            // left-aligned and other values right-aligned: with Length 5, the number 42 becomes "
            // 42" and "ab" becomes "ab   ".
            if (TrennZeichen == string.Empty || fieldDescription.ForcePadding)
            {
                if (fieldDescription.PadLeft != '\0')
                    result = result.PadLeft(fieldDescription.Length, fieldDescription.PadLeft);
                else if (fieldDescription.PadRight != '\0')
                    result = result.PadRight(fieldDescription.Length, fieldDescription.PadRight);
                else
                    result = (isString) ? result.PadRight(fieldDescription.Length) : result.PadLeft(fieldDescription.Length);
            }
            // last check, shorten the result, if it is too long
            if (fieldDescription.Length < result.Length)
                result = result.Substring(0, fieldDescription.Length);
        }
        else
        {
            result = string.Empty;
        }
        if (!string.IsNullOrEmpty(fieldDescription.WrapText))
        {
            // Occurrences of the wrap text inside the value become a single quote, so the marker
            // appears only at the ends, which is where reading looks for the closing marker.
            // Wrapping comes after truncation, so the result can exceed Length by two markers.
            result = result.Replace(fieldDescription.WrapText, "'");
            result = fieldDescription.WrapText + result + fieldDescription.WrapText;
        }

        return result;
    }

    private string Format(object? fieldValue, string format)
    {
        // Values that are not IFormattable ignore the format and go through their type converter.
        // IFormattable values use the current culture because the provider is null.
        if (!(fieldValue is IFormattable))
            return ConvertValueToString(fieldValue);

        return ((IFormattable)fieldValue).ToString(format, null);
    }
}
