/*
 * Two string helpers: FormatEx fills %-placeholders from a dictionary and formats decimal values
 * as money, and RemoveDuplicate collapses runs of a repeated separator. FormatEx walks the text
 * once, copying characters and resolving each '%' against the dictionary keys, while
 * RemoveDuplicate repeats Replace until no doubled separator is left.
 */
using VELVORA.GEObüro.Data.RTF.Symbols;
using System.Collections.Generic;
using System.Text;

namespace VELVORA.GEObüro.ExtentionMethods
{
    public static class Extentions
    {
        /// <summary>
        /// An empty input returns an empty string without touching the dictionary. Otherwise each
        /// '%' is matched to the longest key that the following text starts with, compared
        /// case-insensitively in the current culture: with keys "Name" and "NameLang", "%NameLang!"
        /// yields the NameLang value followed by "!".
        /// </summary>
        public static string FormatEx(this string s, IDictionary<string, object> values)
        {
            if (!s.Equals(string.Empty))
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '%')
                    {
                        string longestKey = string.Empty;
                        int start = i + 1; // plus eins ist dass % übersprungen wird weil wir das eben verwendet haben.
                        foreach (string key in values.Keys)
                        {
                            //Aktuell ignorieren wir den Case. 
                            if (s.Substring(start).StartsWith(key, System.StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Keeping only the longer match stops a short key from claiming
                                // the start of a longer one; between keys of equal length the
                                // first one found wins.
                                longestKey = key.Length > longestKey.Length ? key : longestKey;
                            }
                        }
                        if (!longestKey.Equals(string.Empty))
                        {
                            // Skips the key's characters, and the loop's own i++ then moves past
                            // its last one; a null value consumes the placeholder and writes
                            // nothing.
                            i += longestKey.Length;
                            object curr = values[longestKey];
                            if (curr != null)
                            {
                                if (curr is decimal)
                                {
                                    curr = Objekt.MoneyFormat(curr);
                                }
                                sb.Append(curr);
                            }
                        }
                        else
                        {
                            // No key matches, so the '%' is kept literally and the text after it
                            // is copied as usual.
                            sb.Append("%");
                        }
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                return sb.ToString();
            }
            return string.Empty;
        }

        public static string RemoveDuplicate(this string s, string str)
        {
            string res = s;
            // A single Replace pass can leave doubles, so it loops: "a;;;;;b" with ";" becomes
            // "a;;;b", then "a;;b", then "a;b".
            while (res.IndexOf(str + str) > -1)
                res = res.Replace(str + str, str);

            return res;
        }
    }
}
