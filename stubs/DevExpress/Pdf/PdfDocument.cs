// Stand-in for DevExpress (DevExpress.Pdf.PdfDocument): a loaded document, its pages and an attached invoice.
using System.Collections.Generic;

namespace DevExpress.Pdf;

public class PdfDocument {
    internal PdfDocument(IList<PdfPage> pages) => Pages = pages;

    public IList<PdfPage> Pages { get; }

    internal byte[] ZugferdInvoice { get; private set; }

    /// <summary>The stand-in keeps the invoice with the document; it is not written into the PDF.</summary>
    public void AttachZugferdInvoice(byte[] invoice, PdfZugferdVersion version, PdfZugferdConformanceLevel conformanceLevel) => ZugferdInvoice = invoice;
}
