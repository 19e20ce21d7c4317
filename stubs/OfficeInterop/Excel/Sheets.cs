// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the sheets of a workbook, by name.
namespace Microsoft.Office.Interop.Excel
{
    public class Sheets
    {
        public object this[object index] => new Worksheet();
    }
}
