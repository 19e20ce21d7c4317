// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the print ranges.
namespace Microsoft.Office.Interop.Word
{
    public enum WdPrintOutRange
    {
        wdPrintAllDocument, wdPrintSelection, wdPrintCurrentPage, wdPrintFromTo
    }
}
