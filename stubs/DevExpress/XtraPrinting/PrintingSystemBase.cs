// Stand-in for DevExpress (DevExpress.XtraPrinting.PrintingSystemBase): plain Windows Forms, no look and feel of its own.
using System.IO;

namespace DevExpress.XtraPrinting;

/// <summary>
/// Holds the pages that its links create and writes them as a PDF with PDFsharp: each image
/// brick is placed on the page at its place, scaled into its rectangle.
/// </summary>
public class PrintingSystemBase : Component {
    internal List<BrickGraphics> Pages { get; } = new List<BrickGraphics>();
    public XtraPageSettings PageSettings { get; } = new XtraPageSettings();
    public LinkCollection Links { get; }
    public PrintingSystemBase() { Links = new LinkCollection(this); }
    public event ChangeEventHandler AfterChange;
    public void ExportToPdf(string filePath) { using var stream = File.Create(filePath); ExportToPdf(stream); }
    public void ExportToPdf(Stream stream) {
        var document = new PdfSharp.Pdf.PdfDocument();
        foreach (var bricks in Pages.DefaultIfEmpty(new BrickGraphics())) {
            var page = document.AddPage();
            page.Width = PdfSharp.Drawing.XUnit.FromPoint(PageSettings.PageSize.Width * 0.72);
            page.Height = PdfSharp.Drawing.XUnit.FromPoint(PageSettings.PageSize.Height * 0.72);
            using var graphics = PdfSharp.Drawing.XGraphics.FromPdfPage(page);
            foreach (var (brick, rect) in bricks.Bricks) {
                if (!(brick is ImageBrick imageBrick) || imageBrick.Image == null) continue;
                using var imageStream = new MemoryStream();
                imageBrick.Image.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                imageStream.Position = 0;
                var image = PdfSharp.Drawing.XImage.FromStream(imageStream);
                var target = Fit(imageBrick, rect);
                // Page pixels at 96 dpi to points, from the top left margin.
                graphics.DrawImage(image, PageSettings.Margins.Left * 0.72 + target.X * 0.75, PageSettings.Margins.Top * 0.72 + target.Y * 0.75, target.Width * 0.75, target.Height * 0.75);
            }
        }
        document.Save(stream, false);
    }
    static RectangleF Fit(ImageBrick brick, RectangleF rect) {
        if (brick.SizeMode != ImageSizeMode.ZoomImage && brick.SizeMode != ImageSizeMode.Squeeze) return rect;
        var scale = Math.Min(rect.Width / brick.Image.Width, rect.Height / brick.Image.Height);
        if (brick.SizeMode == ImageSizeMode.Squeeze) scale = Math.Min(scale, 1);
        return new RectangleF(rect.X, rect.Y, brick.Image.Width * scale, brick.Image.Height * scale);
    }
}
