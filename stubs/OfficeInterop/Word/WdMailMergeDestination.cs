// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; where a mail merge sends its result.
namespace Microsoft.Office.Interop.Word
{
    public enum WdMailMergeDestination
    {
        wdSendToNewDocument = 0
    }
}
