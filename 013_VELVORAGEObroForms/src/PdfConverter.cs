/*
 * Creates a PDF from a source file and returns the path where the PDF is expected. HTML sources go
 * to the lazily created HTML converter. Any other source goes to PdfCreator, which prints it
 * through the PDFCreator printer and waits for the file to appear.
 */
namespace VELVORA.GEObüro.Forms
{
    using VELVORA.Core.IO;
    using VELVORA.GEObüro.Contracts.IO;
    using System;
    using System.IO;

    /// <summary>
    /// Stellt alle Methoden zur Konvertierung von Html-Dateien zu Pdf-Dateien zur Verfügung.
    /// </summary>
    public class PdfConverter : IHtml2PdfConverter
    {
        /// <summary>
        /// Lazy, so the HTML converter is only built when an HTML source is converted.
        /// </summary>
        private Lazy<HtmlConverter> htmlConverter;

        public PdfConverter(Lazy<HtmlConverter> htmlConverter)
        {
            this.htmlConverter = htmlConverter;
        }

        public string ConvertHtmlToPdf(string srcDatei, string destDirectory = null, bool landscape = false)
        {
            if (!File.Exists(srcDatei))
            {
                throw new FileNotFoundException(string.Format("Die Datei \"{0}\" konnte nicht gefunden werden.", srcDatei));
            }

            if (destDirectory == null)
            {
                // By default, the PDF is written next to the source file.
                destDirectory = Path.GetDirectoryName(srcDatei);
            }

            // Only the file name of this path is kept: "C:\in\report.htm" with destDirectory
            // "D:\out" gives "D:\out\report.pdf".
            var destDatei = Path.ChangeExtension(srcDatei, ".pdf");
            var destFilePath = Path.Combine(destDirectory, Path.GetFileName(destDatei));

            if (FileExtension.IsHtml(srcDatei))
            {
                htmlConverter.Value.ConvertToPdf(srcDatei, destFilePath, landscape);
            }
            else
            {
                // Gets the full output path as its file argument; Path.Combine inside PdfCreator
                // returns a rooted second argument unchanged.
                CreatePdfByPdfCreator(srcDatei, destDirectory, destFilePath);
            }
            return destFilePath;
        }

        private void CreatePdfByPdfCreator(string srcDatei, string destDirectory, string destDatei)
        {
            try
            {
                using (var destPdfCreator = new PdfCreator(destDirectory, destDatei))
                {
                    if (!destPdfCreator.Print(srcDatei))
                    {
                        // Print returns false when no readable output file appeared before the
                        // PdfCreator cancel timer (20 seconds) ran out.
                        throw new ApplicationException("Fehler beim PDF erzeugen: Timeout");
                    }
                }
            }
            catch (NullReferenceException)
            {
                // PdfCreatorRegistry dereferences registry keys without null checks, so missing
                // PDFCreator settings surface as this exception and are rethrown with a
                // user-facing message.
                throw new NullReferenceException("Fehler beim PDF erzeugen: Zugriff verweigert. Bitte starten Sie den PDFCreator und versuchen es erneut.\r\n\r\n" +
                    PdfCreatorRegistry.ErrorPdfCreatorVersionText);
            }
        }
    }
}
