// Part of the DevExpress stand-in: writes what the controls' ExportToHtml methods export (their
// cell texts as an HTML table in a page), with no look of its own.
using System.IO;
using System.Net;
using System.Text;

namespace DevExpress.XtraPrinting;

/// <summary>Writes cell texts as an HTML table and tables as an HTML page.</summary>
internal static class HtmlExport {
    /// <summary>A table with a header row (when there are headers) and a row for each row of texts.</summary>
    internal static string Table(IEnumerable<string> headers, IEnumerable<IEnumerable<string>> rows) {
        var html = new StringBuilder("<table>");
        var headerTexts = headers.ToList();
        if (headerTexts.Count > 0) html.Append("<tr>").Append(string.Concat(headerTexts.Select(h => "<th>" + WebUtility.HtmlEncode(h) + "</th>"))).Append("</tr>");
        foreach (var row in rows) html.Append("<tr>").Append(string.Concat(row.Select(c => "<td>" + WebUtility.HtmlEncode(c) + "</td>"))).Append("</tr>");
        return html.Append("</table>").ToString();
    }

    /// <summary>Writes a UTF-8 page with the given body to the stream.</summary>
    internal static void WritePage(Stream stream, string body) {
        var page = "<html><head><meta charset=\"utf-8\"><style type=\"text/css\">table { border-collapse: collapse; } th, td { border: 1px solid #a0a0a0; padding: 2px 4px; }</style></head>"
            + "<body style=\"margin: 0\">" + body + "</body></html>";
        var bytes = Encoding.UTF8.GetBytes(page);
        stream.Write(bytes, 0, bytes.Length);
    }
}
