/*
 * Holds the user dialogs for archiving or deleting the orders of a list together with their
 * addresses: one confirmation question and several info messages. The communicator is lazy, so it
 * is first resolved when a dialog is shown.
 */
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragsfilterUserCommunication : IAuftragsfilterUserCommunication
	{
        private readonly Lazy<IUserCommunicator> user;

        public AuftragsfilterUserCommunication(Lazy<IUserCommunicator> user)
        {
            this.user = user;
        }

        /// <summary>
        /// Returns the user's answer to the warning. The verb depends on isArchivieren; for
        /// example, true asks whether the orders should be archived, false whether they should be
        /// deleted.
        /// </summary>
        public bool ShouldProcess(bool isArchivieren)
        {
            string aufgabeText = GetAufgabeText(isArchivieren);
            bool frage = user.Value.Question(
                "Warnung",
                "Sollen die Aufträge der Liste sowie deren Adressen wirklich " + aufgabeText + " werden?");
            return frage;
        }

		public void UserInfoMissingPermission()
		{
            user.Value.Info(
				"Aufträge/Adressen archivieren",
                "Ihnen fehlt die Berechtigung Aufträge oder Adressen zu archivieren!");
		}

		public void UserInfoAufträgeAdressenArchiviert(int aufträgeAnzahl, int adressenAnzahl)
		{
			// The counts come from the order and address updates of an archiving run.
			user.Value.Info("Aufträge/Adressen archivieren", $"{aufträgeAnzahl} Aufträge und {adressenAnzahl} Adressen wurden archiviert.");
		}

		public void UserInfoAufträgeAdressenGelöscht()
		{
			user.Value.Info("Aufträge/Adressen löschen", "Die Aufträge der Liste sowie deren Adressen wurden gelöscht.");
		}

		private string GetAufgabeText(bool isArchivieren)
		{
			if (isArchivieren)
			{
				return "archiviert";
			}
			else
			{
				return "gelöscht";
			}
		}
	}
}
