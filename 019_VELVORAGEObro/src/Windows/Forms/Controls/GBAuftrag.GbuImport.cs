/*
 * Handles three jobs for the order control. Text-box handlers keep a fixed price in step with the
 * bound data set and the estimate list. The settings code registers settings-aware controls by
 * path name and builds settings items from them. The ALKIS/GBU import reads a file, shows a
 * dialog, and on OK writes new addresses and Gemarkungen to the database, then fills
 * GBAuftragAdresse and GBAuftragGemarkung for the current order. Import state is held in the
 * fields dictGemarkung, dictAdressen, nextGemarkungsId and nextAdressId, so ids handed out persist
 * across imports on the same control instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Auftrag.Forms;
using VELVORA.GEObüro.Como;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Resources.DataSets;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Kostenrechnung;
using VELVORA.GEObüro.Windows.Forms.BindingHelper;
using VELVORA.GEObüro.Windows.Forms.ObjektDatenübernahmen;
using VELVORA.GEOgraf;
using VELVORA.GEOgraf.Data;
using VELVORA.GEOgraf.Forms;

using rechnungsdaten = VELVORA.GEObüro.Data.Resources.DataSets.RechnungsDataSet;
using Thread = System.Threading.Thread;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator {

        /// <summary>
        /// Erledigungsgrad can be edited only while Erledigt is checked; unchecking makes the box
        /// read-only again.
        /// </summary>
        private void checkBoxErledigt_CheckedChanged(object sender, EventArgs e) {
            this.textboxErledigungsgrad.ReadOnly = ! this.checkBoxErledigt.Checked;
        }

        /// <summary>
        /// Copies the raw text into Festpreis of the first row of the first table on every
        /// keystroke; nothing is written while the box is read-only.
        /// </summary>
        private void textboxFestpreis_TextChanged(object sender, EventArgs e) {
            if( this.textboxFestpreis.ReadOnly ) return;
            object val = this.textboxFestpreis.Text ?? DBNull.Value; 
            // The stored value is compared with the text string, and the column is assigned only
            // when they differ, so an unchanged value is not written again.
            if(!this.ds.Tables[0].Rows[0]["Festpreis"].Equals(val))
                this.ds.Tables[0].Rows[0]["Festpreis"] = val;
        }
        /// <summary>
        /// On leaving the box the numeric Value goes to schätzliste.Summe, again only when it
        /// differs and only when the box is editable.
        /// </summary>
        private void textboxFestpreis_Leave(object sender, EventArgs e) {
            if( this.textboxFestpreis.ReadOnly ) return;
            decimal val = textboxFestpreis.Value;
            if (this.schätzliste.Summe != val)
                this.schätzliste.Summe = val;
        }


        #region Settings

        /// <summary>
        /// The getter first refreshes tab pages with false while the project view is active, then
        /// reads settings from the controls.
        /// </summary>
        public override object Settings {
            get {
                if (ViewModel.IsProjektAnsichtActive)
                    this.refreshTabPages(false);
                return this.GetSettingsFromControls();
            } 
            set {
                object[] settingsArray = value as object[];
                // An object array of two or more elements is the combined form: element 0 goes to
                // the base class, element 1 is the default responsible employee id.
                if (settingsArray != null && settingsArray.Length >= 2) {
                    base.Settings = settingsArray[0];
                    // A null element fails the int? test, so [x, null] leaves the static default
                    // unchanged, while [x, 5] sets it to 5.
                    if (settingsArray[1] is int?) {
                        GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = (int?)settingsArray[1];
                    };
                } else if (value is GBAuftragSettings) {
                    GBAuftragSettings settings = (GBAuftragSettings)value;
                    this.SetSettingsToControls(settings);
                } else {
                    base.Settings = value;
                }
            }
        }

        /// <summary>
        /// Registers the form, the user-data controls and the summary checkbox, builds one item per
        /// registered name and applies the prefix filter. It then adds four GUID-keyed layout
        /// items; these are added after filtering, so the filter never removes them. A repeat call
        /// skips names already registered.
        /// </summary>
        public IDictionary<string, ISettingsItem> Generate() {
            this.AddFormToControlPathProvider();
            this.AddAuftragUserdatenToControlPathProvider();
            this.AddZusammenfassungToControlPathProvider();

            Dictionary<string, ISettingsItem> dict = this.CreateSettingsItemDictionary();
            dict = this.FilterDict(dict);
            dict.Add("A8A182A1-15B2-4922-82D2-E439569AF242", new XtraSerializerSettingsItem(this.stammdatenControl.dockManager, "Stammdaten Dockpanels"));
            dict.Add("19B87B69-6961-4D45-BF3D-8D238047811A", new XtraSerializerSettingsItem(this.dockManager, "Dockpanels"));
            dict.Add("02408391-B06C-4D33-8CA6-5F7CD12978C0", new XtraSerializerSettingsItem(this.layoutControlInformation, "Informationen"));
            dict.Add("BEDF6B26-EB02-49E7-90DB-F584DD3AB0DC", new XtraSerializerSettingsItem(this.stammdatenControl.layoutControlGrunddaten, "Stammdaten"));
            return dict;
        }

        private void AddZusammenfassungToControlPathProvider() {
            this.AddSettingsControlToPathProvider(this.checkZusammenfassung, this.checkZusammenfassung.Name);
        }

        /// <summary>
        /// The cast to ISettings throws for a registered control that does not implement it;
        /// controls added through AddSettingsControlToDict pass that check.
        /// </summary>
        private Dictionary<string, ISettingsItem> CreateSettingsItemDictionary() {

            Dictionary<string, ISettingsItem> result = new Dictionary<string, ISettingsItem>();
            foreach (Control control in controlPathProvider1.ControlIdentifier.Keys) {
                string name = this.controlPathProvider1.ControlIdentifier[control];
                result.Add(name, new SettingsWrapperItem(name, control, (ISettings)control));
            }
            return result;
        }

        /// <summary>
        /// If the parent form is not a FormDetail, form is null; a null control fails the ISettings
        /// test and is not registered.
        /// </summary>
        private void AddFormToControlPathProvider() {
            var form = this.FindForm() as FormDetail;
            string formName = VELVORA.Core.Forms.FormName.IdentName(form);
            AddSettingsControlToPathProvider(form, formName);
        }

        /// <summary>
        /// Only children of the first child control of AuftragUserdaten are registered, each under
        /// the fixed path prefix plus its Name. Controls[0] throws when AuftragUserdaten has no
        /// child.
        /// </summary>
        private void AddAuftragUserdatenToControlPathProvider() {

            string startTextOfAuftragObjektUserdaten = "Auftrag.ObjektAuftrag.panel1.tab.Auftrag.panel4.groupBox1.GBUniversal.panel.";
            foreach (Control control in this.AuftragUserdaten.Controls[0].Controls) {
                string name = startTextOfAuftragObjektUserdaten + control.Name;
                this.AddSettingsControlToPathProvider(control, name);
            }
        }

        private void AddSettingsControlToPathProvider(Control control, string name) {
            this.AddSettingsControlToDict(this.controlPathProvider1.ControlIdentifier, control, name);
        }

        /// <summary>
        /// Duplicates are detected by name only: a name already present is ignored. Registering a
        /// control that already has a different name makes Add throw, because the control is the
        /// key.
        /// </summary>
        private void AddSettingsControlToDict(Dictionary<Control, string> dict, Control control, string name) {
            if (control is ISettings && !dict.ContainsValue(name))
                dict.Add(control, name);
        }

        /// <summary>
        /// A null filter returns the same dictionary instance. Otherwise only keys starting with
        /// the filter are copied; for example, the filter "Auftrag." keeps every user-data path
        /// built above.
        /// </summary>
        private Dictionary<string, ISettingsItem> FilterDict(Dictionary<string, ISettingsItem> dict) {
            if (this.settingsGeneratorFilter == null)
                return dict;
            var result = new Dictionary<string, ISettingsItem>();
            foreach (var key in dict.Keys)
                if (key.StartsWith(this.settingsGeneratorFilter))
                    result.Add(key, dict[key]);
            return result;
        }

        /// <summary>
        /// Looks up the control registered under name, for example by Generate, and returns null
        /// when there is none.
        /// </summary>
        public ISettingsItem GetSettingsItem(string name) {
            if (this.controlPathProvider1.ControlIdentifier.TryGetKey(name, out var control))
                return new SettingsWrapperItem(name, control, (ISettings)control);
            else
                return null;
        }

        ArrayList ISettingItemGenerator.ExceptControls {
            get { return null; }
        }

        #endregion Settings

        //Import alkisdatei
        public bool ImportGbuDatei(string gbuFilePath) {
            // The file is read completely when the controller is created, before the dialog opens,
            // so a read error surfaces before any UI is shown.
            FlurstücksImportController controller = this.CreateController(gbuFilePath);
            bool startImport = this.ShowGbuForm(controller);
            return this.ImportFlurstücksdaten(controller, startImport);
        }

        /// <summary>
        /// The dialog is shown modally over this control and disposed afterwards; only OK counts as
        /// consent to import.
        /// </summary>
        private bool ShowGbuForm(FlurstücksImportController controller) {
            using (var form = this.CreateForm(controller)) {
                return form.ShowDialog(this) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns true only when the user confirmed and the import ran.
        /// </summary>
        private bool ImportFlurstücksdaten(FlurstücksImportController controller, bool startImport) {
            if (!startImport)
                return false;
            this.ImportFlurstücksdaten(controller);
            return true;
        }

        /// <summary>
        /// The order matters. Rows marked -1 first get temporary negative ids, and rows carrying
        /// negative ids are written to the database. Existing link rows for the order are loaded
        /// before new ones are appended, so duplicate checks see them.
        /// </summary>
        private void ImportFlurstücksdaten(FlurstücksImportController controller) {
            FlurstücksDataSet importedDataSet = controller.DataSet;

            this.SetUniqueIdsForNewRows(importedDataSet);

            this.CreateNewAdressen(importedDataSet.Adressen);
            this.CreateNewGemarkungen(importedDataSet.Flurstück);

            IDataTableRepository gbAuftragAdresseRepository = this.CreateGBAuftragAdresseRepository();
            this.LoadRepository(gbAuftragAdresseRepository);
            this.WriteIntoGBAuftragAdresseDataTable(importedDataSet.Adressen, importedDataSet.AdressenFlurstück, gbAuftragAdresseRepository.DataTable);
            this.SaveRepository(gbAuftragAdresseRepository);

            // Leading zeros are removed after the address links are saved; only the Gemarkung rows
            // below use Flur and Flurstück.
            if (controller.FührendeNullenEntfernen)
                this.EntferneFührendeNullenFromFlurAndFlurstück(importedDataSet);


            IDataTableRepository gemarkungsRepository = this.CreateGemarkungsRepository();
            this.LoadRepository(gemarkungsRepository);
            this.WriteIntoGBAuftragGemarkungDataTable(this.AuftragsID, importedDataSet.Flurstück, importedDataSet.Adressen, gemarkungsRepository.DataTable);
            this.SaveRepository(gemarkungsRepository);
        }

        /// <summary>
        /// The host form's settings are attached under a fixed key for the current user. The dialog
        /// is centred on its parent and takes the icon of the form hosting this control.
        /// </summary>
        private FlurstücksImportForm CreateForm(FlurstücksImportController controller) {
            FlurstücksImportForm form = new FlurstücksImportForm(controller);

            new FormSettingsInitializer(form,
                                         "Alkis Importer",
                                         "12976C77-36B7-45F5-877C-7AA60AEA6A70",
                                         GBDB.Instance,
                                         GBForm.UserID);

            form.StartPosition = FormStartPosition.CenterParent;
            form.Icon = this.FindForm().Icon;

            return form;
        }

        /// <summary>
        /// The whole file is read as text and passed as a single-element array, together with an
        /// address import and a word-index generator over the shared database.
        /// </summary>
        private FlurstücksImportController CreateController(string xmlFilePath) {
            AdressenWortIndexGenerator generator = new AdressenWortIndexGenerator(GBDB.Instance, new AdressNormalisierer());
            string[] importFileStrings = new string[] { File.ReadAllText(xmlFilePath) };
            AdressenImport adressenImport = new AdressenImport();
            return new FlurstücksImportController(GBDB.Instance, importFileStrings, adressenImport, generator);
        }

        private void LoadRepository(IDataTableRepository dataTableRepository) {
            dataTableRepository.Load();
        }

        private void SaveRepository(IDataTableRepository dataTableRepository) {
            dataTableRepository.Save();
        }

        private void CreateNewGemarkungen(FlurstücksDataSet.FlurstückDataTable dataTable) {
            var newGemarkungsRows = this.GetNewGemarkungsRows(dataTable);
            if (this.ExistNewGemarkungen(newGemarkungsRows))
                this.InsertIntoGBGemarkung(newGemarkungsRows);
        }

        /// <summary>
        /// A fresh word-index generator and writer are built per call; the writer receives every
        /// selected row.
        /// </summary>
        private void InsertIntoGBGemarkung(FlurstücksDataSet.FlurstückRow[] newGemarkungsRows) {
            AdressenWortIndexGenerator generator = new AdressenWortIndexGenerator(GBDB.Instance, new AdressNormalisierer());
            AuftragsFlurstücksdatenWriter writer = new AuftragsFlurstücksdatenWriter(GBDB.Instance, generator);
            writer.InsertGemarkungen(newGemarkungsRows);
        }

        private bool ExistNewGemarkungen(FlurstücksDataSet.FlurstückRow[] newGemarkungsRows) {
            return newGemarkungsRows.Length > 0;
        }

        /// <summary>
        /// Negative __Gemarkung marks a Gemarkung not yet in the database. Distinct compares row
        /// references, so several parcels sharing one new id are all passed on.
        /// </summary>
        private FlurstücksDataSet.FlurstückRow[] GetNewGemarkungsRows(FlurstücksDataSet.FlurstückDataTable dataTable) {
            return dataTable.Where(f => f.__Gemarkung < 0).Distinct().ToArray();
        }

        private void CreateNewAdressen(FlurstücksDataSet.AdressenDataTable adressenTable) {
            var newAdressRows = this.GetNewAdressRows(adressenTable);
            if (this.ExistNewAdresses(newAdressRows))
                this.InsertIntoGBAdresse(newAdressRows);
        }

        private void InsertIntoGBAdresse(FlurstücksDataSet.AdressenRow[] newAdressRows) {
            AdressenWortIndexGenerator generator = new AdressenWortIndexGenerator(GBDB.Instance, new AdressNormalisierer());
            AuftragsFlurstücksdatenWriter writer = new AuftragsFlurstücksdatenWriter(GBDB.Instance, generator);
            writer.InsertAdressen(newAdressRows, GBForm.UserID);
        }

        private bool ExistNewAdresses(FlurstücksDataSet.AdressenRow[] newAdressRows) {
            return newAdressRows.Length > 0;
        }

        /// <summary>
        /// Selects live rows whose __Adresse is -10 or lower. Rows still at -1 are numbered in
        /// SetUniqueIdsForNewRows before this runs. Distinct compares row references here too.
        /// </summary>
        private FlurstücksDataSet.AdressenRow[] GetNewAdressRows(FlurstücksDataSet.AdressenDataTable adressenTable) {
            return adressenTable.Where(a => a.RowState != DataRowState.Deleted && a.__Adresse <= -10).Distinct().ToArray();
        }

        /// <summary>
        /// Only rows marked exactly -1 are numbered. Deleted address rows are skipped; parcel rows
        /// are not filtered by state.
        /// </summary>
        private void SetUniqueIdsForNewRows(FlurstücksDataSet ds) {
            IEnumerable<FlurstücksDataSet.AdressenRow> newAdessenRows = ds.Adressen.Where(adresse => adresse.RowState != DataRowState.Deleted && adresse.__Adresse == -1);
            IEnumerable<FlurstücksDataSet.FlurstückRow> newGemarkungsRows = ds.Flurstück.Where(flurstück => flurstück.__Gemarkung == -1);
            SetGemarkungsIds(newGemarkungsRows);
            SetAdressIds(newAdessenRows);
        }

        /// <summary>
        /// Parcels with the same Schlüssel share one id. If nextGemarkungsId is -20 and the keys
        /// are A, B, A, the rows get -20, -21, -20, and the counter ends at -22.
        /// </summary>
        private void SetGemarkungsIds(IEnumerable<FlurstücksDataSet.FlurstückRow> rows) {
            foreach (FlurstücksDataSet.FlurstückRow row in rows) {
                string schlüssel = row.Schlüssel;
                int value;
                if (!dictGemarkung.TryGetValue(schlüssel, out value)) {
                    value = nextGemarkungsId;
                    nextGemarkungsId--;
                    dictGemarkung.Add(schlüssel, value);
                }
                row.__Gemarkung = value;
            }
        }

        /// <summary>
        /// Addresses with the same eight-column text share one id and count down from nextAdressId
        /// the same way. The dictionary outlives the call, so a later import reuses ids for
        /// matching addresses.
        /// </summary>
        private void SetAdressIds(IEnumerable<FlurstücksDataSet.AdressenRow> rows) {
            foreach (var row in rows) {
                string hash = this.CreateAdressenHash(row);
                int value;
                if (!dictAdressen.TryGetValue(hash, out value)) {
                    value = nextAdressId;
                    nextAdressId--;
                    dictAdressen.Add(hash, value);
                }
                row.__Adresse = value;
            }
        }

        /// <summary>
        /// Column values are concatenated without a separator, and DBNull contributes an empty
        /// string, so identity is the joined text alone.
        /// </summary>
        private string CreateAdressenHash(DataRow row) {
            StringBuilder sb = new StringBuilder();
            foreach (string column in new string[] { "Anrede", "AkademischerGrad", "Nachname_Firma", "Vorname", "Strasse", "Nr", "Plz", "Ort" }) {
                string value = row[column].ToString();
                sb.Append(value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loads only the link rows of the current order, so the duplicate check below covers
        /// existing links of this order.
        /// </summary>
        private IDataTableRepository CreateGBAuftragAdresseRepository() {
            string query = string.Format("SELECT * FROM GBAuftragAdresse WHERE #Auftrag={0}", AuftragsID);

            return new DataTableRepository(GBDB.Instance, query);
        }

        private IDataTableRepository CreateGemarkungsRepository() {
            string query = string.Format("SELECT * FROM GBAuftragGemarkung WHERE #Auftrag={0}", AuftragsID);
            return new DataTableRepository(GBDB.Instance, query);
        }

        /// <summary>
        /// Trims leading zeros unless the value is all zeros. For example, "007" becomes "7", while
        /// "000" stays "000" because trimming would leave it empty.
        /// </summary>
        private void EntferneFührendeNullenFromFlurAndFlurstück(FlurstücksDataSet flurstücksDataSet) {
            foreach (FlurstücksDataSet.FlurstückRow fRow in flurstücksDataSet.Flurstück) {
                if (fRow.Flur.StartsWith("0") && fRow.Flur.TrimStart("0".ToCharArray()).Length > 0)
                    fRow.Flur = fRow.Flur.TrimStart("0".ToCharArray());
                if (fRow.Flurstück.StartsWith("0") && fRow.Flurstück.TrimStart("0".ToCharArray()).Length > 0)
                    fRow.Flurstück = fRow.Flurstück.TrimStart("0".ToCharArray());
            }
        }

        /// <summary>
        /// DataTable.Select() without arguments returns current rows, so deleted addresses are
        /// skipped. For each address, every type id listed on its link rows becomes one link row,
        /// unless the same order, address and type triple already exists in the table.
        /// </summary>
        private void WriteIntoGBAuftragAdresseDataTable(FlurstücksDataSet.AdressenDataTable adressen,
                                                        FlurstücksDataSet.AdressenFlurstückDataTable adresstypenTable,
                                                        DataTable gbAuftragAdresseDataTable) {

            int auftragsID = this.AuftragsID;
            foreach (FlurstücksDataSet.AdressenRow adressenRow in adressen.Select()) {
                var adresstypenOfAdresse = this.GetAdresstypenOfAdresse(adresstypenTable, adressenRow);
                var adressenID = adressenRow.__Adresse;
                foreach (FlurstücksDataSet.AdressenFlurstückRow adressTypenRow in adresstypenOfAdresse) {
                    foreach (string adressTypIdText in GetAdressTypIds(adressTypenRow)) {
                        int adressTypId = this.GetAdressTypId(adressTypIdText);
                        if (!this.ExistInGBAuftragAdresse(gbAuftragAdresseDataTable, auftragsID, adressenID, adressTypId))
                            this.AddGBAuftragAdresseRow(gbAuftragAdresseDataTable, auftragsID, adressenID, adressTypId);
                    }
                }
            }
        }

        /// <summary>
        /// Read anew on each access from the view model's current order.
        /// </summary>
        private int AuftragsID {
            get {
                return ViewModel.Auftrag.Id;
            }
        }

        /// <summary>
        /// Matches links by the parent's __Adresse value rather than by the row itself. Rows merged
        /// to one id by hash therefore see each other's links, and the duplicate check removes the
        /// repeats.
        /// </summary>
        private EnumerableRowCollection<FlurstücksDataSet.AdressenFlurstückRow> GetAdresstypenOfAdresse(FlurstücksDataSet.AdressenFlurstückDataTable adresstypenTable, FlurstücksDataSet.AdressenRow adressenRow) {
            return adresstypenTable.Where(adressenTypRow => adressenTypRow.AdressenRow.__Adresse == adressenRow.__Adresse);
        }

        /// <summary>
        /// A type list like "1,3," yields "1" and "3"; empty entries are dropped.
        /// </summary>
        private static string[] GetAdressTypIds(FlurstücksDataSet.AdressenFlurstückRow adressTypenRow) {
            return adressTypenRow.Adresstypen.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// int.Parse tolerates surrounding spaces, so " 3" parses, but any other text throws
        /// FormatException and stops the import.
        /// </summary>
        private int GetAdressTypId(string adressTypIdText) {
            return int.Parse(adressTypIdText);
        }

        private void AddGBAuftragAdresseRow(DataTable gbAuftragAdresseDataTable,
                                            int auftragsID,
                                            int adressID,
                                            int adressTypId) {

            DataRow auftragAdresseRow = gbAuftragAdresseDataTable.NewRow();
            auftragAdresseRow["#Auftrag"] = auftragsID;
            auftragAdresseRow["#Adresse"] = adressID;
            auftragAdresseRow["#Adresstyp"] = adressTypId;
            // With MarkImportedData set, the note records the import time in the current culture's
            // short date and time format.
            if (MarkImportedData)
                auftragAdresseRow["Bemerkung"] = this.GetGbuImportBemerkung();
            gbAuftragAdresseDataTable.Rows.Add(auftragAdresseRow);
        }

        private string GetGbuImportBemerkung() {
            return "importiert durch ALKIS-Import " + DateTime.Now.ToString("g");
        }

        private bool ExistInGBAuftragAdresse(DataTable gbAuftragAdresseDataTable,
                                             int auftragsID,
                                             int adressID,
                                             int adressTypId) {

            // The column names start with '#', so they are bracketed in the filter. For example,
            // [#Auftrag]=12 AND [#Adresse]=-20 AND [#Adresstyp]=3. Select does not return deleted
            // rows.
            string expr = string.Format("[#Auftrag]={0} AND [#Adresse]={1} AND [#Adresstyp]={2}", auftragsID, adressID, adressTypId);
            return gbAuftragAdresseDataTable.Select(expr).Length > 0;
        }

        /// <summary>
        /// Owned parcels are added first, one row per owner; parcels with no owner link follow with
        /// a null address.
        /// </summary>
        private void WriteIntoGBAuftragGemarkungDataTable(int auftragsId,
                                                          FlurstücksDataSet.FlurstückDataTable flurstückDataTable,
                                                          FlurstücksDataSet.AdressenDataTable adressenDataTable,
                                                          DataTable gbAuftragGemarkungDataTable) {

            this.AddFlurstückeMitEigentümer(flurstückDataTable, adressenDataTable, gbAuftragGemarkungDataTable, auftragsId);
            this.AddFlurstückeOhneEigentümer(flurstückDataTable, gbAuftragGemarkungDataTable, auftragsId);
        }

        private void AddFlurstückeOhneEigentümer(FlurstücksDataSet.FlurstückDataTable flurstückDataTable,
                                                 DataTable gbAuftragGemarkungDataTable,
                                                 int auftragsId) {

            // A parcel counts as ownerless only when it has no AdressenFlurstück child rows at
            // all.
            foreach (FlurstücksDataSet.FlurstückRow flurstückRow in flurstückDataTable.Rows)
                if (flurstückRow.GetAdressenFlurstückRows().Length == 0)
                    this.AddFlurstückToGBAuftragGemarkung(gbAuftragGemarkungDataTable, auftragsId, flurstückRow);
        }

        private void AddFlurstückeMitEigentümer(FlurstücksDataSet.FlurstückDataTable flurstückDataTable,
                                                FlurstücksDataSet.AdressenDataTable adressenDataTable,
                                                DataTable gbAuftragGemarkungDataTable,
                                                int auftragsId) {

            // Deleted addresses are skipped. A link whose FlurstückId is not found in the parcel
            // table is ignored.
            foreach (FlurstücksDataSet.AdressenRow adressenRow in adressenDataTable.Rows) {
                if (adressenRow.RowState == DataRowState.Deleted)
                    continue;
                foreach (FlurstücksDataSet.AdressenFlurstückRow adresFlstRow in adressenRow.GetAdressenFlurstückRows()) {
                    FlurstücksDataSet.FlurstückRow flstRow = flurstückDataTable.FindByID(adresFlstRow.FlurstückId);
                    if (flstRow != null) {
                        this.AddFlurstückToGBAuftragGemarkung(gbAuftragGemarkungDataTable, auftragsId, flstRow, adressenRow.__Adresse);
                    }
                }
            }
        }

        private DataRow AddFlurstückToGBAuftragGemarkung(DataTable gbAuftragGemarkungDataTable, int auftragsId, FlurstücksDataSet.FlurstückRow flurstück) {
            return this.AddFlurstückToGBAuftragGemarkung(gbAuftragGemarkungDataTable, auftragsId, flurstück, DBNull.Value);
        }

        /// <summary>
        /// Buchfläche, Rechtswert and Hochwert are read through the indexer, so a DBNull value is
        /// copied as is instead of going through a typed property. The row is added only if no
        /// equal row exists, but it is returned either way, possibly detached.
        /// </summary>
        private DataRow AddFlurstückToGBAuftragGemarkung(DataTable gbAuftragGemarkungDataTable, int auftragsId, FlurstücksDataSet.FlurstückRow flurstück, object adresse) {
            DataRow gemarkungsRow = gbAuftragGemarkungDataTable.NewRow();
            gemarkungsRow["#Auftrag"] = auftragsId;
            gemarkungsRow["#Gemarkung"] = flurstück.__Gemarkung;
            gemarkungsRow["Flur"] = flurstück.Flur;
            gemarkungsRow["Flurstück"] = flurstück.Flurstück;
            gemarkungsRow["Buchfläche"] = flurstück["Buchfläche"];
            gemarkungsRow["Flurstückslage"] = flurstück.Flurstückslage;
            gemarkungsRow["Buchungsblattkennzeichen"] = flurstück.Buchungsblattkennzeichen;
            gemarkungsRow["Rechtswert"] = flurstück["Rechtswert"];
            gemarkungsRow["Hochwert"] = flurstück["Hochwert"];
            gemarkungsRow["BaulastNr"] = flurstück.BaulastNr;
            gemarkungsRow["Nutzungsart"] = flurstück.Nutzungsart;
            gemarkungsRow["#Adresse"] = adresse;

            if (!this.ExistRow(gbAuftragGemarkungDataTable, gemarkungsRow))
                gbAuftragGemarkungDataTable.Rows.Add(gemarkungsRow);
            return gemarkungsRow;
        }

        /// <summary>
        /// Compares every column except ID, so a row differing only in its key counts as existing.
        /// Each call scans the whole table, so adding n rows costs about n squared comparisons.
        /// </summary>
        private bool ExistRow(DataTable table, DataRow newRow) {
            foreach (DataRow row in table.Rows) {
                bool isEqual = true;
                foreach (DataColumn column in table.Columns) {
                    if (column.ColumnName == "ID")
                        continue;
                    if (!this.IsEqual(row[column], newRow[column])) {
                        isEqual = false;
                        break;
                    }
                }
                if (isEqual)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Uses object.Equals on boxed values. DBNull equals DBNull, but values of different types
        /// do not match, for example boxed 5 as int and 5 as long.
        /// </summary>
        private bool IsEqual(object o1, object o2) {
            return ((o1 == null) && (o2 == null)) || ((o1 != null) && o1.Equals(o2));
        }
    }
}
