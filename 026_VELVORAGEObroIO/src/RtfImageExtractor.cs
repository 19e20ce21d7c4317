/*
 * Loads a document as RTF and returns a bitmap copy of each embedded image for the base image
 * parser.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace VELVORA.GEObüro.IO
{
	public class RtfImageExtractor : CodeImageParserProvider
	{
		private string filePath;

		public RtfImageExtractor(string pdfFilePath)
		{
			this.filePath = pdfFilePath;
		}

		protected override IList<Image> GetImages()
		{
			List<Image> images = new List<Image>();

			using (RichEditDocumentServer reds = new RichEditDocumentServer())
			{
				reds.LoadDocument(filePath, DocumentFormat.Rtf);
				foreach (DocumentImage image in reds.Document.Images)
				{
					// Copies each image into a new Bitmap, so it does not depend on the document
					// server that is disposed afterward.
					images.Add(new Bitmap(image.Image.NativeImage));
				}
			}
			return images;
		}
	}
}
