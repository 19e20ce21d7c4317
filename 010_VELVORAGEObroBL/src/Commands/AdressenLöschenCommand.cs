using VELVORA.Ressource;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.BL.Commands
{
    /// <summary>
    /// Löscht des DataTable aus der Datenbank.
    /// </summary>
    public class AdressenLöschenCommand : ProcessSelectionCommand
    {
        //---------------------------------------------------------------

        /// <summary>
        /// Bezeichnung des Commands.
        /// </summary>
        public static string Text
        {
            // The ellipsis in the label points to a further dialog, such as a confirmation.
            get { return "Löschen..."; }
        }

        /// <summary>
        /// Icon des Commands.
        /// </summary>
        public static Bitmap Icon
        {
            // Icon shown next to the label.
            get { return Icons16.Contact_Delete_16x16; }
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="getSelection">Liefert die Auswahl.</param>
        /// <param name="löscheAdressen">MEthode der Form, die die Verarbeitung macht.</param>
        /// <param name="actionAfterSucess">Aktion, die bei nach der Verarbeeitung aufgerufen wird.</param>
        private AdressenLöschenCommand(Func<object, Core.Contracts.Data.ISelectableRows> getSelection, Func<int[], bool> löscheAdressen, Action actionAfterSucess)
            : base(getSelection, löscheAdressen, actionAfterSucess)
        {
        }
    }
}
