// Stand-in for DevExpress (DevExpress.Pdf.PdfDocumentProcessor): a plain document processor; it counts the pages
// of a PDF and saves it back unchanged; it renders nothing, so it finds no images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.Pdf;

public class PdfDocumentProcessor : IDisposable {
    private byte[] content;

    public PdfDocument Document { get; private set; }

    public void LoadDocument(string fileName) {
        content = File.ReadAllBytes(fileName);
        string text = Encoding.GetEncoding(28591).GetString(content);
        // Pages are the objects of /Type /Page (not /Pages); each is given the first media box of the file, else A4.
        Match box = Regex.Match(text, @"/MediaBox\s*\[\s*([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s+([-\d.]+)\s*\]");
        var cropBox = box.Success
            ? new PdfRectangle(Number(box.Groups[1].Value), Number(box.Groups[2].Value), Number(box.Groups[3].Value), Number(box.Groups[4].Value))
            : new PdfRectangle(0, 0, 595, 842);
        int count = Regex.Matches(text, @"/Type\s*/Page(?![a-zA-Z])").Count;
        Document = new PdfDocument(Enumerable.Range(0, count).Select(_ => new PdfPage(cropBox)).ToList());
    }

    public IList<Bitmap> GetImages(PdfDocumentArea area) => new List<Bitmap>();

    public void SaveDocument(string fileName) => File.WriteAllBytes(fileName, content);

    public void Dispose() { }

    private static double Number(string text) => double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
}
