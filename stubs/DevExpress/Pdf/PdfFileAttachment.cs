// Stand-in for DevExpress (DevExpress.Pdf.PdfFileAttachment): a file embedded in a PDF, its name and content.
namespace DevExpress.Pdf;

public class PdfFileAttachment {
    internal PdfFileAttachment(string fileName, byte[] data) {
        FileName = fileName;
        Data = data;
    }

    public string FileName { get; }

    public byte[] Data { get; }
}
