// Stand-in for DevExpress (DevExpress.Pdf.PdfDocumentArea): an area of a page (page numbers start at 1).
namespace DevExpress.Pdf;

public class PdfDocumentArea {
    public PdfDocumentArea(int pageNumber, PdfRectangle area) => PageNumber = pageNumber;

    public int PageNumber { get; }
}
