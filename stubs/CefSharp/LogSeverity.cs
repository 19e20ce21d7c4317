// Stands in for CefSharp (CefSharp.LogSeverity): plain; how much the browser logs.
namespace CefSharp
{
    public enum LogSeverity
    {
        Disable
    }
}
