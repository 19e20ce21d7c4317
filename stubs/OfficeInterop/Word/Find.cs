// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the search of a selection.
namespace Microsoft.Office.Interop.Word
{
    public interface Find
    {
    }
}
