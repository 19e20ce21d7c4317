// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the paper trays.
namespace Microsoft.Office.Interop.Word
{
    public enum WdPaperTray
    {
        wdPrinterDefaultBin
    }
}
