/*
 * Helpers that join strings while skipping null and empty entries, and that parse a "family;size"
 * string into a System.Drawing.Font. ConvertToFont splits the string at ';', so "Arial;9.75"
 * becomes the family "Arial" and a size of 9.75 points. Any other number of segments, or a null or
 * empty input, yields null instead of a font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace VELVORA.Core
{
    public class StringExtensions
    {
        public static string JoinWithoutEmpty(string separator, IEnumerable<string> strings)
        {
            // Filtering happens before joining, so no doubled separators appear. For example, "a",
            // "" and "b" joined with "," give "a,b".
            return string.Join(separator, strings?.Where(s => !string.IsNullOrEmpty(s)));
        }

        public static string JoinWithoutEmpty(string separator, params string[] str)
        {
            return string.Join(separator, str?.Where(s => !string.IsNullOrEmpty(s)));
        }

        public static Font ConvertToFont(string fontString)
        {
            if (string.IsNullOrEmpty(fontString))
            {
                return null;
            }
            var (fontFamilyName, fontEmSize) = GetFontFamilyAndSizeFrom(fontString);
            return GetFontByFamilyNameAndSize(fontFamilyName, fontEmSize);
        }

        private static (string fontFamilyName, float? fontEmSize) GetFontFamilyAndSizeFrom(string fontString)
        {
            var segments = fontString.Split(';');
            if (segments.Length == 2)
            {
                var fontFamilyName = segments[0];
                // The invariant culture makes '.' the decimal separator whatever the system
                // culture is. A size that is not a number throws FormatException.
                var fontEmSize = Convert.ToSingle(segments[1], CultureInfo.InvariantCulture);
                return (fontFamilyName, fontEmSize);
            }
            return (null, null);
        }

        private static Font GetFontByFamilyNameAndSize(string fontFamilyName, float? fontEmSize)
        {
            // A null family or size means the string did not have exactly two segments.
            if (fontFamilyName == null || !fontEmSize.HasValue)
            {
                return null;
            }
            return new Font(fontFamilyName, fontEmSize.Value);
        }
    }
}
