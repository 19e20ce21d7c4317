// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the format Word opens a file or data source in.
namespace Microsoft.Office.Interop.Word
{
    public enum WdOpenFormat
    {
        wdOpenFormatAuto = 0
    }
}
