/*
 * Supplies the images embedded in an RTF document to the CodeImageParserProvider base by loading
 * the file into a DevExpress document server.
 */
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.IO
{
    public class RtfImageExtractor : CodeImageParserProvider
    {
        string filePath;
        public RtfImageExtractor(string pdfFilePath)
        {
            filePath = pdfFilePath;
        }

        protected override IList<Image> GetImages()
        {
            List<Image> codeImages = new List<Image>();
            using (RichEditDocumentServer server = new RichEditDocumentServer())
            {
                server.LoadDocument(filePath, DocumentFormat.Rtf);
                // Each image is copied into a new Bitmap, so it stays usable after the server is
                // disposed; the caller owns these bitmaps.
                foreach (DocumentImage item in server.Document.Images)
                    codeImages.Add(new Bitmap(item.Image.NativeImage));
            }
            return codeImages;
        }
    }
}
