// Stand-in for DevExpress (DevExpress.XtraRichEdit.DocumentFormat): the formats a document is loaded in.
namespace DevExpress.XtraRichEdit;

public enum DocumentFormat {
    Rtf,
    PlainText,
    Html
}
