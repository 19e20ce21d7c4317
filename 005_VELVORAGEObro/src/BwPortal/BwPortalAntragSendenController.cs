/*
 * Collects the invoices of one order plus chosen files, then sends them to enaio through the web
 * requester when the user runs the send command. LoadFor must run first: it sets the order ids and
 * refills the invoice list from the repository, and AddAnhänge adds files. SendData uploads each
 * selected invoice's document as a fee notice, then every attachment, then sets the application
 * status with the comment. It then calls the completion callback and raises DataSent. The first
 * exception stops the sequence, is reported and raises AbortedDataSending, and the wait view is
 * hidden either way.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.BwEnaioREST;
using VELVORA.GEObüro.BwEnaioREST.Json.BwPortal;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Domain;
using NLog.LayoutRenderers.Wrappers;
using s2industries.ZUGFeRD;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using File = System.IO.File;

namespace VELVORA.GEObüro.BwPortal
{
    public class BwPortalAntragSendenController : IControllerBase, INotifyPropertyChanged
    {

        /// <summary>
        /// Raised with a null sender only after every upload and the status update succeeded.
        /// </summary>
        public event EventHandler DataSent;

        /// <summary>
        /// Raised with a null sender when any step throws; items already uploaded before the
        /// failure are not taken back.
        /// </summary>
        public event EventHandler AbortedDataSending;

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly BwPortalWebRequester webRequester;

        private readonly IUserCommunicator userCommunicator;

        private readonly IDokumentenManagement dokumentenManagement;

        private RechnungsAuswahlRepository rechnungsAuswahlRepository;

        /// <summary>
        /// Called once per successful send, after the status update and before DataSent.
        /// </summary>
        private readonly Action addVorgangFertig;

        public int AuftragId { get; private set; }

        /// <summary>
        /// Set only by LoadFor; used for every attachment and the status update, and for invoices
        /// that have no enaio id of their own.
        /// </summary>
        public int EnaioId { get; private set; }

        public string Auftragsnummer { get; private set; }

        /// <summary>
        /// A BindingList so bound views see the Clear and Add calls made by LoadFor.
        /// </summary>
        private BindingList<IRechnungsAuswahl> rechnungen = new BindingList<IRechnungsAuswahl>();

        public BindingList<IRechnungsAuswahl> Rechnungen { get => rechnungen; set => rechnungen = value; }

        private BindingList<FileInfo> anhänge = new BindingList<FileInfo>();

        public BindingList<FileInfo> Anhänge { get => anhänge; set => anhänge = value; }

        private string kommentar;
        /// <summary>
        /// Sent unchanged as the comment of the status update; may be null.
        /// </summary>
        public string Kommentar { get => kommentar; set => kommentar = value; }

        private Core.Commands.DefaultCommand sendDataComand;
        public Core.Commands.DefaultCommand SendDataComand { get => sendDataComand; set => sendDataComand = value; }

        public BwPortalAntragSendenController(BwPortalWebRequester webRequester, IDokumentenManagement dokumentenManagement, Action addVorgangFertig, IUserCommunicator userCommunicator, RechnungsAuswahlRepository auswahlRepository)
        {
            this.addVorgangFertig = addVorgangFertig;
            this.dokumentenManagement = dokumentenManagement;
            this.userCommunicator = userCommunicator;
            this.webRequester = webRequester;
            rechnungsAuswahlRepository = auswahlRepository;

            // The command ignores its parameter.
            SendDataComand = new Core.Commands.DefaultCommand(o => SendData());
        }

        public void LoadFor(int auftragId, int enaioId, string auftragsnummer)
        {
            AuftragId = auftragId;
            EnaioId = enaioId;
            Auftragsnummer = auftragsnummer;

            // Both lists are emptied so invoices and attachments of a previously loaded order do
            // not carry over.
            Rechnungen.Clear();
            Anhänge.Clear();

            // The repository clears its own list first, so an unknown order leaves Rechnungen
            // empty.
            rechnungsAuswahlRepository.LoadFor(auftragId);

            foreach ( var rechnungsAuswahl in rechnungsAuswahlRepository.RechnungsAuswahlen)
            {
                Rechnungen.Add(rechnungsAuswahl);
            }
        }

        /// <summary>
        /// Duplicates are skipped by exact FullName comparison, which also covers repeats inside
        /// the same array; a relative and an absolute path to the same file resolve to one
        /// FullName.
        /// </summary>
        public void AddAnhänge(string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                if (!Anhänge.Any(o => o.FullName == fileInfo.FullName))
                {
                    Anhänge.Add(fileInfo);
                }
            }
        }

        private void SendData()
        {
            try
            {
                WaitController.Show("enaio", "Senden...", null);

                var senddata = new BwPortalAntragData();

                // Only rows the user ticked are sent; with none ticked, attachments and status are
                // still sent.
                foreach ( var rChnungsAuswahl in Rechnungen.Where(o => o.Auswahl))
                {
                    WaitController.Description = string.Format("Sende \"{0}\"...", rChnungsAuswahl.Rechnungsnummer);

                    // DokumentId.Value throws when the invoice has no document, and that exception
                    // aborts the send like any other failure.
                    var sourceDokPath = dokumentenManagement.GetDokumentFilePath(rChnungsAuswahl.DokumentId.Value, false, false, "Die Datei wird nach enaio gesendet.");

                    // A blank path or missing file stops the whole send, including all later
                    // invoices, attachments and the status update.
                    if (string.IsNullOrWhiteSpace(sourceDokPath) || !File.Exists(sourceDokPath))
                    {
                        throw new Exception(@"Auf die Datei '" + sourceDokPath + "' konnte nicht zugegriffen werden.");
                    }


                    // The invoice's own enaio id wins; when it is null the order's EnaioId is
                    // used.
                    webRequester.InsertGebührenbescheid(
                        rChnungsAuswahl.EnaioId ?? EnaioId,
                        rChnungsAuswahl.Buchungszeichen,
                        rChnungsAuswahl.Firma,
                        rChnungsAuswahl.Vorname,
                        rChnungsAuswahl.Familienname,
                        rChnungsAuswahl.Strasse,
                        rChnungsAuswahl.Hausnummer,
                        rChnungsAuswahl.Postleitzahl,
                        rChnungsAuswahl.Ort,
                        rChnungsAuswahl.Gebuehr,
                        sourceDokPath 
                    );
                }

                // Attachments go out after all invoices, all under the order's EnaioId and
                // Auftragsnummer.
                foreach (var anhang in Anhänge)
                {
                    WaitController.Description = "Sende \"" + anhang.Name + "\"...";
                    webRequester.InsertDienstleistung(EnaioId, Auftragsnummer, anhang.FullName);
                }

                WaitController.Description = "Sende Kommentar und Status...";
                // The status is set to Beschluss last, so it changes only after every upload has
                // succeeded.
                webRequester.UpdateVermessungsantrag(EnaioId, StatusWorkflow.Beschluss, Kommentar);
                addVorgangFertig();
                DataSent?.Invoke(null, EventArgs.Empty);
            }
            catch ( Exception e)
            {
                userCommunicator.Error("Daten nach enaio übertragen", e);
                AbortedDataSending?.Invoke(null, EventArgs.Empty);
            }
            finally
            {
                // Runs on success and failure alike, closing the view opened at the start.
                WaitController.Hide();
            }
        }
    }

}
