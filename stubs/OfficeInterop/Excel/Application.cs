// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the Excel application as a running
// instance is referred to.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application : _Application
    {
    }
}
