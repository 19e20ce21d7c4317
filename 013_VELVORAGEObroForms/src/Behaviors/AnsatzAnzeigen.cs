/*
 * Menu command that runs the executor's "GBAbrechnungsmodule" action with the command parameter.
 * It is enabled only when the executor allows "#Rechnungsdaten" and the parameter is an int.
 */
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AnsatzAnzeigen
    {
        public static string Text => "Ansatz anzeigen";

        public static Bitmap Icon => Icons16.Ansatz_anzeigen_16x16;

        public static ICommand CreateCommand(IExecutor executor)
        {
            return new DefaultCommand(o => executor.Execute("GBAbrechnungsmodule", o),
                o => executor.CanExecute("#Rechnungsdaten") && o is int);
        }
    }
}
