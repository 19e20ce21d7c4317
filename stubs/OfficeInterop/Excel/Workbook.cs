// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a workbook.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout, object local) { }
    }
}
