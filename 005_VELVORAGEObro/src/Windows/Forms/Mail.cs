using System;
using System.Diagnostics;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Opens a new mail in the user's mail program through a mailto link.
    /// </summary>
    public class Mail
    {
        /// <summary>
        /// Subject and text are escaped for the link, so line breaks and umlauts reach the mail
        /// program as typed.
        /// </summary>
        public void To(string to, string subject, string body)
        {
            Process.Start(CreateMailtoLink(to, subject, body));
        }

        public static string CreateMailtoLink(string to, string subject, string body)
        {
            return "mailto:" + to
                + "?subject=" + Uri.EscapeDataString(subject ?? string.Empty)
                + "&body=" + Uri.EscapeDataString(body ?? string.Empty);
        }
    }
}
