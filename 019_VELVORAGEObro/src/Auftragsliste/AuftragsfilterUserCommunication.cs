/*
 * Shows the archive/delete workflow's confirmation and result messages as dialogs on a lazily
 * resolved user communicator. The confirmation question changes its verb according to
 * isArchivieren. The info methods use fixed titles, and the archive result reports the counts it
 * is given.
 */
using System;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragsfilterUserCommunication : IAuftragsfilterUserCommunication
    {
        private readonly Lazy<IUserCommunicator> user;

        /// <summary>
        /// Because the communicator is Lazy, it is resolved only when the first message is shown.
        /// </summary>
        public AuftragsfilterUserCommunication(Lazy<IUserCommunicator> user)
        {
            this.user = user;
        }

        public bool ShouldProcess(bool isArchivieren)
        {
            var text = $"Sollen die Aufträge der Liste sowie deren Adressen wirklich {GetAufgabeText(isArchivieren)} werden?";

            // The communicator's answer is returned unchanged as the result.
            return user.Value.Question("Warnung", text, true);
        }
        
        public void UserInfoMissingPermission()
        {
            user.Value.Info("Aufträge/Adressen archivieren", "Ihnen fehlt die Berechtigung Aufträge oder Adressen zu archivieren!");            
        }

        public void UserInfoAufträgeAdressenArchiviert(int aufträgeAnzahl, int adressenAnzahl)
        {
            user.Value.Info("Aufträge/Adressen archivieren", $"{aufträgeAnzahl} Aufträge und {adressenAnzahl} Adressen wurden archiviert.");
        }

        public void UserInfoAufträgeAdressenGelöscht()
        {
            user.Value.Info("Aufträge/Adressen löschen", "Die Aufträge der Liste sowie deren Adressen wurden gelöscht.");
        }

        /// <summary>
        /// Supplies the past participle inserted into the ShouldProcess question: "archiviert" for
        /// true, "gelöscht" otherwise.
        /// </summary>
        string GetAufgabeText(bool isArchivieren)
        {
            if (isArchivieren)
                return "archiviert";
            else
                return "gelöscht";
        }
    }
}
