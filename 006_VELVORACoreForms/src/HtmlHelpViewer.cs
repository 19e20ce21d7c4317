using VELVORA.Core.Contracts;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class HtmlHelpViewer : IHelpViewer
    {
        private string tempPath;

        public HtmlHelpViewer()
        {
            var path = Path.GetDirectoryName(Application.ExecutablePath);
            HelpFile = Path.Combine(path, "Help", "Default.htm");
            tempPath = Path.GetTempPath();
        }

        string Url { get { return HelpFile; } }
        public string HelpFile { get; private set; }

        public void ShowHelp()
        {
            Show(Url);
        }

        Process Show(string pfad)
        {
            var userName = Environment.UserName;
            // One file per user name, so each call overwrites the same page.
            var helpFile = Path.Combine(tempPath, "Help_" + userName + ".htm");
            var forwardSlashes = pfad.Replace(@"\", @"/");
            var helpurl = "file:///" + forwardSlashes;
            var htmlHelpContents = "<body onload=\"setTimeout(location.href='" + helpurl + "', 2000)\"></body>";
            File.WriteAllText(helpFile, htmlHelpContents, Encoding.Default);
            return Process.Start(helpFile);
        }

        public void ShowHelpPage(string uri)
        {
            var forwardSlashes= uri.Replace(@"\", @"/");
            var page = Url + "#" + forwardSlashes;
            Show(page);
        }
    }
}
