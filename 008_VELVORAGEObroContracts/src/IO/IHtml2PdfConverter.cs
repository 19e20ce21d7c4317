namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Turns a file into a PDF and returns the path of the PDF.
    /// </summary>
    public interface IHtml2PdfConverter
    {
        string ConvertHtmlToPdf(string srcDatei, string destDirectory = null, bool landscape = false);
    }
}
