// Stands in for CefSharp (CefSharp.WebBrowserExtensions): the stand-in browser loads no page, so a script that
// waits for a loaded page is never run.
using CefSharp.WinForms;

namespace CefSharp
{
    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsyncWhenPageLoaded(this ChromiumWebBrowser browser, string script, bool oneTime = true)
        {
        }
    }
}
