using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class RechnungStornieren
    {
        public static string Text => "Rechnung stornieren";

        public static Bitmap Icon => Icons16.Credit_Note_Remove_16x16;

        /// <summary>
        /// Opens the cancellation with the invoice whose id is the parameter.
        /// </summary>
        public static ICommand CreateCommand(IExecutor executor)
        {
            return new DefaultCommand(o => executor.Execute("Stornierung", o), o => o is int);
        }
    }
}
