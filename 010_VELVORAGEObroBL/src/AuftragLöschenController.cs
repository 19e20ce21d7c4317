/*
 * Runs an order deletion as a sequence of steps that the caller drives. Init zeroes three static
 * counters and asks for confirmation. The caller then either deletes orders entirely through
 * DeleteAufträge or runs selected Delete* steps that remove single kinds of related data.
 * Exceptions go to HandleExexption. Finish chooses its summary by whether any partial step
 * reported processed orders, and LogInfo writes the database log entry.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Enums;

namespace VELVORA.GEObüro.BL
{
    public class AuftragLöschenController
    {
        private readonly IUserCommunicator communicator;
        public readonly AuftragLöscher AuftragLöscher;
        private readonly Func<int, string[]> getTechnischeDatenPfadeForAuftrag;
        private readonly Action<string> logInDatabase;
        /// <summary>
        /// These three counters are static and shared by every instance. Init resets them,
        /// DeleteAufträge sets the two deletion counts, and the partial steps raise
        /// ProcessedAufträgeCount.
        /// </summary>
        public static int ProcessedAufträgeCount;
        public static int DeletedAufträgeCount;
        public static int DeletedAbschnitteCount;

        public AuftragLöschenController(IUserCommunicator communicator, AuftragLöscher auftragLöscher, 
            Func<int,string[]> getTechnischeDatenPfadeForAuftrag, Action<string> logInDatabase)
        {
            this.logInDatabase = logInDatabase;
            this.getTechnischeDatenPfadeForAuftrag = getTechnischeDatenPfadeForAuftrag;
            AuftragLöscher = auftragLöscher;
            this.communicator = communicator;
        }

        /// <summary>
        /// Abschnitt ids are looked up for the filtered order set, but the logged order ids are the
        /// ids passed in. For ids [4, 7] with one Abschnitt 10 the text is "AuftragIDs 4, 7 und
        /// AbtschnittIds 10 wurden gelöscht". Without Abschnitte that middle part is empty.
        /// </summary>
        public void LogInfo(int[] ids)
        {
            var allIds = AuftragLöscher.GetFilteredAufträge(ids);
            var abschnittIdList = AuftragLöscher.GetAbschnittIdsFor(allIds);
            var abschnittIds = abschnittIdList.Length > 0 ? $" und AbtschnittIds {string.Join(", ", abschnittIdList)}" : string.Empty;
            logInDatabase("AuftragIDs " + string.Join(", ", ids) + abschnittIds + " wurden gelöscht");
        }

        /// <summary>
        /// Leaves ProcessedAufträgeCount untouched, so if only this step runs, Finish shows the
        /// deletion summary. The order count uses the filtered ids, while the Abschnitt count is
        /// looked up from the unfiltered Ids.
        /// </summary>
        public void DeleteAufträge(int[] Ids)
        {
            DeletedAufträgeCount = AuftragLöscher.GetFilteredAufträge(Ids).Length; // calc before deleting them
            DeletedAbschnitteCount = AuftragLöscher.GetAbschnittIdsFor(Ids).Length; // calc before deleting them
            AuftragLöscher.DeleteAufträge(Ids);
        }

        /// <summary>
        /// Stores the maximum over all steps, not a sum. For example, DeleteStammdaten returning 2
        /// and DeleteStunden returning 5 leave 5.
        /// </summary>
        private void SetProcessedAufträgeCount(int[] auftragsIds, Func<int[],int> execute)
        {
            ProcessedAufträgeCount = Math.Max(execute(auftragsIds), ProcessedAufträgeCount);
        }

        public void DeleteStammdaten(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteStammdaten);
        }

        public void DeleteVorgänge(int[] Ids, int? vorgangsartId)
        {
            SetProcessedAufträgeCount(Ids, (int[] auftragsIds) => AuftragLöscher.DeleteVorgänge(auftragsIds, vorgangsartId));
        }

        public void DeleteDokumente(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, (int[] auftragsIds) => AuftragLöscher.DeleteDokumente(auftragsIds, false));
        }

        public void DeleteFlurstücke(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteFlurstücke);
        }

        /// <summary>
        /// A lambda is needed because the DAL method takes the extra AdressenLöschenTyp argument,
        /// passed through unchanged.
        /// </summary>
        public void DeleteAdresszuordnungen(int[] Ids, AdressenLöschenTyp typ)
        {
            SetProcessedAufträgeCount(Ids, (int[] auftragsIds) => AuftragLöscher.DeleteAdressen(auftragsIds, typ));
        }

        public void DeleteAuftragslisten(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteAuftragslisten);
        }

        public void DeleteStunden(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteStunden);
        }

        public void DeleteNebenkosten(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, (int[] auftragsIds) => AuftragLöscher.DeleteNebenkosten(auftragsIds, false));
        }

        public void DeleteBemerkungen(int[] Ids, BemerkungenLöschenTyp typ)
        {
            SetProcessedAufträgeCount(Ids, (int[] auftragsIds) => AuftragLöscher.DeleteBemerkungen(auftragsIds, typ));
        }

        public void DeleteSchätzung(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteSchätzung);
        }

        public void DeleteGrafik(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteGrafik);
        }

        public void DeleteAktenwanderung(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteAktenwanderung);
        }

        public void DeleteTermine(int[] Ids)
        {
            // This step detaches Termine through DetachTermine rather than calling a delete
            // method.
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DetachTermine);
        }

        public void DeleteRechnungsansätze(int[] Ids)
        {
            SetProcessedAufträgeCount(Ids, AuftragLöscher.DeleteRechnungsansätze);
        }

        public void HandleExexption(Exception ex)
        {
            communicator.Error("Aufträge löschen", ex.Message, ex);
        }

        /// <summary>
        /// Any partial step that returned more than 0 selects the "verarbeitet" text, e.g. "5 von 8
        /// Aufträgen … wurden verarbeitet". Otherwise the deletion counts are shown, e.g. "3 von 4
        /// Aufträgen (inkl. 2 Abschnitten) wurden gelöscht".
        /// </summary>
        public void Finish(int[] ids)
        {
            if (IsDatenVerarbeitung())
                InfoAuftragVerarbeitung(ids);
            else
                InfoAuftragDelete(ids);
        }

        private Boolean IsDatenVerarbeitung()
        {
            return ProcessedAufträgeCount > 0;
        }

        private void InfoAuftragVerarbeitung(int[] ids)
        {
            communicator.Info("Aufträge löschen", $"Der Löschvorgang wurde erfolgreich durchgeführt:\n{ProcessedAufträgeCount} von {ids.Length} Aufträgen (ggf. inkl. ihrer Abschnitte) wurden verarbeitet.");
        }

        private void InfoAuftragDelete(int[] ids)
        {
            communicator.Info("Aufträge löschen", $"Der Löschvorgang wurde erfolgreich durchgeführt:\n{DeletedAufträgeCount} von {ids.Length} Aufträgen (inkl. {DeletedAbschnitteCount} Abschnitten) wurden gelöscht.");
        }

        /// <summary>
        /// The counters are reset before the dialog, so they are zero even if the user declines. A
        /// null confirmation becomes false.
        /// </summary>
        public Boolean Init()
        {
            ProcessedAufträgeCount = 0;
            DeletedAufträgeCount = 0;
            DeletedAbschnitteCount = 0;
            return communicator.WarningWithConfirmation("Auftrag löschen",
                "Nach Durchführung dieses Löschvorgangs können die gewählten und gelöschten Auftragsdaten\r\nund die damit verbundenen Daten nicht wiederhergestellt werden.",
                "Ich habe den Hinweis gelesen und verstanden.").GetValueOrDefault();
        }
    }
}
