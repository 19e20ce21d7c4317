/*
 * Holds the saving, refreshing and test-data logic of the billing estimate ("Ansatz") editor
 * control, together with its KoStat status display and GAEB exchange. Saving checks the lock,
 * pushes control values into the configuration, saves the rows and then saves the calculation
 * modules a second time with the final estimate ID. A snapshot is a DataSet that holds the
 * estimate row, its articles and the computed results, written to a results folder as XML. The
 * verification methods read these files back, reload each estimate and compare the stored results
 * with freshly computed ones. They report the differences as HTML in the web view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Views;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Abrechnungsmodule.Tests;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, 
        IAddBerechnung,
        IKoStatParameter, IXRechnungParameter
    {
        /// <summary>
        /// Export is switched on only when at least one calculation of the current estimate
        /// implements IGaebExporter, and that flag is handed to GaebExport.
        /// </summary>
        private void TryEnableGaebExport()
        {
            bool enable = ExistGaebLeistungenImAnsatz();
            GaebExport(enable);
        }

        /// <summary>
        /// Any is false on an empty calculation list, so an estimate without calculations keeps the
        /// export disabled.
        /// </summary>
        private bool ExistGaebLeistungenImAnsatz()
        {
            return AbrechnungsartBerechnung.BerechnungsInfo.Berechnungen.Any(a => a is IGaebExporter);
        }

        /// <summary>
        /// Collapsing every group first means only the group of the ÖRF module is left open after
        /// ExpandFirstModul; GetÖRFModul returns null when there is none, and that null is passed
        /// on unchanged.
        /// </summary>
        private void ExpandExistingKOModul()
        {
            IAbrechnungsmodul extistingÖRFModul = GetÖRFModul();

            gridViewLeistungen.CollapseAllGroups();
            ExpandFirstModul(extistingÖRFModul);
        }

        /// <summary>
        /// When KoStat web is off, the method returns at once and both buttons keep whatever text
        /// and visibility they had. Otherwise each button shows its count and is visible only for a
        /// count above zero: with 3 pending records the text is "Kostat-Daten(3) senden", and with
        /// 0 the button is hidden.
        /// </summary>
        private void RefreshKostatButton()
        {
            if (!GEObüroMain.GBEinstellungen.IsKoStatWebAktiv())
            {
                return;
            }

            int datenAnzahl = koStatManager.CountDataToSend();
            simpleButtonKostat.Text = String.Format("Kostat-Daten({0}) senden", datenAnzahl);
            simpleButtonKostat.Visible = datenAnzahl > 0;

            var fehlerAnzahl = koStatManager.GetFehlerAnzahl();
            bool sichtbar = fehlerAnzahl > 0;
            simpleButtonKostatWebFehler.Text = $"{fehlerAnzahl} Kostatfehler";
            simpleButtonKostatWebFehler.Visible = sichtbar;
        }

        /// <summary>
        /// The web ID is fetched once and shared by the image and the tooltip, so both always
        /// describe the same transmission state.
        /// </summary>
        private void RefreshKoStatStatusAnzeige()
        {
            if (!GEObüroMain.GBEinstellungen.IsKoStatWebAktiv())
            {
                return;
            }
            SetKoStatWebStatusVisibility();

            int? webId = GetWebIdForCurrentAnsatz();
            SetKoStatWebStatusImageFor(webId);
            SetKoStatWebStatusToolTipFor(webId);
        }

        /// <summary>
        /// Visibility follows the active flag directly, so this call also hides the status picture
        /// if KoStat web is turned off.
        /// </summary>
        private void SetKoStatWebStatusVisibility()
        {
            pictureEditKostatWebSent.Visible = GEObüroMain.GBEinstellungen.IsKoStatWebAktiv();
        }

        private int? GetWebIdForCurrentAnsatz()
        {
            return koStatManager.GetWebId();
        }

        /// <summary>
        /// A null web ID means the estimate has not been transmitted yet; for example, a web ID of
        /// 42 shows "Web-ID: 42".
        /// </summary>
        private void SetKoStatWebStatusToolTipFor(int? webId)
        {
            const string notSentInfo = "Dieser Ansatz wurde noch nicht an KoStat übertragen.";
            pictureEditKostatWebSent.ToolTip = webId.HasValue ? $"Web-ID: {webId}" : notSentInfo;
        }

        /// <summary>
        /// A transmitted estimate gets the plain status icon and an untransmitted one the red icon.
        /// </summary>
        private void SetKoStatWebStatusImageFor(int? webId)
        {
            pictureEditKostatWebSent.Image = webId.HasValue ? Icons16.status_einfach_16x16 : Icons16.status_red_16x16;
        }

        /// <summary>
        /// Every stored option entry is matched to a module by Ident with a linear search. Only the
        /// first matching module receives the XML because of the break, and entries that match no
        /// module are ignored.
        /// </summary>
        private void LoadModulOptionen()
        {
            foreach (ModulOptionsItem dtoOptionen in AnsatzKonfigurationen.ModulOptionen)
            {
                foreach (Abrechnungsmodul modul in currentModulOptionen)
                {
                    if (dtoOptionen.Ident == modul.Optionen.Ident)
                    {
                        modul.Optionen.SetXml(dtoOptionen.Xml);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Restores default option values on every database module; modules whose Optionen is null
        /// are skipped.
        /// </summary>
        private void ResetModulOptionen()
        {
            Array.ForEach(AbrechnungsartenListe.AbrechnungsHelper.DBAbrechnungsmodule, (modul) =>
            {
                if (modul.Optionen != null)
                {
                    global::Initializer.InitDefaults(modul.Optionen);
                }
            });
        }

        /// <summary>
        /// Changes are reported only when a dataset is loaded, an estimate is selected and _bm is
        /// not empty. In addition, the estimate must be persisted (AnsatzId not -1) or must already
        /// hold calculations. A new estimate without calculations therefore never counts as
        /// changed, even if the base, configuration or list would report changes.
        /// </summary>
        public override bool HasChanges()
        {
            bool result = false;
            if(ds != null && comboBoxAnsatz.SelectedValue != null && _bm.Count > 0)
                if (AnsatzId != -1 || Berechnungen.Length > 0)
                    result = base.HasChanges() || konfigHasChanges() || abrechnungsartenListe.HasChanges();
            return result;
        }

        /// <summary>
        /// The selection is captured as Artikelstamm IDs before the base reload, because row
        /// handles do not survive the reload of the Leistungen. EndUpdate sits in finally so the
        /// grid is not left suspended if loading throws.
        /// </summary>
        public override void OnAktualisieren()
        {
            try
            {
                gridControlLeistungsAuswahl.BeginUpdate();

                var selectedArtikelstammIds = GetArtikelstammIdsFromSelection();

                base.OnAktualisieren();

                leistungsAuswahlController.Load();
                leistungsFavoritenInitializer.Load();

                leistungBindingSource.DataSource = leistungsAuswahlController.Leistungen;

                // Lookup repository items are refreshed after the reload so the lookup columns
                // show the reloaded article and module tables.
                autoGridColumnInitializerFavorit.RefreshRepositoryItemFor("GBArtikelstamm");
                autoGridColumnInitializerLeistungsAuswahl.RefreshRepositoryItemFor("GBArtikelstamm");
                autoGridColumnInitializerLeistungsAuswahl.RefreshRepositoryItemFor("GBRechnungsmodul");

                SelectArtikelstammIds(selectedArtikelstammIds);
            }
            finally
            {
                gridControlLeistungsAuswahl.EndUpdate();
            }
        }

        /// <summary>
        /// GetSelectedRows can return negative handles, which DevExpress uses for group rows. These
        /// are filtered out so that only data rows are cast to ILeistung.
        /// </summary>
        private int[] GetArtikelstammIdsFromSelection()
        {
            var selectedRows = gridViewLeistungen.GetSelectedRows();
            var loop = from o in selectedRows
                       where o >= 0
                       select o;

            var result = new List<int>();

            foreach (var selected in loop)
            {
                var item = (ILeistung)gridViewLeistungen.GetRow(selected);
                result.Add(item.ArtikelstammId);
            }

            return result.ToArray();
        }

        /// <summary>
        /// The selection changes are batched between BeginSelection and EndSelection, so selection
        /// events are raised once instead of once per restored row.
        /// </summary>
        private void SelectArtikelstammIds(int[] artikelstammIds)
        {
            gridViewLeistungen.BeginSelection();

            var leistungen = leistungsAuswahlController.Leistungen.ToList();

            foreach (var artikelId in artikelstammIds)
            {
                SelectArtikelstammId(artikelId, leistungen);
            }

            gridViewLeistungen.EndSelection();
        }

        /// <summary>
        /// The position of the Leistung in the controller list is used as the data-source index and
        /// translated into a row handle. The row is scrolled into view before it is selected.
        /// </summary>
        private void SelectArtikelstammId(int artikelstammId, List<ILeistung> leistungen)
        {
            var leistung = leistungen.FirstOrDefault(o => o.ArtikelstammId == artikelstammId);
            var index = leistungen.IndexOf(leistung);
            var rowHandle = gridViewLeistungen.GetRowHandle(index);

            gridViewLeistungen.MakeRowVisible(rowHandle);
            gridViewLeistungen.SelectRow(rowHandle);
        }

        /// <summary>
        /// The rejecting flag is set while the rollback runs and is cleared in finally, even on an
        /// exception. The calculation list is deactivated and reset before the base rollback. The
        /// late-bound values are read again afterwards so the controls show the restored data.
        /// </summary>
        protected override void rejectChanges()
        {
            try
            {
                rejecting = true;
                abrechnungsartenListe.Active = false;
                abrechnungsartenListe.Reset();

                base.rejectChanges();
                lateDataBindProvider.ReadValues();
            }
            finally
            {
                rejecting = false;
            }
        }

        /// <summary>
        /// A locked estimate is never saved; the user gets an error message instead.
        /// </summary>
        public override void SaveChanges()
        {
            if (IsAnsatzGesperrt())
            {
                ErrorMessage(ml.ml_string(12491 /*Der Ansatz ist gesperrt und kann nicht gespeichert werden.*/, "Der Ansatz ist gesperrt und kann nicht gespeichert werden."));
                return;
            }

            saveAnsatzChanges();
        }

        /// <summary>
        /// Collects the invoice-number IDs of all cost bearers and counts the document rows that
        /// are invoices with one of these IDs. The result is true only when that count equals the
        /// number of cost bearers. For example, 3 cost bearers of which 2 have an invoice ID can
        /// yield at most 2 rows, so the result is false. It is also false when the document table
        /// is missing or no ID was found.
        /// </summary>
        public bool ExistAlleRechnungen()
        {
            if (basislisteDokumente.DataSet != null && basislisteDokumente.DataSet.Tables.Count > 0)
            {
                var ids = new List<int>();

                foreach (var kostenträgerItem in KostenträgerItems)
                {
                    if (kostenträgerItem.RechnungsnummerID.HasValue)
                        ids.Add(kostenträgerItem.RechnungsnummerID.Value);
                }

                if (ids.Count > 0)
                {
                    var strIDs = GBDB.GetIdAuflistung(ids.ToArray());
                    return basislisteDokumente.DataSet.Tables[0].Select("_IsRechnung=true AND ID IN(" + strIDs + ")").Length == KostenträgerItems.Length;
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search over the calculation tree that stops at the first ÜbernahmeBerechnung
        /// it finds.
        /// </summary>
        private bool existÜbernahmegebühr(AbrechnungsartBerechnung parentBerechnung)
        {
            var result = parentBerechnung is ÜbernahmeBerechnung;

            if (!result)
            {
                foreach (var berechnung in parentBerechnung.Children)
                {
                    result = existÜbernahmegebühr(berechnung);
                    if (result)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Delegates to GetÖRFModul, so it is true exactly when a booking module of type ÖRFModul
        /// exists.
        /// </summary>
        public bool ExistKOBerechnung()
        {
            return GetÖRFModul() != null;
        }

        /// <summary>
        /// True if any top-level calculation implements IKoStatBerechnung.
        /// </summary>
        public bool ExistKOStatBerechnung()
        {
            return Berechnungen.Any(b => b is IKoStatBerechnung);
        }

        /// <summary>
        /// Returns the first booking module of type ÖRFModul in calculation order, or null.
        /// </summary>
        public IAbrechnungsmodul GetÖRFModul()
        {
            foreach (var berechnung in this.Berechnungen)
            {
                var modul = berechnung.GetBuchungsAbrechnungsmodul();
                if (modul is ÖRFModul)
                    return modul;
            }
            return null;
        }

        /// <summary>
        /// The booking dialog is shown modally and disposed by the using block when it closes.
        /// </summary>
        private void ShowBuchungen(IList<ISchriftverkehrsBuchung> buchungen)
        {
            using (var buchungsForm = new BuchungsForm())
            {
                buchungsForm.SetBuchungen(abrechnungsartenListe.AbrechnungsHelper.BuchungsListe, buchungen);
                buchungsForm.ShowDialog();
            }
        }

        /// <summary>
        /// A split is returned only for more than one cost bearer. It is read from the split
        /// calculation of the Gesamtsumme standard calculation, which is expected to be a
        /// SummenBerechnung. With one cost bearer or none, the method returns null.
        /// </summary>
        private BaseAufteilung GetDefaultAufteilung()
        {
            if (KostenträgerItems.Length > 1)
            {
                var aufteilungBerechnung = abrechnungsartenListe.AbrechnungsHelper.GetStandardBerechnung(StandardAbrechnungsmodul.GesamtsummeGuid);
                return (aufteilungBerechnung as SummenBerechnung).AufteilungsBerechnung.Aufteilung;
            }
            else
                return null;
        }

        private void RefreshEigenschaftenAnzeige()
        {
            propertyGridControlEigenschaften.Refresh();
        }

        /// <summary>
        /// Closes the dialog only when it exists and is visible.
        /// </summary>
        private void CloseAbrechnungsartForm()
        {
            if (abrechnungsartForm != null && abrechnungsartForm.Visible)
                abrechnungsartForm.Close();
        }

        /// <summary>
        /// The wait dialog is hidden in finally. The row ID is read before the save, because saving
        /// a new estimate can replace its ID. Comparing the old and new ID then decides whether
        /// lastAnsatzID must point at the new record.
        /// </summary>
        private void saveAnsatzChanges()
        {
            try
            {
                WaitController.Show("Ansatz", "Speicher...");
                setControlToKonfig();
                SetAnsatzKonfigurationUmsatzsteuer();
                DataRow saveRow = GetSavingRow();
                int oldAnsatzId = (int)saveRow["ID"];

                // The pending rows of the hours and ancillary-cost tables are marked unchanged
                // before the main save runs.
                StundenTable.AcceptChanges();
                NebenkostenTable.AcceptChanges();

                saveChanges();

                // Berechnungsmodule speichern
                abrechnungsartenListe.SaveChanges();

                // Accepts the e-invoice configuration only after the rows and modules have been
                // saved.
                AcceptChangesERechnungKonfiguration();

                // For a locked estimate, the second module save with the final ID is skipped.
                if (!gesperrt)
                {
                    int newAnsatzId = (int)saveRow["ID"];

                    if (oldAnsatzId != newAnsatzId)
                        lastAnsatzID = newAnsatzId;

                    abrechnungsartenListe.SaveChanges(newAnsatzId);
                }
            }
            finally
            {
                WaitController.Hide();
            }
        }

        /// <summary>
        /// Stores the displayed text of the VAT combo box, not its edit value.
        /// </summary>
        private void SetAnsatzKonfigurationUmsatzsteuer()
        {
            AnsatzKonfigurationen.UmsatzsteuerSatz = imageComboBoxEditUmsatzsteuer.Text;
        }

        /// <summary>
        /// Writes a snapshot into the results folder. The file name built by GetAnsatzFileName, for
        /// example "GB-ID_17.xml" for database GB and ID 17, is the pattern that
        /// VerifyAlleAnsatzDaten searches for later.
        /// </summary>
        private void SaveAnsatzToFile(int id)
        {
            using (var ds = GetAnsatzData(id))
            {
                var fileName = GetAnsatzFileName(id);
                var path = Path.Combine(GetAbrechnungsmodulResultPath(), fileName);
                WriteDataSetToPath(ds, path);
            }
        }

        /// <summary>
        /// The schema is written with the data so that ReadXml restores the table structure,
        /// including the Results column type.
        /// </summary>
        private void WriteDataSetToPath(DataSet dataSet, string path)
        {
            dataSet.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        private string GetAnsatzFileName(int id)
        {
            return $"{GBDB.Connection.Database}-ID_{id}.xml";
        }

        /// <summary>
        /// Returns three tables: "Ansatz" with the estimate row, "Artikel" with its article lines
        /// joined to the article master, and "Results" with a single row. That row holds the
        /// results computed from the current cost bearers. The row is added to its table first and
        /// given its value afterwards.
        /// </summary>
        private DataSet GetAnsatzData(int rechnungsdatenId)
        {
            var data = new DataSet();
            string strSql = $@"
SELECT *
FROM GBRechnungsdaten 
WHERE ID={rechnungsdatenId};";

            using (var adapter = GBDB.Instance.CreateDataAdapter(strSql))
                adapter.Fill(data, "Ansatz");

            strSql = $@"
SELECT *
FROM GBRechnungsdatenArtikelstamm
join GBArtikelstamm ON gbartikelstamm.id=GBRechnungsdatenArtikelstamm.#Artikelstamm
WHERE #Rechnungsdaten={rechnungsdatenId};";

            using (var adapter = GBDB.Instance.CreateDataAdapter(strSql))
                adapter.Fill(data, "Artikel");

            var tblResults = new DataTable("Results");
            tblResults.Columns.Add("data", typeof(AnsatzResults));

            var row = tblResults.NewRow();

            tblResults.Rows.Add(row);
            data.Tables.Add(tblResults);

            row[0] = new ResultGenerator().CreateAnsatzResults(comboBoxKostenträger, KostenträgerItems.Length);

            return data;
        }

        /// <summary>
        /// Without a file name, the user is asked for an XML file in the results folder; a
        /// cancelled dialog yields null, which every caller checks.
        /// </summary>
        private DataSet ReadDataSetFromFile(string fileName = null)
        {
            if (fileName == null)
            {
                var resultsPath = GetAbrechnungsmodulResultPath();

                fileName = userCommunicator.AskForOpenFile(
                    null,
                    null,
                    "Testdaten laden",
                    "*.xml|*.xml",
                    resultsPath);
            }

            if (fileName != null)
            {
                var ds = new DataSet();
                ds.ReadXml(fileName);
                return ds;
            }
            else
                return null;
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder exists, so the path returned is always an
        /// existing directory.
        /// </summary>
        private string GetAbrechnungsmodulResultPath()
        {
            var result = geobüroParameter.AbrechnungsmoduleResultsPath;
            Directory.CreateDirectory(result);
            return result;
        }

        /// <summary>
        /// Saves first so that the snapshot contains the stored state and, for a new estimate, the
        /// ID it was just given.
        /// </summary>
        private void SaveAnsatzToFile()
        {
            var ansatzId = SaveAnsatz();
            SaveAnsatzToFile( ansatzId);
        }

        /// <summary>
        /// Saves through OnSpeichern and returns AnsatzId as it stands after the save.
        /// </summary>
        private int SaveAnsatz()
        {
            OnSpeichern();
            return AnsatzId;
        }

        /// <summary>
        /// The file and the group-sum question are both asked before the try block. An empty file
        /// name makes the import overload return without doing anything. Once GAEB positions exist,
        /// the import is disabled by passing the negated flag. Any failure is shown to the user.
        /// </summary>
        private void ImportGaeb()
        {
            var fileName = userCommunicator.AskForOpenFile(filter: "x83|*.x83");
            var showSummenzeilen = userCommunicator.Question("GAEB-Import", "Gruppensummen ausgeben?", true);

            try
            {
                ImportGaeb(fileName, showSummenzeilen);

                bool enable = ExistGaebLeistungenImAnsatz();
                GaebImport(!enable);
            }
            catch (Exception ex)
            {
                userCommunicator.Error("GAEB-Import", ex);
            }
        }

        /// <summary>
        /// The importer raises CreateBerechnung for each element. Each call adds a standard-module
        /// calculation at the importer's current level, and level 1 becomes a group row when sums
        /// are wanted. Positions receive a paragraph built from the previous paragraph, the level
        /// and RNoPart. lastParagraph carries over between callbacks so the numbering continues.
        /// The rebuild runs after the whole file is processed.
        /// </summary>
        private void ImportGaeb(string fileName, bool showSummenZeilen)
        {
            if (String.IsNullOrEmpty(fileName))
                return; 

            var importer = new GaebImport();
            var lastParagraph = string.Empty;

            importer.CreateBerechnung += (guid, element) =>
            {
                var berechnung = AddAbrechnung(guid, (IAbrechnungsmodul)StandardAbrechnungsmodul.Instance, true);
                berechnung.Ebene = importer.Level;

                if (showSummenZeilen && importer.Level == 1)
                {
                    berechnung.Posten = Postentyp.Gruppe;
                }

                ((IGaebImporter)berechnung).Import(element);

                if (berechnung is IGaebPosition position)
                {
                    berechnung.Paragraph = GaebBoQInfoBerechnung.FormatParagraph(lastParagraph, importer.Level, position.RNoPart);
                    lastParagraph = berechnung.Paragraph;
                }
            };
            importer.Import(fileName);

            abrechnungsartenListe.AbrechnungsHelper.Rebuild();
        }

        /// <summary>
        /// True for a BoQ body item whose predecessor is not one, including a null predecessor, so
        /// it marks the first item of each run of body items.
        /// </summary>
        private bool IsErsterZuBerechnendeEintrag(AbrechnungsartBerechnung lastBerechnung, AbrechnungsartBerechnung abrechnungsartBerechnung)
        {
            return abrechnungsartBerechnung is GaebBoQBodyItemBerechnung
                   && lastBerechnung is not GaebBoQBodyItemBerechnung;
        }

        /// <summary>
        /// Duplicates the estimate under the next estimate number and loads the copy; any failure
        /// is shown in an error dialog, and the current estimate stays loaded.
        /// </summary>
        private void DuplicateAnsatz()
        {
            if (!CanDuplicateAnsatz())
            {
                return;
            }

            try
            {
                int nächsteAnsatznummer = GetNextAnsatzNummer();
                int newAnsatzID = DuplicateAnsatz(nächsteAnsatznummer);
                LoadAnsatzById(newAnsatzID);
            }
            catch (Exception ex)
            {
                ShowAnsatzDuplicateError(ex);
            }
        }

        private void ShowAnsatzDuplicateError(Exception ex)
        {
            userCommunicator.Error(
                "Ansatz duplizieren",
                "Der Ansatz konnte nicht dupliziert werden.",
                ex);
        }

        private int DuplicateAnsatz(int nächsteAnsatznummer)
        {
            return ansatzDuplizieren.DuplicateAnsatz(AnsatzId, nächsteAnsatznummer);
        }

        /// <summary>
        /// A new, unsaved estimate has nothing persistent to copy, so it cannot be duplicated.
        /// </summary>
        private bool CanDuplicateAnsatz()
        {
            if (IsNeuerAnsatz())
            {
                return false;
            }

            return CanDuplicatePersistentAnsatz();
        }

        /// <summary>
        /// Asks only when there are unsaved changes and the estimate is not locked. Cancel stops
        /// the duplication, while save and reject both let it continue. A locked estimate is
        /// duplicated without asking.
        /// </summary>
        private bool CanDuplicatePersistentAnsatz()
        {
            bool canDuplicate = true;
            if (HasChanges() && !gesperrt)
            {
                DecideForSaveChanges(
                    onCancel: () => canDuplicate = false,
                    onSave: () => Speichern(false),
                    onReject: () => RejectChanges());
            }

            return canDuplicate;
        }

        /// <summary>
        /// Maps the three-way answer onto the actions: null means cancel, true means save and false
        /// means reject.
        /// </summary>
        private void DecideForSaveChanges(Action onCancel, Action onSave, Action onReject)
        {
            var saveAnswer = AskForSaveChanges();
            if (!saveAnswer.HasValue)
            {
                onCancel();
                return;
            }

            if (saveAnswer.Value)
            {
                onSave();
                return;
            }

            if (saveAnswer == false)
            {
                onReject();
            }
        }

        private bool? AskForSaveChanges()
        {
            return userCommunicator.QuestionCancel("Ansatz", "Änderungen speichern?", true);
        }

        /// <summary>
        /// Saves first, then reads the stored estimate back from the database by its ID.
        /// </summary>
        private DataSet SaveAnsatzData()
        {
            int ansatzId = SaveAnsatz();
            return GetAnsatzData(ansatzId);
        }

        private void ExportGaeb()
        {
            var fileName = userCommunicator.AskForSaveFile(filter: "x84|*.x84");
            ExportGaeb(fileName);
        }

        /// <summary>
        /// An empty file name exports nothing. The office address comes from the settings ID, and
        /// the model is disposed once the export is done.
        /// </summary>
        private void ExportGaeb(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
                return;

            using (var model = new GEObueroModel())
            {
                var adresseRepository = new AdresseRepository(model, null);

                var büroadresse = adresseRepository.GetBy((int)GEObüroMain.GBEinstellungen.Büroadresse);
                var exporter = new GaebExport(büroadresse);
                exporter.Export(abrechnungsartenListe.AbrechnungsHelper.BerechnungsList, fileName);
            }
        }

        /// <summary>
        /// ReadDataSetFromFile returns null when the file dialog is cancelled; the using block
        /// accepts null, and the load method returns early in that case.
        /// </summary>
        private void LoadAnsatzFromFile()
        {
            using (var dataSet = ReadDataSetFromFile())
            {
                LoadAnsatzDataIntoNewAnsatz(dataSet);
            }
        }

        /// <summary>
        /// A new estimate is created and saved at once, so it has a database ID to attach the file
        /// data and articles to. The final reject and refresh reload the control from the database
        /// so that it shows the imported values.
        /// </summary>
        private void LoadAnsatzDataIntoNewAnsatz(DataSet dataSet)
        {
            if (dataSet == null)
                return;

            OnNeu();
            OnSpeichern();

            DataRow row = GetSavingRow();
            var ansatzID = (int)row["ID"];

            UpdateAnsatzDaten(dataSet, row, ansatzID);
            AddArtikelToAnsatz(dataSet, row, ansatzID);

            // refresh data
            RejectChanges();
            OnAktualisieren();
        }

        /// <summary>
        /// Opens the Leistung dialog of each grid row in turn, with the auto-close flag set so that
        /// each dialog closes after it is confirmed with OK. The flag is cleared in finally after
        /// every row.
        /// </summary>
        private void AnsatzDialogeÖffnenUndSchließen()
        {
            var dataView = AbrechnungsartenListe.DataGrid.CurrencyManager.List as DataView;
            if (dataView?.Count > 0)
                for (int i = 0; i < dataView?.Count; i++)
                {
                    var abrechnungsartBerechnung = dataView[i]["_AusgabeBerechnung"] as AbrechnungsartBerechnung;

                    closeAbrechnungsartDialogAfterOpenWithOk = true;
                    try
                    {
                        OpenLeistung(abrechnungsartBerechnung, false, false);
                    }
                    finally
                    {
                        closeAbrechnungsartDialogAfterOpenWithOk = false;
                    }
                }
        }

        /// <summary>
        /// Finds all snapshot files of the current database and takes the ID from each file name;
        /// for example, "GB-ID_17.xml" gives "17". When an order filter is active, an ID with no
        /// matching estimate row is skipped. Setting form.ID loads the estimate, and the comparison
        /// runs only if the form then reports that ID. Every file that is checked ends with an
        /// &lt;HR /&gt; separator in the log.
        /// </summary>
        private void VerifyAlleAnsatzDaten()
        {
            var resultsPath = GetAbrechnungsmodulResultPath();
            var filter = $"{GBDB.Connection.Database}-ID_*.xml";

            var resultFiles = Directory.GetFiles(resultsPath, filter);

            if (resultFiles != null && resultFiles.Length > 0)
            {
                var regex = new Regex(@"\w+-ID_(\w+).xml", RegexOptions.IgnoreCase);

                var sbLog = new StringBuilder();

                var form = (FormDetail)FindForm();

                var auftragsFilter = GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false);

                foreach (var resultFile in resultFiles)
                {
                    var match = regex.Match(resultFile);
                    if (match.Success)
                    {
                        var ansatzId = match.Groups[1].Captures[0].Value;
                        if (!string.IsNullOrEmpty(auftragsFilter))
                        {
                            using (var command = GBDB.CreateCommand("SELECT Count(ID) FROM GBrechnungsdaten WHERE ID=? AND " + auftragsFilter + ";"))
                            {
                                command.Parameters.AddWithValue("@ID", ansatzId);

                                if (Convert.ToInt32(command.ExecuteScalar()) == 0)
                                    ansatzId = null;
                            }
                        }

                        if (ansatzId != null)
                        {
                            form.ID = ansatzId;

                            sbLog.AppendLine("Prüfe AnsatzId: " + ansatzId);

                            if (form.ID == ansatzId)
                            {
                                sbLog.AppendLine("Auftrag: " + comboboxAuftrag.Text);
                                sbLog.AppendLine("Ansatz: " + comboBoxAnsatz.Text);
                                var log = VerifyAnsatz(resultFile);

                                if (!string.IsNullOrEmpty(log))
                                {
                                    sbLog.AppendLine(log);
                                }
                            }

                            sbLog.AppendLine("<HR />");
                        }
                    }
                }

                sbLog.AppendLine("Prüfung beendet!");

                WriteToOutput(sbLog.ToString());
            }
        }

        /// <summary>
        /// Returns null when no dataset was read. After the comparison, RejectChanges discards
        /// whatever the loaded estimate changed during it.
        /// </summary>
        private string VerifyAnsatz(string fileName)
        {
            DataSet dataSet = ReadDataSetFromFile(fileName);
            string error = null;

            if (dataSet != null)
            {
                error = CompareResults(dataSet.Tables["Results"]);
                RejectChanges();
            }

            return error;
        }

        /// <summary>
        /// Interactive variant: the user picks a file, and the result is written to the web view.
        /// </summary>
        private void VerifyAnsatz()
        {
            DataSet dataSet = ReadDataSetFromFile();

            if (dataSet != null)
            {
                var error = CompareResults(dataSet.Tables["Results"]);

                WriteToOutput(error);

                RejectChanges();
            }
        }

        /// <summary>
        /// An empty log leaves the web view unchanged. Otherwise the text is wrapped in a minimal
        /// HTML page and each Environment.NewLine becomes &lt;BR&gt;.
        /// </summary>
        private void WriteToOutput(string error)
        {
            if (!string.IsNullOrEmpty(error))
            {
                error = "<HTML><Body><P>" + error + "</P></BODY></HTML>";

                var log = error.Replace(Environment.NewLine, "<BR>");

                webView.SetHtml(log);
            }
        }

        /// <summary>
        /// Expects the stored AnsatzResults in the first cell of the Results table.
        /// </summary>
        private string CompareResults(DataTable dataTable)
        {
            var results = dataTable.Rows[0][0] as AnsatzResults;
            return VerifyAnsatz(results);
        }

        /// <summary>
        /// Compares the three splits: none, single and total. The header line is added only when at
        /// least one difference was logged, so an empty string means the estimate matches. Without
        /// cost bearers in the combo box reached through Instance, only that message is returned.
        /// </summary>
        private string VerifyAnsatz(AnsatzResults fileResults)
        {
            var sb = new StringBuilder();

            if (Instance.comboBoxKostenträger.Items.Count == 0)
            {
                AddToStringBuilder("'Kostenträger'", "keine Kostenträger vorhanden!", sb);
            }
            else
            {
                var currentResults = new ResultGenerator().CreateAnsatzResults(comboBoxKostenträger, KostenträgerItems.Length);

                string log;

                if(!VerifyResults(currentResults.KeineAufteilung, fileResults.KeineAufteilung, out log))
                {
                    AddToStringBuilder("'keine Aufteilung'", log, sb);
                }

                if (!VerifyResults(currentResults.EinzelAufteilung, fileResults.EinzelAufteilung, out log))
                {
                    AddToStringBuilder("'Einzelaufteilung'", log, sb);
                }

                if (!VerifyResults(currentResults.GesamtAufteilung, fileResults.GesamtAufteilung, out log))
                {
                    AddToStringBuilder("'Gesamtaufteilung'", log, sb);
                }
            }

            if (sb.Length > 0)
            {
                sb.Insert(0, "Fehler in der Berechnung. Verglichene Daten:\n");
            }

            return sb.ToString();
        }

        private void AddToStringBuilder(string name, string text, StringBuilder builder)
        {
            builder.AppendLine(name);
            builder.AppendLine(text);
        }

        /// <summary>
        /// Compares by index over the length of the stored array. Any unequal pair logs all of its
        /// properties, and the method returns true only when nothing was logged.
        /// </summary>
        private bool VerifyResults(ResultDetails[] currentResults, ResultDetails[] results, out string log)
        {
            var sb = new StringBuilder();

            for(int i = 0; i < results.Length; i++)
            {
                var result = results[i];
                var currentResult = currentResults[i];

                if (!result.Equals(currentResult))
                {
                    AddToLogMessage(result, currentResult, sb);
                }
            }

            log = sb.ToString();
            return sb.Length == 0;
        }

        /// <summary>
        /// Writes every public property as "Name: stored/current"; for example, a property X with
        /// 100 stored and 95 computed gives "X: 100/95".
        /// </summary>
        private void AddToLogMessage(ResultDetails result, ResultDetails currentResult, StringBuilder builder)
        {
            foreach (var propertyInfo in typeof(ResultDetails).GetProperties())
            {
                string parameters = $"{propertyInfo.Name}: {propertyInfo.GetValue(result, null)}/{propertyInfo.GetValue(currentResult, null)}";
                builder.AppendLine(parameters);
            }
        } 
    }
}
