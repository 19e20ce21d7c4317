using CefSharp;
using CefSharp.OffScreen;
using System;

namespace VELVORA.GEObüro.Forms
{
    /// <summary>
    /// Prints a web page to a PDF file with the embedded browser.
    /// </summary>
    public class HtmlConverter
    {
        public void ConvertToPdf(string htmlDatei, string pdfDatei, bool landscape)
        {
            using var browser = new ChromiumWebBrowser(new Uri(htmlDatei).AbsoluteUri);
            browser.WaitForInitialLoadAsync().Wait();
            if (!browser.PrintToPdfAsync(pdfDatei, new PdfPrintSettings { Landscape = landscape }).Result)
            {
                throw new ApplicationException($"Die Datei \"{htmlDatei}\" konnte nicht als PDF gedruckt werden.");
            }
        }
    }
}
