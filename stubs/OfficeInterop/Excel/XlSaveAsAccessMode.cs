// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; how a saved workbook is shared.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }
}
