// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the selection of a Word window.
namespace Microsoft.Office.Interop.Word
{
    public interface Selection
    {
        int Start { get; set; }

        int End { get; set; }

        Document Document { get; }

        Find Find { get; }

        void PasteAndFormat(WdRecoveryType type);

        object WholeStory();

        void Copy();

        int HomeKey(ref object unit, ref object extend);
    }
}
