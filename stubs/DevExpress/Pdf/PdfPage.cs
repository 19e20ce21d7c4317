// Stand-in for DevExpress (DevExpress.Pdf.PdfPage): a page of a document.
namespace DevExpress.Pdf;

public class PdfPage {
    public PdfPage(PdfRectangle cropBox) => CropBox = cropBox;

    public PdfRectangle CropBox { get; }
}
