// Stands in for CefSharp (CefSharp.WinForms.ChromiumWebBrowser): a plain control with no browser behind it; no page
// is loaded, so it shows nothing and scripts waiting for a loaded page never run.
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        /// <summary>The address last asked for.</summary>
        public string Address { get; private set; }

        public void Load(string url)
        {
            Address = url;
        }
    }
}
