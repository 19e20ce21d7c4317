/*
 * Builds the options object for issuing an invoice, including its split shares, revenue-account
 * bookings, template variables, advance-payment references and fee-schedule dates, from the
 * current calculations and the selected output. It also pastes a generated invoice table into a
 * Word template through the clipboard. The rest sets up the expenses and hours tables with their
 * filters, auto-selection and sort settings, and handles the late-binding events that load, accept
 * and compare the cost-bearer selection. CreateRechnungsOptionen reads state set up by
 * InitRechnungsdaten and CreateAuftragsDatenTables, such as the selection flags in both tables and
 * the calculations behind each row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Text;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.BL;
using VELVORA.Core.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.OleDb;
using OleDbCommand = VELVORA.GEObüro.Data.OleDb.OleDbCommand;
using AufteilungsManager = VELVORA.GEObüro.Abrechnungsmodule.Base.AufteilungsManager;
using StandardAufteilungsManager = VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung.AufteilungsManager;
using Microsoft.Office.Interop.Excel;
using VELVORA.GEObüro.Abrechnungsmodule;
using Excel = Microsoft.Office.Interop.Excel;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.GEObüroTypesForms.DbObjekte;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Abrechnungsmodule.Standard.HonorarBerechnung;
using VELVORA.GEObüro.Abrechnungsmodule.Standard.HonorarRahmenBerechnung;
using VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung;
using VELVORA.GEObüro.Windows.Forms.EditControls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Windows.Forms.Tools;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.Lizenz;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Communication;
using VELVORA.GEObüro.Windows.Forms.Communication;
using VELVORA.GEObüro.Contracts.Data.Outlook;
using VELVORA.Core.BL.Tools;
using VELVORA.GEObüro.Abrechnungsmodule.Kulanz;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
    {
	#region Rechnungsmethoden

        /// <summary>
        /// Assembles the invoice options in a fixed order: defaults from the configuration,
        /// template variables, advance-payment IDs, fee-schedule details, then one booking per
        /// calculated item, then the advance account swap. It expects a loaded row in ds.Tables[0]
        /// and a RechnungsAusgabe selected in comboBoxAusgabe.
        /// </summary>
        private RechnungsOptionen CreateRechnungsOptionen(bool voransicht)
        {
            // The takeover-fee amount comes from the configured automatic mode and later fills
            // several template variables.
            decimal decUbernahme = new ÜbernahmeConverter().GetBetrag(AnsatzKonfigurationen.ÜbernahmegebührenAutomatik);
            // A 1/1 share bills the full amount. Only the Gesamtsumme split replaces it with this
            // cost bearer's share over the total; for example, a share of 1 out of 4 gives
            // ZählerAnteil "1" and NennerAnteil "4".
            float anteilszählerDecimal = 1f;
            float anteilsnennerDecimal = 1f;
            if (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme)
            {
                anteilsnennerDecimal = StandardAufteilungsManager.GesamtAufteilung.GetGesamtAnteilsWert();
                anteilszählerDecimal = StandardAufteilungsManager.GesamtAufteilung.GetAnteilsWert(AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerID);
            }
            RechnungsAusgabe rechnungsausgabe = comboBoxAusgabe.SelectedValue as RechnungsAusgabe;

            // ISNULL turns a missing account on the order type into -1. If no order row matches at
            // all, ExecuteScalar returns null and Convert.ToInt32 turns that into 0.
            string abfrage = $@"select ISNULL(#Konto#Erlöskonto,-1) as #Konto
												FROM gbauftragsart 
												inner join gbauftrag on gbauftrag.#auftragsart=gbauftragsart.ID 
												WHERE gbauftrag.ID={AuftragsID}";
            int iAuftragsartErlöskonto = Convert.ToInt32(GBDB.Instance.CreateCommand(abfrage).ExecuteScalar());
            // The converter registered for RechnungsArten supplies the display text stored in
            // RechnungsartName.
            TypeConverter c = TypeDescriptor.GetConverter(typeof(RechnungsArten));
            // The KoDatum, KoDatumGesetz, KoGVBLDatum and KoLand values set here are defaults from
            // the standard module. GetKoDetails may override them further down.
            var result = new RechnungsOptionen((int)ds.Tables[0].Rows[0]["ID"])
            {
                AbschnittVon = 0,
                NennerAnteil = anteilsnennerDecimal.ToString(),
                ZählerAnteil = anteilszählerDecimal.ToString(),
                Voransicht = voransicht,
                Ansatz = AnsatzKonfigurationen.Ansatznummer,
                Ansatzname = AnsatzKonfigurationen.Ansatzname ?? string.Empty,
                AuftragID = AuftragsID,
                Rechnungsart = rechnungsausgabe.Rechnungsart,
                RechnungsartName = c.ConvertToString(rechnungsausgabe.Rechnungsart),
                UstAlt = UstAbrechnung_ == UstAbrechnung.alt,
                ÖRF = IsÖrf,
                IstVzaNetto = GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Nettobetrag,
                AuftragsartErlöskonto = iAuftragsartErlöskonto,
                Aufteilung = GetDefaultAufteilung(),
                KoDatum = StandardAbrechnungsmodul.Instance.Datum,
                KoDatumGesetz = StandardAbrechnungsmodul.Instance.DatumInkraft,
                KoGVBLDatum = StandardAbrechnungsmodul.Instance.GesetzUndVerordnungsblattDatum,
                KoLand = StandardAbrechnungsmodul.Instance.Land,
                AbzurechnendeNebenkostenIDs = GetIDs(NebenkostenTable, AnsatzKonfigurationen.Nebenkostenautomatik),
                AbzurechnendeTagezeilenIDs = GetIDs(StundenTable, AnsatzKonfigurationen.Stundenautomatik),
            };
            // Each value is stored under a German key and an English key, so templates in either
            // language resolve. "F2" gives two decimals, so 12.5 becomes "12.50" in the current
            // culture.
            result.VariablenHash.Add("uebernahmeinfo", decUbernahme.ToString("F2"));
            result.VariablenHash.Add("feeforassumptioninfo", decUbernahme.ToString("F2"));
            // When the takeover fee is not automatic, an empty string is stored so the currency
            // placeholder prints nothing.
            string strUebernahme = AnsatzKonfigurationen.ÜbernahmegebührenAutomatik == AnsatzKonfigurationen.Automatik.Nein ? "" : decUbernahme.ToString("C");
            result.VariablenHash.Add("uebernahmegeb", strUebernahme);
            result.VariablenHash.Add("feeforassumption", strUebernahme);
            // Looks up the total-sum calculation by its fixed key to read the separate sovereign
            // and other net sums.
            GesamtSummenBerechnung go = abrechnungsartenListe.AbrechnungsHelper.GetStandardBerechnung("9d860ba8-8704-4e62-882f-7da1ee534a7b") as GesamtSummenBerechnung;
            result.VariablenHash.Add("sumörfnet", go.SummeHoheitlich.ToString("C"));
            result.VariablenHash.Add("sumsonnet", go.SummeSonstiges.ToString("C"));
            // Rounding values are added only for competitor statements. When the rounding setting
            // is keine, both variables show a zero currency amount instead of the computed values.
            if (AbrechnungsartBerechnung.BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Konkurrentenabrechnung)
            {
                result.VariablenHash.Add("endbetrag_gerundet", GEObüroMain.GBEinstellungen.AusgabeAngebotRundungen2 != AusgabeAngebotRundungen2.keine ? GesamtSummenBerechnung.RundungGesamtBetragStatic.ToString("C") : decimal.Zero.ToString("C"));
                result.VariablenHash.Add("rundungsbetrag", GEObüroMain.GBEinstellungen.AusgabeAngebotRundungen2 != AusgabeAngebotRundungen2.keine ? GesamtSummenBerechnung.RundungsBetragStatic.ToString("C") : decimal.Zero.ToString("C"));
            }
            // Only the first advance-payment calculation is used; both break statements leave the
            // loop after it. The variable keeps that calculation for GetAbschlagskonto even when
            // no invoices were selected in it.
            VorschussAbschlagBerechnung vorschussAbschlag = null;
            foreach (var el in Berechnungen)
            {
                if (!(el is VorschussAbschlagBerechnung))
                {
                    continue;
                }

                vorschussAbschlag = (VorschussAbschlagBerechnung)el;
                int[] ausgewähltenRechnungIDs = vorschussAbschlag.RechnungsIDAuswahl;
                if (ausgewähltenRechnungIDs.Length == 0)
                {
                    break;
                }

                // The selected invoice IDs are joined with tabs; for example {12, 15, 20} becomes
                // "12\t15\t20".
                StringBuilder sb = new StringBuilder();
                foreach (int RechnungsID in ausgewähltenRechnungIDs)
                {
                    sb.Append(RechnungsID);
                    sb.Append('\t');
                }

                // Removes the tab appended after the last ID.
                if (sb.Length > 0)
                {
                    sb.Length -= 1;
                }

                result.Vza = sb.ToString();
                break;
            }
            result.VuInfoBetrag = this.GetVuInfoBetrag();
            // GetKoDetails returns null for values it found no source for. The three dates are
            // replaced together based on koDatum, while the country is checked separately, because
            // article calculations set a country but clear the dates.
            GetKoDetails(voransicht, out string koDatum, out string koDatumGesetz, out string koGVBLDatum, out string koLand);
            if (koDatum != null)
            {
                result.KoDatum = koDatum;
                result.KoDatumGesetz = koDatumGesetz;
                result.KoGVBLDatum = koGVBLDatum;
            }
            if (koLand != null)
            {
                result.KoLand = koLand;
            }
            decimal betragUebernahme = 0;
            // Every booking item needs either a revenue account or a module account. The first
            // item with neither aborts the whole build with a localized message that names the
            // item and its parent service.
            foreach (AbrechnungsartBerechnung.CalculateItem it in abrechnungsartenListe.AbrechnungsHelper.BuchungsListe)
            {
                if (it.Erlöskonto == Guid.Empty && !it.Berechnung.ModulKontoId.HasValue)
                {
                    throw new ApplicationException(string.Format(ml.ml_string(4649, "Der Leistung '{0} - {1}' oder deren  Hauptleistung '{2} - {3}' wurde kein Konto zugewiesen."), it.Berechnung.Paragraph, it.Berechnung.Name, it.Berechnung.Owner.Paragraph, it.Berechnung.Owner.Name));
                }
                // The last-but-two argument marks the booking as taxable when the item uses the
                // normal or the reduced VAT rate.
                result.AddBuchungErlösKonto(it.Buchungsbetrag, AbrechnungsartBerechnung.GetSteuersatz(it.Umsatzsteuer, this.UstAbrechnung_), it.Erlöskonto, it.Buchungsart, it.Umsatzsteuer == Umsatzsteuer.Normal || it.Umsatzsteuer == Umsatzsteuer.Verringert, it.Berechnung.ModulKontoId, it.Berechnung);
                // Takeover-fee bookings are summed separately for the "uebernahmeinfokt" variable.
                // For example, two such items of 10 and 5 give "15.00".
                if (it.Berechnung is ÜbernahmeBerechnung)
                {
                    betragUebernahme += it.Buchungsbetrag;
                }
            }

            result.VariablenHash.Add("uebernahmeinfokt", betragUebernahme.ToString("F2"));
            // When an advance account is found, advance deductions are always moved to it. For an
            // advance invoice itself, the revenue bookings are moved to it as well.
            int? abschlagskonto = GetAbschlagskonto(result, vorschussAbschlag);
            if (abschlagskonto != null)
            {
                if (result.Rechnungsart == RechnungsArten.Abschlagsrechnung)
                {
                    result.ReplaceKontoInErlösen(abschlagskonto.Value);
                }

                result.ReplaceKontenInAbschlägen(abschlagskonto.Value);
            }

            // The booking overview is shown only to superusers or when the licensed module flag is
            // set.
            if (GEObüroMain.IsSuperUser || GEObüroMain.LizenzManager.Module.KOMASTER)
            {
                this.ShowBuchungen(result.Buchungen);
            }

            return result;
        }

        /// <summary>
        /// For an advance invoice with no advance calculation in the list, a temporary one is
        /// created from the standard module and initialised so that its account IDs are available.
        /// Its own deduction account is preferred, with the booking account mapped from its revenue
        /// account as the fallback. Without any advance calculation, Guid.Empty is looked up
        /// instead, and the result may be null.
        /// </summary>
        private int? GetAbschlagskonto(RechnungsOptionen optionen, VorschussAbschlagBerechnung vorschussAbschlag)
        {
            if (optionen.Rechnungsart == RechnungsArten.Abschlagsrechnung && vorschussAbschlag == null)
            {
                vorschussAbschlag = (VorschussAbschlagBerechnung)this.AbrechnungsartenListe.AbrechnungsHelper.StandardAbrechnungsmodul.CreateBerechnung("c8d24009-febd-4f6a-bcc3-66fe7b0fa671");
                vorschussAbschlag.InitBerechnung();
            }

            int? erlöskonto = optionen.GetBuchungskonto(vorschussAbschlag?.ErlösKontoID ?? Guid.Empty);
            int? abschlagskonto = vorschussAbschlag?.GetAbschlagskonto();
            return abschlagskonto ?? erlöskonto;
        }

        /// <summary>
        /// The documents-fee amount is derived from the configured automatic mode in the same way
        /// as the takeover fee.
        /// </summary>
        private decimal GetVuInfoBetrag()
        {
            return new UnterlagenConverter().GetBetrag(AnsatzKonfigurationen.UnterlagenAutomatik);
        }

        /// <summary>
        /// Scans the calculation rows in table order and reports the fee schedule that governs the
        /// invoice. Unless a break occurs, later matching rows overwrite earlier ones.
        /// </summary>
        private void GetKoDetails(bool voransicht, out string koDatum, out string koDatumGesetz, out string koGVBLDatum, out string koLand)
        {
            koDatum = null;
            koDatumGesetz = null;
            koGVBLDatum = null;
            koLand = null;
            IAbrechnungsmodul abrechnungsmodulOrf = null;
            // Rows without a calculation object in "_AbrechnungsartBerechnung" are skipped.
            foreach (DataRow row in this.abrechnungsartenListe.DataTable.Rows)
            {
                if (!(row["_AbrechnungsartBerechnung"] is AbrechnungsartBerechnung berechnng))
                {
                    continue;
                }

                IAbrechnungsmodul abrechnungsmoduleKtBerechn = berechnng.GetBuchungsAbrechnungsmodul();
                if (abrechnungsmoduleKtBerechn is ÖRFModul)
                {
                    // Two different ÖRF modules in one invoice are rejected unless the settings
                    // allow combining them. Comparing with the previously seen module is what
                    // detects the second one.
                    if (!GEObüroMain.GBEinstellungen.AllowKombinationInRechnungen && abrechnungsmodulOrf != null && abrechnungsmodulOrf != abrechnungsmoduleKtBerechn)
                    {
                        throw new ApplicationException(ml.ml_string(4650, "Sie dürfen Kostenordnungen in Rechnungen nicht kombinieren."));
                    }

                    abrechnungsmodulOrf = abrechnungsmoduleKtBerechn;
                    koDatum = abrechnungsmoduleKtBerechn.Datum;
                    koGVBLDatum = abrechnungsmoduleKtBerechn.GesetzUndVerordnungsblattDatum;
                    koDatumGesetz = abrechnungsmoduleKtBerechn.DatumInkraft;
                    koLand = abrechnungsmoduleKtBerechn.Land;
                    // Previews, offers and competitor statements stop at the first ÖRF module, so
                    // the combination check never runs further for them.
                    if (voransicht || this.Ausgabe.Rechnungsart == RechnungsArten.Angebot || this.Ausgabe.Rechnungsart == RechnungsArten.Konkurrentenabrechnung)
                    {
                        break;
                    }

                    // For a real invoice where combining is not allowed, scanning continues so
                    // that a later, different ÖRF module still triggers the exception above. When
                    // combining is allowed, the first ÖRF module wins.
                    if (!GEObüroMain.GBEinstellungen.AllowKombinationInRechnungen)
                    {
                        continue;
                    }

                    break;
                }
                else
                {
                    if (berechnng is ArtikelBerechnung)
                    {
                        // Article calculations set this country code and clear the date and
                        // effective date; the gazette date keeps its previous value.
                        koLand = "LV";
                        koDatum = null;
                        koDatumGesetz = null;
                    }
                    else if (abrechnungsmoduleKtBerechn is IKostenordnung)
                    {
                        koDatum = abrechnungsmoduleKtBerechn.Datum;
                        koDatumGesetz = abrechnungsmoduleKtBerechn.DatumInkraft;
                        koGVBLDatum = abrechnungsmoduleKtBerechn.GesetzUndVerordnungsblattDatum;
                        koLand = abrechnungsmoduleKtBerechn.Land;
                    }
                }
            }
        }

        /// <summary>
        /// The steps must run in this order: the whole HTML file is copied to the clipboard first,
        /// and each placeholder in the template is then replaced by pasting that clipboard content.
        /// Whether Word is visible follows the user setting.
        /// </summary>
        private void ErsetzeRechnungstabellen(string tmpVorlage, string htmlDatei)
        {
            wordHelper.WordInstance.Visible = GEObüroMain.GBEinstellungen.WordFensterAnzeige;
            this.CopyAllFromDocument(htmlDatei);
            PasteOnDocument(tmpVorlage, "[#Rechnungstabelle#]");
        }

        /// <summary>
        /// Every occurrence of each search text is replaced in turn, and the document is saved
        /// after every paste. The loop ends once the find no longer succeeds because each hit has
        /// been removed. Afterwards the document is closed and its COM reference released.
        /// </summary>
        private void PasteOnDocument(string tmpVorlage, params string[] findTexts)
        {
            Microsoft.Office.Interop.Word.Document wordDocument = wordHelper.OpenDocument(tmpVorlage);
            var selection = wordHelper.WordInstance.Selection;
            foreach (string findText in findTexts)
            {
                while (this.FindInWord(selection, findText))
                {
                    selection.PasteAndFormat(Microsoft.Office.Interop.Word.WdRecoveryType.wdFormatOriginalFormatting);
                    wordDocument.Save();
                }
            }

            Microsoft.Office.Interop.Word.Document doc = wordDocument;
            ((Microsoft.Office.Interop.Word._Document)doc).Close();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(wordDocument);
            wordDocument = null;
        }

        /// <summary>
        /// Selects the entire main story of the source document and copies it to the clipboard
        /// before closing it, so that the clipboard content outlives the document.
        /// </summary>
        private void CopyAllFromDocument(string htmlDatei)
        {
            var wordDocument = wordHelper.OpenDocument(htmlDatei);
            wordHelper.WordInstance.Selection.WholeStory();
            wordHelper.WordInstance.Selection.Copy();
            ((Microsoft.Office.Interop.Word._Document)wordDocument).Close();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(wordDocument);
        }

        /// <summary>
        /// Calls Find.ExecuteOld by late binding, passing its eleven arguments positionally. It
        /// replaces a single hit with an empty string and leaves the selection there, ready for the
        /// paste. The search runs forward and wraps to the start, and the method returns true when
        /// a hit was found.
        /// </summary>
        private bool FindInWord(Microsoft.Office.Interop.Word.Selection selection, string findText)
        {
            object replaceWithObj = "";
            object replace = Microsoft.Office.Interop.Word.WdReplace.wdReplaceOne;
            object findTextObj = findText;
            object matchCase = false;
            object matchWholeWord = false;
            object matchWildcards = false;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object wrap = Microsoft.Office.Interop.Word.WdFindWrap.wdFindContinue;
            object format = false;
            object[] args = { findTextObj, matchCase, matchWholeWord, matchWildcards, matchSoundsLike, matchAllWordForms, forward, wrap, format, replaceWithObj, replace };
            return (bool)selection.Find.GetType().InvokeMember("ExecuteOld", System.Reflection.BindingFlags.InvokeMethod, null, selection.Find, args);
        }

        #endregion

        #region Datenfunktionen

        private void InitRechnungsdaten()
        {
            // Earlier subscriptions are detached first, so that initialising again does not leave
            // duplicate handlers on the old filters and helpers.
            this.eventDisposer.Detach();

            this.gridControlContainerNebenkosten.Init(this.NebenkostenTableHelper);
            this.gridControlContainerStunden.Init(this.StundenTableHelper);
            this.AnsatzKonfigurationen.SetRechnungsdatenTables(this.NebenkostenTable, this.StundenTable);

            // Both filters read their criteria from the ansatz configuration. They are applied
            // right away and then registered with the event disposer so the next initialisation
            // can detach them.
            this.StundenTableHelper.Filter = new RechnungsdatenDataViewFilter() { Parameter = this.AnsatzKonfigurationen };
            this.NebenkostenTableHelper.Filter = new NebenkostenDataViewFilter() { Parameter = this.AnsatzKonfigurationen };
            this.StundenTableHelper.SetFilter();
            this.NebenkostenTableHelper.SetFilter();
            this.eventDisposer.Add(this.StundenTableHelper.Filter);
            this.eventDisposer.Add(this.NebenkostenTableHelper.Filter);

            this.eventDisposer.Add(this.StundenTableHelper);
            this.eventDisposer.Add(this.NebenkostenTableHelper);

            // Module calculations are reset before auto-selection, so selections are made against
            // a fresh calculation state.
            this.AbrechnungsartenListe.AbrechnungsHelper.ResetModulBerechnungen();

            // Auto-selection runs three times: once for all expenses, then limited by a row filter
            // on #Nebenkostenart to takeover fees, then to document fees.
            this.AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoAuswahl);
            this.AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoÜbernahmegebühr, "[#Nebenkostenart] = " + ((int)NebenkostenLookupTable.NebenkostenArt.Übernahmegebühr).ToString());
            this.AutoSetNebenkosten(AnsatzKonfigurationen.NebenkostenAutoUnterlagen, "[#Nebenkostenart] = " + ((int)NebenkostenLookupTable.NebenkostenArt.Unterlagen).ToString());
        }

        private void AutoSetNebenkosten(AnsatzKonfigurationen.AutoAuswahl auswahl, string rowFilter = null)
        {
            // Selection runs only for Immer, or for Neu when this record is new. For example, Neu
            // on an existing record returns at once.
            if (auswahl != AnsatzKonfigurationen.AutoAuswahl.Immer && (!this.isNeu || auswahl != AnsatzKonfigurationen.AutoAuswahl.Neu))
            {
                return;
            }

            // Any edit still open in the grid is committed first, so that it is not lost when the
            // selection changes rows.
            this.gridControlContainerNebenkosten.GridControl.MainView.UpdateCurrentRow();
            this.SetAuswahl(this.NebenkostenTableHelper, rowFilter);
        }

        /// <summary>
        /// Looks for an existing expense calculation that matches the expense type, VAT and booking
        /// kind. If none exists, it adds one under the finder's key to the standard module and
        /// rebuilds the helper. If the added object is not a NebenkostenBerechnung, it searches
        /// once more after the rebuild.
        /// </summary>
        public NebenkostenBerechnung GetNebenkostenBerechnung(int nebenkostenartID, Umsatzsteuer ust, Buchungsart buchungsart)
        {
            NebenkostenFinderFactory factory = new NebenkostenFinderFactory();
            INebenkostenFinder finder = factory.CreateFinder(abrechnungsartenListe.AbrechnungsHelper, nebenkostenartID, ust, buchungsart);
            NebenkostenBerechnung result = finder.Find();
            if (result == null)
            {
                result = this.AddAbrechnung(finder.GetGuid(), StandardAbrechnungsmodul.Instance, true) as NebenkostenBerechnung;
                this.abrechnungsartenListe.AbrechnungsHelper.Rebuild();
            }

            if (result == null)
            {
                result = finder.Find();
            }

            return result;
        }

        public AbrechnungsartBerechnung GetStundenBerechnung()
        {
            // Returns the first group time calculation. If there is none, it adds one from the
            // standard module, rebuilds and queries again; the result can still be null.
            if (!(this.abrechnungsartenListe.AbrechnungsHelper.GetFirstBerechnungOfType<MitarbeitergruppenZeitabrechnung>() is MitarbeitergruppenZeitabrechnung berechnung))
            {
                this.AddAbrechnung("72de8ba8-f8dd-426c-8438-a4aa15f54d0c", StandardAbrechnungsmodul.Instance, true);
                this.abrechnungsartenListe.AbrechnungsHelper.Rebuild();
                berechnung = this.abrechnungsartenListe.AbrechnungsHelper.GetFirstBerechnungOfType<MitarbeitergruppenZeitabrechnung>() as MitarbeitergruppenZeitabrechnung;
            }

            return berechnung;
        }

        public void CreateAuftragsDatenTables()
        {
            // Each expense row is mapped to its calculation. Only a true "_Erlöse" books as
            // revenue; false or DBNull books as expense. The casts require "#Nebenkostenart" to
            // hold an int and "_UstSatz" an Umsatzsteuer value.
            this.InitDatenTables(this.NebenkostenTableHelper, row =>
            {
                Buchungsart buchungsart = true.Equals(row["_Erlöse"]) ? Buchungsart.Erlös : Buchungsart.Aufwand;
                return this.GetNebenkostenBerechnung((int)row["#Nebenkostenart"], (Umsatzsteuer)row["_UstSatz"], buchungsart);
            });
            this.InitDatenTables(this.StundenTableHelper, row =>
            {
                return this.GetStundenBerechnung();
            });
        }

        /// <summary>
        /// Both tables are reloaded, and an open, visible calculation form receives the refreshed
        /// tables so that it shows the same data.
        /// </summary>
        public void RefreshDatenTables()
        {
            this.RefreshDatenTables(this.NebenkostenTableHelper);
            this.RefreshDatenTables(this.StundenTableHelper);

            if (this.abrechnungsartForm != null && this.abrechnungsartForm.Visible)
            {
                this.abrechnungsartForm.RefreshNebenkostenTable(this.NebenkostenTableHelper.DataTable);
                this.abrechnungsartForm.RefreshStundenTable(this.StundenTableHelper.DataTable);
            }
        }

        private void InitDatenTables(RechnungsdatenTableHelper helper, RechnungsdatenTableHelper.ZuweisungsBerechnungsCallback zuweisungsBerechnung)
        {
            // The callback is passed to the helper along with the invoice-data ID and the order
            // ID; RechnungsdatenID must be convertible to int.
            helper.Init(Convert.ToInt32(RechnungsdatenID), AuftragsID, zuweisungsBerechnung);
        }

        public void RefreshDatenTables(RechnungsdatenTableHelper helper)
        {
            // A fresh DataTable is loaded and handed to RefreshTable, so the helper's existing
            // table object is not reloaded directly.
            DataTable table = new DataTable();
            helper.LoadTable(table);
            helper.RefreshTable(table);
        }

        /// <summary>
        /// Returns the IDs of every row whose Auswahl is true, across the whole table, filter
        /// ignored. When the flag is set, it also adds rows marked false that pass the view's
        /// filter. Rows with DBNull in Auswahl are never included. For example, with A=true,
        /// B=false and C=false where C is filtered out, the result is [A, B].
        /// </summary>
        private int[] GetIDs(DataTable table, bool takeUncheckedFromView)
        {
            DataRow[] ausgewählte = table.Select("Auswahl=true");

            List<int> ids = new List<int>();
            foreach (DataRow row in ausgewählte)
            {
                ids.Add((int)row["ID"]);
            }

            if (takeUncheckedFromView)
            {
                foreach (DataRowView row in table.DefaultView)
                {
                    if (false.Equals(row["Auswahl"]))
                    {
                        ids.Add((int)row["ID"]);
                    }
                }
            }

            return ids.ToArray();
        }

        private static void ResetSorting(GridView view)
        {
            // Clears the sort order of every column that is currently sorted, so that only the
            // column set afterwards sorts the view.
            if (view.SortedColumns.Count > 0)
            {
                foreach (GridColumn column in view.SortedColumns)
                {
                    column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                }
            }
        }

        private void AnsatzkonfigurationToNebenkostenSortInfos()
        {
            if (this.IsNebenkostenSortierungAktiv())
            {
                GridView view = (GridView)this.gridControlContainerNebenkosten.GridControl.MainView;
                ResetSorting(view);
                // Any stored order other than "Ascending" is applied as descending.
                view.Columns[AnsatzKonfigurationen.NebenkostenSortierspalte].SortOrder = (AnsatzKonfigurationen.NebenkostenSortOrder == "Ascending" ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending);
            }

            // The check box is synced even when no sorting is stored, so that it shows as
            // unchecked.
            this.SetCheckEditSortierung();
        }

        private void NebenkostenSortInfosToAnsatzkonfiguration()
        {
            // Skipped while dataUpdate is set, so that sort changes made during loading are not
            // written back into the configuration.
            if (dataUpdate)
            {
                return;
            }

            GridView view = (GridView)this.gridControlContainerNebenkosten.GridControl.MainView;
            GridColumn sortierspalte = view.SortedColumns[0];
            if (this.checkEditSortierung.Checked == true)
            {
                // With sorting enabled but no sorted column, the view falls back to sorting by
                // Datum in ascending order, and that choice is stored.
                if (sortierspalte == null)
                {
                    sortierspalte = view.Columns["Datum"];
                    sortierspalte.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                }

                AnsatzKonfigurationen.NebenkostenSortierspaltenName = sortierspalte.ToString();
                AnsatzKonfigurationen.NebenkostenSortierspalte = sortierspalte.FieldName;
                AnsatzKonfigurationen.NebenkostenSortOrder = sortierspalte.SortOrder.ToString();
            }
            else
            {
                // Clearing all three values marks sorting as inactive, because
                // IsNebenkostenSortierungAktiv tests only the column name.
                AnsatzKonfigurationen.NebenkostenSortierspaltenName = null;
                AnsatzKonfigurationen.NebenkostenSortOrder = null;
                AnsatzKonfigurationen.NebenkostenSortierspalte = null;
            }
        }

        private void SetCheckEditSortierung()
        {
            this.checkEditSortierung.Checked = this.IsNebenkostenSortierungAktiv();
        }

        private bool IsNebenkostenSortierungAktiv()
        {
            return !string.IsNullOrEmpty(AnsatzKonfigurationen.NebenkostenSortierspalte);
        }

        #endregion

        #region Controlevents

        private void lateDataBindProvider_AcceptingControl(object sender, EventArgs e)
        {
            // The combo box's items become the configuration's items and are marked accepted. This
            // resets their change state, which the change check reads through HasChanges.
            if (((AcceptingEventArgs)e).Control == this.comboBoxKostenträger)
            {
                this.AnsatzKonfigurationen.KostenträgerItems = this.comboBoxKostenträger.KostenträgerItems;
                foreach (GBComboBoxKostenträger.KostenträgerItem item in AnsatzKonfigurationen.KostenträgerItems)
                {
                    item.AcceptChanges();
                }
            }
        }

        private void lateDataBindProvider_ResetingControl(object sender, EventArgs e)
        {
            ResetingEventArgs args = (ResetingEventArgs)e;
            if (args.Control == this.comboBoxKostenträger)
            {
                var ansatzKonfiguration = (AnsatzKonfigurationen)args.Objekt;
                // The order ID is set before the items, so the combo box loads the cost bearers
                // for the right order. Null items skip the accept step.
                this.comboBoxKostenträger.AuftragsID = this.AuftragsID;
                this.comboBoxKostenträger.KostenträgerItems = ansatzKonfiguration.KostenträgerItems;
                if (ansatzKonfiguration.KostenträgerItems != null)
                {
                    foreach (GBComboBoxKostenträger.KostenträgerItem item in ansatzKonfiguration.KostenträgerItems)
                    {
                        item.AcceptChanges();
                    }
                }
            }
        }

        private bool IsAnsatzLoaded()
        {
            return this.ds.Tables[0].Rows.Count > 0;
        }

        private void lateDataBindProvider_CheckChangesControl(object sender, EventArgs e)
        {
            CheckChangesEventArgs args = (CheckChangesEventArgs)e;
            // With no ansatz loaded, the result is no change. A newly added ansatz row always
            // counts as changed. In both cases the default comparison is cancelled.
            if (!this.IsAnsatzLoaded() || ds.Tables[0].Rows[0].RowState == DataRowState.Added)
            {
                args.Cancel = true;
                args.HasChanges = this.IsAnsatzLoaded();
                return;
            }

            if (args.Control == this.comboBoxKostenträger)
            {
                args.Cancel = true;
                var ktItems = this.AnsatzKonfigurationen.KostenträgerItems;
                int i = -1;
                // For an invoice not yet saved (RechnungsID -1), a mismatch between the
                // configuration items and this control's items in presence or length counts as a
                // change.
                if (this.RechnungsID == -1)
                {
                    if ((ktItems == null) != (this.KostenträgerItems == null) || (ktItems != null && this.KostenträgerItems.Length != ktItems.Length))
                    {
                        args.HasChanges = true;
                        return;
                    }
                }

                // Items are compared in order with BaseAufteilung.KtIDs. For example, with KtIDs
                // {5, 7} and items [5, 9], the mismatch at index 1 flags a change, as does an item
                // with unsaved edits.
                foreach (GBComboBoxKostenträger.KostenträgerItem item in ktItems ?? Enumerable.Empty<GBComboBoxKostenträger.KostenträgerItem>())
                {
                    i++;
                    if (i >= BaseAufteilung.KtIDs.Length || item.KostenträgerID != BaseAufteilung.KtIDs[i] || item.HasChanges())
                    {
                        args.HasChanges = true;
                        break;
                    }
                }

                // If there were no items at all (i stayed -1) while stored IDs exist, the
                // selection was cleared, which counts as a change.
                if (i == -1 && BaseAufteilung.KtIDs.Length != 0)
                {
                    args.HasChanges = true;
                }
            }
        }

        #endregion

        #region ISaveControl
        private bool konfigHasChanges()
        {
            // Also reports a change when the XRechnung configuration no longer equals the copy
            // kept for comparison.
            return this.lateDataBindProvider.HashChanges() || (xrechnungKonfigration != null && !this.xrechnungKonfigration.Equals(this.xrechnungKonfigrationKopie));

        }

        private void setKonfigToControl()
        {
            this.lateDataBindProvider.ResetChanges();
        }

        private void setControlToKonfig()
        {
            this.lateDataBindProvider.AcceptChanges();
        }
        #endregion

        #region IBerechnungsInfo

        /// <summary>
        /// The current calculations are what CreateRechnungsOptionen scans for an advance-payment
        /// calculation.
        /// </summary>
        public AbrechnungsartBerechnung[] Berechnungen => this.abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen;

        public AufteilungsManager.AUFTEILUNGSART Aufteilungsart => AnsatzKonfigurationen.Aufteilungsart;

        #endregion
    }
}
