/*
 * Creates dunning letters for the selected list entries through one Schriftverkehr assistant. It
 * first checks that a dunning account and a non-negative fee are set and that at least one entry
 * is chosen. It then opens the assistant with the mahnrtf.mak macros, a Mahnung object and the
 * Rechnung template folder in front of the search path, and renders mahn{Stufe}.rtf for each
 * entry. The fields for the current entry, Vorgang and Mahnung carry data to the assistant's
 * transaction handlers, which fill and save the Vorgang and book non-zero dunning costs against
 * the invoice.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Mahnungen.Forms
{
    public class MahnungWriter : IMahnungWriter
    {
        private readonly IDbConnector connector;
        private readonly SchriftverkehrsManager schriftverkehrsManager;
        private readonly MahnlisteRepository mahnlisteRepository;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IGEObüroEinstellungen geobüroEinstellungen;
        private readonly IMahnInfo mahnInfo;
        private readonly ISettingsUI settingsUI;
        /// <summary>
        /// The mahnung object lives from CreateSchriftverkehrAssistent to
        /// CloseSchriftverkehrAssistent. currentVorgang and currentMahnlisteItem describe the entry
        /// being written and are read by the transaction handlers, so one batch must finish before
        /// another starts on the same writer.
        /// </summary>
        private Mahnung mahnung;
        private Vorgang currentVorgang;
        private IMahnlisteItem currentMahnlisteItem;
        private readonly Lazy<IGEObüroParameter> parameter;
        private Lazy<Control> control;

        public MahnungWriter(IDbConnector connector, SchriftverkehrsManager schriftverkehrsManager, MahnlisteRepository mahnlisteRepository, Lazy<IUserCommunicator> userCommunicator, 
            IGEObüroEinstellungen geobüroEinstellungen, IMahnInfo mahnInfo, ISettingsUI settingsUI, 
            Lazy<IGEObüroParameter> parameter, Lazy<Control> control)
        {
            this.control = control;
            this.parameter = parameter;
            this.connector = connector;
            this.schriftverkehrsManager = schriftverkehrsManager;
            this.mahnlisteRepository = mahnlisteRepository;
            this.userCommunicator = userCommunicator;
            this.geobüroEinstellungen = geobüroEinstellungen;
            this.mahnInfo = mahnInfo;
            this.settingsUI = settingsUI;
        }

        private bool CheckForValidMahnkontoAndMahngebühren()
        {
            string errorMessage = GetErrorMessage();
            if (errorMessage != null)
            {
                userCommunicator.Value.Error("Fehlerhafte Einstellungen!", errorMessage + "\nErstellung einer Mahnung ist nicht möglich.");
                settingsUI.ShowEinstellungen();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the settings are usable. The account is checked first, so when both
        /// are missing only the account message appears. A fee of 0 counts as defined; only a
        /// negative fee fails.
        /// </summary>
        private string GetErrorMessage()
        {
            string errorMessage = null;
            if (mahnInfo.MahnkontoInfo == null)
                errorMessage = "Mahnkonto ist nicht definiert";
            else if (mahnInfo.Mahngebühr < 0m)
                errorMessage = "Mahngebühren sind nicht definiert";
            return errorMessage;
        }

        /// <summary>
        /// The settings are checked before the selection, so a bad configuration opens the settings
        /// dialog even when nothing is selected.
        /// </summary>
        private bool CanWriteReminder(List<IMahnlisteItem> reminderItems)
        {
            if (!CheckForValidMahnkontoAndMahngebühren())
                return false;

            if (!reminderItems.Any())
            {
                userCommunicator.Value.Error("Nichts ausgewählt!", "Wählen sie zunächst mindestens einen Eintrag der Liste aus!");
                return false;
            }

            return true;
        }

        public void WriteReminders(List<IMahnlisteItem> reminderItems, bool voransicht)
        {
            if (!CanWriteReminder(reminderItems))
                return;

            // One assistant window serves every entry of the batch.
            GBSchriftverkehrAssistent mahnungAssistent = CreateSchriftverkehrAssistent();
            foreach (IMahnlisteItem reminderItem in reminderItems)
            {
                currentMahnlisteItem = reminderItem;

                bool writeResult = WriteReminder(mahnungAssistent, voransicht);
                // In der Voransicht wird die Mahnung nur als Beispiel für alle zu erstellende 
                // Mahnungen erstellt. Es wird deshalb nur einmal ausgeführt.
                if (voransicht)
                    break;

                if (!writeResult)
                    break;

                // Reached only after a successful non-preview write. A failed entry stays marked
                // and ends the loop, so the entries after it stay marked as well.
                reminderItem.Mahnen = false;
            }
            CloseSchriftverkehrAssistent(mahnungAssistent);
        }

        private bool WriteReminder(GBSchriftverkehrAssistent schriftverkehrsAssistent, bool voransicht)
        {
            // Points the assistant at the entry's order, its address and the cost-bearer address
            // type. It also prepares a fresh Vorgang of the entry's Vorgangsart for the
            // transaction handlers.
            schriftverkehrsAssistent.Auftrag.ID = currentMahnlisteItem.AuftragId;
            // Zwingend um zu verhindern, dass infolge der Schriftverkehrserstellung eine neue 
            // Korrenspondenznr. generiert wird. Die Korrespondenznr. wird generiert, wenn beim Start 
            // des Wordassistenten über Vorgang.Korrespondenznr die neue KorrNr zurückgegeben wird.
            schriftverkehrsAssistent.Auftrag.SetKorrespondenznr = false;
            schriftverkehrsAssistent.Adresse.ID = currentMahnlisteItem.AdressId;
            schriftverkehrsAssistent.Adresstyp = "Kostenträger";

            currentVorgang = new Vorgang(null);
            currentVorgang.VorgangsartId = currentMahnlisteItem.Vorgangsart;

            // The Mahnung object inside the assistant receives the entry's Vorgang ID, the
            // deadline taken from the new Vorgang and the three amounts.
            mahnung.ID = currentMahnlisteItem.VorgangsId;
            mahnung.SetLimit(currentVorgang.Frist);
            mahnung.SetBeträge(currentMahnlisteItem.Betrag, currentMahnlisteItem.Urbetrag, currentMahnlisteItem.Rest);

            // The template follows the dunning level, so Stufe 2 loads mahn2.rtf from the search
            // path. The result decides whether the batch goes on.
            return schriftverkehrsAssistent.DoRtfFile($"mahn{currentMahnlisteItem.Stufe}.rtf", voransicht);
        }

        private GBSchriftverkehrAssistent CreateSchriftverkehrAssistent()
        {
            GBSchriftverkehrAssistent schriftverkehrsAssistent = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(false, control.Value);
            schriftverkehrsAssistent.BeforeTransactionStarted += OnTransactionStart_SetVorgang;
            schriftverkehrsAssistent.BeforeTransactionCommit += OnTransactionCommit_SaveVorgang_StoreBuchung;

            schriftverkehrsAssistent.AddMacroFileFromInstall("mahnrtf.mak");
            // The Rechnung folder under the template path is searched before the assistant's
            // existing paths. The template path must end with a separator for the concatenation to
            // form a folder.
            schriftverkehrsAssistent.Suchpfad = geobüroEinstellungen.Vorlagenpfad + "Rechnung\\;" + schriftverkehrsAssistent.Suchpfad;

            // Created once per batch and reused; WriteReminder overwrites its ID, deadline and
            // amounts for each entry.
            mahnung = new Mahnung(schriftverkehrsAssistent);
            schriftverkehrsAssistent.AddObjekt(mahnung);
            schriftverkehrsAssistent.Show();

            return schriftverkehrsAssistent;
        }

        private void CloseSchriftverkehrAssistent(GBSchriftverkehrAssistent schriftverkehrsAssistent)
        {
            mahnung = null;
            schriftverkehrsAssistent.Close();
            schriftverkehrsAssistent.Dispose();
        }

        /// <summary>
        /// Fills the pending Vorgang from the assistant's IDs and the current entry; the
        /// assistant's DocumentID must convert to an int. The window title becomes, for example,
        /// "2. Mahnung N" for Stufe 2 and invoice number N.
        /// </summary>
        private void OnTransactionStart_SetVorgang(object o, EventArgs e)
        {
            GBSchriftverkehrAssistent gbSchriftverkehrAssistent = (GBSchriftverkehrAssistent)o;
            currentVorgang.AuftragId = gbSchriftverkehrAssistent.Auftrag.ID;
            currentVorgang.AdresseId = gbSchriftverkehrAssistent.Adresse.ID;
            // Nummer der Rechnung an die Mahnung binden!
            currentVorgang.Korrespondenznr = currentMahnlisteItem.RechnungsNummer;
            // Vorgängerbindung: Mahnung < Rechnung
            currentVorgang.VorgangÜbergeordnet = currentMahnlisteItem.VorgangsId;
            currentVorgang.DokumentId = Convert.ToInt32(gbSchriftverkehrAssistent.DocumentID);

            gbSchriftverkehrAssistent.Text = $"{currentMahnlisteItem.Stufe}. Mahnung {currentMahnlisteItem.RechnungsNummer}";
        }

        /// <summary>
        /// The Vorgang prepared at transaction start is saved before any fee booking is stored.
        /// </summary>
        private void OnTransactionCommit_SaveVorgang_StoreBuchung(object o, EventArgs e)
        {
            currentVorgang.Save();

            // Die Buchung der Mahngebühr kommt immer hinter die der jeweiligen Rechnung (ohne einen Einfluss auf RECHNUNG.Rest zu nehmen?).
            // Es kommen immer der Betrag, die Mahngebühren, das Bankkonto, das zwingend vorhanden sein muss sowie die Buchungsart aus
            // den hier analysierten Daten mit.
            if (mahnung.Mahnkosten != 0)
                StoreBuchung();
        }

        private void StoreBuchung()
        {
            var buchung = CreateBuchung();
            var buchungsStore = new BuchungsStore(connector, parameter.Value);
            buchungsStore.SaveBuchung(buchung, "#rechnung, datum, betrag, #konto, ustsatz, #Buchungsart, buchen,#Firma,Signatur");
        }

        /// <summary>
        /// Books the dunning costs with no VAT on the configured dunning account, dated now, with
        /// the company looked up from the invoice. MahnkontoInfo is non-null here because the
        /// settings check runs before each batch.
        /// </summary>
        private GBBuchung CreateBuchung()
        {
            var buchung = new GBBuchung()
            {
                C_Rechnung = currentMahnlisteItem.RechnungId,
                Datum = DateTime.Now,
                Betrag = mahnung.Mahnkosten,
                C_Konto = mahnInfo.MahnkontoInfo.Nummer,
                UStSatz = 0.0f,
                C_Buchungsart = 4,
                buchen = true,
                C_Firma = mahnlisteRepository.GetFirmaFromRechnung(currentMahnlisteItem.RechnungId)
            };
            return buchung;
        }
    }
}
