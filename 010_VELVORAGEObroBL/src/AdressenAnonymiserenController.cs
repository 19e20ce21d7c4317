/*
 * Asks the user to confirm before anonymising a set of address ids, then hands the ids to the
 * injected anonymiser. Errors are shown through the communicator instead of being thrown. LogInfo
 * is a separate step that writes the database log entry; the caller must invoke it, because
 * AnonymisiereAdressen does not.
 */
using System;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.BL
{
    public class AdressenAnonymiserenController
    {
        private readonly IUserCommunicator communicator;
        public readonly AdressenAnonymisierer adressenAnonymisierer;
        private readonly Action<string> logInDatabase;

        public AdressenAnonymiserenController(IDbConnector connector, IUserCommunicator communicator, AdressenAnonymisierer adressenAnonymisierer,
             Action<string> logInDatabase)

        {
            this.logInDatabase = logInDatabase;
            this.adressenAnonymisierer = adressenAnonymisierer;
            this.communicator = communicator;
        }

        /// <summary>
        /// Exactly one id gets the singular text. Any other count, including an empty array, gets
        /// the comma-joined plural text, e.g. [4, 9] gives "AdressIDs 4, 9 wurden anonymisiert.".
        /// </summary>
        public void LogInfo(int[] adressIds)
        {
            if (adressIds.Length == 1)
            {
                logInDatabase($"AdressID {adressIds[0]} wurde anonymisiert");
                return;
            }
            logInDatabase("AdressIDs " + string.Join(", ", adressIds) + " wurden anonymisiert.");
        }

        /// <summary>
        /// Returns true only if the user confirms and Anonymisiere completes. A declined question
        /// and a caught exception both end at the final return false. The prompt names the count
        /// only above one, e.g. 3 ids read "dieser 3 Adressen".
        /// </summary>
        public Boolean AnonymisiereAdressen(int[] adressIds)
        {
            if (communicator.Question("Adressen anonymisieren", "Durch die Anonymisierung dieser " +
                 (adressIds.Length > 1 ? adressIds.Length + " " : "") +
                 "Adresse" + (adressIds.Length > 1 ? "n" : "") + " gehen alle personenbezogenen Daten (Anschrift, Geburtstag, etc.) verloren.\nMöchten Sie fortfahren?"))
            {
                try
                {
                    adressenAnonymisierer.Anonymisiere(adressIds);
                    return true;
                }
                catch (Exception e)
                {
                    communicator.Error("Adressen anonymisieren", e.Message, e);
                }
            }
            return false;
        }
    }
}
