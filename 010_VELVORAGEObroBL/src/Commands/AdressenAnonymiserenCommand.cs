using VELVORA.Ressource;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.BL.Commands
{
    /// <summary>
    /// Anonymisiert Datensätze der Datenbank.
    /// </summary>
    public class AdressenAnonymiserenCommand : ProcessSelectionCommand
    {
        //---------------------------------------------------------------

        /// <summary>
        /// Bezeichnung des Commands.
        /// </summary>
        public static string Text
        {
            // Shown as the label for this command.
            get { return "Anonymisieren"; }
        }

        /// <summary>
        /// Icon des Commands.
        /// </summary>
        public static Bitmap Icon
        {
            // Icon shown next to the label.
            get { return Icons16.Contact_Clear16x16; }
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="getSelection">Liefert die Auswahl.</param>
        /// <param name="verarbeiteAdressen">Delegate für Verarbeitung.</param>
        /// <param name="actionAfterSucess">Aktion, die bei Erfolg ausgeführt wird.</param>
        private AdressenAnonymiserenCommand(Func<object, Core.Contracts.Data.ISelectableRows> getSelection, Func<int[], bool> verarbeiteAdressen, Action actionAfterSucess)
            : base(getSelection, verarbeiteAdressen, actionAfterSucess)
        {
        }
    }
}
