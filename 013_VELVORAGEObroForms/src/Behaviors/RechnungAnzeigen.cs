/*
 * Supplies the caption, icon and command that open an invoice through the executor.
 */
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class RechnungAnzeigen
    {
        public static string Text => "Rechnung anzeigen";

        public static Bitmap Icon => Icons16.Suche_Rechnung_16x16;

        /// <summary>
        /// Opens the invoice whose id is the parameter.
        /// </summary>
        public static ICommand CreateCommand(IExecutor executor)
        {
            // Any parameter that is not an int, null included, disables the command. The id is
            // passed on as the object it arrived as.
            return new DefaultCommand(o => executor.Execute("GBRechnung", o), o => o is int);
        }
    }
}
