// Stand-in for DevExpress (DevExpress.Pdf.PdfZugferdVersion): the ZUGFeRD version of an attached invoice.
namespace DevExpress.Pdf;

public enum PdfZugferdVersion {
    Version1,
    Version2,
    Version23
}
