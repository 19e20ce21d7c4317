/*
 * A detail, list and print editor for Auftragsart records, built on DetailListenDruckControl.
 * SetSelect lets the base class load the record into ds, then fills the estimate grid from the XML
 * in its Schätzung column, the planning tree from its Planung column, and three assignment grids
 * from repositories keyed to the selected id. CheckAll serializes the estimate grid back into
 * Schätzung. SaveChanges then writes the number counter and planning XML and saves the three
 * repositories before the base class saves the record. A separate year-change button rewrites the
 * number ranges of every Auftragsart inside one database transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Autofac;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.DAL.OleDb;
using VELVORA.GEObüro.Auftragsarten.Models;
using VELVORA.Core.Data;
using System.Xml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragsart : DetailListenDruckControl, ISettingItemGenerator
    {
        /// <summary>
        /// Estimate defaults for one order type, serialized as XML into the Schätzung column and
        /// read back by CreateSchätzungsVorbelegung.
        /// </summary>
        public class Schätzungsvorbelegung
        {
            public decimal Nebenkosten { get; set; }
            /// <summary>
            /// Holds one table whose rows give a Mitarbeitergruppe with inner and outer hours; it
            /// is null when deserialized from an empty string.
            /// </summary>
            public DataSet Vorbelegungen { get; set; }
        }

        /// <summary>
        /// Raised by the Schätzungsstring setter only when the stored string actually changes.
        /// </summary>
        public event EventHandler SchätzungsstringChanged;

        private GBTabPage allgemein;
        private GBTabPage schätzung;
        private GBLabel label11;
        private GBLabel gbLabel1;
        private GBLabel gbLabel2;
        private GBLabel gbLabel3;
        private GBLabel gbLabel4;
        private GBLabel gbLabel5;
        private GBLabel gbLabel6;
        private GBLabel gbLabel7;
        private GBLabel gbLabel8;
        private GBLabel gbLabel9;
        private GBLabel gbLabel10;
        private GBTextBox Kurzname;
        private GBTextBox nächste_Nummer;
        private GBTextBox erste_Nummer;
        private GBTextBox letzte_Nummer;
        private GBTextBox Inkrement_je_Auftrag;
        private GBTextBox Inkrement_je_Jahr;
        private GBIntegerTextBox Sortierung;
        private GBTextBox NAME;
        private GBComboBoxKonto KontoErlöskonto;
        private GBComboBoxAuftragsart AuftragsartAuftragsnummernzähler;
        private GBCurrencyTextBox Nebenkosten;
        private GBLabel gbLabel11;
        private GBLabel gbLabel12;
        private GBLabel gbLabel13;
        private GBBasisListe liste;
        private TabControl tabControl1;
        /// <summary>
        /// Current estimate object; SetSchätzungToGrid replaces it each time a record is selected,
        /// so outside references to SchätzVorbelegung go stale after the next selection.
        /// </summary>
        private Schätzungsvorbelegung schätz;
        /// <summary>
        /// Backing field of Schätzungsstring; write through the property so the change event fires.
        /// </summary>
        private string schätzungsstring;

        private ColorButton Farbe;
        private GBGroupBox groupBox1;
        private GBButton gbButtonJahreswechsel;

        /// <summary>
        /// Checked list whose Text is a comma-joined list of the checked item names, so it can be
        /// bound like a text field.
        /// </summary>
        public class AuftragsdatenListBox : CheckedListBox
        {
            public override string Text
            {
                get
                {
                    // Each checked item is followed by a comma, so checking "A" and "B" gives
                    // "A,B,".
                    StringBuilder sb = new StringBuilder();
                    foreach (object item in CheckedItems)
                    {
                        sb.Append(item);
                        sb.Append(',');
                    }
                    // With nothing checked the result is a single space rather than an empty
                    // string. The setter treats an empty string as "check all", so the space keeps
                    // the empty selection.
                    if (sb.Length == 0) sb.Append(" ");
                    return sb.ToString();
                }
                // Null becomes empty, and empty checks every item. Any other value checks exactly
                // the items whose names appear in it, so " " unchecks all items.
                set
                {
                    if (value == null)
                        value = string.Empty;

                    System.Collections.ArrayList checkedNames = new System.Collections.ArrayList(
                        value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                    for (int i = 0; i < Items.Count; i++)
                    {
                        // The split removes empty entries, so a trailing comma such as "A,B,"
                        // still matches "A" and "B".
                        CheckState state = (value.Length > 0 && !(checkedNames.Contains(Items[i].ToString()))
                            ? CheckState.Unchecked : CheckState.Checked);
                        SetItemCheckState(i, state);
                    }
                }
            }

            /// <summary>
            /// Raises TextChanged on every check toggle so that bindings on Text notice it.
            /// ItemCheck fires before the new state is applied, so Text read at this moment still
            /// shows the previous selection.
            /// </summary>
            protected override void OnItemCheck(ItemCheckEventArgs ice)
            {
                base.OnItemCheck(ice);
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the layout, then, outside the designer, applies rights, licence-based visibility,
        /// the user-data column list and the three assignment repositories.
        /// </summary>
        public GBAuftragsart()
        {
            InitializeComponent();

            // Everything below touches GEObüroMain and the database, which are not available at
            // design time.
            if (System.Windows.Forms.Designer.DesignMode) return;

            // colorYpe Combo-Box wieder zurück-graden
            Abgabeart.ShowColor = false;

            setControlFont();

            // Name.Substring(2) drops the first two characters, so "GBAuftragsart" looks up the
            // right "Auftragsart". The year-change button is enabled only when that right exists
            // and allows saving.
            var recht = GEObüroMain.getZugriffsRecht(this.Name.Substring(2), true);
            gbButtonJahreswechsel.Enabled = (recht != null && recht.Speichern != null && recht.Speichern.Erlaubt);

            Firma.Enabled = GEObüroMain.LizenzManager.Module.BSMULTIN;

            // Abgabeart and its label are shown if any one of the listed licence modules is
            // active. Finanzposition below follows the same pattern with its own module list.
            gbLabel15.Visible = Abgabeart.Visible =	// Abgabearten
                GEObüroMain.LizenzManager.Module.BSAKDF ||
                GEObüroMain.LizenzManager.Module.BSSAPHIZ || GEObüroMain.LizenzManager.Module.BSSAP || GEObüroMain.LizenzManager.Module.BSSAPMI ||
                GEObüroMain.LizenzManager.Module.BSHUEL || GEObüroMain.LizenzManager.Module.BSBENDA || GEObüroMain.LizenzManager.Module.BSKIRP ||
                GEObüroMain.LizenzManager.Module.BSXF || GEObüroMain.LizenzManager.Module.BSINFOMA; // Finanzpositionsrelevante Daten

            gbLabel16.Visible = Finanzposition.Visible =	// Finanz-Position
                GEObüroMain.LizenzManager.Module.BSSAP || GEObüroMain.LizenzManager.Module.BSSAPBS || GEObüroMain.LizenzManager.Module.BSSAPMI ||
                GEObüroMain.LizenzManager.Module.BSBENDA || GEObüroMain.LizenzManager.Module.BSKIRP || GEObüroMain.LizenzManager.Module.BSHH ||
                GEObüroMain.LizenzManager.Module.BSHHD || GEObüroMain.LizenzManager.Module.BSXF || GEObüroMain.LizenzManager.Module.BSINFOMA;

            (Navigator as GBComboBoxAuftragsart).Filter = ""; // Nur beim ersten Laden leer sein (ist default), wenn sonst leer will man auch die Gesperrten
            (Navigator as GBComboBoxAuftragsart).ResetGesperrtFilter();

            // "top 1" is only used to read the table's column schema; the row data is not used.
            DataTable dt = new DataTable();
            using (System.Data.OleDb.OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("select top 1 * from gbauftraguserdaten"))
                da.Fill(dt);

            // Columns whose names start with "_" are not offered as selectable user data.
            foreach (DataColumn c in dt.Columns)
            {
                if (!c.ColumnName.StartsWith("_"))
                    Auftragsdaten.Items.Add(c.ColumnName);
            }
            // Eingabemaske wenn Zahlen für Schätzungen nach Innenstunden und Außenstunden wichtig sind sonst nur eine Stundenspalte
            liste.MappingHeaderTextHash.Add("STUNDENINNEN", ml.ml_string(4694, "Innenstunden"));
            liste.MappingHeaderTextHash.Add("STUNDENAUSSEN", ml.ml_string(4695, "Außenstunden"));

            InitSettings();
            // The queries start with AuftragsartId -1. SetSelect overwrites the id with the
            // selected record's id before each Load.
            vorgangsartenQuery = new AuftragsartVorgangsartQuery(-1);
            vorgangsartenRepository = new AuftragsartVorgangsartRepository(GBDB.Instance, vorgangsartenQuery);
            autoGridColumnInitializerVorgangsarten.AutoGridColumnManager.ForeignKeyColumnNames.Add("VorgangsartId", "#Vorgangsart");
            new CheckEditImmediateCloseEditorInitializer(repositoryItemCheckEdit1, gridView1);

            mitarbeitergruppenQuery = new AuftragsartMitarbeitergruppeQuery { AuftragsartId = -1 };
            mitarbeitergruppenRepository = new AuftragsartMitarbeitergruppeRepository(GBDB.Instance, mitarbeitergruppenQuery);
            autoGridColumnInitializerAbrechnenAls.AutoGridColumnManager.ForeignKeyColumnNames.Add("MitarbeitergruppeId", "#Mitarbeitergruppe");
            new CheckEditImmediateCloseEditorInitializer(repositoryItemCheckEditMitarbeitergruppeAuswahl, gridViewAbrechnenAls);

            tätigkeitsartenQuery = new AuftragsartTätigkeitsartenQuery(-1);
            tätigkeitsartenRepository = new AuftragsartTätigkeitsartenRepository(GBDB.Instance, tätigkeitsartenQuery);
            autoGridColumnInitializerTätigkeitsarten.AutoGridColumnManager.ForeignKeyColumnNames.Add("TätigkeitsartId", "#Tätigkeitsart");
            new CheckEditImmediateCloseEditorInitializer(repositoryItemCheckEditTätigkeitsartAuswahl, gridViewTätigkeitsarten);
        }

        /// <summary>
        /// Registers the layouts of the three assignment grids under fixed keys. GetSettingsItem
        /// and Generate expose them.
        /// </summary>
        private void InitSettings()
        {
            // Einstellungen
            settingsDict.Add("AD6567B7-665F-4B2A-A01B-A47127863529", new XtraSerializerSettingsItem(gridControlVorgangsarten, "AuftragsartVorgangsarten", null, null));
            settingsDict.Add("56302AE3-52C8-4A97-A4A3-1BC2176FE38E", new XtraSerializerSettingsItem(gridControlAbrechnenAls, "AuftragsartMitarbeitergruppen", null, null));
            settingsDict.Add("D8E79AB4-5169-4C76-93B8-DDEAFEAFDA6D", new XtraSerializerSettingsItem(gridControlTätigkeitsarten, "AuftragsartTätigkeitsarten", null, null));
        }

        /// <summary>
        /// Column setup for the three grids runs here, on first use, rather than in the
        /// constructor.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            autoGridColumnInitializerVorgangsarten.InitColumns();
            autoGridColumnInitializerAbrechnenAls.InitColumns();
            autoGridColumnInitializerTätigkeitsarten.InitColumns();
        }

        private TypComboBox Abgabeart;
        private GBLabel gbLabel14;
        private GBLabel gbLabel15;

        private GBLabel gbLabel16;
        private GBTextBox Finanzposition;
        private GBComboBoxFirma Firma;
        private TypComboBox Abteilung;

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Designer layout with seven tabs. Each of the three assignment grids has an editable
        /// "Auswahl" check column and a read-only id column, sorted ascending by id, with adding
        /// and deleting rows disabled.
        /// </summary>
        private void InitializeComponent( ) {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.Controls.GBAuftragsart));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.allgemein = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.gesperrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Abteilung = new VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox();
            this.gbLabel17 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.Firma = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxFirma();
            this.Finanzposition = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel16 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.Abgabeart = new VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox();
            this.gbLabel15 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.gbLabel14 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbButtonJahreswechsel = new VELVORA.Core.Forms.Controls.GBButton();
            this.Farbe = new VELVORA.Core.Forms.Controls.ColorButton();
            this.NAME = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.AuftragsartAuftragsnummernzähler = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsart();
            this.Sortierung = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.Inkrement_je_Jahr = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Inkrement_je_Auftrag = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.letzte_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.erste_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.nächste_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Kurzname = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.KontoErlöskonto = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKonto();
            this.gbLabel10 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel9 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel8 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel7 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label11 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel13 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.schätzung = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.liste = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
            this.gbLabel12 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.Nebenkosten = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.gbLabel11 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.tabPage1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.Auftragsdaten = new VELVORA.GEObüro.Windows.Forms.Controls.GBAuftragsart.AuftragsdatenListBox();
            this.PlanungTab = new System.Windows.Forms.TabPage();
            this.Planung = new PlanungTreeControl();
            this.tabPageVorgangsart = new System.Windows.Forms.TabPage();
            this.gridControlVorgangsarten = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colVorgangsartId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPageTätigkeitsarten = new System.Windows.Forms.TabPage();
            this.gridControlTätigkeitsarten = new DevExpress.XtraGrid.GridControl();
            this.gridViewTätigkeitsarten = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnTätigkeitsartenAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditTätigkeitsartAuswahl = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnTätigkeitsart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabPageAbrechnenAls = new System.Windows.Forms.TabPage();
            this.gridControlAbrechnenAls = new DevExpress.XtraGrid.GridControl();
            this.gridViewAbrechnenAls = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnAbrechnenAlsAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditMitarbeitergruppeAuswahl = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnAbrechnenAls = new DevExpress.XtraGrid.Columns.GridColumn();
            this.autoGridColumnInitializerVorgangsarten = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.autoGridColumnInitializerTätigkeitsarten = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.autoGridColumnInitializerAbrechnenAls = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).BeginInit();
            this.groupBoxDruckausgabe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.allgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gesperrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.schätzung.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.PlanungTab.SuspendLayout();
            this.tabPageVorgangsart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsarten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.tabPageTätigkeitsarten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTätigkeitsarten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTätigkeitsarten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditTätigkeitsartAuswahl)).BeginInit();
            this.tabPageAbrechnenAls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAbrechnenAls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAbrechnenAls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditMitarbeitergruppeAuswahl)).BeginInit();
            this.SuspendLayout();
            // 
            // radioÜbersicht
            // 
            this.radioÜbersicht.TabStop = false;
            // 
            // groupBoxDruckausgabe
            // 
            resources.ApplyResources(this.groupBoxDruckausgabe, "groupBoxDruckausgabe");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.allgemein);
            this.tabControl1.Controls.Add(this.schätzung);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.PlanungTab);
            this.tabControl1.Controls.Add(this.tabPageVorgangsart);
            this.tabControl1.Controls.Add(this.tabPageTätigkeitsarten);
            this.tabControl1.Controls.Add(this.tabPageAbrechnenAls);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // allgemein
            // 
            this.allgemein.Controls.Add(this.gesperrt);
            this.allgemein.Controls.Add(this.Abteilung);
            this.allgemein.Controls.Add(this.gbLabel17);
            this.allgemein.Controls.Add(this.Firma);
            this.allgemein.Controls.Add(this.Finanzposition);
            this.allgemein.Controls.Add(this.gbLabel16);
            this.allgemein.Controls.Add(this.Abgabeart);
            this.allgemein.Controls.Add(this.gbLabel15);
            this.allgemein.Controls.Add(this.groupBox1);
            this.allgemein.Controls.Add(this.Farbe);
            this.allgemein.Controls.Add(this.NAME);
            this.allgemein.Controls.Add(this.AuftragsartAuftragsnummernzähler);
            this.allgemein.Controls.Add(this.Sortierung);
            this.allgemein.Controls.Add(this.Inkrement_je_Jahr);
            this.allgemein.Controls.Add(this.Inkrement_je_Auftrag);
            this.allgemein.Controls.Add(this.letzte_Nummer);
            this.allgemein.Controls.Add(this.erste_Nummer);
            this.allgemein.Controls.Add(this.nächste_Nummer);
            this.allgemein.Controls.Add(this.Kurzname);
            this.allgemein.Controls.Add(this.KontoErlöskonto);
            this.allgemein.Controls.Add(this.gbLabel10);
            this.allgemein.Controls.Add(this.gbLabel9);
            this.allgemein.Controls.Add(this.gbLabel8);
            this.allgemein.Controls.Add(this.gbLabel7);
            this.allgemein.Controls.Add(this.gbLabel6);
            this.allgemein.Controls.Add(this.gbLabel4);
            this.allgemein.Controls.Add(this.gbLabel3);
            this.allgemein.Controls.Add(this.gbLabel2);
            this.allgemein.Controls.Add(this.gbLabel1);
            this.allgemein.Controls.Add(this.label11);
            this.allgemein.Controls.Add(this.gbLabel13);
            this.allgemein.Controls.Add(this.gbLabel5);
            resources.ApplyResources(this.allgemein, "allgemein");
            this.allgemein.Name = "allgemein";
            this.allgemein.UseVisualStyleBackColor = true;
            // 
            // gesperrt
            // 
            this.gesperrt.Checked = false;
            resources.ApplyResources(this.gesperrt, "gesperrt");
            this.gesperrt.Name = "gesperrt";
            this.gesperrt.Properties.Caption = resources.GetString("gesperrt.Properties.Caption");
            this.gesperrt.Properties.ValueGrayed = false;
            this.gesperrt.ThreeState = false;
            this.gesperrt.UseVisualStyleBackColor = true;
            // 
            // Abteilung
            // 
            resources.ApplyResources(this.Abteilung, "Abteilung");
            this.Abteilung.Name = "Abteilung";
            this.Abteilung.ShowColor = false;
            this.Abteilung.Typ = "Abteilung";
            // 
            // gbLabel17
            // 
            resources.ApplyResources(this.gbLabel17, "gbLabel17");
            this.gbLabel17.Name = "gbLabel17";
            // 
            // Firma
            // 
            resources.ApplyResources(this.Firma, "Firma");
            this.Firma.Name = "Firma";
            this.Firma.ShowColor = false;
            this.Firma.Typ = "Firma";
            // 
            // Finanzposition
            // 
            resources.ApplyResources(this.Finanzposition, "Finanzposition");
            this.Finanzposition.Name = "Finanzposition";
            this.Finanzposition.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel16
            // 
            resources.ApplyResources(this.gbLabel16, "gbLabel16");
            this.gbLabel16.Name = "gbLabel16";
            // 
            // Abgabeart
            // 
            resources.ApplyResources(this.Abgabeart, "Abgabeart");
            this.Abgabeart.Name = "Abgabeart";
            this.Abgabeart.Typ = "Abgabeart";
            // 
            // gbLabel15
            // 
            resources.ApplyResources(this.gbLabel15, "gbLabel15");
            this.gbLabel15.Name = "gbLabel15";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbLabel14);
            this.groupBox1.Controls.Add(this.gbButtonJahreswechsel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // gbLabel14
            // 
            resources.ApplyResources(this.gbLabel14, "gbLabel14");
            this.gbLabel14.Name = "gbLabel14";
            // 
            // gbButtonJahreswechsel
            // 
            resources.ApplyResources(this.gbButtonJahreswechsel, "gbButtonJahreswechsel");
            this.gbButtonJahreswechsel.Name = "gbButtonJahreswechsel";
            this.gbButtonJahreswechsel.UseVisualStyleBackColor = false;
            this.gbButtonJahreswechsel.Click += new System.EventHandler(this.gbButtonJahreswechsel_Click);
            // 
            // Farbe
            // 
            resources.ApplyResources(this.Farbe, "Farbe");
            this.Farbe.Name = "Farbe";
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.Name = "NAME";
            this.NAME.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // AuftragsartAuftragsnummernzähler
            // 
            resources.ApplyResources(this.AuftragsartAuftragsnummernzähler, "AuftragsartAuftragsnummernzähler");
            this.AuftragsartAuftragsnummernzähler.Name = "AuftragsartAuftragsnummernzähler";
            this.AuftragsartAuftragsnummernzähler.Typ = "Auftragsart";
            // 
            // Sortierung
            // 
            resources.ApplyResources(this.Sortierung, "Sortierung");
            this.Sortierung.Name = "Sortierung";
            this.Sortierung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Inkrement_je_Jahr
            // 
            resources.ApplyResources(this.Inkrement_je_Jahr, "Inkrement_je_Jahr");
            this.Inkrement_je_Jahr.Name = "Inkrement_je_Jahr";
            this.Inkrement_je_Jahr.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Inkrement_je_Auftrag
            // 
            resources.ApplyResources(this.Inkrement_je_Auftrag, "Inkrement_je_Auftrag");
            this.Inkrement_je_Auftrag.Name = "Inkrement_je_Auftrag";
            this.Inkrement_je_Auftrag.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // letzte_Nummer
            // 
            resources.ApplyResources(this.letzte_Nummer, "letzte_Nummer");
            this.letzte_Nummer.Name = "letzte_Nummer";
            this.letzte_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // erste_Nummer
            // 
            resources.ApplyResources(this.erste_Nummer, "erste_Nummer");
            this.erste_Nummer.Name = "erste_Nummer";
            this.erste_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // nächste_Nummer
            // 
            resources.ApplyResources(this.nächste_Nummer, "nächste_Nummer");
            this.nächste_Nummer.Name = "nächste_Nummer";
            this.nächste_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.nächste_Nummer.Leave += new System.EventHandler(this.nächste_Nummer_Leave);
            // 
            // Kurzname
            // 
            resources.ApplyResources(this.Kurzname, "Kurzname");
            this.Kurzname.Name = "Kurzname";
            this.Kurzname.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // KontoErlöskonto
            // 
            resources.ApplyResources(this.KontoErlöskonto, "KontoErlöskonto");
            this.KontoErlöskonto.KontoFilter = VELVORA.GEObüro.Forms.Editors.KontoFilterTyp.Invalid;
            this.KontoErlöskonto.KontoType = VELVORA.GEObüro.Contracts.KontoTyp.Erlöskonto;
            this.KontoErlöskonto.Name = "KontoErlöskonto";
            this.KontoErlöskonto.Typ = "Konto";
            // 
            // gbLabel10
            // 
            resources.ApplyResources(this.gbLabel10, "gbLabel10");
            this.gbLabel10.Name = "gbLabel10";
            // 
            // gbLabel9
            // 
            resources.ApplyResources(this.gbLabel9, "gbLabel9");
            this.gbLabel9.Name = "gbLabel9";
            // 
            // gbLabel8
            // 
            resources.ApplyResources(this.gbLabel8, "gbLabel8");
            this.gbLabel8.Name = "gbLabel8";
            // 
            // gbLabel7
            // 
            resources.ApplyResources(this.gbLabel7, "gbLabel7");
            this.gbLabel7.Name = "gbLabel7";
            // 
            // gbLabel6
            // 
            resources.ApplyResources(this.gbLabel6, "gbLabel6");
            this.gbLabel6.Name = "gbLabel6";
            // 
            // gbLabel4
            // 
            resources.ApplyResources(this.gbLabel4, "gbLabel4");
            this.gbLabel4.Name = "gbLabel4";
            // 
            // gbLabel3
            // 
            resources.ApplyResources(this.gbLabel3, "gbLabel3");
            this.gbLabel3.Name = "gbLabel3";
            // 
            // gbLabel2
            // 
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // gbLabel13
            // 
            resources.ApplyResources(this.gbLabel13, "gbLabel13");
            this.gbLabel13.Name = "gbLabel13";
            // 
            // gbLabel5
            // 
            resources.ApplyResources(this.gbLabel5, "gbLabel5");
            this.gbLabel5.Name = "gbLabel5";
            // 
            // schätzung
            // 
            this.schätzung.Controls.Add(this.liste);
            this.schätzung.Controls.Add(this.gbLabel12);
            this.schätzung.Controls.Add(this.Nebenkosten);
            this.schätzung.Controls.Add(this.gbLabel11);
            resources.ApplyResources(this.schätzung, "schätzung");
            this.schätzung.Name = "schätzung";
            this.schätzung.UseVisualStyleBackColor = true;
            // 
            // liste
            // 
            resources.ApplyResources(this.liste, "liste");
            this.liste.EnableAnsichten = false;
            this.liste.Name = "liste";
            // 
            // gbLabel12
            // 
            resources.ApplyResources(this.gbLabel12, "gbLabel12");
            this.gbLabel12.Name = "gbLabel12";
            // 
            // Nebenkosten
            // 
            resources.ApplyResources(this.Nebenkosten, "Nebenkosten");
            this.Nebenkosten.Format = "C";
            this.Nebenkosten.Name = "Nebenkosten";
            this.Nebenkosten.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel11
            // 
            resources.ApplyResources(this.gbLabel11, "gbLabel11");
            this.gbLabel11.Name = "gbLabel11";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.Auftragsdaten);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // Auftragsdaten
            // 
            resources.ApplyResources(this.Auftragsdaten, "Auftragsdaten");
            this.Auftragsdaten.CheckOnClick = true;
            this.Auftragsdaten.Name = "Auftragsdaten";
            // 
            // PlanungTab
            // 
            this.PlanungTab.Controls.Add(this.Planung);
            resources.ApplyResources(this.PlanungTab, "PlanungTab");
            this.PlanungTab.Name = "PlanungTab";
            this.PlanungTab.UseVisualStyleBackColor = true;
            // 
            // Planung
            // 
            resources.ApplyResources(this.Planung, "Planung");
            this.Planung.Name = "Planung";
            this.Planung.Planungstring = resources.GetString("Planung.Planungstring");
            // 
            // tabPageVorgangsart
            // 
            this.tabPageVorgangsart.Controls.Add(this.gridControlVorgangsarten);
            resources.ApplyResources(this.tabPageVorgangsart, "tabPageVorgangsart");
            this.tabPageVorgangsart.Name = "tabPageVorgangsart";
            this.tabPageVorgangsart.UseVisualStyleBackColor = true;
            // 
            // gridControlVorgangsarten
            // 
            resources.ApplyResources(this.gridControlVorgangsarten, "gridControlVorgangsarten");
            this.gridControlVorgangsarten.MainView = this.gridView1;
            this.gridControlVorgangsarten.Name = "gridControlVorgangsarten";
            this.gridControlVorgangsarten.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gridControlVorgangsarten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAuswahl,
            this.colVorgangsartId});
            this.gridView1.GridControl = this.gridControlVorgangsarten;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colVorgangsartId, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colAuswahl
            // 
            this.colAuswahl.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colAuswahl.FieldName = "Auswahl";
            this.colAuswahl.Name = "colAuswahl";
            resources.ApplyResources(this.colAuswahl, "colAuswahl");
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colVorgangsartId
            // 
            resources.ApplyResources(this.colVorgangsartId, "colVorgangsartId");
            this.colVorgangsartId.FieldName = "VorgangsartId";
            this.colVorgangsartId.Name = "colVorgangsartId";
            this.colVorgangsartId.OptionsColumn.AllowEdit = false;
            this.colVorgangsartId.OptionsColumn.ReadOnly = true;
            // 
            // tabPageTätigkeitsarten
            // 
            this.tabPageTätigkeitsarten.Controls.Add(this.gridControlTätigkeitsarten);
            resources.ApplyResources(this.tabPageTätigkeitsarten, "tabPageTätigkeitsarten");
            this.tabPageTätigkeitsarten.Name = "tabPageTätigkeitsarten";
            this.tabPageTätigkeitsarten.UseVisualStyleBackColor = true;
            // 
            // gridControlTätigkeitsarten
            // 
            resources.ApplyResources(this.gridControlTätigkeitsarten, "gridControlTätigkeitsarten");
            this.gridControlTätigkeitsarten.MainView = this.gridViewTätigkeitsarten;
            this.gridControlTätigkeitsarten.Name = "gridControlTätigkeitsarten";
            this.gridControlTätigkeitsarten.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditTätigkeitsartAuswahl});
            this.gridControlTätigkeitsarten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTätigkeitsarten});
            // 
            // gridViewTätigkeitsarten
            // 
            this.gridViewTätigkeitsarten.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnTätigkeitsartenAuswahl,
            this.gridColumnTätigkeitsart});
            this.gridViewTätigkeitsarten.GridControl = this.gridControlTätigkeitsarten;
            this.gridViewTätigkeitsarten.Name = "gridViewTätigkeitsarten";
            this.gridViewTätigkeitsarten.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTätigkeitsarten.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTätigkeitsarten.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewTätigkeitsarten.OptionsView.ColumnAutoWidth = false;
            this.gridViewTätigkeitsarten.OptionsView.ShowGroupPanel = false;
            this.gridViewTätigkeitsarten.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnTätigkeitsart, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumnTätigkeitsartenAuswahl
            // 
            resources.ApplyResources(this.gridColumnTätigkeitsartenAuswahl, "gridColumnTätigkeitsartenAuswahl");
            this.gridColumnTätigkeitsartenAuswahl.ColumnEdit = this.repositoryItemCheckEditTätigkeitsartAuswahl;
            this.gridColumnTätigkeitsartenAuswahl.FieldName = "Auswahl";
            this.gridColumnTätigkeitsartenAuswahl.Name = "gridColumnTätigkeitsartenAuswahl";
            // 
            // repositoryItemCheckEditTätigkeitsartAuswahl
            // 
            resources.ApplyResources(this.repositoryItemCheckEditTätigkeitsartAuswahl, "repositoryItemCheckEditTätigkeitsartAuswahl");
            this.repositoryItemCheckEditTätigkeitsartAuswahl.Name = "repositoryItemCheckEditTätigkeitsartAuswahl";
            // 
            // gridColumnTätigkeitsart
            // 
            resources.ApplyResources(this.gridColumnTätigkeitsart, "gridColumnTätigkeitsart");
            this.gridColumnTätigkeitsart.FieldName = "TätigkeitsartId";
            this.gridColumnTätigkeitsart.Name = "gridColumnTätigkeitsart";
            this.gridColumnTätigkeitsart.OptionsColumn.AllowEdit = false;
            this.gridColumnTätigkeitsart.OptionsColumn.ReadOnly = true;
            // 
            // tabPageAbrechnenAls
            // 
            this.tabPageAbrechnenAls.Controls.Add(this.gridControlAbrechnenAls);
            resources.ApplyResources(this.tabPageAbrechnenAls, "tabPageAbrechnenAls");
            this.tabPageAbrechnenAls.Name = "tabPageAbrechnenAls";
            this.tabPageAbrechnenAls.UseVisualStyleBackColor = true;
            // 
            // gridControlAbrechnenAls
            // 
            resources.ApplyResources(this.gridControlAbrechnenAls, "gridControlAbrechnenAls");
            this.gridControlAbrechnenAls.MainView = this.gridViewAbrechnenAls;
            this.gridControlAbrechnenAls.Name = "gridControlAbrechnenAls";
            this.gridControlAbrechnenAls.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditMitarbeitergruppeAuswahl});
            this.gridControlAbrechnenAls.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAbrechnenAls});
            // 
            // gridViewAbrechnenAls
            // 
            this.gridViewAbrechnenAls.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnAbrechnenAlsAuswahl,
            this.gridColumnAbrechnenAls});
            this.gridViewAbrechnenAls.GridControl = this.gridControlAbrechnenAls;
            this.gridViewAbrechnenAls.Name = "gridViewAbrechnenAls";
            this.gridViewAbrechnenAls.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAbrechnenAls.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAbrechnenAls.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewAbrechnenAls.OptionsView.ColumnAutoWidth = false;
            this.gridViewAbrechnenAls.OptionsView.ShowGroupPanel = false;
            this.gridViewAbrechnenAls.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnAbrechnenAls, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumnAbrechnenAlsAuswahl
            // 
            resources.ApplyResources(this.gridColumnAbrechnenAlsAuswahl, "gridColumnAbrechnenAlsAuswahl");
            this.gridColumnAbrechnenAlsAuswahl.ColumnEdit = this.repositoryItemCheckEditMitarbeitergruppeAuswahl;
            this.gridColumnAbrechnenAlsAuswahl.FieldName = "Auswahl";
            this.gridColumnAbrechnenAlsAuswahl.Name = "gridColumnAbrechnenAlsAuswahl";
            // 
            // repositoryItemCheckEditMitarbeitergruppeAuswahl
            // 
            resources.ApplyResources(this.repositoryItemCheckEditMitarbeitergruppeAuswahl, "repositoryItemCheckEditMitarbeitergruppeAuswahl");
            this.repositoryItemCheckEditMitarbeitergruppeAuswahl.Name = "repositoryItemCheckEditMitarbeitergruppeAuswahl";
            // 
            // gridColumnAbrechnenAls
            // 
            resources.ApplyResources(this.gridColumnAbrechnenAls, "gridColumnAbrechnenAls");
            this.gridColumnAbrechnenAls.FieldName = "MitarbeitergruppeId";
            this.gridColumnAbrechnenAls.Name = "gridColumnAbrechnenAls";
            this.gridColumnAbrechnenAls.OptionsColumn.AllowEdit = false;
            this.gridColumnAbrechnenAls.OptionsColumn.ReadOnly = true;
            // 
            // autoGridColumnInitializerVorgangsarten
            // 
            this.autoGridColumnInitializerVorgangsarten.ColumnNamesToRemove = new string[0];
            this.autoGridColumnInitializerVorgangsarten.GridControl = this.gridControlVorgangsarten;
            // 
            // autoGridColumnInitializerTätigkeitsarten
            // 
            this.autoGridColumnInitializerTätigkeitsarten.ColumnNamesToRemove = new string[0];
            this.autoGridColumnInitializerTätigkeitsarten.GridControl = this.gridControlTätigkeitsarten;
            // 
            // autoGridColumnInitializerAbrechnenAls
            // 
            this.autoGridColumnInitializerAbrechnenAls.ColumnNamesToRemove = new string[0];
            this.autoGridColumnInitializerAbrechnenAls.GridControl = this.gridControlAbrechnenAls;
            // 
            // GBAuftragsart
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "GBAuftragsart";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.groupBoxDruckausgabe, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).EndInit();
            this.groupBoxDruckausgabe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.allgemein.ResumeLayout(false);
            this.allgemein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gesperrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.schätzung.ResumeLayout(false);
            this.schätzung.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.PlanungTab.ResumeLayout(false);
            this.tabPageVorgangsart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsarten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.tabPageTätigkeitsarten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTätigkeitsarten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTätigkeitsarten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditTätigkeitsartAuswahl)).EndInit();
            this.tabPageAbrechnenAls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAbrechnenAls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAbrechnenAls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditMitarbeitergruppeAuswahl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Loads the selected record through the base class, then refreshes every dependent view
		/// from it.
		/// </summary>
		public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
		{
			base.SetSelect(e);
            // When the base load returns no row, estimate and planning are reset from null and
            // show empty defaults.
            bool hasItems = ds.Tables[0].Rows.Count > 0;
            this.Schätzungsstring = (hasItems ? ds.Tables[0].Rows[0]["Schätzung"].ToString() : null);
		    SetSchätzungToGrid();

            Planung.Planungstring = (hasItems ? ds.Tables[0].Rows[0]["Planung"].ToString() : null);
            Planung.SetSelect(e);

			// Keeps a record from choosing itself as its counter source. For ElementId 7 the
			// filter is "ID<>7".
			AuftragsartAuftragsnummernzähler.Filter ="ID<>" + e.ElementId;

            // vorgangsarten
            vorgangsartenQuery.AuftragsartId = Convert.ToInt32(CurrentElem.ElementId);
            // Each grid is bound inside BeginUpdate/EndUpdate so that it redraws once after the
            // repository reloads for the new id.
            gridControlVorgangsarten.BeginUpdate();
            vorgangsartenRepository.Load();
            gridControlVorgangsarten.DataSource = vorgangsartenRepository.ToBindingList();
            gridControlVorgangsarten.EndUpdate();

            // Mitarbeitergruppen
            mitarbeitergruppenQuery.AuftragsartId = Convert.ToInt32(CurrentElem.ElementId);
            gridControlAbrechnenAls.BeginUpdate();
            mitarbeitergruppenRepository.Load();
            gridControlAbrechnenAls.DataSource = mitarbeitergruppenRepository.ToBindingList();
            gridControlAbrechnenAls.EndUpdate();

            // Tätigkeitsarten
            tätigkeitsartenQuery.AuftragsartId = Convert.ToInt32(CurrentElem.ElementId);
            gridControlTätigkeitsarten.BeginUpdate();
            tätigkeitsartenRepository.Load();
            gridControlTätigkeitsarten.DataSource = tätigkeitsartenRepository.ToBindingList();
            gridControlTätigkeitsarten.EndUpdate();
		}

        /// <summary>
        /// The planning tree is not bound to ds, so it is cleared explicitly with empty select
        /// arguments after the base discards its changes.
        /// </summary>
        protected override void rejectChanges()
        {
            base.rejectChanges();
            Planung.SetSelect(new SelectEventArgs());
        }

		/// <summary>
		/// Only when the base check returns false and _bm is set does the estimate grid get
		/// serialized into the record's Schätzung column and checked through liste.CheckAll.
		/// </summary>
		public override bool CheckAll()
		{
            bool retVal = base.CheckAll();
            if (!retVal && _bm != null)
            {
                SetGridToSchätzung();
                // This is the only place Schätzung is written to the row, so SaveChanges depends
                // on this check having run.
                ds.Tables[0].Rows[0]["Schätzung"] = this.Schätzungsstring;
                retVal = liste.CheckAll();

            }
			return retVal;
		}

        /// <summary>
        /// True if the estimate list, any of the three assignment repositories or the base record
        /// reports changes.
        /// </summary>
        public override bool HasChanges()
        {
            return liste.HasChanges() 
                || vorgangsartenRepository.HasChanges()
                || mitarbeitergruppenRepository.HasChanges()
                || tätigkeitsartenRepository.HasChanges()
                | base.HasChanges();
        }

		/// <summary>
		/// Order matters: the counter text is trimmed and copied, planning is converted to XML and
		/// the repositories are saved before base.SaveChanges persists the row.
		/// </summary>
		public override void SaveChanges()
		{
            // Runs the Leave handler so that trailing spaces are removed even if the field still
            // has focus.
            nächste_Nummer_Leave(this, EventArgs.Empty);

            ds.Tables[0].Rows[0]["nächste_nummer"] = nächste_Nummer.Text;
            ds.Tables[0].Rows[0]["Planung"] = Planung.PlanungHelper.TableToXml(Planung.GetDataSource());
            // Marks the estimate rows as unchanged, so the estimate list stops reporting changes
            // after saving.
            SchätzVorbelegung.Vorbelegungen.AcceptChanges();
		    vorgangsartenRepository.Save();
		    tätigkeitsartenRepository.Save();
		    mitarbeitergruppenRepository.Save();
		    base.SaveChanges();
		}

		/// <summary>
		/// A detailed report writes one label/value table of the general fields. Otherwise a
		/// temporary list renders every Auftragsart ordered by Name. Both cases then pass on to the
		/// base report.
		/// </summary>
		public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp, bool detail)
		{
			if(detail)
			{
				rp.OpenTag("table");

				rp.WriteTableCategory(ml.ml_string(674, "Allgemein"));

				rp.WritePaar(ml.ml_string(626, "Kurzname"), Kurzname);
				rp.WritePaar("Name", NAME);
				rp.WritePaar(ml.ml_string(2197, "nächste Nummer"), nächste_Nummer);
				rp.WritePaar(ml.ml_string(2198, "erste Nummer"), erste_Nummer);
				rp.WritePaar(ml.ml_string(2199, "letzte Nummer"), letzte_Nummer);
				rp.WritePaar(ml.ml_string(1526, "Inkrement je Auftrag"), Inkrement_je_Auftrag);
				rp.WritePaar(ml.ml_string(1527, "Inkrement je Jahr"), Inkrement_je_Jahr);
				rp.WritePaar(ml.ml_string(1506, "Erlöskonto"), KontoErlöskonto);
				rp.WritePaar(ml.ml_string(1151, "Firma"), Firma);
				rp.WritePaar(ml.ml_string(1495, "Sortierung"), Sortierung);
				rp.WritePaar(ml.ml_string(1529, "Auftragsnummernzähler"), AuftragsartAuftragsnummernzähler);

				rp.CloseTag();
			}
			else
			{
				GBBasisListe liste = new GBBasisListe();
				liste.SetSelect(new SelectEventArgs("SELECT Kurzname, Name, nächste_Nummer, erste_Nummer, letzte_Nummer, Inkrement_je_Auftrag, " +
						"Inkrement_je_Jahr, #Konto#Erlöskonto, #Auftragsart#Auftragsnummernzähler, " +
						"privat FROM GBAuftragsart ORDER BY Name"));
				liste.WriteReport(rp);
			}
			return base.WriteReport(rp, detail);
		}

        private GBLabel gbLabel17;
	    private GBCheckBox gesperrt;
		private GBTabPage tabPage1;
        private AuftragsdatenListBox Auftragsdaten;
        private System.Windows.Forms.TabPage PlanungTab;
        private PlanungTreeControl Planung;
        private System.Windows.Forms.TabPage tabPageVorgangsart;
        private DevExpress.XtraGrid.GridControl gridControlVorgangsarten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerVorgangsarten;
        private DevExpress.XtraGrid.Columns.GridColumn colAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn colVorgangsartId;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private System.Windows.Forms.TabPage tabPageTätigkeitsarten;
        private DevExpress.XtraGrid.GridControl gridControlTätigkeitsarten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTätigkeitsarten;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTätigkeitsartenAuswahl;
        private RepositoryItemCheckEdit repositoryItemCheckEditTätigkeitsartAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTätigkeitsart;
        private System.Windows.Forms.TabPage tabPageAbrechnenAls;
        private DevExpress.XtraGrid.GridControl gridControlAbrechnenAls;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAbrechnenAls;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbrechnenAlsAuswahl;
        private RepositoryItemCheckEdit repositoryItemCheckEditMitarbeitergruppeAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbrechnenAls;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerTätigkeitsarten;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerAbrechnenAls;
        private AuftragsartVorgangsartQuery vorgangsartenQuery;
        private AuftragsartVorgangsartRepository vorgangsartenRepository;
        private AuftragsartMitarbeitergruppeQuery mitarbeitergruppenQuery;
        private AuftragsartTätigkeitsartenQuery tätigkeitsartenQuery;
        private AuftragsartTätigkeitsartenRepository tätigkeitsartenRepository;
        private AuftragsartMitarbeitergruppeRepository mitarbeitergruppenRepository;

        /// <summary>
        /// Returns the object built at the last selection, not a live view; call
        /// RefreshSchätzungsVorbelegung first to pick up unsaved edits.
        /// </summary>
        public Schätzungsvorbelegung SchätzVorbelegung
        {
            get { return schätz; }
        }
        /// <summary>
        /// Copies the current Nebenkosten value and the list's DataSet into the shared estimate
        /// object.
        /// </summary>
        public void RefreshSchätzungsVorbelegung()
        {
            schätz.Nebenkosten = Nebenkosten.Value;
            schätz.Vorbelegungen = liste.DataSet;
        }

        /// <summary>
        /// Rolls every Auftragsart that has a yearly increment format forward to the next year. It
        /// needs two confirmations: one to proceed and one to decide whether the next number
        /// restarts at the new first number.
        /// </summary>
        void gbButtonJahreswechsel_Click(object sender, EventArgs e) {
			if(ConfirmMessage(ml.ml_string(2200, "Jahreswechsel wirklich durchführen ?"))) {
                bool löschen = ConfirmMessage(ml.ml_string(2201, "Auftragsnummernzähler auf erste Nummer des Jahres setzen ?"));
				object id = null;
				try {
					// All rows are updated within one transaction, so a failure leaves no record
					// half-advanced.
					GBDB.Instance.BeginTransaction();

					System.Data.DataTable t = new DataTable();

					// The command builder passed as delegate generates the update command that
					// da.Update uses for the changed rows.
					using(System.Data.OleDb.OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("SELECT ID,nächste_Nummer, erste_Nummer, letzte_Nummer, Inkrement_je_jahr FROM gbauftragsart WHERE Inkrement_je_jahr IS NOT NULL", 
                            delegate(System.Data.OleDb.OleDbDataAdapter d) { new Core.Data.CommandBuilder(d, true, false); }, null))
					{
						da.Fill(t);

						foreach(DataRow row in t.Rows)
						{
							id = row["ID"];
							string inkrementFormat = row["Inkrement_je_jahr"].ToString();
							row["erste_Nummer"] = Inkrement(row["erste_Nummer"].ToString(), inkrementFormat);
							row["letzte_Nummer"] = Inkrement(row["letzte_Nummer"].ToString(), inkrementFormat);
                            // The first and last numbers are advanced before this line, so with
                            // löschen the next number takes the already advanced first number.
                            row["nächste_Nummer"] = (löschen ? row["erste_Nummer"] : Inkrement(row["nächste_Nummer"].ToString(), inkrementFormat));
						}

						da.Update(t);
					}

					GBDB.Instance.CommitTransaction();

					InfoMessage(ml.ml_string(2202, "Achtung: überprüfen Sie bitte die Einstellung für die nächste Rechnungsnummer"));
				}
				catch(Exception ex)
				{
					// Any failure undoes the whole transaction before the error is handled.
					GBDB.Instance.RollbackTransaction();

					// Only ApplicationException is shown to the user and swallowed; any other
					// exception is rethrown and skips the Requery.
					if(ex is ApplicationException)
					{
						ErrorMessage(ex.Message);
						// Positions the control on the record being processed when the error
						// occurred.
						_currentelem = new VELVORA.Core.Forms.Controls.SelectEventArgs("Auftragsart", id.ToString());
					}
					else
						throw;
				}

				Requery();
			}
		}

		/// <summary>
		/// Removes only trailing spaces; for example "A-001   " becomes "A-001".
		/// </summary>
		private void nächste_Nummer_Leave(object sender, EventArgs e)
		{
			if( (nächste_Nummer.Text as string) != null )
				nächste_Nummer.Text =
					(nächste_Nummer.Text as string).TrimEnd(' ');
		}

		#region Vorbelegungen laden
		/// <summary>
		/// Gives the number and increment fields a monospaced font so that digits line up. All
		/// matching controls share one Font instance.
		/// </summary>
		private void setControlFont()
		{
			Font f = new Font(FontFamily.GenericMonospace, 10f);
			foreach(Control c in allgemein.Controls)
			{
				// The IndexOf match is case-sensitive. The five Nummer and Inkrement text boxes
				// match, but AuftragsartAuftragsnummernzähler does not, because its "nummern" is
				// lowercase.
				if(c.Name.IndexOf("Nummer") >= 0 || c.Name.IndexOf("Inkrement") >= 0)
					c.Font = f;
			}
		}

		/// <summary>
		/// Builds the blank estimate table used when a stored estimate has no table.
		/// </summary>
		private DataSet CreateEmptyVorbelegung()
		{
			DataSet ds = new DataSet();
			DataTable t = ds.Tables.Add("Vorbelegung");
			// A row must name a Mitarbeitergruppe; the two hour columns may stay empty.
			DataColumn col = t.Columns.Add("#Mitarbeitergruppe", typeof(int));
			col.AllowDBNull = false;
			t.Columns.Add("StundenInnen", typeof(double));
			t.Columns.Add("StundenAussen", typeof(double));
			return ds;
		}

		public static string CreateSchätzungString(Schätzungsvorbelegung schätzung)
		{
			return VELVORA.Core.Xml.Serializer.ToXml(schätzung);
		}
		private Schätzungsvorbelegung CreateSchätzungsVorbelegung(string xmlString)
		{
		    // A null or empty string gives a default object with zero Nebenkosten and null
		    // Vorbelegungen.
		    return string.IsNullOrEmpty(xmlString) ? new Schätzungsvorbelegung() : (Schätzungsvorbelegung) VELVORA.Core.Xml.Serializer.XmlTo(xmlString, typeof (Schätzungsvorbelegung));
		}
		/// <summary>
		/// Builds a whole control instance just to load one record and read its estimate, then
		/// migrates the result. The id must exist, because the code reads Rows[0].
		/// </summary>
		public static Schätzungsvorbelegung GetVorbelegungByID(object auftragsArtID)
		{
			GBAuftragsart auftragsart = new GBAuftragsart();
			auftragsart.SetSelect(new SelectEventArgs("Auftragsart", auftragsArtID.ToString()));
			string schätzungString = auftragsart.ds.Tables[0].Rows[0]["Schätzung"].ToString();
			return new SchätzungsVorbelegungsMigrator(auftragsart.CreateSchätzungsVorbelegung(schätzungString)).Migrate();
		}

		/// <summary>
		/// Rebuilds schätz from Schätzungsstring, migrates older hour data into inner/outer hours,
		/// adds an empty table if none exists and binds it to the list.
		/// </summary>
		private void SetSchätzungToGrid()
		{
			schätz = this.CreateSchätzungsVorbelegung(this.Schätzungsstring);
			// Nebenkosten is read before migration; the migrator is only relied on for the hour
			// data.
			this.Nebenkosten.Value = schätz.Nebenkosten;
            // Migration: Wenn Stunden noch nicht innen und außen dann verschieben, nachdem der Datensatz nach innen und außen umgebrochen hat
            new SchätzungsVorbelegungsMigrator(schätz).Migrate();
            if (schätz.Vorbelegungen == null)
            {
                schätz.Vorbelegungen = CreateEmptyVorbelegung();
            }
            
			System.Data.DataTable t = schätz.Vorbelegungen.Tables[0];
			// Accepting changes here makes the loaded rows start as unchanged, so only later user
			// edits count as changes.
			t.AcceptChanges();
			liste.setDataSource(t);
		}

		/// <summary>
		/// The reverse of SetSchätzungToGrid: it takes the grid's current data via the currency
		/// manager's DataView and re-serializes it into Schätzungsstring.
		/// </summary>
		private void SetGridToSchätzung()
		{
			schätz.Nebenkosten = this.Nebenkosten.Value;
			DataView dv = liste.DataGrid.CurrencyManager.List as DataView;
			schätz.Vorbelegungen = dv.Table.DataSet;
            // Assigning through the property raises SchätzungsstringChanged only if the XML
            // differs.
            Schätzungsstring = CreateSchätzungString(schätz);
		}
		#endregion

        public String
        Schätzungsstring
        { get { return schätzungsstring; }
            // A change is detected by value: "a" to "a" or null to null raises nothing, while null
            // to "a" or "a" to null raises the event.
            set { if (value != null && !value.Equals(Schätzungsstring) || value == null && schätzungsstring != null) { schätzungsstring = value; OnSchätzungsstringChanged(); } } }

        public void
        OnSchätzungsstringChanged()
        {
            if (SchätzungsstringChanged != null)
                SchätzungsstringChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Delegates to a fresh Auftragsart domain object; the result depends entirely on its
        /// Inkrement for the given template and format.
        /// </summary>
        public static string Inkrement(string vorlage, string inkrementFormat)
        {
            return CreateAuftragsart().Inkrement(vorlage, inkrementFormat);
        }

        /// <summary>
        /// Each call builds a new domain object over the shared GBDB instance.
        /// </summary>
        public static Auftragsart CreateAuftragsart()
        {
            return new Auftragsart(new OleDbAuftragsartRepository(GBDB.Instance), new OleDbAuftragRepository(GBDB.Instance));
        }

        public Autofac.IContainer IoC { get; private set; }
        private readonly IDictionary<string, ISettingsItem> settingsDict = new Dictionary<string, ISettingsItem>();
        private PlanungHelper planungHelper = new PlanungHelper();

        /// <summary>
        /// Returns a new empty list on every call, so no controls are excluded.
        /// </summary>
        public System.Collections.ArrayList ExceptControls
        {
            get { return new System.Collections.ArrayList(); }
        }

        /// <summary>
        /// Returns null for unknown keys instead of throwing.
        /// </summary>
        public ISettingsItem GetSettingsItem(string name)
        {
            ISettingsItem retVal;
            return settingsDict.TryGetValue(name, out retVal) ? retVal : null;
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes made by callers affect later
        /// GetSettingsItem lookups.
        /// </summary>
        public IDictionary<string, ISettingsItem> Generate()
        {
            return settingsDict;
        }
    }
}
