// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the members of a document.
namespace Microsoft.Office.Interop.Word
{
    public interface _Document
    {
        void Save();

        void Close(object saveChanges = null, object originalFormat = null, object routeDocument = null);

        Range Range(object start = null, object end = null);
    }
}
