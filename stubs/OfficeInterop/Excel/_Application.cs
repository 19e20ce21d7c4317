// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the Excel application.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        string Version { get; }
    }
}
