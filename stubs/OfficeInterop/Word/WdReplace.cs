// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; how many hits a search replaces.
namespace Microsoft.Office.Interop.Word
{
    public enum WdReplace
    {
        wdReplaceNone = 0,
        wdReplaceOne = 1,
        wdReplaceAll = 2
    }
}
