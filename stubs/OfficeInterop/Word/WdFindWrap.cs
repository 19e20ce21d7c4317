// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; where a search goes on at the end of the document.
namespace Microsoft.Office.Interop.Word
{
    public enum WdFindWrap
    {
        wdFindStop = 0,
        wdFindContinue = 1,
        wdFindAsk = 2
    }
}
