// Stand-in for DevExpress (DevExpress.XtraRichEdit.Model.DocumentModel): a document model that keeps the document as RTF text.
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.XtraRichEdit.Model;

public class DocumentModel : IDisposable {
    public DocumentModel(RichEditDocumentFormatsDependecies dependencies) { }
    internal string Rtf { get; set; } = "";
    public void Dispose() { }
}
