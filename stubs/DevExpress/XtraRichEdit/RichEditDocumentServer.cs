// Stand-in for DevExpress (DevExpress.XtraRichEdit.RichEditDocumentServer): a plain document host that keeps the
// document as RTF text; no layout, rendering or other formats.
using System.IO;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit;

public class RichEditDocumentServer : IDisposable {
    public Document Document { get; } = new Document();

    /// <summary>The plain text of the document; setting it replaces the document by the text.</summary>
    public string Text {
        get { using (var box = new RichTextBox { Rtf = Document.Rtf }) return box.Text; }
        set {
            Document.Rtf = Document.EmptyRtf;
            Document.AppendText(value ?? string.Empty);
        }
    }

    /// <summary>Replaces the document by the text of the HTML: the tags are dropped, line and paragraph breaks kept.</summary>
    public string HtmlText {
        set {
            var html = System.Text.RegularExpressions.Regex.Replace(value ?? string.Empty, @"<\s*(br|/p|/div|/tr|/li)\b[^>]*>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            html = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", string.Empty);
            Text = System.Net.WebUtility.HtmlDecode(html);
        }
    }

    public string RtfText {
        get => Document.Rtf;
        set => Document.Rtf = value;
    }

    public void LoadDocument(string fileName, DocumentFormat format) => RtfText = File.ReadAllText(fileName, Encoding.Default);

    public void Dispose() { }
}
