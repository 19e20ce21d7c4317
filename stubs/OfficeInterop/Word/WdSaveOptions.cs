// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; what happens to changes on closing.
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0
    }
}
