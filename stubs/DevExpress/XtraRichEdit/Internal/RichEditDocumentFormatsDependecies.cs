// Stand-in for DevExpress (DevExpress.XtraRichEdit.Internal.RichEditDocumentFormatsDependecies): the formats a document model reads and writes (RTF and plain text).

namespace DevExpress.XtraRichEdit.Internal;

public class RichEditDocumentFormatsDependecies {
    public static RichEditDocumentFormatsDependecies CreateDocumentFormatsDependecies() => new RichEditDocumentFormatsDependecies();
}
