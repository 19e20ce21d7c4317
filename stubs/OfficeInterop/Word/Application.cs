// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the Word application.
namespace Microsoft.Office.Interop.Word
{
    public interface Application : _Application
    {
    }
}
