// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a started Excel, which stays hidden.
namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : _Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
    }
}
