// Stand-in for DevExpress (DevExpress.XtraRichEdit.RichEditDocumentServer): a plain document host that keeps the
// document as RTF text; no layout, rendering or other formats.
using System.IO;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit;

public class RichEditDocumentServer : IDisposable {
    public Document Document { get; } = new Document();

    /// <summary>Replaces the document by the plain text.</summary>
    public string Text {
        set {
            Document.Rtf = Document.EmptyRtf;
            Document.AppendText(value ?? string.Empty);
        }
    }

    public string RtfText {
        get => Document.Rtf;
        set => Document.Rtf = value;
    }

    public void LoadDocument(string fileName, DocumentFormat format) => RtfText = File.ReadAllText(fileName, Encoding.Default);

    public void Dispose() { }
}
