using System.IO;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Acrobat
{
    /// <summary>
    /// Shows an HTML or PDF file, or HTML text, in a browser control.
    /// </summary>
    public class CefWebView : WebBrowser
    {
        public CefWebView(string fileName)
        {
            ScriptErrorsSuppressed = true;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                Navigate(fileName);
            }
        }

        public void SetHtml(string html)
        {
            DocumentText = html;
        }

        public void SetBlank()
        {
            Navigate("about:blank");
        }
    }
}
