/*
 * Translates between the data type names of extra order-data columns and values: ConvertFrom turns
 * a value into SQL literal text for defaults, ConvertTo parses stored text back into a typed
 * value, and GetSqlWhereCondition builds one "OR ..." filter term for a column. Both conversions
 * look up the lowercased type name in a dictionary built in the constructor. When the name is
 * missing or the chosen function returns null, ConvertFrom falls back to the value's ToString and
 * ConvertTo to the unchanged input. Apostrophes in string literals and closing brackets in column
 * names are doubled before either goes into SQL text.
 */
using VELVORA.Core.Extensions;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten
{
    public class DatentypConverter
    {
        private const string VarcharName = "varchar";
        private const string TextName = "text";
        private const string SmallDateTimeName = "smalldatetime";
        private const string BitName = "bit";
        private const string DateTimeName = "datetime";
        private const string MoneyName = "money";
        private const string FloatName = "float";
        private const string RealName = "real";
        private const string DoubleName = "double";

        /// <summary>
        /// Keyed by lowercase type name; bit and int have no entry and so reach
        /// GetDefaultParameter, which writes the value unquoted.
        /// </summary>
        private Dictionary<string, Func<object, string>> convertFromDict;
        /// <summary>
        /// Keyed by lowercase type name; each function returns null when the text does not parse,
        /// and ConvertTo then hands back the original value.
        /// </summary>
        private Dictionary<string, Func<string, object>> convertToDict;


        public DatentypConverter()
        {
            convertFromDict = new Dictionary<string, Func<object, string>>
            {
                {VarcharName, GetTextParamter},
                {TextName, GetTextParamter },
                {DateTimeName, GetDateTimeParamter},
                {SmallDateTimeName,GetSmallDateTimeParamter},
                {RealName,GetFloatParameter },
                {FloatName,GetFloatParameter },
                {MoneyName,GetFloatParameter }
            };

            convertToDict = new Dictionary<string, Func<string, object>>
            {
                {BitName, GetBitValue },
                {DateTimeName, GetDateTimeValue },
                {MoneyName, GetMoneyValue },
                {FloatName, GetFloatValue },
                {RealName, GetRealValue }
            };
        }

        public static bool IsVarcharOrText(string datentyp)
        {
            return IsVarchar(datentyp) || IsText(datentyp);
        }

        public static bool IsVarchar(string datentyp)
        {
            if (string.IsNullOrEmpty(datentyp)) { return false; }
            return datentyp.Equals(VarcharName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Like IsVarchar, a null or empty type returns false.
        /// </summary>
        public static bool IsText(string datentyp)
        {
            if (string.IsNullOrEmpty(datentyp)) { return false; }
            return datentyp.Equals(TextName, StringComparison.OrdinalIgnoreCase);
        }

        public string ConvertFrom(string datentyp, object value)
        {
            string typeName = GetDatentypName(datentyp);

            // The fallback also covers a registered function that returns null, e.g.
            // ConvertFrom("SmallDateTime", "abc"): "smalldatetime" is found, the date parse fails,
            // and the result is the plain text abc.
            return ConvertFromDatentyp(value, typeName) ?? GetDefaultParameter(value);
        }

        private string ConvertFromDatentyp(object value, string datenTypname)
        {
            if (!convertFromDict.ContainsKey(datenTypname)) { return null; }
            return convertFromDict[datenTypname].Invoke(value);
        }

        public object ConvertTo(string datentyp, object value)
        {
            // The null check has to come before GetDatentypName, which calls ToLowerInvariant on
            // its argument.
            if (datentyp == null) { return value; }

            var typeName = GetDatentypName(datentyp);
            // A failed parse keeps the input, e.g. ConvertTo("float", "abc") returns the string
            // "abc", while ConvertTo("float", "2.5") returns the double 2.5.
            return ConvertToDatentyp(value, typeName) ?? value;
        }
        private object ConvertToDatentyp(object value, string datenTypname)
        {
            if (!convertToDict.ContainsKey(datenTypname)) { return null; }
            // Each parser receives the value's text, or null for a null value.
            return convertToDict[datenTypname].Invoke(value?.ToString());
        }

        private string GetDatentypName(string datentyp)
        {
            // Invariant lowercasing lets "DateTime", "DATETIME" and "datetime" all match the same
            // key.
            return datentyp.ToLowerInvariant();
        }

        private object GetMoneyValue(object value)
        {
            if (value is decimal) { return value; }
            // NumberStyles.Float allows surrounding white space, a leading sign, a decimal point
            // and an exponent but no thousands separator: " 1.5e2 " gives 150, while "1,000" fails
            // and yields null.
            if (!decimal.TryParse(value?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal result))
            { return null; }

            return result;
        }

        private object GetFloatValue(object value)
        {
            if(value is double) { return value; }
            if (!double.TryParse(value?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
            { return null; }

            return result;
        }

        /// <summary>
        /// Real is parsed with the invariant culture, so "1.5" always means one and a half. Money
        /// and float are parsed the same way.
        /// </summary>
        private object GetRealValue(object value)
        {
            if(value is decimal) { return value; }
            if (!decimal.TryParse(value?.ToString(),NumberStyles.Float, CultureInfo.InvariantCulture,out decimal result))
            { return null; }

            return result;
        }

        private object GetDateTimeValue(object value)
        {
            if(value is DateTime) {  return value; }
            // Unlike the numeric parsers, this parse uses the current culture's date format.
            if (!DateTime.TryParse(value?.ToString(), out DateTime dt))
            { return null; }

            return dt;
        }

        private object GetBitValue(object value)
        {
            // Only null is replaced, by the integer 0; any other input comes back as the text it
            // arrived as.
            return value ?? 0;
        }

        private string GetDefaultParameter(object value)
        {
            // Serves types with no formatter, e.g. an int 5 becomes 5 without quotes.
            return value.ToString();
        }

        private string GetFloatParameter(object value)
        {
            // Output uses the invariant culture, so the separator is always a point: a double 1.5
            // gives "1.5" even under a culture that writes 1,5. The text is not quoted.
            return Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
        }

        private string GetDateTimeParamter(object value)
        {
            // Requires a boxed DateTime; any other type throws InvalidCastException here.
            DateTime dt = (DateTime)value;
            return $"'{dt.ToIso8601()}'";
        }

        private string GetSmallDateTimeParamter(object value)
        {
            // Any value whose text parses as a date is accepted; Date drops the time of day.
            if (DateTime.TryParse(value?.ToString(), out DateTime dt))
            {
                // Written as ISO 8601 date text, which the server reads the same way under any date
                // settings and which parses back when the stored default is loaded again.
                return $"'{dt.Date.ToIso8601()}'";
            }
            return null;
        }

        private string GetTextParamter(object value)
        {
            // Example: it's becomes 'it''s'; a null value gives ''.
            return $"'{EscapeSqlString(value)}'";
        }

        private static string EscapeSqlString(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        private static string EscapeSqlIdentifier(string name)
        {
            // Doubling ] keeps the name within its [ ] quoting, e.g. a]b becomes [a]]b].
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Every branch starts with "OR " so callers can chain several terms. Text types use LIKE,
        /// so % and _ in the value act as wildcards. Date types use the ISO form for a DateTime and
        /// the escaped text otherwise, and real, float and money compare against quoted invariant
        /// decimal text.
        /// </summary>
        public string GetSqlWhereCondition(string datentyp, string columnName, object value)
        {
            string typeName = GetDatentypName(datentyp);
            string column = EscapeSqlIdentifier(columnName);

            switch (typeName)
            {
                case TextName:
                    return $"OR [{column}] LIKE '{EscapeSqlString(value)}'";
                case VarcharName:
                    return $"OR [{column}] LIKE '{EscapeSqlString(value)}'";
                case DateTimeName:
                case SmallDateTimeName:
                    if (value is DateTime dtValue) { return $"OR [{column}]='{dtValue.ToIso8601()}'"; }
                    return $"OR [{column}]='{EscapeSqlString(value)}'";
                case RealName:
                    return $"OR [{column}]='{GetFloatParameter(value)}'";
                case FloatName:
                    return $"OR [{column}]='{GetFloatParameter(value)}'";
                case MoneyName:
                    return $"OR [{column}]='{GetFloatParameter(value)}'";

                // Other types insert the value's ToString unquoted, e.g. an int 5 gives OR
                // [col]=5.
                default: return $"OR [{column}]={value}";
            }
        }
    }
}
