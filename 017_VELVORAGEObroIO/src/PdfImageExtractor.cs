/*
 * Collects every image in a PDF file by loading it with DevExpress PdfDocumentProcessor and asking
 * it for the images on each page, in page order. An empty document gives an empty list.
 */
using DevExpress.Pdf;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Extrahiert aus einer PDF-Datei die darin enthaltenen Bilder
    /// </summary>
    public class PdfImageExtractor : CodeImageParserProvider
    {
        private string filePath;

        public PdfImageExtractor( string pdfFilePath )
        {
            filePath = pdfFilePath;
        }

        protected override IList<Image> GetImages()
        {
            var imageList = new List<Image>();

            using ( PdfDocumentProcessor documentProcessor = new PdfDocumentProcessor() )
            {
                documentProcessor.LoadDocument( filePath );

                PdfDocument document = documentProcessor.Document;

                for ( int pageIndex = 0; pageIndex < document.Pages.Count; pageIndex++ )
                {
                    // PdfDocumentArea counts pages from 1, hence pageIndex + 1. Using the CropBox
                    // limits the search to each page's visible area.
                    PdfDocumentArea area = new PdfDocumentArea( pageIndex + 1, document.Pages[ pageIndex ].CropBox );

                    IList<Bitmap> images = documentProcessor.GetImages( area );

                    // The bitmaps are returned to the caller, while the processor is disposed when
                    // the using block ends.
                    imageList.AddRange( images );
                }
            }

            return imageList;
        }
    }
}
