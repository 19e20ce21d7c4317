/*
 * Extracts every image from every page of a PDF for CodeImageParserProvider, using the DevExpress
 * PdfDocumentProcessor.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Pdf;

namespace VELVORA.GEObüro.IO
{
    public class PdfImageExtractor : CodeImageParserProvider
    {
        private string filePath;

        public PdfImageExtractor(string pdfFilePath)
        {
            filePath = pdfFilePath;
        }

        protected override IList<Image> GetImages()
        {
            List<Image> result = new List<Image>();
            // The processor is disposed once all pages are read; the collected images are returned
            // afterwards.
            using (var docProcessor = new PdfDocumentProcessor())
            {
                docProcessor.LoadDocument(filePath);
                var doc = docProcessor.Document;
                for (int i = 0; i < doc.Pages.Count; i++)
                {
                    // Page numbers here are one-based, so index i is page i + 1; the crop box
                    // covers the page's visible area.
                    var area = new PdfDocumentArea(i + 1, doc.Pages[i].CropBox);
                    var images = docProcessor.GetImages(area);
                    result.AddRange(images);
                }
            }
            return result;
        }
    }
}
