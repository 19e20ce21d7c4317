using VELVORA.Ressource;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.BL.Commands
{
    /// <summary>
    /// Öffnet Datensätze der Datenbank.
    /// </summary>
    public class AdressenÖffnenCommand : ProcessSelectionCommand
    {
        //---------------------------------------------------------------

        /// <summary>
        /// Bezeichnung des Commands.
        /// </summary>
        public static string Text
        {
            // Shown as the label for this command.
            get { return "Öffnen"; }
        }

        /// <summary>
        /// Icon des Commands.
        /// </summary>
        public static Bitmap Icon
        {
            // Icon shown next to the label.
            get { return Icons16.Contact_16x16; }
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="getSelection">Liefert die Auswahl.</param>
        /// <param name="verarbeiteAdressen">Delegate für Verarbeitung.</param>
        /// <param name="actionAfterSucess">Aktion, die bei Erfolg ausgeführt wird.</param>
        private AdressenÖffnenCommand(Func<object, Core.Contracts.Data.ISelectableRows> getSelection, Func<int[], bool> verarbeiteAdressen, Action actionAfterSucess)
            : base(getSelection, verarbeiteAdressen, actionAfterSucess)
        {
        }
    }
}
