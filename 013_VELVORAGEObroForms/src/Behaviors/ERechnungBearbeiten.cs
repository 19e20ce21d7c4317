/*
 * Command that opens an e-invoice for editing. It is enabled only when the parameter is an int and
 * the caller reports an e-invoice process type, so the cast in the execute delegate holds.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class ERechnungBearbeiten
    {
        public static string Text => "E-Rechnung bearbeiten...";

        public static Bitmap Icon => Icons16.Dokument_erneut_bearbeiten_16x16;

        public static ICommand CreateCommand(Action<int> editERechnung, Func<bool> isERechnungVorgangsart)
        {
            return new DefaultCommand(o =>
            {
                editERechnung((int)o);
            }, o => (o is int) && isERechnungVorgangsart());
        }
    }
}
