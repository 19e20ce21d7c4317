// Stand-in for DevExpress (DevExpress.Pdf.PdfZugferdConformanceLevel): the profile of an attached invoice.
namespace DevExpress.Pdf;

public enum PdfZugferdConformanceLevel {
    Unknown,
    Minimum,
    BasicWL,
    Basic,
    Comfort,
    EN16931,
    Extended
}
