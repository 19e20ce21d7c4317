/*
 * Creates a command that opens a new mail for a fixed address by starting a mailto: URI; the
 * address is captured when the command is created.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class EmailErzeugen
    {
        public static Bitmap Icon => Icons16.e_mail_16x16;

        public bool CanOpen(string mailAdresse)
        {
            // Null, empty or whitespace-only addresses disable the command.
            return !string.IsNullOrWhiteSpace(mailAdresse);
        }

        public void Open(string mailAdresse)
        {
            // Trimming drops surrounding whitespace before the address is appended to the scheme.
            Process.Start("mailto:" + mailAdresse.Trim());
        }

        public static ICommand CreateCommand(string mailAdresse)
        {
            var mail = new EmailErzeugen();
            return new DefaultCommand(o => mail.Open(mailAdresse), o => mail.CanOpen(mailAdresse));
        }
    }
}
