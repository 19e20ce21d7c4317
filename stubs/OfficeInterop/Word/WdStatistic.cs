// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the counted statistics.
namespace Microsoft.Office.Interop.Word
{
    public enum WdStatistic
    {
        wdStatisticPages = 2
    }
}
