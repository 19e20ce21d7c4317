using CefSharp.WinForms;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Creates the embedded browser of the start page, filling its host.
    /// </summary>
    public static class ChromiumWebBrowserFactory
    {
        public static ChromiumWebBrowser Create(string address)
        {
            return new ChromiumWebBrowser(address) { Dock = DockStyle.Fill };
        }
    }
}
