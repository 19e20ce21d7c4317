// Stand-in for DevExpress (DevExpress.Pdf.PdfDocument): a loaded document and its pages.
using System.IO;
using SharpPdf = PdfSharp.Pdf;

namespace DevExpress.Pdf;

public class PdfDocument {
    private readonly SharpPdf.PdfDocument pdf;

    internal PdfDocument(SharpPdf.PdfDocument pdf) {
        this.pdf = pdf;
        Pages = pdf.Pages.Cast<SharpPdf.PdfPage>()
            .Select(page => new PdfPage(new PdfRectangle(page.MediaBox.X1, page.MediaBox.Y1, page.MediaBox.X2, page.MediaBox.Y2)))
            .ToList();
    }

    public IList<PdfPage> Pages { get; }

    /// <summary>
    /// Embeds the invoice XML as a file attachment under the name its version prescribes (ZUGFeRD 1:
    /// ZUGFeRD-invoice.xml, 2.0: zugferd-invoice.xml, from 2.1 on: factur-x.xml). PDF/A-3 metadata is not written.
    /// </summary>
    public void AttachZugferdInvoice(byte[] invoice, PdfZugferdVersion version, PdfZugferdConformanceLevel conformanceLevel) {
        string name = version == PdfZugferdVersion.Version1 ? "ZUGFeRD-invoice.xml"
            : version == PdfZugferdVersion.Version2 ? "zugferd-invoice.xml"
            : "factur-x.xml";
        pdf.AddEmbeddedFile(name, new MemoryStream(invoice));
    }
}
