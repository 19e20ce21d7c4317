// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the file formats a workbook is saved in.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143
    }
}
