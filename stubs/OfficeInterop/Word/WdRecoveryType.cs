// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; how pasted content is formatted.
namespace Microsoft.Office.Interop.Word
{
    public enum WdRecoveryType
    {
        wdPasteDefault = 0,
        wdFormatOriginalFormatting = 16
    }
}
