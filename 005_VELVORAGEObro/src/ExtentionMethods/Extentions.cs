/*
 * String helpers: FormatEx fills %key placeholders from a dictionary, and RemoveDuplicate
 * collapses repeated runs of a substring into a single copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELVORA.GEObüro.Data.RTF.Symbols;

namespace VELVORA.GEObüro.ExtentionMethods
{
    public static class Extentions
    {
        public static string FormatEx(this String s, IDictionary<string, object> values)
        {
            if (s != string.Empty)
            {
                StringBuilder ausgabe = new StringBuilder();
                for (int i = 0; i < s.Length; i++)
                {
                    char val = s[i];

                    if (val == '%')
                    {
                        string keyFound = string.Empty;
                        int nextIndex = i + 1;

                        foreach (var key in values.Keys)
                        {
                            // Keeps the longest key that matches the text after the percent sign,
                            // ignoring case under the current culture. Example: with keys "Nr" and
                            // "NrAlt", the text "%NrAlt" resolves to "NrAlt".
                            if (s.Substring(nextIndex).StartsWith(key, StringComparison.CurrentCultureIgnoreCase) && key.Length > keyFound.Length)
                            {
                                keyFound = key;
                            }
                        }

                        if (keyFound != string.Empty)
                        {
                            // Skips the key's characters; the loop's own i++ then moves past the
                            // last one.
                            i += keyFound.Length;

                            object value = values[keyFound];
                            // A null value removes the placeholder and writes nothing; decimals
                            // are formatted through Objekt.MoneyFormat.
                            if (value != null)
                            {
                                if (value is decimal)
                                    value = Objekt.MoneyFormat(value);

                                ausgabe.Append(value);
                            }
                        }
                        else
                        {
                            // With no matching key, the percent sign is kept literally.
                            ausgabe.Append("%");
                        }
                    }
                    else
                    {
                        ausgabe.Append(val);
                    }
                }

                return ausgabe.ToString();
            }
            return string.Empty;
        }
        public static string RemoveDuplicate(this String s, string str)
        {
            string result = s;
            // Loops because a single Replace can leave new pairs. Example: "a,,,b" with ","
            // becomes "a,,b", then "a,b".
            while (result.IndexOf(str + str) > -1)
            {
                result = result.Replace(str + str, str);
            }

            return result;
        }
    }
}
