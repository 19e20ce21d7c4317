// Stand-in for DevExpress (DevExpress.Pdf.PdfDocumentProcessor): opens, changes and saves a PDF through PDFsharp;
// it renders nothing, so of a page's images it finds those stored as JPEG streams.
using System.IO;
using PdfSharp.Pdf.IO;
using SharpPdf = PdfSharp.Pdf;

namespace DevExpress.Pdf;

public class PdfDocumentProcessor : IDisposable {
    private SharpPdf.PdfDocument pdf;

    public PdfDocument Document { get; private set; }

    public void LoadDocument(string fileName) {
        pdf = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
        Document = new PdfDocument(pdf);
    }

    public IList<Bitmap> GetImages(PdfDocumentArea area) {
        var images = new List<Bitmap>();
        var xObjects = pdf.Pages[area.PageNumber - 1].Elements.GetDictionary("/Resources")?.Elements.GetDictionary("/XObject");
        if (xObjects == null)
            return images;
        foreach (var item in xObjects.Elements.Values) {
            if ((item as SharpPdf.Advanced.PdfReference)?.Value is SharpPdf.PdfDictionary image
                && image.Elements.GetName("/Subtype") == "/Image" && image.Elements.GetName("/Filter") == "/DCTDecode")
                images.Add(new Bitmap(new MemoryStream(image.Stream.Value)));
        }
        return images;
    }

    public void SaveDocument(string fileName) => pdf.Save(fileName);
    /// <summary>Printing needs the pages drawn, and the stand-in draws none: it reports that.</summary>
    public void Print(PdfPrinterSettings settings) => throw new NotSupportedException("Der interne PDF-Druck ist nicht verfügbar; bitte ein PDF-Programm zum Drucken einstellen.");

    public void Dispose() => pdf?.Dispose();
}
