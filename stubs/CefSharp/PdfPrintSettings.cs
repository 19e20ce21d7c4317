// Stands in for CefSharp (CefSharp.PdfPrintSettings): plain; how a page is printed to PDF.
namespace CefSharp
{
    public class PdfPrintSettings
    {
        public bool Landscape { get; set; }
    }
}
