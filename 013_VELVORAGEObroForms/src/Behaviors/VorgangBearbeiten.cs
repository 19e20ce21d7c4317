using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class VorgangBearbeiten
    {
        public static string Text => "Vorgang bearbeiten";

        public static Bitmap Icon => Icons16.Process_Edit_16x16;

        /// <summary>
        /// Opens the Vorgang whose id is the parameter; archived and invoice Vorgänge are not
        /// edited here.
        /// </summary>
        public static ICommand CreateCommand(IExecutor executor, Func<bool> isArchiviert, Func<bool> isRechnungsvorgang)
        {
            return new DefaultCommand(o => executor.Execute("GBVorgang", o), o => o is int && !isArchiviert() && !isRechnungsvorgang());
        }
    }
}
