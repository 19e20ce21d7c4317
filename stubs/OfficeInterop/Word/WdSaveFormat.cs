// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the formats a document is saved in.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatPDF,
        wdFormatRTF
    }
}
