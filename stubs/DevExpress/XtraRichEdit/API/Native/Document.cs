// Stand-in for DevExpress (DevExpress.XtraRichEdit.API.Native.Document): the RTF text of a document server, with
// text and RTF appended as new paragraphs and the PNG and JPEG pictures it holds.
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Office.Utils;

namespace DevExpress.XtraRichEdit.API.Native;

public class Document {
    internal const string EmptyRtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}}";

    internal string Rtf { get; set; } = EmptyRtf;

    public IList<DocumentImage> Images {
        get {
            var images = new List<DocumentImage>();
            foreach (Match match in Regex.Matches(Rtf, @"\\pict\b")) {
                string group = GroupAt(Rtf, Rtf.LastIndexOf('{', match.Index));
                if (!group.Contains(@"\pngblip") && !group.Contains(@"\jpegblip"))
                    continue;
                // The picture data is the hex text after the last control word of the group.
                MatchCollection words = Regex.Matches(group, @"\\[a-zA-Z]+-?\d* ?");
                Match last = words[words.Count - 1];
                string hex = Regex.Replace(group.Substring(last.Index + last.Length), @"[\s}]", "");
                var bytes = new byte[hex.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
                images.Add(new DocumentImage(new OfficeImage(Image.FromStream(new MemoryStream(bytes)))));
            }
            return images;
        }
    }

    public void AppendText(string text) {
        var rtf = new StringBuilder();
        foreach (char c in text.Replace("\r\n", "\n")) {
            if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
            else if (c == '\n') rtf.Append(@"\par ");
            else if (c > 127) rtf.Append(@"\u").Append((short)c).Append('?');
            else rtf.Append(c);
        }
        Append(rtf.ToString());
    }

    /// <summary>Appends the content of the RTF document without its header (fonts, colours, styles).</summary>
    public void AppendRtfText(string rtfText) {
        string body = rtfText.Trim();
        body = body.Substring(1, body.Length - 2);
        body = Regex.Replace(body, @"^\s*\\rtf\d*", "");
        foreach (string table in new[] { @"{\fonttbl", @"{\colortbl", @"{\stylesheet", @"{\*" }) {
            int start;
            while ((start = body.IndexOf(table, StringComparison.Ordinal)) >= 0)
                body = body.Remove(start, GroupAt(body, start).Length);
        }
        Append(body);
    }

    private void Append(string rtf) {
        int end = Rtf.LastIndexOf('}');
        Rtf = Rtf.Substring(0, end) + (Rtf == EmptyRtf ? "" : @"\par ") + rtf + Rtf.Substring(end);
    }

    /// <summary>The group that opens at start, up to its matching closing brace.</summary>
    private static string GroupAt(string rtf, int start) {
        int depth = 0;
        for (int i = start; i < rtf.Length; i++) {
            if (rtf[i] == '\\') { i++; continue; }
            if (rtf[i] == '{') depth++;
            else if (rtf[i] == '}' && --depth == 0) return rtf.Substring(start, i - start + 1);
        }
        return rtf.Substring(start);
    }
    public string RtfText { get => Rtf; set => Rtf = value ?? EmptyRtf; }
    public DocumentRange Selection { get; set; }
    /// <summary>The places where the text stands in the document.</summary>
    public DocumentRange[] FindAll(string text, SearchOptions options) {
        var ranges = new List<DocumentRange>();
        if (string.IsNullOrEmpty(text)) return ranges.ToArray();
        var comparison = options.HasFlag(SearchOptions.CaseSensitive) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        // This stub searches the raw RTF, so control words and escaped characters can match, and
        // offsets count RTF characters; DevExpress searches the document's text.
        for (int i = Rtf.IndexOf(text, comparison); i >= 0; i = Rtf.IndexOf(text, i + text.Length, comparison)) ranges.Add(new DocumentRange(i, text.Length));
        return ranges.ToArray();
    }
    /// <summary>
    /// This stub cuts the range out of the raw RTF, which can split a control word or a brace pair;
    /// DevExpress deletes document content.
    /// </summary>
    public void Delete(DocumentRange range) => Rtf = Rtf.Remove(range.Start.Offset, range.Length);
    /// <summary>Inserts the content of the file at the position; an HTML file is inserted as its text, table cells split by tabs and rows by paragraphs.</summary>
    public DocumentRange InsertDocumentContent(DocumentPosition pos, string fileName, DocumentFormat format, InsertOptions options) {
        // The options argument is ignored here, unlike DevExpress, which uses it to choose whose
        // formatting the inserted content keeps.
        string content = File.ReadAllText(fileName, Encoding.Default);
        string rtf;
        if (format == DocumentFormat.Rtf) {
            rtf = content.Trim();
            rtf = Regex.Replace(rtf.Substring(1, rtf.Length - 2), @"^\s*\\rtf\d*", "");
        } else {
            string text = content;
            if (format == DocumentFormat.Html) {
                text = Regex.Replace(text, @"<(head|style|script)\b.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"\s+", " ");
                text = Regex.Replace(text, @"<\s*(br|/p|/div|/tr|/h\d|/li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"<\s*/t[dh]\b[^>]*>", "\t", RegexOptions.IgnoreCase);
                text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            }
            var escaped = new StringBuilder();
            foreach (char c in text.Replace("\r\n", "\n")) {
                if (c == '\\' || c == '{' || c == '}') escaped.Append('\\').Append(c);
                else if (c == '\n') escaped.Append(@"\par ");
                else if (c == '\t') escaped.Append(@"\tab ");
                else if (c > 127) escaped.Append(@"\u").Append((short)c).Append('?');
                else escaped.Append(c);
            }
            rtf = escaped.ToString();
        }
        Rtf = Rtf.Insert(pos.Offset, rtf);
        return new DocumentRange(pos.Offset, rtf.Length);
    }
}
