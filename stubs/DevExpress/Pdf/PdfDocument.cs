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
    /// The files embedded in the document: the name tree /Names /EmbeddedFiles of its catalog, read afresh on each call.
    /// </summary>
    public IList<PdfFileAttachment> FileAttachments {
        get {
            var attachments = new List<PdfFileAttachment>();
            var tree = pdf.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles");
            if (tree != null)
                CollectAttachments(tree, attachments);
            return attachments;
        }
    }

    private static void CollectAttachments(SharpPdf.PdfDictionary node, List<PdfFileAttachment> attachments) {
        var kids = node.Elements.GetArray("/Kids");
        for (int i = 0; kids != null && i < kids.Elements.Count; i++)
            CollectAttachments(kids.Elements.GetDictionary(i), attachments);
        // The leaf array holds pairs of name and file specification.
        var names = node.Elements.GetArray("/Names");
        for (int i = 0; names != null && i + 1 < names.Elements.Count; i += 2) {
            var spec = names.Elements.GetDictionary(i + 1);
            var file = spec?.Elements.GetDictionary("/EF")?.Elements.GetDictionary("/F");
            if (file?.Stream == null)
                continue;
            string name = spec.Elements.GetString("/UF");
            if (string.IsNullOrEmpty(name))
                name = spec.Elements.GetString("/F");
            attachments.Add(new PdfFileAttachment(name, file.Stream.UnfilteredValue));
        }
    }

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
