/*
 * Builds the menu command, with its text and icon, that hands a Grenztermine selection to an
 * IExecutor when the caller reports it as an on-site appointment.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class VorOrtTerminAnzeigen
    {
        public static string Text => "Vor-Ort-Termin anzeigen";

        public static Bitmap Icon => Icons16.Aktuelle_Termine_16x16;

        /// <summary>
        /// Opens the on-site appointments at the Vorgang and date the parameter names.
        /// </summary>
        public static ICommand CreateCommand(IExecutor executor, Func<bool> isVorOrtTermin)
        {
            // The command is enabled only for a GrenztermineSelectEventArgs parameter while
            // isVorOrtTermin returns true; running it passes that same argument to the executor's
            // "Grenztermine" entry.
            return new DefaultCommand(o => executor.Execute("Grenztermine", o), o => o is GrenztermineSelectEventArgs && isVorOrtTermin());
        }
    }
}
