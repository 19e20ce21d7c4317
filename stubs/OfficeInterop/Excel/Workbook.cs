// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a workbook.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
    }
}
