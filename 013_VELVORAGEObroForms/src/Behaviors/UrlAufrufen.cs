using System.Diagnostics;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class UrlAufrufen
    {
        public static Bitmap Icon => Icons16.Internet_Link_16x16;

        public bool CanCall(string url)
        {
            return !string.IsNullOrWhiteSpace(url);
        }

        /// <summary>
        /// Opens the address in the browser; one without a scheme ("www.example.de") is taken as
        /// http.
        /// </summary>
        public void Call(string url)
        {
            url = url.Trim();
            Process.Start(url.Contains("://") ? url : "http://" + url);
        }

        public static ICommand CreateCommand(string url)
        {
            var aufruf = new UrlAufrufen();
            // The address is fixed when the command is created; the command parameter is ignored.
            return new DefaultCommand(o => aufruf.Call(url), o => aufruf.CanCall(url));
        }
    }
}
