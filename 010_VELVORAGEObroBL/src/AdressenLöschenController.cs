/*
 * Wraps an address deletion in steps that the caller drives. Init resets the shared counter and
 * asks for confirmation. The caller then runs the Delete* steps it needs, routes any exception to
 * HandleExexption, and calls Finish to report the result. Each step forwards the ids to a method
 * of the injected AdressenLöscher and records its returned count in one static field, so the
 * counter is shared by all instances.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.BL
{
    public class AdressenLöschenController
    {
        private readonly IUserCommunicator communicator;
        public readonly AdressenLöscher AdressenLöscher;
        private readonly Action<string> logInDatabase;
        /// <summary>
        /// Static, so concurrent or overlapping runs in the same process overwrite each other's
        /// count. Only Init resets it to zero.
        /// </summary>
        public static int DeletedItemsCount;

        public AdressenLöschenController(IDbConnector connector, IUserCommunicator communicator, AdressenLöscher adressenLöscher,
             Action<string> logInDatabase)

        {
            this.logInDatabase = logInDatabase;
            AdressenLöscher = adressenLöscher;
            this.communicator = communicator;
        }

        public void LogInfo(int[] adressIds)
        {
            if (adressIds.Length == 1)
            {
                logInDatabase($"AdressID {adressIds[0]} wurde gelöscht");
                return;
            }
            logInDatabase("AdressIDs " + string.Join(", ", adressIds) + " wurden gelöscht.");
        }

        /// <summary>
        /// Keeps the largest count returned by any step so far rather than a sum. For example,
        /// DeleteAdressen returning 3 and DeleteRechnungen returning 5 leave 5.
        /// </summary>
        private void SetDeletedItemsCount(int[] Ids, Func<int[], int> func)
        {
            DeletedItemsCount = Math.Max(func(Ids), DeletedItemsCount);
        }

        public void DeleteAdressen(int[] Ids)
        {
            SetDeletedItemsCount(Ids, AdressenLöscher.DeleteAdressen);
        }

        public void DeleteRechnungen(int[] ids)
        {
            SetDeletedItemsCount(ids, AdressenLöscher.DeleteRechnungenFrom);
        }

        public void DeleteVorgänge(int[] ids)
        {
            // A lambda is needed here because DeleteVorgängeFrom takes an extra flag argument,
            // fixed to true, and so does not match Func<int[], int> directly.
            SetDeletedItemsCount(ids, (int[] auftragIds) => AdressenLöscher.DeleteVorgängeFrom(auftragIds, true));
        }

        public void DeleteDokumente(int[] ids)
        {
            SetDeletedItemsCount(ids, AdressenLöscher.DeleteDokumenteFrom);
        }

        public void DeleteAdressNotizen(int[] ids)
        {
            SetDeletedItemsCount(ids, AdressenLöscher.DeleteAdressNotizenFrom);
        }

        public void DeleteExtras(int[] ids)
        {
            SetDeletedItemsCount(ids, AdressenLöscher.DeleteAdressExtrasFrom);
        }

        public void HandleExexption(Exception ex)
        {
            communicator.Error("Adressen löschen", ex.Message, ex);
        }

        public void Finish(int[] ids)
        {
            // Reports the stored maximum against the number of ids passed in, e.g. "5 von 8
            // Adressen wurden verarbeitet".
            communicator.Info("Adressen löschen", $"Der Löschvorgang wurde erfolgreich durchgeführt:\n{DeletedItemsCount} von {ids.Length} Adressen wurden verarbeitet.");
        }

        public Boolean Init()
        {
            // The counter is reset before the dialog, so it is zero even when the user cancels.
            DeletedItemsCount = 0;
            // A null confirmation result becomes false through GetValueOrDefault, so only an
            // explicit true lets the caller proceed.
            return communicator.WarningWithConfirmation("Adressen löschen", 
                 "Nach Durchführung dieses Löschvorgangs können die gewählten und gelöschten Adressdaten\r\n" +
                 "und die damit verbundenen Daten nicht wiederhergestellt werden.\r\n" +
                 "Von diesem Löschvorgang sind folgende Adressen ausgeschlossen:\r\n\r\n" +
                 "• Mitarbeiteradressen\r\n" +
                 "• Büroadressen\r\n" +
                 "• Adressen zu offenen Aufträgen",
                 "Ich habe den Hinweis gelesen und verstanden.").GetValueOrDefault();
        }
    }
}
