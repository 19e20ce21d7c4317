// Stands in for CefSharp (CefSharp.OffScreen.ChromiumWebBrowser): plain, no browser behind it; no page is loaded,
// so printing it to PDF writes no file and reports false.
using System;
using System.Threading.Tasks;

namespace CefSharp.OffScreen
{
    public class ChromiumWebBrowser : IDisposable
    {
        public ChromiumWebBrowser(string address)
        {
        }

        public Task WaitForInitialLoadAsync() => Task.CompletedTask;

        public Task<bool> PrintToPdfAsync(string path, PdfPrintSettings settings) => Task.FromResult(false);

        public void Dispose()
        {
        }
    }
}
