/*
 * Pulls the style and body contents out of an HTML string with regular expressions, optionally
 * stripping pixel widths, and swaps a few symbols for named entities.
 */
using System.Text.RegularExpressions;

namespace VELVORA.Core.IO
{
    public class HtmlDocument
    {
        public static string InsertHtmlEntities(string html)
        {
            html = html.Replace("∑", "&sum;");
            html = html.Replace("✓", "&radic;");
            html = html.Replace("€", "&euro;");
            return html;
        }
        /// <summary>
        /// Wraps the extracted style content in a new text/css tag; with no style block the result
        /// is an empty style element.
        /// </summary>
        public static string GetStyle(string html) => "<style type=\"text/css\">" + GetHtmlPart(html, "style") + "</style>";
        public static string GetBodyInside(string html, bool ignoreBodyWidths)
        {
            var body = GetHtmlPart(html, "body");
            if (ignoreBodyWidths)
            {
                body = GetHtmlWithoutWidth(body);
            }
            return body;
        }
        private static string GetHtmlWithoutWidth(string htmlString)
        {
            // Removes only pixel widths, such as width="600px" or width: 600px; — percentages and
            // unitless widths stay.
            string widthPattern = @"(width\s*=\s*[""']?\d+px[""']?|width\s*:\s*\d+px;)";
            return Regex.Replace(htmlString, widthPattern, string.Empty, RegexOptions.IgnoreCase);
        }
        private static string GetHtmlPart(string htmlString, string tag)
        {
            var options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            // Lazily captures from the first opening tag to its closing tag, a closing html tag,
            // or the end of the string, so an unclosed tag still yields its content. The tag name
            // must be followed by whitespace or >.
            var regex = new Regex(@"(?is)<" + tag + @"(?:\s[^>]*)?>(.*?)(?:</\s*" + tag + @"\s*>|</\s*html\s*>|$)", options);
            var match = regex.Match(htmlString);
            if (match.Success)
                return match.Groups[1].Value;
            // An empty string means the tag was not found.
            return string.Empty;
        }
    }
}
