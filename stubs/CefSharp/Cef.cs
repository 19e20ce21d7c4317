// Stands in for CefSharp (CefSharp.Cef): plain; the entry class of the browser library, named by the
// program's list of the components it ships (About dialog). No browser is started here.
namespace CefSharp
{
    public static class Cef
    {
    }
}
