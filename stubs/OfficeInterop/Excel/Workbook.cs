// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a workbook opened from a file.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        public Workbook(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public Sheets Sheets { get; } = new Sheets();
    }
}
