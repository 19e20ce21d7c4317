/*
 * Asks the user to confirm archiving a set of address ids, then passes them to the injected
 * archiver. Any exception is shown through the communicator. LogInfo writes the database log entry
 * as a separate call that ArchiviereAdressen does not make itself.
 */
using System;
using System.Linq;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.BL
{
    public class AdressenArchivierenController
    {
        private readonly IUserCommunicator communicator;
        public readonly AdressenArchivierer adressenArchivierer;
        private readonly Action<string> logInDatabase;

        public AdressenArchivierenController(IDbConnector connector, IUserCommunicator communicator, AdressenArchivierer adressenArchivierer,
             Action<string> logInDatabase)

        {
            this.logInDatabase = logInDatabase;
            this.adressenArchivierer = adressenArchivierer;
            this.communicator = communicator;
        }

        /// <summary>
        /// A single id logs the singular form. Every other length, empty included, logs the
        /// comma-joined plural form.
        /// </summary>
        public void LogInfo(int[] adressIds)
        {
            if (adressIds.Length == 1)
            {
                logInDatabase($"AdressID {adressIds[0]} wurde archiviert");
                return;
            }
            logInDatabase("AdressIDs " + string.Join(", ", adressIds) + " wurden archiviert.");
        }

        /// <summary>
        /// The question text depends on the count: 1 id gives "wird die Adresse archiviert", 4 ids
        /// give "werden 4 Adressen archiviert". The result is true only after a confirmed,
        /// exception-free Archiviere call; otherwise it is false.
        /// </summary>
        public Boolean ArchiviereAdressen(int[] adressIds)
        {
            if (communicator.Question("Adressen archivieren", "Durch den Vorgang " +
                 (adressIds.Length > 1 ? "werden " + adressIds.Length + " " : "wird die ") +
                 "Adresse" + (adressIds.Length > 1 ? "n" : "") + " archiviert.\nMöchten Sie fortfahren?"))
            {
                try
                {
                    adressenArchivierer.Archiviere(adressIds);
                    return true;
                }
                catch (Exception e)
                {
                    communicator.Error("Adressen archivieren", e.Message, e);
                }
            }
            return false;
        }
    }
}
