// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; a part of a document.
namespace Microsoft.Office.Interop.Word
{
    public interface Range
    {
        string Text { get; set; }

        int Start { get; set; }

        int End { get; set; }

        object Delete(object unit = null, object count = null);

        void ExportFragment(string fileName, WdSaveFormat format);
    }
}
