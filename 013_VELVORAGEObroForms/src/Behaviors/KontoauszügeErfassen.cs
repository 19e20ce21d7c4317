using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class KontoauszügeErfassen
    {
        public static string Text => "Kontoauszüge erfassen";

        public static Bitmap Icon => Icons16.Statement_View_16x16;

        /// <summary>
        /// Opens the bank statement entry for the invoice whose id is the parameter, as long as
        /// the invoice's Vorgang has no end.
        /// </summary>
        public static ICommand CreateCommand(IExecutor executor, Func<bool?> existEnde)
        {
            return new DefaultCommand(o => executor.Execute("Kontoauszüge", o), o => o is int && existEnde() != true);
        }
    }
}
