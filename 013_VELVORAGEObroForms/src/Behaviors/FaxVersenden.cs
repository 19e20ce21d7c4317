using System.Diagnostics;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class FaxVersenden
    {
        public static Bitmap Icon => Icons16.Fax_blue_16x16;

        public bool CanSend(string nummer)
        {
            return !string.IsNullOrWhiteSpace(nummer);
        }

        /// <summary>
        /// Opens a fax to the number in the program that handles fax: addresses.
        /// </summary>
        public void Send(string nummer)
        {
            Process.Start("fax:" + nummer.Trim());
        }

        public static ICommand CreateCommand(string nummer)
        {
            var fax = new FaxVersenden();
            // The number is fixed when the command is created; the command parameter is ignored.
            return new DefaultCommand(o => fax.Send(nummer), o => fax.CanSend(nummer));
        }
    }
}
