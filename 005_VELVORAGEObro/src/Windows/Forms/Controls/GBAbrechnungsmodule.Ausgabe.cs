/*
 * Builds the output documents for the billing modules of the selected order. The detail table is
 * rendered from an HTML template, optionally framed by designer header and footer HTML, and
 * inserted into a temporary copy of the RTF template. PrintAbrechnungsarten drives a run: it may
 * step through several cost-bearer entries of the combo box, asks for the date and the invoice or
 * offer number for each one, and calls CreateAusgabe. CreateAusgabe prepares the HTML file and the
 * temporary template, has the document created, stores the returned invoice ID on the entry and
 * then executes the e-invoice command. The e-invoice configuration is held as a working object
 * plus a copy, with its company address kept in step with the view model.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Collections;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Html;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Reports;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Data.Rtf.Symbols;
using VELVORA.GEObüro.DAL.ERechnung;
using VELVORA.GEObüro.IO.XRechnungen;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Xml;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBControl um Abrechnungsmodule zu berechnen und auszugeben
    /// </summary>
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
    {
        /// <summary>
        /// Setzt den Infotext und ggf. einen Button in den Info-Bereich. null, wenn nichts weiter angezeigt werden soll.
        /// </summary>
        private void SetInfo(string text, string buttonText, EventHandler handler)
        {
            // A null text hides the whole info panel and leaves the menu untouched; otherwise old
            // menu entries are cleared first, so repeated calls never pile up entries.
            panelInfo.Visible = text != null;
            if (text != null)
            {
                contextMenuStripInfo.Items.Clear();
                labelInfo.Text = text;
                if (buttonText != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(buttonText);
                    if (handler != null)
                    {
                        // The handler is optional, so an entry without one is still shown but does
                        // nothing when clicked.
                        item.Click += new EventHandler(handler);
                    }
                    contextMenuStripInfo.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns only the HTML text: the file written by the overload is deleted at once, so
        /// callers that need the file on disk must use the out overload.
        /// </summary>
        private string CreateRechnungstabelle()
        {
            //Erstellen der Rechnungstabelle.
            string outFileCreateRechnungstabelle;
            string retVal = CreateRechnungstabelle(out outFileCreateRechnungstabelle);
            if (!string.IsNullOrEmpty(outFileCreateRechnungstabelle))
            {
                FileInfo createRechnungstabelle = new FileInfo(outFileCreateRechnungstabelle);
                if (createRechnungstabelle.Exists)
                {
                    createRechnungstabelle.Delete();
                }
            }
            return retVal;
        }

        private string CreateRechnungstabelle(out string datei)
        {
            string retVal = "";
            datei = null;
            // With no rows in the list the method returns "" and datei stays null, with no dialog
            // shown.
            if (abrechnungsartenListe.DataTable.Rows.Count > 0)
            {
                IsHtmlAusgabe = true;
                // IsHtmlAusgabe is true only while the template is rendered; the finally block
                // resets it even when the user aborts or an exception is thrown.
                try
                {
                    string htmlVorlage = GetHtmlVorlage();
                    if (string.IsNullOrEmpty(htmlVorlage) || !File.Exists(htmlVorlage))
                    {
                        CoreFactory.CreateUserCommunicator(this)
                                   .Error(Application.ProductName,
                                          string.Format(ml.ml_string(4212, "Detailvorlage: {0}\n\nDie Datei konnte nicht gefunden werden.\nBitte überprüfen sie die Angabe der Detail-Vorlage in den GEObüro-Einstellungen."),
                                                        htmlVorlage));

                        // A missing template yields "" and a null file, which callers treat as
                        // "nothing to insert".
                        return "";
                    }
                    // Cuts off the extension and splits off the folder, e.g. "C:\V\detail.htm"
                    // gives htmlVorlage "C:\V\detail" and path "C:\V\".
                    var pos = htmlVorlage.LastIndexOf(".");
                    htmlVorlage = htmlVorlage.Substring(0, pos);
                    pos = htmlVorlage.LastIndexOf("\\");
                    string path = htmlVorlage.Substring(0, pos + 1);

                    using (GBSchriftverkehrAssistent ass = new GBSchriftverkehrAssistent(this))
                    {
                        ass.Auftrag.ID = AuftragsID;
                        ass.EnableEditor = false;
                        StringBuilder datentext = new StringBuilder();
                        // The text is read only when the assistant reports success and its output
                        // file exists; otherwise retVal stays "" and datei stays null.
                        if (ass.DoRtfFile(path, htmlVorlage, true) && File.Exists(ass.LastOutFile))
                        {
                            using (StreamReader reader = new StreamReader(ass.LastOutFile, Encoding.Default))
                            {
                                datentext.Append(reader.ReadToEnd());
                            }
                            retVal = datentext.ToString();
                            // The regex escapes the dollar sign, so the literal placeholder
                            // $basispfad is replaced in any casing by the configured base path.
                            retVal = Regex.Replace(retVal, @"\$basispfad", GEObüroMain.GBEinstellungen.Basispfad, RegexOptions.IgnoreCase);

                            string htmlKopf = htmlDesignerKopf.BodyHtml;
                            if (!string.IsNullOrWhiteSpace(htmlKopf))
                            {
                                // Takes the first occurrence of "body" in any casing and inserts
                                // the header right after the next '>', so it becomes the first
                                // content inside the body tag.
                                int posBodyAnfang = retVal.IndexOf("body", StringComparison.CurrentCultureIgnoreCase);
                                posBodyAnfang = retVal.IndexOf('>', posBodyAnfang);
                                retVal = retVal.Insert(posBodyAnfang + 1, htmlKopf);
                            }

                            string htmlFuß = htmlDesignerFuss.BodyHtml;
                            if (!string.IsNullOrWhiteSpace(htmlFuß))
                            {
                                // The closing tag may contain whitespace, e.g. "</ body >";
                                // without a match the footer is left out and no error is raised.
                                Match posBodyEnde = Regex.Match(retVal, @"<\s*/body\s*>", RegexOptions.IgnoreCase);
                                if (posBodyEnde.Success)
                                {
                                    retVal = retVal.Insert(posBodyEnde.Index, htmlFuß);
                                }
                            }

                            // Drops the cmt_text class and gives bare paragraph tags the class
                            // absatz; paragraphs that already carry attributes are not changed.
                            retVal = retVal.Replace(" class=cmt_text", "").Replace("<P>", "<P class=absatz>").Replace("<p>", "<P class=absatz>");
                            if (ass.LastOutFile != null && File.Exists(ass.LastOutFile))
                            {
                                // The output file, named with .rtf, is overwritten with the
                                // finished HTML and renamed to .htm; that new name is what datei
                                // returns.
                                File.WriteAllText(ass.LastOutFile, retVal, Encoding.Default);
                                datei = ass.LastOutFile.Replace(".rtf", ".htm");
                                File.Move(ass.LastOutFile, datei);
                            }
                        }
                    }
                }
                finally
                {
                    IsHtmlAusgabe = false;
                }
            }
            return retVal;
        }

        private void RefreshDetailAusgabe(bool force = false)
        {
            // Regenerates only when marked stale or forced, and only while the list is active and
            // the container is visible. The flag is cleared afterwards. The web view receives the
            // HTML text itself, since the overload without out returns text and deletes the file.
            if ((invalidateVoransicht | force) && abrechnungsartenListe.Active && controlContainer1.Visible)
            {
                string dateiname = CreateRechnungstabelle();
                webView.SetHtml(dateiname);
                invalidateVoransicht = false;
            }
        }

        private void controlContainer1_VisibleChanged(object sender, EventArgs e)
        {
            // Forces a refresh whenever visibility toggles; when the container becomes hidden, the
            // visibility check in RefreshDetailAusgabe stops the work.
            RefreshDetailAusgabe(force: true);
        }

        private bool IsRechnungsAusgabe()
        {
            // Only Schlußrechnung, Nebenrechnung and Abschlagsrechnung count as invoice output;
            // offers, Auftragszettel and other kinds return false.
            return ausgabe.Rechnungsart == RechnungsArten.Schlußrechnung || ausgabe.Rechnungsart == RechnungsArten.Nebenrechnung || ausgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung;
        }

        private void SetRechnungsdatum(bool voransicht, ref DateTime rechnungsdatum, out bool überZwischenempfänger)
        {
            VELVORAForm form = (VELVORAForm)this.FindForm();

            DataTableAuswahlAnalyser dataTableAnalyser = new DataTableAuswahlAnalyser();

            string nebenkostenAbrechnungsMeldung =
                dataTableAnalyser.GetMessage(NebenkostenTableHelper, "Nebenkosten");
            string stundenAbrechnungsMeldung =
                dataTableAnalyser.GetMessage(StundenTableHelper, "Stunden");
            // Both selection messages are joined hours first, with no separator, and shown in the
            // print dialog.
            string fullMessage = stundenAbrechnungsMeldung + nebenkostenAbrechnungsMeldung;

            using (var dialog = new AbrechnungsmodulDruckenForm(fullMessage, GBDB.Instance, geobüroParameter)
            {
                Owner = form,
                Text = voransicht ? "Dokumentvorschau ..." : ml.ml_string(2085, "Dokument erzeugen ..."),
                Ausgabe = Ausgabe.Name,
                Icon = form.Icon,
                Rechnungsdatum = rechnungsdatum
            })
            {
                // Cancelling throws OperationCanceledException, which is not caught here and so
                // ends the whole PrintAbrechnungsarten run, including entries not yet processed.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    throw new OperationCanceledException();
                }

                // The ref date and the out flag are written only after OK, so the caller's
                // proposed date is the dialog's starting value.
                rechnungsdatum = dialog.Rechnungsdatum;
                überZwischenempfänger = dialog.ÜberZwischenempfänger;
            }
        }

        private DateTime? GetRechnungsdatumFrom(int? id)
        {
            // Null or -1 means there is no existing invoice. A DBNull date turns into null through
            // the as cast, so the caller falls back to a new date.
            if (id.HasValue && id > -1)
            {
                string sqlCommand = "select Datum from GBBuchung where #Rechnung=?";
                var command = GBDB.Instance.CreateCommand(sqlCommand);
                command.Parameters.AddWithValue("@Rechnung", id.Value);
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return reader["Datum"] as DateTime?;
                    }
                }
            }
            return null;
        }

        private DateTime GetNeuesRechnungsdatum()
        {
            var aktuellesRechnungsdatum = DateTime.Now;
            // Subtracts the millisecond part, e.g. 10:15:30.742 becomes 10:15:30.000; ticks finer
            // than a millisecond are kept.
            return aktuellesRechnungsdatum.AddMilliseconds(-aktuellesRechnungsdatum.Millisecond);
        }

        private bool IsLastKostenträgerItem()
        {
            // Also true for an empty combo box with no selection, since -1 equals 0 - 1.
            return comboBoxKostenträger.SelectedIndex == comboBoxKostenträger.Items.Count - 1;
        }

        private void PrintAbrechnungsarten(bool voransicht)
        {
            //erstmal ist davon auszugehen, dass nur eine Berechnungziel-Adresse, also nicht mehrfach gedruckt wird.
            bool multiKostenträgerModus = false;

            // With no cost bearer chosen and more than one entry, the run starts at the first real
            // entry. It loops only with more than two entries: [null entry, A, B] processes A then
            // B, while [null entry, A] processes A alone.
            if (KostenträgerAdressID == -1 && comboBoxKostenträger.Items.Count > 1)
            {
                SelectFirstKostenträger();
                multiKostenträgerModus = comboBoxKostenträger.Items.Count > 2;
            }

            GBComboBoxKostenträger.KostenträgerItem kostenträgerItem;
            do
            {
                kostenträgerItem = (GBComboBoxKostenträger.KostenträgerItem)comboBoxKostenträger.SelectedItem;

                // Blocked entries and Auftragszettel output create nothing, but the loop still
                // moves on to the next entry.
                if (!kostenträgerItem.RechnungGesperrt && ausgabe.Rechnungsart != RechnungsArten.Auftragszettel)
                {
                    // In multi mode an entry that already has a valid, non-zero invoice ID is
                    // skipped so it is not invoiced twice; in single mode the existing invoice is
                    // handled again.
                    bool bereitsAbgerechnet = kostenträgerItem.Valid && kostenträgerItem.RechnungsnummerID != null && kostenträgerItem.RechnungsnummerID != 0 && multiKostenträgerModus;

                    // Preview skips the cost-bearer check for invoices. VerifyXRechnung is
                    // evaluated last, so the view model is updated only for entries that passed
                    // the other checks.
                    if (!bereitsAbgerechnet && (voransicht || !IsRechnungsAusgabe() || ExistKostenträgerZumAuftrag(KostenträgerAdressID, AuftragsID)) && VerifyXRechnung())
                    {
                        // Reuses the booking date of the entry's existing invoice; otherwise the
                        // current time is offered.
                        DateTime rechnungsdatum = GetRechnungsdatumFrom(kostenträgerItem.RechnungsnummerID) ?? GetNeuesRechnungsdatum();
                        SetRechnungsdatum(voransicht, ref rechnungsdatum, out bool überZwischenempfänger);

                        var rechNr = ausgabe.Rechnungsart == RechnungsArten.Angebot || ausgabe.Rechnungsart == RechnungsArten.Angebot_Runden
                                         ? GetBeschreibbareAngebotsNummer(voransicht)
                                         : GetBeschreibbareRechnungsNummer(voransicht, kostenträgerItem.RechnungsnummerID);

                        CreateAusgabe(rechNr, voransicht, kostenträgerItem, rechnungsdatum, überZwischenempfänger);
                    }
                }

                // CreateAusgabe requeries the combo box and restores its index, so incrementing
                // here continues with the next entry.
                if (multiKostenträgerModus && !IsLastKostenträgerItem())
                {
                    comboBoxKostenträger.SelectedIndex += 1;
                }
                else
                {
                    multiKostenträgerModus = false;
                }
            } while (multiKostenträgerModus);
            // The report and the print jobs run once after the loop, for preview as well; KoStat
            // data is sent only for real output.
            CreateAnsatzReport(voransicht);

            if (!voransicht)
            {
                koStatManager.SendKoStatDaten();
                RefreshKoStatStatusAnzeige();
            }
            // Druckaufträge abarbeiten
            GEObüroMain.gbform.DruckController.ProcessDruckJobs();
        }

        private void SelectFirstKostenträger()
        {
            if (comboBoxKostenträger.Items.Count < 1)
            {
                return;
            }
            // The null entry is recognized by address ID -1; if the first item is not an
            // IKostenträgerItem, the comparison is false and index 0 is selected.
            bool isFirstElementNulleintrag = (comboBoxKostenträger.Items[0] as IKostenträgerItem)?.KostenträgerAdressID == -1;
            comboBoxKostenträger.SelectedIndex = isFirstElementNulleintrag ? 1 : 0;
        }

        #region eRechnung an GBAbrechnungsmodule

        private void LoadERechnungsDaten()
        {
            // Both fields are cleared first; without XRechnung data CreateXRechnungKonfiguration
            // returns early and both stay null.
            ResetERechnungKonfiguration();
            CreateXRechnungKonfiguration();
        }

        private void SetERechnungKonfigurationToPropertyGrid()
        {
            propertyGridControlXRechnung.SelectedObject = xrechnungKonfigration;
        }

        /// <summary>
        /// Setzt die Konfiguration der XRechnungssteuerelement zurück.
        /// </summary>
        private void ResetERechnungKonfiguration()
        {
            xrechnungKonfigration = null;
            xrechnungKonfigrationKopie = null;
        }

        /// <summary>
        /// Übernimmt die Änderungen der Konfiguration der XRechnungssteuerelement.
        /// </summary>
        private void AcceptChangesERechnungKonfiguration()
        {
            // After this assignment both fields refer to the same object; no new clone is taken.
            xrechnungKonfigrationKopie = xrechnungKonfigration;
        }

        private void CreateXRechnungKonfiguration()
        {
            if (xRechnungViewModel.XRechnungData == null)
            {
                return;
            }

            // The lambda reads AnsatzKonfigurationen each time it is called, not once at
            // construction.
            ERechnungFields erechnung = new ERechnungFields(xRechnungViewModel.XRechnungData, this, new XRechnungDataRepository(GBDB.Instance), new Firma(null), () => AnsatzKonfigurationen);

            xrechnungKonfigration = new XRechnungKonfiguration(erechnung);
            SetLeistungsdatumInERechnungsKonfiguration();

            // Later company-address changes in the configuration are written back into the view
            // model.
            xrechnungKonfigration.FirmenAdresseChanged += id =>
                                                           {
                                                               xRechnungViewModel.FirmenAdressId = id;
                                                           };

            // Wenn die Firmenadresse in der XRechnungskonfiguration noch nicht gesetzt ist,
            // wird sie aus dem XRechnungViewModel übernommen.
            if (xrechnungKonfigration.FirmenAdresse <= 0)
            {
                xrechnungKonfigration.FirmenAdresse = xRechnungViewModel.FirmenAdressId;
            }
            // Wenn die Konfiguration in der XRechnungssteuerelement eine bestehende Firmenadresse enthält,
            // wird sie verwendet.
            else
            {
                xRechnungViewModel.FirmenAdressId = xrechnungKonfigration.FirmenAdresse;
            }

            // The copy is cloned after the address sync, so it holds the state the user starts
            // editing from.
            xrechnungKonfigrationKopie = (XRechnungKonfiguration)xrechnungKonfigration.Clone();
        }

        private void SetLeistungsdatumInERechnungsKonfiguration()
        {
            try
            {
                // Without RechnungsAusgabe, or with no options in the view model, the service date
                // becomes an empty string.
                DateTime? leistungsdatum = AnsatzKonfigurationen.RechnungsAusgabe == null
                                             ? default(DateTime?)
                                             : xRechnungViewModel.RechnungsOptionen?.Leistungsdatum;
                xrechnungKonfigration.Leistungsdatum = leistungsdatum?.ToShortDateString() ?? string.Empty;
            }
            catch (Exception)
            {
                // Any exception while reading the date puts the placeholder text
                // "<Rechnungsdatum>" in its place.
                xrechnungKonfigration.Leistungsdatum = "<Rechnungsdatum>";
            }
        }

        #endregion eRechnung an GBAbrechnungsmodule

        private void KoStatManagerOnSentKoStatDatenToWeb(object sender, EventArgs e)
        {
            RefreshKostatButton();
        }


        private bool VerifyXRechnung()
        {
            // The view model gets the current cost-bearer count, split mode and invoice type
            // before CanExecute, so the answer reflects this output.
            xRechnungViewModel.AnzahlKostenträger = KostenträgerItems.Length;
            xRechnungViewModel.Aufteilungsart = Aufteilungsart;
            xRechnungViewModel.Rechnungsart = Ausgabe.Rechnungsart;

            return xRechnungViewModel.CreateERechnungCommand.CanExecute(null);
        }

        private string GetBeschreibbareRechnungsNummer(bool voransicht, int? rechnungsId)
        {
            // The repository is limited to the order selected in comboboxAuftrag, and the
            // controller also gets the entry's current invoice ID.
            ÜberschreibbareRechnungenRepository überschreibbareRechnungenRepository = new ÜberschreibbareRechnungenRepository(GBDB.Instance, new ÜberschreibbareRechnungenQuery((int)comboboxAuftrag.SelectedValue));
            RechnungÜberschreibenController rechnungÜberschreibenController = new RechnungÜberschreibenController(userCommunicator, überschreibbareRechnungenRepository, rechnungsId);
            // The overwrite dialog appears only for real invoice output when overwritable invoices
            // exist; cancelling ends the run like the print dialog does.
            if (IsRechnungsAusgabe() && !voransicht && rechnungÜberschreibenController.ExistsRechnungen())
            {
                using (var form = new RechnungÜberschreibenForm(rechnungÜberschreibenController, GBDB.Instance, geobüroParameter))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        throw new OperationCanceledException();
                    }
                }
            }
            // A number is fetched from the controller even when no dialog was shown.
            return rechnungÜberschreibenController.GetRechnungsNummerZumÜberschreiben();
        }

        private string GetBeschreibbareAngebotsNummer(bool voransicht)
        {
            AngeboteRepository angeboteRepository = new AngeboteRepository(GBDB.Instance, new AngeboteQuery((int)comboboxAuftrag.SelectedValue));
            AngebotÜberschreibenController angebotÜberschreibenController = new AngebotÜberschreibenController(userCommunicator, angeboteRepository);
            // Unlike invoices, the offer dialog does not depend on IsRechnungsAusgabe, only on
            // real output and existing offers.
            if (!voransicht && angebotÜberschreibenController.ExistsAngebote())
            {
                using (var form = new AngebotÜberschreibenForm(angebotÜberschreibenController, GBDB.Instance, geobüroParameter))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        throw new OperationCanceledException();
                    }
                }
            }
            return angebotÜberschreibenController.GetRechnungsNummerZumÜberschreiben();
        }

        private void CreateTmpVorlageFile(string vorlage, out string tmpVorlagePfad, out string tmpVorlage)
        {
            // Each call creates its own temporary folder and copies the template there under its
            // original file name; DeleteTmpVorlagenPfad later removes the folder recursively.
            tmpVorlagePfad = GEObüroMain.GetTempFileNameWithoutExtension();
            Directory.CreateDirectory(tmpVorlagePfad);
            tmpVorlage = Path.Combine(tmpVorlagePfad, new FileInfo(vorlage).Name);
            File.Copy(vorlage, tmpVorlage);
        }

        private void PrepareTmpVorlage(string tmpVorlage)
        {
            FileInfo tmpVorlageFileInfo = new FileInfo(tmpVorlage);
            // A copied file keeps the read-only attribute of its source, so it is cleared here to
            // let the template be written.
            if (tmpVorlageFileInfo.Exists && tmpVorlageFileInfo.IsReadOnly)
            {
                tmpVorlageFileInfo.IsReadOnly = false;
            }
        }

        private void DeleteHtmlFile(string htmlDatei)
        {
            if (!string.IsNullOrEmpty(htmlDatei))
            {
                File.Delete(htmlDatei);
            }
        }

        private static void DeleteTmpVorlagenPfad(string tmpVorlagePfad)
        {
            if (Directory.Exists(tmpVorlagePfad))
            {
                Directory.Delete(tmpVorlagePfad, true);
            }
        }

        private void CreateAusgabe(string rechNr, bool voransicht, GBComboBoxKostenträger.KostenträgerItem item, DateTime rechnungsdatum, bool überZwischenempfänger)
        {
            // isCreatingRechnung is set for the whole creation and reset in the finally block,
            // also on early return or cancellation.
            isCreatingRechnung = true;

            try
            {
                // The out overload keeps the HTML file on disk, because it is inserted into the
                // RTF afterwards.
                CreateRechnungstabelle(out string outHtmlDatei);

                string rtfVorlage = GetRtfVorlage();
                if (string.IsNullOrEmpty(rtfVorlage) || !File.Exists(rtfVorlage))
                {
                    CoreFactory.CreateUserCommunicator(this)
                               .Error(Application.ProductName,
                                      string.Format(ml.ml_string(4207, "Rechnungsvorlage: {0}\n\nDie Datei konnte nicht gefunden werden.\nBitte überprüfen sie die Angabe der Rechnungs-Vorlage in den GEObüro-Einstellungen."),
                                             rtfVorlage));
                    return;
                }

                CreateTmpVorlageFile(rtfVorlage, out string tmpVorlagenPfad, out string tmpVorlage);

                PrepareTmpVorlage(tmpVorlage);

                // Without an HTML file no document is created and the combo box is not requeried.
                if (outHtmlDatei != null)
                {
                    int rechnungsid = CreateAusgabe(rechNr, outHtmlDatei, tmpVorlage, rechnungsdatum, überZwischenempfänger, voransicht);

                    // The invoice ID is stored on the entry only for real output with a non-zero
                    // ID; marking it valid makes multi mode skip it in later passes.
                    if (!voransicht && rechnungsid != 0)
                    {
                        item.RechnungsnummerID = rechnungsid;
                        item.Valid = true;

                        saveAnsatzChanges();
                    }

                    DeleteHtmlFile(outHtmlDatei);

                    DeleteTmpVorlagenPfad(tmpVorlagenPfad);

                    // Requery rebuilds the combo box, so the index is saved and restored if still
                    // in range; the multi-entry loop in PrintAbrechnungsarten depends on this.
                    int kostenträgerIndex = comboBoxKostenträger.SelectedIndex;
                    Requery();
                    if (kostenträgerIndex < comboBoxKostenträger.Items.Count)
                    {
                        comboBoxKostenträger.SelectedIndex = kostenträgerIndex;
                    }
                }
            }
            finally
            {
                isCreatingRechnung = false;
            }
        }

        private void CreateAnsatzReport(bool voransicht)
        {
            // The order report is created only when an RTF template for it is set and GetXmlReport
            // found data.
            if (!string.IsNullOrEmpty(Ausgabe.AnsatzRtfVorlage))
            {
                string xmlString = GetXmlReport();
                if (xmlString != null)
                {
                    XmlData xdata = new XmlData(xmlString);
                    // The XML data is placed in the static table handler before the assistant is
                    // created, and it is also added to the assistant as an object.
                    GBSchriftverkehrAssistent.SchriftTableHandler.xmlData = xdata;
                    using (GBSchriftverkehrAssistent ass = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(false, this.FormDetail))
                    {
                        ass.AddObjekt(xdata);
                        ass.Auftrag.ID = AuftragsID;
                        ass.Show();

                        VariablenErsetzer ersetzer = new VariablenErsetzer();
                        // Placeholders in the template path are replaced for the current order
                        // before rendering.
                        string vorlage = ersetzer.Konvertiere(Ausgabe.AnsatzRtfVorlage, AuftragsID);

                        ass.DoRtfFile(vorlage, voransicht);
                        ass.Close();
                    }
                }
            }
        }

        private string GetXmlReport()
        {
            List<IReportData> reportData = new List<IReportData>();
            // Collects report data from each calculation whose module has a factory; null
            // factories or results are skipped.
            foreach (AbrechnungsartBerechnung berechnung in abrechnungsartenListe.AbrechnungsHelper.BerechnungsList)
            {
                IReportDataFactory reportDataFactory = berechnung.Abrechnungsmodul.ReportDataFactory;
                if (reportDataFactory != null)
                {
                    var report = reportDataFactory.CreateReportData(berechnung);
                    if (report != null)
                    {
                        reportData.Add(report);
                    }
                }
            }

            string xml = null;
            if (reportData.Count > 0)
            {
                // The configuration goes in as the first element; a split report is appended last,
                // and only for the Gesamtsumme split mode.
                reportData.Insert(0, AnsatzKonfigurationen);

                if (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme)
                {
                    var gesamtsumme = abrechnungsartenListe.AbrechnungsHelper.GetStandardBerechnung(StandardAbrechnungsmodul.GesamtsummeGuid);
                    var aufteilungsReport = new AufteilungsReport(((Abrechnungsmodule.Standard.GesamtSummenBerechnung)gesamtsumme).AufteilungsBerechnung.Aufteilung);
                    reportData.Add(aufteilungsReport);
                }

                // If no calculation produced report data, null is returned and no report is
                // created.
                xml = new XmlGenerator("ReportData", reportData.ToArray()).ToXml();
            }
            return xml;
        }

        private string GetHtmlVorlage()
        {
            // The order-specific template file takes precedence over the default from the
            // settings.
            string retVal = Ausgabe.HtmlRechnungstabellenDatei;
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = GEObüroMain.GBEinstellungen.StandardDetailVorlage;
            }
            return KonvertierePfad(retVal, true);
        }

        private string GetRtfVorlage()
        {
            string retVal = Ausgabe.RtfDatei;
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = GEObüroMain.GBEinstellungen.StandardRtfVorlage;
            }
            return KonvertierePfad(retVal, false);
        }

        private string KonvertierePfad(string pfad, bool isHtml)
        {
            // An empty path shows an error and is returned unchanged; callers then report the file
            // as not found.
            if (string.IsNullOrEmpty(pfad))
            {
                ErrorMessage(string.Format(ml.ml_string(4648, "Es wurde keine {0}-Vorlage in den GEObüro-Einstellungen definiert."), (isHtml ? "Html" : "Rtf")));
            }
            else
            {
                pfad = TechnischeDatenWrapper.ersetzer.Konvertiere(pfad, AuftragsID);
            }
            return pfad;
        }

        private static string GetAngebotsnummer(int angebotsID)
        {
            // Returns null both for a missing row and for an empty number.
            string commandText = "SELECT Nummer from GBAngebot WHERE ID=?";
            var command = GBDB.Instance.CreateCommand(commandText);
            command.Parameters.AddWithValue("@ID", angebotsID);
            using (OleDbDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    string nummer = reader[0].ToString();
                    if (!string.IsNullOrEmpty(nummer))
                    {
                        return nummer;
                    }
                }
            }
            return null;
        }


        private static void InsertHtmlIntoRtfByBatchCall(string htmlDatei, string tmpVorlage, string batch)
        {
            using (Process process = new Process())
            {
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = batch;
                // Both paths are quoted as the batch arguments; the call waits at most 60000 ms,
                // then continues whether or not the process has finished.
                process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\"", htmlDatei, tmpVorlage);
                process.Start();
                process.WaitForExit(60000);
            }
        }

        #region Erzeugen der Rechnung

        private int GetRechnungsID(GBSchriftverkehrAssistent ass, IRechnungsOptionen optionen)
        {
            // The invoice symbol is added to the assistant and the temporary subfolder is set
            // before init and start; the invoice ID is read only after StartSchriftverkehr.
            Rechnung symbolRechnung = new Rechnung(optionen);
            ass.AddObjekt(symbolRechnung);
            ass.TempSubFolder = GetAbrechnungsmodulSubfolder();
            symbolRechnung.InitSchriftverkehr(ass);
            symbolRechnung.StartSchriftverkehr(ass);
            int rechnungsId = symbolRechnung.RechnungsID;

            // Rechnungsnummer in Options-Objekt für Datenbankoperationen, die nach
            // Abfrage des Schriftverkehr stattfinden, damit sie anschließend zur Verfügung steht.
            optionen.Rechnungsnummer = symbolRechnung.Rechnungsnummer.ToString();
            return rechnungsId;
        }

        private RechnungsOptionen CreateAusgabeOptionen(string rechNr, string tmpVorlage, DateTime rechnungsdatum, bool überZwischenempfänger, bool voransicht)
        {
            RechnungsOptionen optionen = CreateRechnungsOptionen(voransicht);
            optionen.RechnungsDatum = rechnungsdatum;
            // The date string uses the current culture's short date format, and AbrechnenDatumBis
            // equals the invoice date.
            optionen.RechnungsDatumString = optionen.RechnungsDatum.ToShortDateString();
            optionen.AbrechnenDatumBis = optionen.RechnungsDatum;
            // Removes the last four characters, i.e. ".rtf": "C:\Tmp\x\rechnung.rtf" becomes
            // "C:\Tmp\x\rechnung".
            optionen.Formular = tmpVorlage.Substring(0, tmpVorlage.Length - 4);
            optionen.AdressID = KostenträgerAdressID;
            optionen.ÜberZwischenempfänger = überZwischenempfänger;

            ERechnungFields eRechnungFields = xrechnungKonfigration.ERechnungFields;
            // The e-invoice fields of the working configuration are copied into the options, so
            // the edits made before output take effect.
            optionen.SetERechnungFields(eRechnungFields);

            // For offers the chosen number goes to Angebotsnummer, otherwise to Rechnungsnummer.
            if (ausgabe.Rechnungsart == RechnungsArten.Angebot || ausgabe.Rechnungsart == RechnungsArten.Angebot_Runden)
            {
                optionen.Angebotsnummer = rechNr;
            }
            else
            {
                optionen.Rechnungsnummer = rechNr;
            }

            return optionen;
        }

        private void InsertHtmlIntoRtf(string htmlDatei, string tmpVorlage)
        {
            try
            {
                WaitController.Show("Rechnungstabelle", "Füge Tabelle in das Dokument ein", null);
                // Three routes by setting: the batch file Html2RTF.bat in the template folder, the
                // internal converter, or Word, which can make the RTF Word-compatible first. The
                // wait view is hidden in the finally block on every route.
                if (GEObüroMain.GBEinstellungen.RechnungstabelleEinfügenÜber == GEObüroEinstellungen.Html2Rtf.BatchDatei)
                {
                    string batch = System.IO.Path.Combine(GEObüroMain.GBEinstellungen.Vorlagenpfad, "Html2RTF.bat");
                    InsertHtmlIntoRtfByBatchCall(htmlDatei, tmpVorlage, batch);
                }
                else if (GEObüroMain.GBEinstellungen.RechnungstabelleEinfügenÜber == GEObüroEinstellungen.Html2Rtf.Intern)
                {
                    InsertHtmlIntoRtfByDevExpress(htmlDatei, tmpVorlage);
                }
                else
                {
                    if (GEObüroMain.GBEinstellungen.WordCompatibility)
                    {
                        MakeRtfWordCompatible(tmpVorlage);
                    }
                    InsertHtmlIntoRtfByWord(htmlDatei, tmpVorlage);
                }
            }
            finally
            {
                WaitController.Hide();
            }
        }

        private int CreateAusgabe(string rechNr, string htmlDatei, string tmpVorlage, DateTime rechnungsdatum, bool überZwischenempfänger, bool voransicht)
        {
            RechnungsOptionen optionen = CreateAusgabeOptionen(rechNr, tmpVorlage, rechnungsdatum, überZwischenempfänger, voransicht);

            // The document creation chooses the target file name; the delegate inserts the same
            // HTML table into whichever file it receives.
            Action<string> createRechnungsdokument = (fileName) => InsertHtmlIntoRtf(htmlDatei, fileName);

            int rechnungsid = CreateRechnungsdokument(optionen, createRechnungsdokument);

            // Only the temporary template file is deleted here; its folder is removed later by the
            // calling CreateAusgabe.
            File.Delete(tmpVorlage);

            // ID, options and order number are set on the view model before the e-invoice command
            // runs, so the command works with this output's data.
            xRechnungViewModel.RechnungsId = rechnungsid;
            xRechnungViewModel.RechnungsOptionen = optionen;
            xRechnungViewModel.AuftragsNummer = AuftragsNummer;

            xRechnungViewModel.CreateERechnungCommand.Execute();

            return rechnungsid;
        }
        #endregion Erzeugen der Rechnung
    }
}
