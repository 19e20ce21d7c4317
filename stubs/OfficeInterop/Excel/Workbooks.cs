// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the open workbooks.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        public Workbook Open(string filename) => new Workbook();
        public Workbook Add(object template) => new Workbook();
    }
}
