// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the window states.
namespace Microsoft.Office.Interop.Word
{
    public enum WdWindowState
    {
        wdWindowStateNormal, wdWindowStateMaximize, wdWindowStateMinimize
    }
}
