namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	using System;
	using System.Windows.Forms;
	
	public partial class GBSuche
	{
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBSuche));
			this.gbDoubleTextBox1 = new VELVORA.Core.Forms.Controls.GBDoubleTextBox();
			this.gbDoubleTextBox2 = new VELVORA.Core.Forms.Controls.GBDoubleTextBox();
			this.status = new System.Windows.Forms.StatusBar();
			this.panel3 = new VELVORA.Core.Forms.GBPanel();
			this.checkBoxAbfrageBegrenzungUnlimited = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxEinfacheSuche = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Abfragen = new VELVORA.Core.Forms.Controls.TextCompletionComboBox();
			this.labelAbfragen = new GBLabel();
			this.tabSuche = new System.Windows.Forms.TabControl();
			this.tabAuftrag_Kriterien = new SuchenTabPage();
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.layoutControlAuftrag = new DevExpress.XtraLayout.LayoutControl();
			this.checkBoxFirstRow = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAbschnitte = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxUnteraufträge = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Auftrag_Bearbeiter = new GBComboBoxMitarbeiter();
			this.Auftrag_Buchungszeichen = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.checkBoxHauptaufträge = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Auftrag_Abschnittsbez = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Rechnung = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.Auftrag_Kostenstelle = new GBComboBoxKostenstelle();
			this.Auftrag_Adresse = new GBComboBoxAdresse();
			this.Auftrag_Bemerkung = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Lagerort = new GBComboBoxLagerort();
			this.Auftrag_Adresstyp = new GBComboBoxAdresstyp();
			this.Auftrag_Betreff = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Auftragsart = new GBComboBoxAuftragsart();
			this.Auftrag_Abschnittsnr = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.Auftrag_Flurstück = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Objekt = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Land = new TypComboBox();
			this.Auftrag_Projekt = new TypComboBox();
			this.Auftrag_Auftragsnummer = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_googleButton = new VELVORA.Core.Forms.Controls.GBButton();
			this.Auftrag_Kreis = new TypComboBox();
			this.Auftrag_Gemarkung = new GBComboBoxGemarkung();
			this.Auftrag_Umkreissuche = new GBUmkreissuche();
			this.Auftrag_Lage = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Bezirk = new TypComboBox();
			this.Auftrag_Gemeinde = new TypComboBox();
			this.Auftrag_Flur = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Auftrag_Flurstücksinfo = new TypComboBox();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemGemeinde = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemGemarkung = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItemFlurstücksInfo = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemFlur = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemFlurstück = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
			this.tabAdresse_Kriterien = new SuchenTabPage();
			this.panel6 = new VELVORA.Core.Forms.GBPanel();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.Adresse_UmsatzDatum_Bis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Adresse_Telefon = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Adresse_UmsatzDatum_Von = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Adresse_Suchkriterium = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Adresse_Umsatz_Bis = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.AdresseInklUnteradressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Adresse_archivierte_Adressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Adresse_nicht_automatisch = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Adresse_Umsatz_Von = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.Adresse_Unteradressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.labelControlAngelegtAm = new DevExpress.XtraEditors.LabelControl();
			this.Adresse_laufende_Adressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Adresse_AngelegtBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Adresse_Auftrag = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Adresse_Adresstyp = new GBComboBoxAdresstyp();
			this.Adresse_AngelegtVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Adresse_Hauptadressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Adresse_Bemerkung = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Adresse_Adressliste = new GBComboBoxAdressliste();
			this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup10 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.tabSQL = new SuchenTabPage();
			this.panel7 = new VELVORA.Core.Forms.GBPanel();
			this.SQL_Statement = new GBMultiLineTextBox();
			this.panel2 = new VELVORA.Core.Forms.GBPanel();
			this.gbLabel44 = new GBLabel();
			this.tabAuftrag_Eigene = new SuchenTabPage();
			this.panel8 = new VELVORA.Core.Forms.GBPanel();
			this.tabAuftrag_Bearbeitungsstand = new SuchenTabPage();
			this.panel4 = new VELVORA.Core.Forms.GBPanel();
			this.gridControlBearbeitungsstand = new DevExpress.XtraGrid.GridControl();
			this.gridViewBearbeitungsstand = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.barManagerErgebnisse = new DevExpress.XtraBars.BarManager(this.components);
			this.barErgebnisse = new DevExpress.XtraBars.Bar();
			this.standaloneBarDockControlErgebnisse = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.tabRechnung_Kriterien = new SuchenTabPage();
			this.panel9 = new VELVORA.Core.Forms.GBPanel();
			this.groupBox5 = new GBGroupBox();
			this.tableLayoutPanelHiddenRechnung2 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel38 = new GBLabel();
			this.Rechnung_nur_nicht_angerechnet = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Rechnung_private_Forderungen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Rechnung_Adresse = new GBComboBoxAdresse();
			this.Rechnung_Auftrag = new GBComboBoxAuftrag();
			this.Rechnung_nur_Offene = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Rechnung_öffentliche_Forderungen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbLabel37 = new GBLabel();
			this.groupBereiche = new GBGroupBox();
			this.tableLayoutPanelHiddenRechnung1 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel63 = new GBLabel();
			this.gbLabel34 = new GBLabel();
			this.Rechnung_Kostenstelle = new GBComboBoxKostenstelle();
			this.Rechnung_von = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.Rechnung_Buchungszeichen = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Rechnung_bis = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.gbLabel17 = new GBLabel();
			this.gbLabel31 = new GBLabel();
			this.Rechnung_Betrag_Bis = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.gbLabel33 = new GBLabel();
			this.gbLabel35 = new GBLabel();
			this.Rechnung_Betrag_Von = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.Rechnung_Datum_Von = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel32 = new GBLabel();
			this.gbLabel36 = new GBLabel();
			this.Rechnung_Datum_Bis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.tabTagebuch_Kriterien = new SuchenTabPage();
			this.panel10 = new VELVORA.Core.Forms.GBPanel();
			this.groupTätigkeit = new GBGroupBox();
			this.tableLayoutPanelHiddenTage4 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel21 = new GBLabel();
			this.Tagebuch_nichtabgerechneteStunden = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Tagebuch_nichtauftragsbezogen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Tagebuch_Bemerkung = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Tagebuch_auftragsbezogen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Tagebuch_Tätigkeitsart = new GBComboBoxUniversal();
			this.gbLabel11 = new GBLabel();
			this.gbLabel19 = new GBLabel();
			this.Tagebuch_Datum_Bis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Tagebuch_Datum_Von = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel20 = new GBLabel();
			this.groupMitarbeiter = new GBGroupBox();
			this.tableLayoutPanelHiddenTage3 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel18 = new GBLabel();
			this.Tagebuch_Abteilung = new TypComboBox();
			this.Tagebuch_Mitarbeiter = new GBComboBoxMitarbeiter();
			this.Tagebuch_Mitarbeitergruppe = new GBComboBoxUniversal();
			this.gbLabel24 = new GBLabel();
			this.gbLabel12 = new GBLabel();
			this.tabAdresse_Eigene = new SuchenTabPage();
			this.panel12 = new VELVORA.Core.Forms.GBPanel();
			this.tabMitarbeiter_Eigene = new SuchenTabPage();
			this.panel11 = new VELVORA.Core.Forms.GBPanel();
			this.tabDokument_Kriterien = new SuchenTabPage();
			this.groupBoxSonst = new GBGroupBox();
			this.tableLayoutPanelHiddenDok4 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel52 = new GBLabel();
			this.Dokument_VorgangBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Dokument_VorgangVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel54 = new GBLabel();
			this.gbLabel53 = new GBLabel();
			this.gbLabel61 = new GBLabel();
			this.Dokument_Vorgangsart = new GBComboBoxUniversal();
			this.Dokument_Auftrag = new GBComboBoxAuftrag();
			this.gbLabel60 = new GBLabel();
			this.Dokument_Adresse = new GBComboBoxAdresse();
			this.groupBoxDok = new GBGroupBox();
			this.tableLayoutPanelHiddenDok3 = new System.Windows.Forms.TableLayoutPanel();
			this.gbLabel50 = new GBLabel();
			this.Dokument_Volltext = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbLabel62 = new GBLabel();
			this.gbLabel55 = new GBLabel();
			this.Dokument_Name = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Dokument_Typ = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.tabTermin_Kriterien = new SuchenTabPage();
			this.groupBoxTerminBearbeitung = new GBGroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.Termin_ErledigtBis = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.Termin_ErledigtVon = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.gbLabel79 = new GBLabel();
			this.gbLabel78 = new GBLabel();
			this.Termin_GeändertBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Termin_GeändertAb = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Termin_ErstelltBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Termin_ErstelltAb = new VELVORA.Core.Forms.GBDateTimePicker();
			this.Termin_MitarbeiterGeändert = new GBComboBoxMitarbeiter();
			this.Termin_MitarbeiterErstellt = new GBComboBoxMitarbeiter();
			this.gbLabel74 = new GBLabel();
			this.gbLabel73 = new GBLabel();
			this.gbLabel72 = new GBLabel();
			this.gbLabel71 = new GBLabel();
			this.gbLabel70 = new GBLabel();
			this.gbLabel69 = new GBLabel();
			this.groupBoxTermindetails = new GBGroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.Termin_Beschreibung = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbLabel77 = new GBLabel();
			this.Termin_Ressource = new GBComboBoxMitarbeiter();
			this.gbLabel76 = new GBLabel();
			this.Termin_Ganztags = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbLabel75 = new GBLabel();
			this.Termin_Auftrag = new GBComboBoxAuftrag();
			this.Termin_Terminart = new GBComboBoxUniversal();
			this.gbLabel68 = new GBLabel();
			this.gbLabel66 = new GBLabel();
			this.Termin_DatumBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel64 = new GBLabel();
			this.gbLabel65 = new GBLabel();
			this.Termin_Betreff = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Termin_Ort = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Termin_DatumVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel67 = new GBLabel();
			this.tabErgebnis = new GBTabPage();
			this.checkEditDistinct = new DevExpress.XtraEditors.CheckEdit();
			this.labelControlAnzeigeErgebnisse = new DevExpress.XtraEditors.LabelControl();
			this.checkEditAnzeigeSuchspeicher = new DevExpress.XtraEditors.CheckEdit();
			this.checkEditAnzeigeErgebnisse = new DevExpress.XtraEditors.CheckEdit();
			this.simpleButtonSuchspeicherIntersect = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonSuchspeicherRemove = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButtonSuchspeicherAdd = new DevExpress.XtraEditors.SimpleButton();
			this.gridControlErgebnisse = new DevExpress.XtraGrid.GridControl();
			this.gridViewErgebnisse = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.autoGridColumnInitializerErgebnisse = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			this.autoGridColumnInitializerBearbeitungsstand = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.panel3)).BeginInit();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbfrageBegrenzungUnlimited.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxEinfacheSuche.Properties)).BeginInit();
			this.tabSuche.SuspendLayout();
			this.tabAuftrag_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlAuftrag)).BeginInit();
			this.layoutControlAuftrag.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxFirstRow.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitte.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxUnteraufträge.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxHauptaufträge.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeinde)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemarkung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlurstücksInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlur)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlurstück)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
			this.tabAdresse_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel6)).BeginInit();
			this.panel6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.AdresseInklUnteradressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_archivierte_Adressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_nicht_automatisch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_Unteradressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_laufende_Adressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_Hauptadressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
			this.tabSQL.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel7)).BeginInit();
			this.panel7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabAuftrag_Eigene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel8)).BeginInit();
			this.tabAuftrag_Bearbeitungsstand.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel4)).BeginInit();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlBearbeitungsstand)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewBearbeitungsstand)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManagerErgebnisse)).BeginInit();
			this.tabRechnung_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel9)).BeginInit();
			this.panel9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox5)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.tableLayoutPanelHiddenRechnung2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_nur_nicht_angerechnet.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_private_Forderungen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_nur_Offene.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_öffentliche_Forderungen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBereiche)).BeginInit();
			this.groupBereiche.SuspendLayout();
			this.tableLayoutPanelHiddenRechnung1.SuspendLayout();
			this.tabTagebuch_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel10)).BeginInit();
			this.panel10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupTätigkeit)).BeginInit();
			this.groupTätigkeit.SuspendLayout();
			this.tableLayoutPanelHiddenTage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_nichtabgerechneteStunden.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_nichtauftragsbezogen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_auftragsbezogen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupMitarbeiter)).BeginInit();
			this.groupMitarbeiter.SuspendLayout();
			this.tableLayoutPanelHiddenTage3.SuspendLayout();
			this.tabAdresse_Eigene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel12)).BeginInit();
			this.tabMitarbeiter_Eigene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel11)).BeginInit();
			this.tabDokument_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxSonst)).BeginInit();
			this.groupBoxSonst.SuspendLayout();
			this.tableLayoutPanelHiddenDok4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxDok)).BeginInit();
			this.groupBoxDok.SuspendLayout();
			this.tableLayoutPanelHiddenDok3.SuspendLayout();
			this.tabTermin_Kriterien.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxTerminBearbeitung)).BeginInit();
			this.groupBoxTerminBearbeitung.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxTermindetails)).BeginInit();
			this.groupBoxTermindetails.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Termin_Ganztags.Properties)).BeginInit();
			this.tabErgebnis.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDistinct.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAnzeigeSuchspeicher.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAnzeigeErgebnisse.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlErgebnisse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewErgebnisse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			this.SuspendLayout();
			// 
			// gbDoubleTextBox1
			// 
			this.gbDoubleTextBox1.Format = "N2";
			resources.ApplyResources(this.gbDoubleTextBox1, "gbDoubleTextBox1");
			this.gbDoubleTextBox1.Name = "gbDoubleTextBox1";
			this.gbDoubleTextBox1.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbDoubleTextBox2
			// 
			this.gbDoubleTextBox2.Format = "N2";
			resources.ApplyResources(this.gbDoubleTextBox2, "gbDoubleTextBox2");
			this.gbDoubleTextBox2.Name = "gbDoubleTextBox2";
			this.gbDoubleTextBox2.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// status
			// 
			resources.ApplyResources(this.status, "status");
			this.status.Name = "status";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.checkBoxAbfrageBegrenzungUnlimited);
			this.panel3.Controls.Add(this.checkBoxEinfacheSuche);
			this.panel3.Controls.Add(this.Abfragen);
			this.panel3.Controls.Add(this.labelAbfragen);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// checkBoxAbfrageBegrenzungUnlimited
			// 
			this.checkBoxAbfrageBegrenzungUnlimited.Checked = false;
			resources.ApplyResources(this.checkBoxAbfrageBegrenzungUnlimited, "checkBoxAbfrageBegrenzungUnlimited");
			this.checkBoxAbfrageBegrenzungUnlimited.Name = "checkBoxAbfrageBegrenzungUnlimited";
			this.checkBoxAbfrageBegrenzungUnlimited.Properties.Caption = resources.GetString("checkBoxAbfrageBegrenzungUnlimited.Properties.Caption");
			this.checkBoxAbfrageBegrenzungUnlimited.Properties.ValueGrayed = false;
			this.checkBoxAbfrageBegrenzungUnlimited.ThreeState = false;
			this.checkBoxAbfrageBegrenzungUnlimited.UseVisualStyleBackColor = false;
			// 
			// checkBoxEinfacheSuche
			// 
			this.checkBoxEinfacheSuche.Checked = false;
			resources.ApplyResources(this.checkBoxEinfacheSuche, "checkBoxEinfacheSuche");
			this.checkBoxEinfacheSuche.Name = "checkBoxEinfacheSuche";
			this.checkBoxEinfacheSuche.Properties.Caption = resources.GetString("checkBoxEinfacheSuche.Properties.Caption");
			this.checkBoxEinfacheSuche.Properties.ValueGrayed = false;
			this.checkBoxEinfacheSuche.ThreeState = false;
			this.checkBoxEinfacheSuche.UseVisualStyleBackColor = false;
			// 
			// Abfragen
			// 
			this.Abfragen.AllowNewValue = false;
			resources.ApplyResources(this.Abfragen, "Abfragen");
			this.Abfragen.Name = "Abfragen";
			this.Abfragen.Sorted = true;
			this.Abfragen.SelectedIndexChanged += new System.EventHandler(this.Abfragen_SelectedIndexChanged);
			// 
			// labelAbfragen
			// 
			resources.ApplyResources(this.labelAbfragen, "labelAbfragen");
			this.labelAbfragen.Name = "labelAbfragen";
			// 
			// tabSuche
			// 
			this.tabSuche.Controls.Add(this.tabAuftrag_Kriterien);
			this.tabSuche.Controls.Add(this.tabAdresse_Kriterien);
			this.tabSuche.Controls.Add(this.tabSQL);
			this.tabSuche.Controls.Add(this.tabAuftrag_Eigene);
			this.tabSuche.Controls.Add(this.tabAuftrag_Bearbeitungsstand);
			this.tabSuche.Controls.Add(this.tabRechnung_Kriterien);
			this.tabSuche.Controls.Add(this.tabTagebuch_Kriterien);
			this.tabSuche.Controls.Add(this.tabAdresse_Eigene);
			this.tabSuche.Controls.Add(this.tabMitarbeiter_Eigene);
			this.tabSuche.Controls.Add(this.tabDokument_Kriterien);
			this.tabSuche.Controls.Add(this.tabTermin_Kriterien);
			this.tabSuche.Controls.Add(this.tabErgebnis);
			resources.ApplyResources(this.tabSuche, "tabSuche");
			this.tabSuche.Name = "tabSuche";
			this.tabSuche.SelectedIndex = 0;
			this.tabSuche.SelectedIndexChanged += new System.EventHandler(this.tabSuche_SelectedIndexChanged);
			// 
			// tabAuftrag_Kriterien
			// 
			this.tabAuftrag_Kriterien.Controls.Add(this.panel1);
			this.tabAuftrag_Kriterien.HelpName = "Auftrag";
			resources.ApplyResources(this.tabAuftrag_Kriterien, "tabAuftrag_Kriterien");
			this.tabAuftrag_Kriterien.Name = "tabAuftrag_Kriterien";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.layoutControlAuftrag);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// layoutControlAuftrag
			// 
			this.layoutControlAuftrag.AllowCustomization = false;
			this.layoutControlAuftrag.Controls.Add(this.checkBoxFirstRow);
			this.layoutControlAuftrag.Controls.Add(this.checkBoxAbschnitte);
			this.layoutControlAuftrag.Controls.Add(this.checkBoxUnteraufträge);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Bearbeiter);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Buchungszeichen);
			this.layoutControlAuftrag.Controls.Add(this.checkBoxHauptaufträge);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Abschnittsbez);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Rechnung);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Kostenstelle);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Adresse);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Bemerkung);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Lagerort);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Adresstyp);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Betreff);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Auftragsart);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Abschnittsnr);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Flurstück);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Objekt);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Land);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Projekt);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Auftragsnummer);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_googleButton);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Kreis);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Gemarkung);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Umkreissuche);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Lage);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Bezirk);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Gemeinde);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Flur);
			this.layoutControlAuftrag.Controls.Add(this.Auftrag_Flurstücksinfo);
			resources.ApplyResources(this.layoutControlAuftrag, "layoutControlAuftrag");
			this.layoutControlAuftrag.Name = "layoutControlAuftrag";
			this.layoutControlAuftrag.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1492, 464, 650, 400);
			this.layoutControlAuftrag.Root = this.Root;
			// 
			// checkBoxFirstRow
			// 
			this.checkBoxFirstRow.Checked = false;
			resources.ApplyResources(this.checkBoxFirstRow, "checkBoxFirstRow");
			this.checkBoxFirstRow.Name = "checkBoxFirstRow";
			this.checkBoxFirstRow.Properties.Caption = resources.GetString("checkBoxFirstRow.Properties.Caption");
			this.checkBoxFirstRow.Properties.ValueGrayed = false;
			this.checkBoxFirstRow.StyleController = this.layoutControlAuftrag;
			this.checkBoxFirstRow.ThreeState = false;
			this.checkBoxFirstRow.UseVisualStyleBackColor = false;
			// 
			// checkBoxAbschnitte
			// 
			this.checkBoxAbschnitte.Checked = true;
			resources.ApplyResources(this.checkBoxAbschnitte, "checkBoxAbschnitte");
			this.checkBoxAbschnitte.Name = "checkBoxAbschnitte";
			this.checkBoxAbschnitte.Properties.AutoWidth = true;
			this.checkBoxAbschnitte.Properties.Caption = resources.GetString("checkBoxAbschnitte.Properties.Caption");
			this.checkBoxAbschnitte.Properties.ValueGrayed = false;
			this.checkBoxAbschnitte.StyleController = this.layoutControlAuftrag;
			this.checkBoxAbschnitte.ThreeState = false;
			this.checkBoxAbschnitte.UseVisualStyleBackColor = false;
			// 
			// checkBoxUnteraufträge
			// 
			this.checkBoxUnteraufträge.Checked = true;
			resources.ApplyResources(this.checkBoxUnteraufträge, "checkBoxUnteraufträge");
			this.checkBoxUnteraufträge.Name = "checkBoxUnteraufträge";
			this.checkBoxUnteraufträge.Properties.AutoWidth = true;
			this.checkBoxUnteraufträge.Properties.Caption = resources.GetString("checkBoxUnteraufträge.Properties.Caption");
			this.checkBoxUnteraufträge.Properties.ValueGrayed = false;
			this.checkBoxUnteraufträge.StyleController = this.layoutControlAuftrag;
			this.checkBoxUnteraufträge.ThreeState = false;
			this.checkBoxUnteraufträge.UseVisualStyleBackColor = false;
			// 
			// Auftrag_Bearbeiter
			// 
			this.Auftrag_Bearbeiter.DefaultValue = resources.GetObject("Auftrag_Bearbeiter.DefaultValue");
			this.Auftrag_Bearbeiter.FirmaFilterActive = false;
			resources.ApplyResources(this.Auftrag_Bearbeiter, "Auftrag_Bearbeiter");
			this.Auftrag_Bearbeiter.Name = "Auftrag_Bearbeiter";
			this.Auftrag_Bearbeiter.NurArchivierteContextMenuEnabled = true;
			// 
			// Auftrag_Buchungszeichen
			// 
			resources.ApplyResources(this.Auftrag_Buchungszeichen, "Auftrag_Buchungszeichen");
			this.Auftrag_Buchungszeichen.Name = "Auftrag_Buchungszeichen";
			this.Auftrag_Buchungszeichen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// checkBoxHauptaufträge
			// 
			this.checkBoxHauptaufträge.Checked = true;
			resources.ApplyResources(this.checkBoxHauptaufträge, "checkBoxHauptaufträge");
			this.checkBoxHauptaufträge.Name = "checkBoxHauptaufträge";
			this.checkBoxHauptaufträge.Properties.AutoWidth = true;
			this.checkBoxHauptaufträge.Properties.Caption = resources.GetString("checkBoxHauptaufträge.Properties.Caption");
			this.checkBoxHauptaufträge.Properties.ValueGrayed = false;
			this.checkBoxHauptaufträge.StyleController = this.layoutControlAuftrag;
			this.checkBoxHauptaufträge.ThreeState = false;
			this.checkBoxHauptaufträge.UseVisualStyleBackColor = false;
			// 
			// Auftrag_Abschnittsbez
			// 
			resources.ApplyResources(this.Auftrag_Abschnittsbez, "Auftrag_Abschnittsbez");
			this.Auftrag_Abschnittsbez.Name = "Auftrag_Abschnittsbez";
			this.Auftrag_Abschnittsbez.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Rechnung
			// 
			resources.ApplyResources(this.Auftrag_Rechnung, "Auftrag_Rechnung");
			this.Auftrag_Rechnung.Name = "Auftrag_Rechnung";
			this.Auftrag_Rechnung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Kostenstelle
			// 
			resources.ApplyResources(this.Auftrag_Kostenstelle, "Auftrag_Kostenstelle");
			this.Auftrag_Kostenstelle.Name = "Auftrag_Kostenstelle";
			this.Auftrag_Kostenstelle.Typ = "Kostenstelle";
			// 
			// Auftrag_Adresse
			// 
			this.Auftrag_Adresse.AutoCompleteEnabled = false;
			this.Auftrag_Adresse.DefaultValue = resources.GetObject("Auftrag_Adresse.DefaultValue");
			this.Auftrag_Adresse.ForceNurLaufendeEinträge = null;
			resources.ApplyResources(this.Auftrag_Adresse, "Auftrag_Adresse");
			this.Auftrag_Adresse.Name = "Auftrag_Adresse";
			this.Auftrag_Adresse.SearchOnLeave = false;
			// 
			// Auftrag_Bemerkung
			// 
			resources.ApplyResources(this.Auftrag_Bemerkung, "Auftrag_Bemerkung");
			this.Auftrag_Bemerkung.Name = "Auftrag_Bemerkung";
			this.Auftrag_Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Lagerort
			// 
			this.Auftrag_Lagerort.BackColor = System.Drawing.SystemColors.Window;
			this.Auftrag_Lagerort.DefaultValue = resources.GetObject("Auftrag_Lagerort.DefaultValue");
			resources.ApplyResources(this.Auftrag_Lagerort, "Auftrag_Lagerort");
			this.Auftrag_Lagerort.Name = "Auftrag_Lagerort";
			// 
			// Auftrag_Adresstyp
			// 
			this.Auftrag_Adresstyp.DefaultValue = resources.GetObject("Auftrag_Adresstyp.DefaultValue");
			resources.ApplyResources(this.Auftrag_Adresstyp, "Auftrag_Adresstyp");
			this.Auftrag_Adresstyp.Name = "Auftrag_Adresstyp";
			this.Auftrag_Adresstyp.Typ = "Adresstyp";
			// 
			// Auftrag_Betreff
			// 
			resources.ApplyResources(this.Auftrag_Betreff, "Auftrag_Betreff");
			this.Auftrag_Betreff.Name = "Auftrag_Betreff";
			this.Auftrag_Betreff.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Auftragsart
			// 
			this.Auftrag_Auftragsart.DefaultValue = resources.GetObject("Auftrag_Auftragsart.DefaultValue");
			resources.ApplyResources(this.Auftrag_Auftragsart, "Auftrag_Auftragsart");
			this.Auftrag_Auftragsart.Name = "Auftrag_Auftragsart";
			this.Auftrag_Auftragsart.Typ = "Auftragsart";
			// 
			// Auftrag_Abschnittsnr
			// 
			resources.ApplyResources(this.Auftrag_Abschnittsnr, "Auftrag_Abschnittsnr");
			this.Auftrag_Abschnittsnr.Name = "Auftrag_Abschnittsnr";
			this.Auftrag_Abschnittsnr.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Flurstück
			// 
			resources.ApplyResources(this.Auftrag_Flurstück, "Auftrag_Flurstück");
			this.Auftrag_Flurstück.Name = "Auftrag_Flurstück";
			this.Auftrag_Flurstück.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Objekt
			// 
			resources.ApplyResources(this.Auftrag_Objekt, "Auftrag_Objekt");
			this.Auftrag_Objekt.Name = "Auftrag_Objekt";
			this.Auftrag_Objekt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Land
			// 
			this.Auftrag_Land.AllowDoubleClickOpen = false;
			this.Auftrag_Land.DefaultValue = resources.GetObject("Auftrag_Land.DefaultValue");
			resources.ApplyResources(this.Auftrag_Land, "Auftrag_Land");
			this.Auftrag_Land.Multiselect = true;
			this.Auftrag_Land.Name = "Auftrag_Land";
			this.Auftrag_Land.ShowColor = false;
			this.Auftrag_Land.Typ = "GemarkungsLand";
			// 
			// Auftrag_Projekt
			// 
			this.Auftrag_Projekt.FormattingEnabled = true;
			resources.ApplyResources(this.Auftrag_Projekt, "Auftrag_Projekt");
			this.Auftrag_Projekt.Name = "Auftrag_Projekt";
			this.Auftrag_Projekt.TableNameForEdit = "";
			this.Auftrag_Projekt.Typ = "Projekt";
			// 
			// Auftrag_Auftragsnummer
			// 
			resources.ApplyResources(this.Auftrag_Auftragsnummer, "Auftrag_Auftragsnummer");
			this.Auftrag_Auftragsnummer.Name = "Auftrag_Auftragsnummer";
			this.Auftrag_Auftragsnummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_googleButton
			// 
			this.Auftrag_googleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("Auftrag_googleButton.ImageOptions.Image")));
			this.Auftrag_googleButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			resources.ApplyResources(this.Auftrag_googleButton, "Auftrag_googleButton");
			this.Auftrag_googleButton.Name = "Auftrag_googleButton";
			this.Auftrag_googleButton.StyleController = this.layoutControlAuftrag;
			this.Auftrag_googleButton.UseVisualStyleBackColor = true;
			this.Auftrag_googleButton.Click += new System.EventHandler(this.Auftrag_googleButton_Click);
			// 
			// Auftrag_Kreis
			// 
			this.Auftrag_Kreis.AllowDoubleClickOpen = false;
			this.Auftrag_Kreis.DefaultValue = resources.GetObject("Auftrag_Kreis.DefaultValue");
			resources.ApplyResources(this.Auftrag_Kreis, "Auftrag_Kreis");
			this.Auftrag_Kreis.Multiselect = true;
			this.Auftrag_Kreis.Name = "Auftrag_Kreis";
			this.Auftrag_Kreis.ShowColor = false;
			this.Auftrag_Kreis.Typ = "GemarkungsKreis";
			// 
			// Auftrag_Gemarkung
			// 
			this.Auftrag_Gemarkung.DefaultValue = resources.GetObject("Auftrag_Gemarkung.DefaultValue");
			resources.ApplyResources(this.Auftrag_Gemarkung, "Auftrag_Gemarkung");
			this.Auftrag_Gemarkung.Multiselect = true;
			this.Auftrag_Gemarkung.Name = "Auftrag_Gemarkung";
			// 
			// Auftrag_Umkreissuche
			// 
			resources.ApplyResources(this.Auftrag_Umkreissuche, "Auftrag_Umkreissuche");
			this.Auftrag_Umkreissuche.Name = "Auftrag_Umkreissuche";
			// 
			// Auftrag_Lage
			// 
			resources.ApplyResources(this.Auftrag_Lage, "Auftrag_Lage");
			this.Auftrag_Lage.Name = "Auftrag_Lage";
			this.Auftrag_Lage.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Bezirk
			// 
			this.Auftrag_Bezirk.AllowDoubleClickOpen = false;
			this.Auftrag_Bezirk.DefaultValue = resources.GetObject("Auftrag_Bezirk.DefaultValue");
			resources.ApplyResources(this.Auftrag_Bezirk, "Auftrag_Bezirk");
			this.Auftrag_Bezirk.Multiselect = true;
			this.Auftrag_Bezirk.Name = "Auftrag_Bezirk";
			this.Auftrag_Bezirk.ShowColor = false;
			this.Auftrag_Bezirk.Typ = "GemarkungsBezirk";
			// 
			// Auftrag_Gemeinde
			// 
			this.Auftrag_Gemeinde.AllowDoubleClickOpen = false;
			this.Auftrag_Gemeinde.DefaultValue = resources.GetObject("Auftrag_Gemeinde.DefaultValue");
			resources.ApplyResources(this.Auftrag_Gemeinde, "Auftrag_Gemeinde");
			this.Auftrag_Gemeinde.Multiselect = true;
			this.Auftrag_Gemeinde.Name = "Auftrag_Gemeinde";
			this.Auftrag_Gemeinde.Typ = "GemarkungsGemeinde";
			// 
			// Auftrag_Flur
			// 
			resources.ApplyResources(this.Auftrag_Flur, "Auftrag_Flur");
			this.Auftrag_Flur.Name = "Auftrag_Flur";
			this.Auftrag_Flur.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Auftrag_Flurstücksinfo
			// 
			this.Auftrag_Flurstücksinfo.AllowDoubleClickOpen = false;
			this.Auftrag_Flurstücksinfo.DefaultValue = resources.GetObject("Auftrag_Flurstücksinfo.DefaultValue");
			resources.ApplyResources(this.Auftrag_Flurstücksinfo, "Auftrag_Flurstücksinfo");
			this.Auftrag_Flurstücksinfo.Name = "Auftrag_Flurstücksinfo";
			this.Auftrag_Flurstücksinfo.Typ = "Flurstücksinfo";
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlGroup7});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(898, 708);
			this.Root.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 532);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(878, 156);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup5
			// 
			this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29});
			this.layoutControlGroup5.Location = new System.Drawing.Point(0, 439);
			this.layoutControlGroup5.Name = "layoutControlGroup5";
			this.layoutControlGroup5.Size = new System.Drawing.Size(878, 66);
			resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
			// 
			// layoutControlItem27
			// 
			this.layoutControlItem27.Control = this.checkBoxHauptaufträge;
			this.layoutControlItem27.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem27.MaxSize = new System.Drawing.Size(120, 24);
			this.layoutControlItem27.MinSize = new System.Drawing.Size(120, 24);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Size = new System.Drawing.Size(120, 24);
			this.layoutControlItem27.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			// 
			// layoutControlItem28
			// 
			this.layoutControlItem28.Control = this.checkBoxUnteraufträge;
			this.layoutControlItem28.Location = new System.Drawing.Point(120, 0);
			this.layoutControlItem28.MaxSize = new System.Drawing.Size(117, 24);
			this.layoutControlItem28.MinSize = new System.Drawing.Size(117, 24);
			this.layoutControlItem28.Name = "layoutControlItem28";
			this.layoutControlItem28.Size = new System.Drawing.Size(117, 24);
			this.layoutControlItem28.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem28.TextVisible = false;
			// 
			// layoutControlItem29
			// 
			this.layoutControlItem29.Control = this.checkBoxAbschnitte;
			this.layoutControlItem29.Location = new System.Drawing.Point(237, 0);
			this.layoutControlItem29.Name = "layoutControlItem29";
			this.layoutControlItem29.Size = new System.Drawing.Size(617, 24);
			this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem29.TextVisible = false;
			// 
			// layoutControlGroup6
			// 
			this.layoutControlGroup6.ExpandButtonVisible = true;
			this.layoutControlGroup6.Expanded = false;
			this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem30});
			this.layoutControlGroup6.Location = new System.Drawing.Point(0, 505);
			this.layoutControlGroup6.Name = "layoutControlGroup6";
			this.layoutControlGroup6.Size = new System.Drawing.Size(878, 27);
			resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
			// 
			// layoutControlItem30
			// 
			this.layoutControlItem30.Control = this.checkBoxFirstRow;
			this.layoutControlItem30.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem30.Name = "layoutControlItem30";
			this.layoutControlItem30.Size = new System.Drawing.Size(854, 24);
			this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem30.TextVisible = false;
			// 
			// layoutControlGroup7
			// 
			this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup1,
            this.layoutControlGroup2,
            this.layoutControlGroup4});
			this.layoutControlGroup7.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Flow;
			this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup7.Name = "layoutControlGroup7";
			this.layoutControlGroup7.Size = new System.Drawing.Size(878, 439);
			resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.layoutControlItem21});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlGroup3.Size = new System.Drawing.Size(854, 143);
			resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
			// 
			// layoutControlItem14
			// 
			this.layoutControlItem14.Control = this.Auftrag_Auftragsart;
			this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(407, 25);
			resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
			this.layoutControlItem14.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem15
			// 
			this.layoutControlItem15.Control = this.Auftrag_Auftragsnummer;
			this.layoutControlItem15.Location = new System.Drawing.Point(407, 0);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(423, 24);
			resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
			this.layoutControlItem15.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem16
			// 
			this.layoutControlItem16.Control = this.Auftrag_Objekt;
			this.layoutControlItem16.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Size = new System.Drawing.Size(407, 24);
			resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
			this.layoutControlItem16.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem17
			// 
			this.layoutControlItem17.Control = this.Auftrag_Betreff;
			this.layoutControlItem17.Location = new System.Drawing.Point(407, 24);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Size = new System.Drawing.Size(423, 25);
			resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
			this.layoutControlItem17.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem18
			// 
			this.layoutControlItem18.Control = this.Auftrag_Projekt;
			this.layoutControlItem18.Location = new System.Drawing.Point(0, 49);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(407, 25);
			resources.ApplyResources(this.layoutControlItem18, "layoutControlItem18");
			this.layoutControlItem18.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem19
			// 
			this.layoutControlItem19.Control = this.Auftrag_Lagerort;
			this.layoutControlItem19.Location = new System.Drawing.Point(407, 49);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(423, 25);
			resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
			this.layoutControlItem19.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem20
			// 
			this.layoutControlItem20.Control = this.Auftrag_Abschnittsnr;
			this.layoutControlItem20.Location = new System.Drawing.Point(0, 74);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(407, 24);
			resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
			this.layoutControlItem20.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem21
			// 
			this.layoutControlItem21.Control = this.Auftrag_Abschnittsbez;
			this.layoutControlItem21.Location = new System.Drawing.Point(407, 74);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Size = new System.Drawing.Size(423, 24);
			resources.ApplyResources(this.layoutControlItem21, "layoutControlItem21");
			this.layoutControlItem21.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.ExpandButtonVisible = true;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItemGemeinde,
            this.layoutControlItemGemarkung,
            this.emptySpaceItem3,
            this.layoutControlItemFlurstücksInfo,
            this.layoutControlItemFlur,
            this.layoutControlItemFlurstück,
            this.layoutControlItem11,
            this.emptySpaceItem4,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.emptySpaceItem5});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 143);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(854, 200);
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.Auftrag_Land;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(269, 25);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.Auftrag_Bezirk;
			this.layoutControlItem2.Location = new System.Drawing.Point(269, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(281, 25);
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.Auftrag_Kreis;
			this.layoutControlItem3.Location = new System.Drawing.Point(550, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(280, 25);
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItemGemeinde
			// 
			this.layoutControlItemGemeinde.Control = this.Auftrag_Gemeinde;
			this.layoutControlItemGemeinde.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItemGemeinde.Name = "layoutControlItemGemeinde";
			this.layoutControlItemGemeinde.Size = new System.Drawing.Size(269, 25);
			resources.ApplyResources(this.layoutControlItemGemeinde, "layoutControlItemGemeinde");
			this.layoutControlItemGemeinde.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItemGemarkung
			// 
			this.layoutControlItemGemarkung.Control = this.Auftrag_Gemarkung;
			this.layoutControlItemGemarkung.Location = new System.Drawing.Point(269, 25);
			this.layoutControlItemGemarkung.Name = "layoutControlItemGemarkung";
			this.layoutControlItemGemarkung.Size = new System.Drawing.Size(281, 25);
			resources.ApplyResources(this.layoutControlItemGemarkung, "layoutControlItemGemarkung");
			this.layoutControlItemGemarkung.TextSize = new System.Drawing.Size(86, 13);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(550, 25);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(280, 22);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItemFlurstücksInfo
			// 
			this.layoutControlItemFlurstücksInfo.Control = this.Auftrag_Flurstücksinfo;
			this.layoutControlItemFlurstücksInfo.Location = new System.Drawing.Point(550, 47);
			this.layoutControlItemFlurstücksInfo.Name = "layoutControlItemFlurstücksInfo";
			this.layoutControlItemFlurstücksInfo.Size = new System.Drawing.Size(280, 25);
			resources.ApplyResources(this.layoutControlItemFlurstücksInfo, "layoutControlItemFlurstücksInfo");
			this.layoutControlItemFlurstücksInfo.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItemFlur
			// 
			this.layoutControlItemFlur.Control = this.Auftrag_Flur;
			this.layoutControlItemFlur.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItemFlur.Name = "layoutControlItemFlur";
			this.layoutControlItemFlur.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItemFlur, "layoutControlItemFlur");
			this.layoutControlItemFlur.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItemFlurstück
			// 
			this.layoutControlItemFlurstück.Control = this.Auftrag_Flurstück;
			this.layoutControlItemFlurstück.Location = new System.Drawing.Point(269, 50);
			this.layoutControlItemFlurstück.Name = "layoutControlItemFlurstück";
			this.layoutControlItemFlurstück.Size = new System.Drawing.Size(281, 24);
			resources.ApplyResources(this.layoutControlItemFlurstück, "layoutControlItemFlurstück");
			this.layoutControlItemFlurstück.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.Auftrag_googleButton;
			this.layoutControlItem11.Location = new System.Drawing.Point(550, 72);
			this.layoutControlItem11.MaxSize = new System.Drawing.Size(52, 26);
			this.layoutControlItem11.MinSize = new System.Drawing.Size(52, 26);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(52, 26);
			this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(602, 72);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(228, 26);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.Auftrag_Lage;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 74);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(550, 24);
			resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
			this.layoutControlItem9.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.Auftrag_Umkreissuche;
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 98);
			this.layoutControlItem10.MaxSize = new System.Drawing.Size(630, 57);
			this.layoutControlItem10.MinSize = new System.Drawing.Size(630, 57);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Size = new System.Drawing.Size(630, 57);
			this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(630, 98);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(200, 57);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.ExpandButtonVisible = true;
			this.layoutControlGroup2.Expanded = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.layoutControlItem13});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 343);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlGroup2.Size = new System.Drawing.Size(854, 27);
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.Auftrag_Adresstyp;
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(409, 25);
			resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
			this.layoutControlItem12.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem13
			// 
			this.layoutControlItem13.Control = this.Auftrag_Adresse;
			this.layoutControlItem13.Location = new System.Drawing.Point(409, 0);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Size = new System.Drawing.Size(421, 25);
			resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
			this.layoutControlItem13.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlGroup4
			// 
			this.layoutControlGroup4.ExpandButtonVisible = true;
			this.layoutControlGroup4.Expanded = false;
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem24,
            this.layoutControlItem25,
            this.layoutControlItem26});
			this.layoutControlGroup4.Location = new System.Drawing.Point(0, 370);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlGroup4.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlGroup4.Size = new System.Drawing.Size(854, 27);
			resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
			// 
			// layoutControlItem22
			// 
			this.layoutControlItem22.Control = this.Auftrag_Bearbeiter;
			this.layoutControlItem22.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Size = new System.Drawing.Size(410, 25);
			resources.ApplyResources(this.layoutControlItem22, "layoutControlItem22");
			this.layoutControlItem22.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem23
			// 
			this.layoutControlItem23.Control = this.Auftrag_Bemerkung;
			this.layoutControlItem23.Location = new System.Drawing.Point(410, 0);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Size = new System.Drawing.Size(420, 24);
			resources.ApplyResources(this.layoutControlItem23, "layoutControlItem23");
			this.layoutControlItem23.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem24
			// 
			this.layoutControlItem24.Control = this.Auftrag_Rechnung;
			this.layoutControlItem24.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Size = new System.Drawing.Size(410, 24);
			resources.ApplyResources(this.layoutControlItem24, "layoutControlItem24");
			this.layoutControlItem24.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem25
			// 
			this.layoutControlItem25.Control = this.Auftrag_Buchungszeichen;
			this.layoutControlItem25.Location = new System.Drawing.Point(410, 24);
			this.layoutControlItem25.Name = "layoutControlItem25";
			this.layoutControlItem25.Size = new System.Drawing.Size(420, 50);
			resources.ApplyResources(this.layoutControlItem25, "layoutControlItem25");
			this.layoutControlItem25.TextSize = new System.Drawing.Size(86, 13);
			// 
			// layoutControlItem26
			// 
			this.layoutControlItem26.Control = this.Auftrag_Kostenstelle;
			this.layoutControlItem26.Location = new System.Drawing.Point(0, 49);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Size = new System.Drawing.Size(410, 25);
			resources.ApplyResources(this.layoutControlItem26, "layoutControlItem26");
			this.layoutControlItem26.TextSize = new System.Drawing.Size(86, 13);
			// 
			// tabAdresse_Kriterien
			// 
			this.tabAdresse_Kriterien.Controls.Add(this.panel6);
			this.tabAdresse_Kriterien.HelpName = "Adresse";
			resources.ApplyResources(this.tabAdresse_Kriterien, "tabAdresse_Kriterien");
			this.tabAdresse_Kriterien.Name = "tabAdresse_Kriterien";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.layoutControl1);
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Name = "panel6";
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.Adresse_UmsatzDatum_Bis);
			this.layoutControl1.Controls.Add(this.Adresse_Telefon);
			this.layoutControl1.Controls.Add(this.Adresse_UmsatzDatum_Von);
			this.layoutControl1.Controls.Add(this.Adresse_Suchkriterium);
			this.layoutControl1.Controls.Add(this.Adresse_Umsatz_Bis);
			this.layoutControl1.Controls.Add(this.AdresseInklUnteradressen);
			this.layoutControl1.Controls.Add(this.Adresse_archivierte_Adressen);
			this.layoutControl1.Controls.Add(this.Adresse_nicht_automatisch);
			this.layoutControl1.Controls.Add(this.Adresse_Umsatz_Von);
			this.layoutControl1.Controls.Add(this.Adresse_Unteradressen);
			this.layoutControl1.Controls.Add(this.labelControlAngelegtAm);
			this.layoutControl1.Controls.Add(this.Adresse_laufende_Adressen);
			this.layoutControl1.Controls.Add(this.Adresse_AngelegtBis);
			this.layoutControl1.Controls.Add(this.Adresse_Auftrag);
			this.layoutControl1.Controls.Add(this.Adresse_Adresstyp);
			this.layoutControl1.Controls.Add(this.Adresse_AngelegtVon);
			this.layoutControl1.Controls.Add(this.Adresse_Hauptadressen);
			this.layoutControl1.Controls.Add(this.Adresse_Bemerkung);
			this.layoutControl1.Controls.Add(this.Adresse_Adressliste);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup8;
			// 
			// Adresse_UmsatzDatum_Bis
			// 
			resources.ApplyResources(this.Adresse_UmsatzDatum_Bis, "Adresse_UmsatzDatum_Bis");
			this.Adresse_UmsatzDatum_Bis.Name = "Adresse_UmsatzDatum_Bis";
			this.Adresse_UmsatzDatum_Bis.StyleController = this.layoutControl1;
			// 
			// Adresse_Telefon
			// 
			resources.ApplyResources(this.Adresse_Telefon, "Adresse_Telefon");
			this.Adresse_Telefon.Name = "Adresse_Telefon";
			this.Adresse_Telefon.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Adresse_UmsatzDatum_Von
			// 
			resources.ApplyResources(this.Adresse_UmsatzDatum_Von, "Adresse_UmsatzDatum_Von");
			this.Adresse_UmsatzDatum_Von.Name = "Adresse_UmsatzDatum_Von";
			this.Adresse_UmsatzDatum_Von.StyleController = this.layoutControl1;
			// 
			// Adresse_Suchkriterium
			// 
			resources.ApplyResources(this.Adresse_Suchkriterium, "Adresse_Suchkriterium");
			this.Adresse_Suchkriterium.Name = "Adresse_Suchkriterium";
			this.Adresse_Suchkriterium.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Adresse_Umsatz_Bis
			// 
			this.Adresse_Umsatz_Bis.Format = "C";
			resources.ApplyResources(this.Adresse_Umsatz_Bis, "Adresse_Umsatz_Bis");
			this.Adresse_Umsatz_Bis.Name = "Adresse_Umsatz_Bis";
			this.Adresse_Umsatz_Bis.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// AdresseInklUnteradressen
			// 
			this.AdresseInklUnteradressen.Checked = false;
			resources.ApplyResources(this.AdresseInklUnteradressen, "AdresseInklUnteradressen");
			this.AdresseInklUnteradressen.Name = "AdresseInklUnteradressen";
			this.AdresseInklUnteradressen.Properties.Caption = resources.GetString("AdresseInklUnteradressen.Properties.Caption");
			this.AdresseInklUnteradressen.Properties.ValueGrayed = false;
			this.AdresseInklUnteradressen.StyleController = this.layoutControl1;
			this.AdresseInklUnteradressen.ThreeState = false;
			this.AdresseInklUnteradressen.UseVisualStyleBackColor = false;
			// 
			// Adresse_archivierte_Adressen
			// 
			this.Adresse_archivierte_Adressen.Checked = false;
			resources.ApplyResources(this.Adresse_archivierte_Adressen, "Adresse_archivierte_Adressen");
			this.Adresse_archivierte_Adressen.Name = "Adresse_archivierte_Adressen";
			this.Adresse_archivierte_Adressen.Properties.Caption = resources.GetString("Adresse_archivierte_Adressen.Properties.Caption");
			this.Adresse_archivierte_Adressen.Properties.ValueGrayed = false;
			this.Adresse_archivierte_Adressen.StyleController = this.layoutControl1;
			this.Adresse_archivierte_Adressen.ThreeState = false;
			this.Adresse_archivierte_Adressen.UseVisualStyleBackColor = false;
			// 
			// Adresse_nicht_automatisch
			// 
			this.Adresse_nicht_automatisch.Checked = false;
			resources.ApplyResources(this.Adresse_nicht_automatisch, "Adresse_nicht_automatisch");
			this.Adresse_nicht_automatisch.Name = "Adresse_nicht_automatisch";
			this.Adresse_nicht_automatisch.Properties.Caption = resources.GetString("Adresse_nicht_automatisch.Properties.Caption");
			this.Adresse_nicht_automatisch.Properties.ValueGrayed = false;
			this.Adresse_nicht_automatisch.StyleController = this.layoutControl1;
			this.Adresse_nicht_automatisch.ThreeState = false;
			this.Adresse_nicht_automatisch.UseVisualStyleBackColor = false;
			// 
			// Adresse_Umsatz_Von
			// 
			this.Adresse_Umsatz_Von.Format = "C";
			resources.ApplyResources(this.Adresse_Umsatz_Von, "Adresse_Umsatz_Von");
			this.Adresse_Umsatz_Von.Name = "Adresse_Umsatz_Von";
			this.Adresse_Umsatz_Von.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Adresse_Unteradressen
			// 
			this.Adresse_Unteradressen.Checked = false;
			resources.ApplyResources(this.Adresse_Unteradressen, "Adresse_Unteradressen");
			this.Adresse_Unteradressen.Name = "Adresse_Unteradressen";
			this.Adresse_Unteradressen.Properties.Caption = resources.GetString("Adresse_Unteradressen.Properties.Caption");
			this.Adresse_Unteradressen.Properties.ValueGrayed = false;
			this.Adresse_Unteradressen.StyleController = this.layoutControl1;
			this.Adresse_Unteradressen.ThreeState = false;
			this.Adresse_Unteradressen.UseVisualStyleBackColor = false;
			// 
			// labelControlAngelegtAm
			// 
			resources.ApplyResources(this.labelControlAngelegtAm, "labelControlAngelegtAm");
			this.labelControlAngelegtAm.Name = "labelControlAngelegtAm";
			this.labelControlAngelegtAm.StyleController = this.layoutControl1;
			// 
			// Adresse_laufende_Adressen
			// 
			this.Adresse_laufende_Adressen.Checked = true;
			resources.ApplyResources(this.Adresse_laufende_Adressen, "Adresse_laufende_Adressen");
			this.Adresse_laufende_Adressen.Name = "Adresse_laufende_Adressen";
			this.Adresse_laufende_Adressen.Properties.Caption = resources.GetString("Adresse_laufende_Adressen.Properties.Caption");
			this.Adresse_laufende_Adressen.Properties.ValueGrayed = false;
			this.Adresse_laufende_Adressen.StyleController = this.layoutControl1;
			this.Adresse_laufende_Adressen.ThreeState = false;
			this.Adresse_laufende_Adressen.UseVisualStyleBackColor = false;
			// 
			// Adresse_AngelegtBis
			// 
			resources.ApplyResources(this.Adresse_AngelegtBis, "Adresse_AngelegtBis");
			this.Adresse_AngelegtBis.Name = "Adresse_AngelegtBis";
			this.Adresse_AngelegtBis.StyleController = this.layoutControl1;
			// 
			// Adresse_Auftrag
			// 
			resources.ApplyResources(this.Adresse_Auftrag, "Adresse_Auftrag");
			this.Adresse_Auftrag.Name = "Adresse_Auftrag";
			this.Adresse_Auftrag.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Adresse_Adresstyp
			// 
			this.Adresse_Adresstyp.DefaultValue = resources.GetObject("Adresse_Adresstyp.DefaultValue");
			resources.ApplyResources(this.Adresse_Adresstyp, "Adresse_Adresstyp");
			this.Adresse_Adresstyp.Name = "Adresse_Adresstyp";
			this.Adresse_Adresstyp.Typ = "Adresstyp";
			// 
			// Adresse_AngelegtVon
			// 
			resources.ApplyResources(this.Adresse_AngelegtVon, "Adresse_AngelegtVon");
			this.Adresse_AngelegtVon.Name = "Adresse_AngelegtVon";
			this.Adresse_AngelegtVon.StyleController = this.layoutControl1;
			// 
			// Adresse_Hauptadressen
			// 
			this.Adresse_Hauptadressen.Checked = false;
			resources.ApplyResources(this.Adresse_Hauptadressen, "Adresse_Hauptadressen");
			this.Adresse_Hauptadressen.Name = "Adresse_Hauptadressen";
			this.Adresse_Hauptadressen.Properties.Caption = resources.GetString("Adresse_Hauptadressen.Properties.Caption");
			this.Adresse_Hauptadressen.Properties.ValueGrayed = false;
			this.Adresse_Hauptadressen.StyleController = this.layoutControl1;
			this.Adresse_Hauptadressen.ThreeState = false;
			this.Adresse_Hauptadressen.UseVisualStyleBackColor = false;
			// 
			// Adresse_Bemerkung
			// 
			resources.ApplyResources(this.Adresse_Bemerkung, "Adresse_Bemerkung");
			this.Adresse_Bemerkung.Name = "Adresse_Bemerkung";
			this.Adresse_Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Adresse_Adressliste
			// 
			this.Adresse_Adressliste.DefaultValue = resources.GetObject("Adresse_Adressliste.DefaultValue");
			resources.ApplyResources(this.Adresse_Adressliste, "Adresse_Adressliste");
			this.Adresse_Adressliste.Name = "Adresse_Adressliste";
			this.Adresse_Adressliste.Typ = "Adressliste";
			// 
			// layoutControlGroup8
			// 
			this.layoutControlGroup8.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup8.GroupBordersVisible = false;
			this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem6,
            this.layoutControlGroup9,
            this.layoutControlGroup10,
            this.layoutControlGroup11,
            this.layoutControlGroup12});
			this.layoutControlGroup8.Name = "layoutControlGroup8";
			this.layoutControlGroup8.Size = new System.Drawing.Size(662, 416);
			this.layoutControlGroup8.TextVisible = false;
			// 
			// emptySpaceItem6
			// 
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(0, 386);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(642, 10);
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup9
			// 
			this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem32,
            this.layoutControlItem31,
            this.layoutControlItem33,
            this.layoutControlItem34,
            this.layoutControlItem35,
            this.layoutControlItem36,
            this.layoutControlItem37,
            this.layoutControlItem38,
            this.emptySpaceItem7});
			this.layoutControlGroup9.Location = new System.Drawing.Point(0, 222);
			this.layoutControlGroup9.Name = "layoutControlGroup9";
			this.layoutControlGroup9.Size = new System.Drawing.Size(642, 164);
			resources.ApplyResources(this.layoutControlGroup9, "layoutControlGroup9");
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.Adresse_Auftrag;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(377, 24);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(377, 24);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(377, 24);
			this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.Adresse_Adresstyp;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem5.MaxSize = new System.Drawing.Size(377, 25);
			this.layoutControlItem5.MinSize = new System.Drawing.Size(377, 25);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(377, 25);
			this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.Adresse_Bemerkung;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 49);
			this.layoutControlItem6.MaxSize = new System.Drawing.Size(377, 24);
			this.layoutControlItem6.MinSize = new System.Drawing.Size(377, 24);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(377, 24);
			this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.Adresse_Adressliste;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 73);
			this.layoutControlItem7.MaxSize = new System.Drawing.Size(377, 25);
			this.layoutControlItem7.MinSize = new System.Drawing.Size(377, 25);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(377, 25);
			this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
			this.layoutControlItem7.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.Adresse_AngelegtVon;
			this.layoutControlItem8.Location = new System.Drawing.Point(68, 98);
			this.layoutControlItem8.MaxSize = new System.Drawing.Size(137, 0);
			this.layoutControlItem8.MinSize = new System.Drawing.Size(137, 24);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(137, 24);
			this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem8.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem8.TextSize = new System.Drawing.Size(18, 13);
			this.layoutControlItem8.TextToControlDistance = 5;
			// 
			// layoutControlItem32
			// 
			this.layoutControlItem32.Control = this.labelControlAngelegtAm;
			this.layoutControlItem32.Location = new System.Drawing.Point(0, 98);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Size = new System.Drawing.Size(68, 24);
			this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem32.TextVisible = false;
			// 
			// layoutControlItem31
			// 
			this.layoutControlItem31.Control = this.Adresse_AngelegtBis;
			this.layoutControlItem31.Location = new System.Drawing.Point(205, 98);
			this.layoutControlItem31.MaxSize = new System.Drawing.Size(132, 24);
			this.layoutControlItem31.MinSize = new System.Drawing.Size(132, 24);
			this.layoutControlItem31.Name = "layoutControlItem31";
			this.layoutControlItem31.Size = new System.Drawing.Size(132, 24);
			this.layoutControlItem31.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem31.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
			resources.ApplyResources(this.layoutControlItem31, "layoutControlItem31");
			this.layoutControlItem31.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem31.TextSize = new System.Drawing.Size(13, 13);
			this.layoutControlItem31.TextToControlDistance = 5;
			// 
			// layoutControlItem33
			// 
			this.layoutControlItem33.Control = this.Adresse_Hauptadressen;
			this.layoutControlItem33.Location = new System.Drawing.Point(377, 0);
			this.layoutControlItem33.Name = "layoutControlItem33";
			this.layoutControlItem33.Size = new System.Drawing.Size(118, 24);
			this.layoutControlItem33.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem33.TextVisible = false;
			// 
			// layoutControlItem34
			// 
			this.layoutControlItem34.Control = this.Adresse_Unteradressen;
			this.layoutControlItem34.Location = new System.Drawing.Point(495, 0);
			this.layoutControlItem34.Name = "layoutControlItem34";
			this.layoutControlItem34.Size = new System.Drawing.Size(123, 24);
			this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem34.TextVisible = false;
			// 
			// layoutControlItem35
			// 
			this.layoutControlItem35.Control = this.Adresse_laufende_Adressen;
			this.layoutControlItem35.Location = new System.Drawing.Point(377, 24);
			this.layoutControlItem35.Name = "layoutControlItem35";
			this.layoutControlItem35.Size = new System.Drawing.Size(116, 25);
			this.layoutControlItem35.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem35.TextVisible = false;
			// 
			// layoutControlItem36
			// 
			this.layoutControlItem36.Control = this.Adresse_archivierte_Adressen;
			this.layoutControlItem36.Location = new System.Drawing.Point(493, 24);
			this.layoutControlItem36.Name = "layoutControlItem36";
			this.layoutControlItem36.Size = new System.Drawing.Size(125, 25);
			this.layoutControlItem36.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem36.TextVisible = false;
			// 
			// layoutControlItem37
			// 
			this.layoutControlItem37.Control = this.Adresse_nicht_automatisch;
			this.layoutControlItem37.Location = new System.Drawing.Point(377, 49);
			this.layoutControlItem37.Name = "layoutControlItem37";
			this.layoutControlItem37.Size = new System.Drawing.Size(241, 24);
			this.layoutControlItem37.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem37.TextVisible = false;
			// 
			// layoutControlItem38
			// 
			this.layoutControlItem38.Control = this.AdresseInklUnteradressen;
			this.layoutControlItem38.Location = new System.Drawing.Point(377, 73);
			this.layoutControlItem38.Name = "layoutControlItem38";
			this.layoutControlItem38.Size = new System.Drawing.Size(241, 25);
			this.layoutControlItem38.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem38.TextVisible = false;
			// 
			// emptySpaceItem7
			// 
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(337, 98);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(281, 24);
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup10
			// 
			this.layoutControlGroup10.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem39,
            this.emptySpaceItem8});
			this.layoutControlGroup10.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup10.Name = "layoutControlGroup10";
			this.layoutControlGroup10.Size = new System.Drawing.Size(642, 66);
			resources.ApplyResources(this.layoutControlGroup10, "layoutControlGroup10");
			// 
			// layoutControlItem39
			// 
			this.layoutControlItem39.Control = this.Adresse_Suchkriterium;
			this.layoutControlItem39.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem39.MaxSize = new System.Drawing.Size(314, 24);
			this.layoutControlItem39.MinSize = new System.Drawing.Size(314, 24);
			this.layoutControlItem39.Name = "layoutControlItem39";
			this.layoutControlItem39.Size = new System.Drawing.Size(314, 24);
			this.layoutControlItem39.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem39, "layoutControlItem39");
			this.layoutControlItem39.TextSize = new System.Drawing.Size(66, 13);
			// 
			// emptySpaceItem8
			// 
			this.emptySpaceItem8.AllowHotTrack = false;
			this.emptySpaceItem8.Location = new System.Drawing.Point(314, 0);
			this.emptySpaceItem8.Name = "emptySpaceItem8";
			this.emptySpaceItem8.Size = new System.Drawing.Size(304, 24);
			this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup11
			// 
			this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem40,
            this.emptySpaceItem9});
			this.layoutControlGroup11.Location = new System.Drawing.Point(0, 66);
			this.layoutControlGroup11.Name = "layoutControlGroup11";
			this.layoutControlGroup11.Size = new System.Drawing.Size(642, 66);
			resources.ApplyResources(this.layoutControlGroup11, "layoutControlGroup11");
			// 
			// layoutControlItem40
			// 
			this.layoutControlItem40.Control = this.Adresse_Telefon;
			this.layoutControlItem40.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem40.MaxSize = new System.Drawing.Size(314, 24);
			this.layoutControlItem40.MinSize = new System.Drawing.Size(314, 24);
			this.layoutControlItem40.Name = "layoutControlItem40";
			this.layoutControlItem40.Size = new System.Drawing.Size(314, 24);
			this.layoutControlItem40.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem40, "layoutControlItem40");
			this.layoutControlItem40.TextSize = new System.Drawing.Size(66, 13);
			// 
			// emptySpaceItem9
			// 
			this.emptySpaceItem9.AllowHotTrack = false;
			this.emptySpaceItem9.Location = new System.Drawing.Point(314, 0);
			this.emptySpaceItem9.Name = "emptySpaceItem9";
			this.emptySpaceItem9.Size = new System.Drawing.Size(304, 24);
			this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup12
			// 
			this.layoutControlGroup12.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem41,
            this.layoutControlItem43,
            this.layoutControlItem42,
            this.layoutControlItem44,
            this.emptySpaceItem10,
            this.emptySpaceItem11});
			this.layoutControlGroup12.Location = new System.Drawing.Point(0, 132);
			this.layoutControlGroup12.Name = "layoutControlGroup12";
			this.layoutControlGroup12.Size = new System.Drawing.Size(642, 90);
			resources.ApplyResources(this.layoutControlGroup12, "layoutControlGroup12");
			// 
			// layoutControlItem41
			// 
			this.layoutControlItem41.Control = this.Adresse_Umsatz_Von;
			this.layoutControlItem41.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem41.MaxSize = new System.Drawing.Size(209, 24);
			this.layoutControlItem41.MinSize = new System.Drawing.Size(209, 24);
			this.layoutControlItem41.Name = "layoutControlItem41";
			this.layoutControlItem41.Size = new System.Drawing.Size(209, 24);
			this.layoutControlItem41.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem41, "layoutControlItem41");
			this.layoutControlItem41.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem43
			// 
			this.layoutControlItem43.Control = this.Adresse_UmsatzDatum_Von;
			this.layoutControlItem43.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem43.MaxSize = new System.Drawing.Size(209, 24);
			this.layoutControlItem43.MinSize = new System.Drawing.Size(209, 24);
			this.layoutControlItem43.Name = "layoutControlItem43";
			this.layoutControlItem43.Size = new System.Drawing.Size(209, 24);
			this.layoutControlItem43.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			resources.ApplyResources(this.layoutControlItem43, "layoutControlItem43");
			this.layoutControlItem43.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem42
			// 
			this.layoutControlItem42.Control = this.Adresse_Umsatz_Bis;
			this.layoutControlItem42.Location = new System.Drawing.Point(209, 0);
			this.layoutControlItem42.MaxSize = new System.Drawing.Size(159, 24);
			this.layoutControlItem42.MinSize = new System.Drawing.Size(159, 24);
			this.layoutControlItem42.Name = "layoutControlItem42";
			this.layoutControlItem42.Size = new System.Drawing.Size(159, 24);
			this.layoutControlItem42.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem42.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
			resources.ApplyResources(this.layoutControlItem42, "layoutControlItem42");
			this.layoutControlItem42.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem42.TextSize = new System.Drawing.Size(13, 13);
			this.layoutControlItem42.TextToControlDistance = 5;
			// 
			// layoutControlItem44
			// 
			this.layoutControlItem44.Control = this.Adresse_UmsatzDatum_Bis;
			this.layoutControlItem44.Location = new System.Drawing.Point(209, 24);
			this.layoutControlItem44.MaxSize = new System.Drawing.Size(159, 24);
			this.layoutControlItem44.MinSize = new System.Drawing.Size(159, 24);
			this.layoutControlItem44.Name = "layoutControlItem44";
			this.layoutControlItem44.Size = new System.Drawing.Size(159, 24);
			this.layoutControlItem44.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem44.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
			resources.ApplyResources(this.layoutControlItem44, "layoutControlItem44");
			this.layoutControlItem44.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem44.TextSize = new System.Drawing.Size(13, 13);
			this.layoutControlItem44.TextToControlDistance = 5;
			// 
			// emptySpaceItem10
			// 
			this.emptySpaceItem10.AllowHotTrack = false;
			this.emptySpaceItem10.Location = new System.Drawing.Point(368, 0);
			this.emptySpaceItem10.Name = "emptySpaceItem10";
			this.emptySpaceItem10.Size = new System.Drawing.Size(250, 24);
			this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem11
			// 
			this.emptySpaceItem11.AllowHotTrack = false;
			this.emptySpaceItem11.Location = new System.Drawing.Point(368, 24);
			this.emptySpaceItem11.Name = "emptySpaceItem11";
			this.emptySpaceItem11.Size = new System.Drawing.Size(250, 24);
			this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
			// 
			// tabSQL
			// 
			this.tabSQL.Controls.Add(this.panel7);
			this.tabSQL.HelpName = "SQL";
			resources.ApplyResources(this.tabSQL, "tabSQL");
			this.tabSQL.Name = "tabSQL";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.SQL_Statement);
			this.panel7.Controls.Add(this.panel2);
			resources.ApplyResources(this.panel7, "panel7");
			this.panel7.Name = "panel7";
			// 
			// SQL_Statement
			// 
			this.SQL_Statement.AcceptsReturn = true;
			resources.ApplyResources(this.SQL_Statement, "SQL_Statement");
			this.SQL_Statement.Name = "SQL_Statement";
			this.SQL_Statement.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gbLabel44);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// gbLabel44
			// 
			resources.ApplyResources(this.gbLabel44, "gbLabel44");
			this.gbLabel44.Name = "gbLabel44";
			// 
			// tabAuftrag_Eigene
			// 
			this.tabAuftrag_Eigene.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.tabAuftrag_Eigene.Controls.Add(this.panel8);
			this.tabAuftrag_Eigene.HelpName = "Zusätzliche Auftragsdaten";
			resources.ApplyResources(this.tabAuftrag_Eigene, "tabAuftrag_Eigene");
			this.tabAuftrag_Eigene.Name = "tabAuftrag_Eigene";
			// 
			// panel8
			// 
			resources.ApplyResources(this.panel8, "panel8");
			this.panel8.Name = "panel8";
			// 
			// tabAuftrag_Bearbeitungsstand
			// 
			this.tabAuftrag_Bearbeitungsstand.Controls.Add(this.panel4);
			this.tabAuftrag_Bearbeitungsstand.HelpName = "Bearbeitungsstand";
			resources.ApplyResources(this.tabAuftrag_Bearbeitungsstand, "tabAuftrag_Bearbeitungsstand");
			this.tabAuftrag_Bearbeitungsstand.Name = "tabAuftrag_Bearbeitungsstand";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.gridControlBearbeitungsstand);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// gridControlBearbeitungsstand
			// 
			resources.ApplyResources(this.gridControlBearbeitungsstand, "gridControlBearbeitungsstand");
			this.gridControlBearbeitungsstand.MainView = this.gridViewBearbeitungsstand;
			this.gridControlBearbeitungsstand.MenuManager = this.barManagerErgebnisse;
			this.gridControlBearbeitungsstand.Name = "gridControlBearbeitungsstand";
			this.gridControlBearbeitungsstand.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewBearbeitungsstand});
			// 
			// gridViewBearbeitungsstand
			// 
			this.gridViewBearbeitungsstand.GridControl = this.gridControlBearbeitungsstand;
			this.gridViewBearbeitungsstand.Name = "gridViewBearbeitungsstand";
			this.gridViewBearbeitungsstand.OptionsCustomization.AllowFilter = false;
			this.gridViewBearbeitungsstand.OptionsCustomization.AllowGroup = false;
			this.gridViewBearbeitungsstand.OptionsFilter.AllowFilterEditor = false;
			this.gridViewBearbeitungsstand.OptionsFilter.AllowFilterIncrementalSearch = false;
			this.gridViewBearbeitungsstand.OptionsFilter.AllowMRUFilterList = false;
			this.gridViewBearbeitungsstand.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
			this.gridViewBearbeitungsstand.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
			this.gridViewBearbeitungsstand.OptionsFilter.ShowCustomFunctions = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewBearbeitungsstand.OptionsMenu.EnableColumnMenu = false;
			this.gridViewBearbeitungsstand.OptionsMenu.EnableFooterMenu = false;
			this.gridViewBearbeitungsstand.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewBearbeitungsstand.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewBearbeitungsstand.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridViewBearbeitungsstand.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridViewBearbeitungsstand.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridViewBearbeitungsstand.OptionsMenu.ShowSummaryItemMode = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewBearbeitungsstand.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.gridViewBearbeitungsstand.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridViewBearbeitungsstand.OptionsView.ShowGroupPanel = false;
			// 
			// barManagerErgebnisse
			// 
			this.barManagerErgebnisse.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barErgebnisse});
			this.barManagerErgebnisse.DockControls.Add(this.standaloneBarDockControlErgebnisse);
			this.barManagerErgebnisse.DockControls.Add(this.barDockControlBottom);
			this.barManagerErgebnisse.DockControls.Add(this.barDockControlLeft);
			this.barManagerErgebnisse.DockControls.Add(this.barDockControlRight);
			this.barManagerErgebnisse.Form = this;
			// 
			// barErgebnisse
			// 
			this.barErgebnisse.BarName = "Befehle";
			this.barErgebnisse.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
			this.barErgebnisse.DockCol = 0;
			this.barErgebnisse.DockRow = 0;
			this.barErgebnisse.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barErgebnisse.FloatLocation = new System.Drawing.Point(901, 123);
			this.barErgebnisse.OptionsBar.UseWholeRow = true;
			this.barErgebnisse.StandaloneBarDockControl = this.standaloneBarDockControlErgebnisse;
			resources.ApplyResources(this.barErgebnisse, "barErgebnisse");
			// 
			// standaloneBarDockControlErgebnisse
			// 
			this.standaloneBarDockControlErgebnisse.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControlErgebnisse, "standaloneBarDockControlErgebnisse");
			this.standaloneBarDockControlErgebnisse.Manager = this.barManagerErgebnisse;
			this.standaloneBarDockControlErgebnisse.Name = "standaloneBarDockControlErgebnisse";
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Manager = this.barManagerErgebnisse;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Manager = this.barManagerErgebnisse;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Manager = this.barManagerErgebnisse;
			// 
			// tabRechnung_Kriterien
			// 
			this.tabRechnung_Kriterien.Controls.Add(this.panel9);
			this.tabRechnung_Kriterien.HelpName = "Rechnung";
			resources.ApplyResources(this.tabRechnung_Kriterien, "tabRechnung_Kriterien");
			this.tabRechnung_Kriterien.Name = "tabRechnung_Kriterien";
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.groupBox5);
			this.panel9.Controls.Add(this.groupBereiche);
			resources.ApplyResources(this.panel9, "panel9");
			this.panel9.Name = "panel9";
			// 
			// groupBox5
			// 
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Controls.Add(this.tableLayoutPanelHiddenRechnung2);
			this.groupBox5.Name = "groupBox5";
			// 
			// tableLayoutPanelHiddenRechnung2
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenRechnung2, "tableLayoutPanelHiddenRechnung2");
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.gbLabel38, 0, 0);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_nur_nicht_angerechnet, 2, 3);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_private_Forderungen, 2, 2);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_Adresse, 1, 1);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_Auftrag, 1, 0);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_nur_Offene, 0, 3);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.Rechnung_öffentliche_Forderungen, 0, 2);
			this.tableLayoutPanelHiddenRechnung2.Controls.Add(this.gbLabel37, 0, 1);
			this.tableLayoutPanelHiddenRechnung2.Name = "tableLayoutPanelHiddenRechnung2";
			// 
			// gbLabel38
			// 
			resources.ApplyResources(this.gbLabel38, "gbLabel38");
			this.gbLabel38.Name = "gbLabel38";
			// 
			// Rechnung_nur_nicht_angerechnet
			// 
			this.Rechnung_nur_nicht_angerechnet.Checked = false;
			resources.ApplyResources(this.Rechnung_nur_nicht_angerechnet, "Rechnung_nur_nicht_angerechnet");
			this.Rechnung_nur_nicht_angerechnet.Name = "Rechnung_nur_nicht_angerechnet";
			this.Rechnung_nur_nicht_angerechnet.Properties.Caption = resources.GetString("Rechnung_nur_nicht_angerechnet.Properties.Caption");
			this.Rechnung_nur_nicht_angerechnet.Properties.ValueGrayed = false;
			this.Rechnung_nur_nicht_angerechnet.ThreeState = false;
			this.Rechnung_nur_nicht_angerechnet.UseVisualStyleBackColor = false;
			// 
			// Rechnung_private_Forderungen
			// 
			this.Rechnung_private_Forderungen.Checked = true;
			resources.ApplyResources(this.Rechnung_private_Forderungen, "Rechnung_private_Forderungen");
			this.Rechnung_private_Forderungen.Name = "Rechnung_private_Forderungen";
			this.Rechnung_private_Forderungen.Properties.Caption = resources.GetString("Rechnung_private_Forderungen.Properties.Caption");
			this.Rechnung_private_Forderungen.Properties.ValueGrayed = false;
			this.Rechnung_private_Forderungen.ThreeState = false;
			this.Rechnung_private_Forderungen.UseVisualStyleBackColor = false;
			// 
			// Rechnung_Adresse
			// 
			this.Rechnung_Adresse.AutoCompleteEnabled = false;
			this.tableLayoutPanelHiddenRechnung2.SetColumnSpan(this.Rechnung_Adresse, 2);
			this.Rechnung_Adresse.DefaultValue = resources.GetObject("Rechnung_Adresse.DefaultValue");
			resources.ApplyResources(this.Rechnung_Adresse, "Rechnung_Adresse");
			this.Rechnung_Adresse.Name = "Rechnung_Adresse";
			this.Rechnung_Adresse.SearchOnLeave = false;
			// 
			// Rechnung_Auftrag
			// 
			this.tableLayoutPanelHiddenRechnung2.SetColumnSpan(this.Rechnung_Auftrag, 2);
			this.Rechnung_Auftrag.DefaultValue = resources.GetObject("Rechnung_Auftrag.DefaultValue");
			resources.ApplyResources(this.Rechnung_Auftrag, "Rechnung_Auftrag");
			this.Rechnung_Auftrag.Name = "Rechnung_Auftrag";
			// 
			// Rechnung_nur_Offene
			// 
			this.Rechnung_nur_Offene.Checked = true;
			this.tableLayoutPanelHiddenRechnung2.SetColumnSpan(this.Rechnung_nur_Offene, 2);
			resources.ApplyResources(this.Rechnung_nur_Offene, "Rechnung_nur_Offene");
			this.Rechnung_nur_Offene.Name = "Rechnung_nur_Offene";
			this.Rechnung_nur_Offene.Properties.Caption = resources.GetString("Rechnung_nur_Offene.Properties.Caption");
			this.Rechnung_nur_Offene.Properties.ValueGrayed = false;
			this.Rechnung_nur_Offene.ThreeState = false;
			this.Rechnung_nur_Offene.UseVisualStyleBackColor = false;
			// 
			// Rechnung_öffentliche_Forderungen
			// 
			this.Rechnung_öffentliche_Forderungen.Checked = true;
			this.tableLayoutPanelHiddenRechnung2.SetColumnSpan(this.Rechnung_öffentliche_Forderungen, 2);
			resources.ApplyResources(this.Rechnung_öffentliche_Forderungen, "Rechnung_öffentliche_Forderungen");
			this.Rechnung_öffentliche_Forderungen.Name = "Rechnung_öffentliche_Forderungen";
			this.Rechnung_öffentliche_Forderungen.Properties.Caption = resources.GetString("Rechnung_öffentliche_Forderungen.Properties.Caption");
			this.Rechnung_öffentliche_Forderungen.Properties.ValueGrayed = false;
			this.Rechnung_öffentliche_Forderungen.ThreeState = false;
			this.Rechnung_öffentliche_Forderungen.UseVisualStyleBackColor = false;
			// 
			// gbLabel37
			// 
			resources.ApplyResources(this.gbLabel37, "gbLabel37");
			this.gbLabel37.Name = "gbLabel37";
			// 
			// groupBereiche
			// 
			resources.ApplyResources(this.groupBereiche, "groupBereiche");
			this.groupBereiche.Controls.Add(this.tableLayoutPanelHiddenRechnung1);
			this.groupBereiche.Name = "groupBereiche";
			// 
			// tableLayoutPanelHiddenRechnung1
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenRechnung1, "tableLayoutPanelHiddenRechnung1");
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel63, 0, 4);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel34, 0, 0);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Kostenstelle, 1, 4);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_von, 1, 0);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Buchungszeichen, 1, 3);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_bis, 3, 0);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel17, 0, 3);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel31, 2, 0);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Betrag_Bis, 3, 2);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel33, 0, 1);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel35, 2, 2);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Betrag_Von, 1, 2);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Datum_Von, 1, 1);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel32, 2, 1);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.gbLabel36, 0, 2);
			this.tableLayoutPanelHiddenRechnung1.Controls.Add(this.Rechnung_Datum_Bis, 3, 1);
			this.tableLayoutPanelHiddenRechnung1.Name = "tableLayoutPanelHiddenRechnung1";
			// 
			// gbLabel63
			// 
			resources.ApplyResources(this.gbLabel63, "gbLabel63");
			this.gbLabel63.Name = "gbLabel63";
			// 
			// gbLabel34
			// 
			resources.ApplyResources(this.gbLabel34, "gbLabel34");
			this.gbLabel34.Name = "gbLabel34";
			// 
			// Rechnung_Kostenstelle
			// 
			this.tableLayoutPanelHiddenRechnung1.SetColumnSpan(this.Rechnung_Kostenstelle, 3);
			resources.ApplyResources(this.Rechnung_Kostenstelle, "Rechnung_Kostenstelle");
			this.Rechnung_Kostenstelle.Name = "Rechnung_Kostenstelle";
			this.Rechnung_Kostenstelle.Typ = "Kostenstelle";
			// 
			// Rechnung_von
			// 
			resources.ApplyResources(this.Rechnung_von, "Rechnung_von");
			this.Rechnung_von.Name = "Rechnung_von";
			this.Rechnung_von.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Rechnung_Buchungszeichen
			// 
			this.tableLayoutPanelHiddenRechnung1.SetColumnSpan(this.Rechnung_Buchungszeichen, 3);
			resources.ApplyResources(this.Rechnung_Buchungszeichen, "Rechnung_Buchungszeichen");
			this.Rechnung_Buchungszeichen.Name = "Rechnung_Buchungszeichen";
			this.Rechnung_Buchungszeichen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Rechnung_bis
			// 
			resources.ApplyResources(this.Rechnung_bis, "Rechnung_bis");
			this.Rechnung_bis.Name = "Rechnung_bis";
			this.Rechnung_bis.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel17
			// 
			resources.ApplyResources(this.gbLabel17, "gbLabel17");
			this.gbLabel17.Name = "gbLabel17";
			// 
			// gbLabel31
			// 
			resources.ApplyResources(this.gbLabel31, "gbLabel31");
			this.gbLabel31.Name = "gbLabel31";
			// 
			// Rechnung_Betrag_Bis
			// 
			resources.ApplyResources(this.Rechnung_Betrag_Bis, "Rechnung_Betrag_Bis");
			this.Rechnung_Betrag_Bis.Format = "C";
			this.Rechnung_Betrag_Bis.Name = "Rechnung_Betrag_Bis";
			this.Rechnung_Betrag_Bis.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel33
			// 
			resources.ApplyResources(this.gbLabel33, "gbLabel33");
			this.gbLabel33.Name = "gbLabel33";
			// 
			// gbLabel35
			// 
			resources.ApplyResources(this.gbLabel35, "gbLabel35");
			this.gbLabel35.Name = "gbLabel35";
			// 
			// Rechnung_Betrag_Von
			// 
			this.Rechnung_Betrag_Von.Format = "C";
			resources.ApplyResources(this.Rechnung_Betrag_Von, "Rechnung_Betrag_Von");
			this.Rechnung_Betrag_Von.Name = "Rechnung_Betrag_Von";
			this.Rechnung_Betrag_Von.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Rechnung_Datum_Von
			// 
			resources.ApplyResources(this.Rechnung_Datum_Von, "Rechnung_Datum_Von");
			this.Rechnung_Datum_Von.Name = "Rechnung_Datum_Von";
			// 
			// gbLabel32
			// 
			resources.ApplyResources(this.gbLabel32, "gbLabel32");
			this.gbLabel32.Name = "gbLabel32";
			// 
			// gbLabel36
			// 
			resources.ApplyResources(this.gbLabel36, "gbLabel36");
			this.gbLabel36.Name = "gbLabel36";
			// 
			// Rechnung_Datum_Bis
			// 
			resources.ApplyResources(this.Rechnung_Datum_Bis, "Rechnung_Datum_Bis");
			this.Rechnung_Datum_Bis.Name = "Rechnung_Datum_Bis";
			// 
			// tabTagebuch_Kriterien
			// 
			this.tabTagebuch_Kriterien.Controls.Add(this.panel10);
			this.tabTagebuch_Kriterien.HelpName = "Tagebuch";
			resources.ApplyResources(this.tabTagebuch_Kriterien, "tabTagebuch_Kriterien");
			this.tabTagebuch_Kriterien.Name = "tabTagebuch_Kriterien";
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.groupTätigkeit);
			this.panel10.Controls.Add(this.groupMitarbeiter);
			resources.ApplyResources(this.panel10, "panel10");
			this.panel10.Name = "panel10";
			// 
			// groupTätigkeit
			// 
			resources.ApplyResources(this.groupTätigkeit, "groupTätigkeit");
			this.groupTätigkeit.Controls.Add(this.tableLayoutPanelHiddenTage4);
			this.groupTätigkeit.Name = "groupTätigkeit";
			// 
			// tableLayoutPanelHiddenTage4
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenTage4, "tableLayoutPanelHiddenTage4");
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.gbLabel21, 0, 0);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_nichtabgerechneteStunden, 1, 4);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_nichtauftragsbezogen, 1, 3);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_Bemerkung, 5, 0);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_auftragsbezogen, 1, 2);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_Tätigkeitsart, 1, 0);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.gbLabel11, 4, 0);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.gbLabel19, 0, 1);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_Datum_Bis, 3, 1);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.Tagebuch_Datum_Von, 1, 1);
			this.tableLayoutPanelHiddenTage4.Controls.Add(this.gbLabel20, 2, 1);
			this.tableLayoutPanelHiddenTage4.Name = "tableLayoutPanelHiddenTage4";
			// 
			// gbLabel21
			// 
			resources.ApplyResources(this.gbLabel21, "gbLabel21");
			this.gbLabel21.Name = "gbLabel21";
			// 
			// Tagebuch_nichtabgerechneteStunden
			// 
			this.Tagebuch_nichtabgerechneteStunden.Checked = false;
			this.tableLayoutPanelHiddenTage4.SetColumnSpan(this.Tagebuch_nichtabgerechneteStunden, 3);
			resources.ApplyResources(this.Tagebuch_nichtabgerechneteStunden, "Tagebuch_nichtabgerechneteStunden");
			this.Tagebuch_nichtabgerechneteStunden.Name = "Tagebuch_nichtabgerechneteStunden";
			this.Tagebuch_nichtabgerechneteStunden.Properties.Caption = resources.GetString("Tagebuch_nichtabgerechneteStunden.Properties.Caption");
			this.Tagebuch_nichtabgerechneteStunden.Properties.ValueGrayed = false;
			this.Tagebuch_nichtabgerechneteStunden.ThreeState = false;
			this.Tagebuch_nichtabgerechneteStunden.UseVisualStyleBackColor = false;
			// 
			// Tagebuch_nichtauftragsbezogen
			// 
			this.Tagebuch_nichtauftragsbezogen.Checked = false;
			this.tableLayoutPanelHiddenTage4.SetColumnSpan(this.Tagebuch_nichtauftragsbezogen, 3);
			resources.ApplyResources(this.Tagebuch_nichtauftragsbezogen, "Tagebuch_nichtauftragsbezogen");
			this.Tagebuch_nichtauftragsbezogen.Name = "Tagebuch_nichtauftragsbezogen";
			this.Tagebuch_nichtauftragsbezogen.Properties.Caption = resources.GetString("Tagebuch_nichtauftragsbezogen.Properties.Caption");
			this.Tagebuch_nichtauftragsbezogen.Properties.ValueGrayed = false;
			this.Tagebuch_nichtauftragsbezogen.ThreeState = false;
			this.Tagebuch_nichtauftragsbezogen.UseVisualStyleBackColor = false;
			// 
			// Tagebuch_Bemerkung
			// 
			resources.ApplyResources(this.Tagebuch_Bemerkung, "Tagebuch_Bemerkung");
			this.Tagebuch_Bemerkung.Name = "Tagebuch_Bemerkung";
			this.Tagebuch_Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Tagebuch_auftragsbezogen
			// 
			this.Tagebuch_auftragsbezogen.Checked = false;
			this.tableLayoutPanelHiddenTage4.SetColumnSpan(this.Tagebuch_auftragsbezogen, 3);
			resources.ApplyResources(this.Tagebuch_auftragsbezogen, "Tagebuch_auftragsbezogen");
			this.Tagebuch_auftragsbezogen.Name = "Tagebuch_auftragsbezogen";
			this.Tagebuch_auftragsbezogen.Properties.Caption = resources.GetString("Tagebuch_auftragsbezogen.Properties.Caption");
			this.Tagebuch_auftragsbezogen.Properties.ValueGrayed = false;
			this.Tagebuch_auftragsbezogen.ThreeState = false;
			this.Tagebuch_auftragsbezogen.UseVisualStyleBackColor = false;
			// 
			// Tagebuch_Tätigkeitsart
			// 
			this.tableLayoutPanelHiddenTage4.SetColumnSpan(this.Tagebuch_Tätigkeitsart, 3);
			this.Tagebuch_Tätigkeitsart.DefaultValue = resources.GetObject("Tagebuch_Tätigkeitsart.DefaultValue");
			resources.ApplyResources(this.Tagebuch_Tätigkeitsart, "Tagebuch_Tätigkeitsart");
			this.Tagebuch_Tätigkeitsart.Name = "Tagebuch_Tätigkeitsart";
			this.Tagebuch_Tätigkeitsart.Typ = "Tätigkeitsart";
			// 
			// gbLabel11
			// 
			resources.ApplyResources(this.gbLabel11, "gbLabel11");
			this.gbLabel11.Name = "gbLabel11";
			// 
			// gbLabel19
			// 
			resources.ApplyResources(this.gbLabel19, "gbLabel19");
			this.gbLabel19.Name = "gbLabel19";
			// 
			// Tagebuch_Datum_Bis
			// 
			resources.ApplyResources(this.Tagebuch_Datum_Bis, "Tagebuch_Datum_Bis");
			this.Tagebuch_Datum_Bis.Name = "Tagebuch_Datum_Bis";
			// 
			// Tagebuch_Datum_Von
			// 
			resources.ApplyResources(this.Tagebuch_Datum_Von, "Tagebuch_Datum_Von");
			this.Tagebuch_Datum_Von.Name = "Tagebuch_Datum_Von";
			// 
			// gbLabel20
			// 
			resources.ApplyResources(this.gbLabel20, "gbLabel20");
			this.gbLabel20.Name = "gbLabel20";
			// 
			// groupMitarbeiter
			// 
			resources.ApplyResources(this.groupMitarbeiter, "groupMitarbeiter");
			this.groupMitarbeiter.Controls.Add(this.tableLayoutPanelHiddenTage3);
			this.groupMitarbeiter.Name = "groupMitarbeiter";
			// 
			// tableLayoutPanelHiddenTage3
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenTage3, "tableLayoutPanelHiddenTage3");
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.gbLabel18, 0, 0);
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.Tagebuch_Abteilung, 3, 1);
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.Tagebuch_Mitarbeiter, 1, 0);
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.Tagebuch_Mitarbeitergruppe, 3, 0);
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.gbLabel24, 2, 1);
			this.tableLayoutPanelHiddenTage3.Controls.Add(this.gbLabel12, 2, 0);
			this.tableLayoutPanelHiddenTage3.Name = "tableLayoutPanelHiddenTage3";
			// 
			// gbLabel18
			// 
			resources.ApplyResources(this.gbLabel18, "gbLabel18");
			this.gbLabel18.Name = "gbLabel18";
			// 
			// Tagebuch_Abteilung
			// 
			resources.ApplyResources(this.Tagebuch_Abteilung, "Tagebuch_Abteilung");
			this.Tagebuch_Abteilung.DefaultValue = resources.GetObject("Tagebuch_Abteilung.DefaultValue");
			this.Tagebuch_Abteilung.Name = "Tagebuch_Abteilung";
			this.Tagebuch_Abteilung.Typ = "Abteilung";
			// 
			// Tagebuch_Mitarbeiter
			// 
			this.Tagebuch_Mitarbeiter.DefaultValue = resources.GetObject("Tagebuch_Mitarbeiter.DefaultValue");
			this.Tagebuch_Mitarbeiter.FirmaFilterActive = false;
			resources.ApplyResources(this.Tagebuch_Mitarbeiter, "Tagebuch_Mitarbeiter");
			this.Tagebuch_Mitarbeiter.Name = "Tagebuch_Mitarbeiter";
			this.Tagebuch_Mitarbeiter.NurArchivierteContextMenuEnabled = true;
			this.Tagebuch_Mitarbeiter.ForceNurLaufendeEinträge = null;
			// 
			// Tagebuch_Mitarbeitergruppe
			// 
			resources.ApplyResources(this.Tagebuch_Mitarbeitergruppe, "Tagebuch_Mitarbeitergruppe");
			this.Tagebuch_Mitarbeitergruppe.DefaultValue = resources.GetObject("Tagebuch_Mitarbeitergruppe.DefaultValue");
			this.Tagebuch_Mitarbeitergruppe.Name = "Tagebuch_Mitarbeitergruppe";
			this.Tagebuch_Mitarbeitergruppe.Typ = "Mitarbeitergruppe";
			// 
			// gbLabel24
			// 
			resources.ApplyResources(this.gbLabel24, "gbLabel24");
			this.gbLabel24.Name = "gbLabel24";
			// 
			// gbLabel12
			// 
			resources.ApplyResources(this.gbLabel12, "gbLabel12");
			this.gbLabel12.Name = "gbLabel12";
			// 
			// tabAdresse_Eigene
			// 
			this.tabAdresse_Eigene.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.tabAdresse_Eigene.Controls.Add(this.panel12);
			this.tabAdresse_Eigene.HelpName = "Zusätzliche Adressdaten";
			resources.ApplyResources(this.tabAdresse_Eigene, "tabAdresse_Eigene");
			this.tabAdresse_Eigene.Name = "tabAdresse_Eigene";
			// 
			// panel12
			// 
			resources.ApplyResources(this.panel12, "panel12");
			this.panel12.Name = "panel12";
			// 
			// tabMitarbeiter_Eigene
			// 
			this.tabMitarbeiter_Eigene.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.tabMitarbeiter_Eigene.Controls.Add(this.panel11);
			this.tabMitarbeiter_Eigene.HelpName = "Zusätzliche Mitarbeiterdaten";
			resources.ApplyResources(this.tabMitarbeiter_Eigene, "tabMitarbeiter_Eigene");
			this.tabMitarbeiter_Eigene.Name = "tabMitarbeiter_Eigene";
			// 
			// panel11
			// 
			this.panel11.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.panel11.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.panel11, "panel11");
			this.panel11.Name = "panel11";
			// 
			// tabDokument_Kriterien
			// 
			resources.ApplyResources(this.tabDokument_Kriterien, "tabDokument_Kriterien");
			this.tabDokument_Kriterien.Controls.Add(this.groupBoxSonst);
			this.tabDokument_Kriterien.Controls.Add(this.groupBoxDok);
			this.tabDokument_Kriterien.HelpName = "Dokument";
			this.tabDokument_Kriterien.Name = "tabDokument_Kriterien";
			// 
			// groupBoxSonst
			// 
			resources.ApplyResources(this.groupBoxSonst, "groupBoxSonst");
			this.groupBoxSonst.Controls.Add(this.tableLayoutPanelHiddenDok4);
			this.groupBoxSonst.Name = "groupBoxSonst";
			// 
			// tableLayoutPanelHiddenDok4
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenDok4, "tableLayoutPanelHiddenDok4");
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.gbLabel52, 0, 0);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.Dokument_VorgangBis, 3, 3);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.Dokument_VorgangVon, 1, 3);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.gbLabel54, 2, 3);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.gbLabel53, 0, 3);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.gbLabel61, 0, 2);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.Dokument_Vorgangsart, 1, 2);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.Dokument_Auftrag, 1, 0);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.gbLabel60, 0, 1);
			this.tableLayoutPanelHiddenDok4.Controls.Add(this.Dokument_Adresse, 1, 1);
			this.tableLayoutPanelHiddenDok4.Name = "tableLayoutPanelHiddenDok4";
			// 
			// gbLabel52
			// 
			resources.ApplyResources(this.gbLabel52, "gbLabel52");
			this.gbLabel52.Name = "gbLabel52";
			// 
			// Dokument_VorgangBis
			// 
			resources.ApplyResources(this.Dokument_VorgangBis, "Dokument_VorgangBis");
			this.Dokument_VorgangBis.Name = "Dokument_VorgangBis";
			// 
			// Dokument_VorgangVon
			// 
			resources.ApplyResources(this.Dokument_VorgangVon, "Dokument_VorgangVon");
			this.Dokument_VorgangVon.Name = "Dokument_VorgangVon";
			// 
			// gbLabel54
			// 
			resources.ApplyResources(this.gbLabel54, "gbLabel54");
			this.gbLabel54.Name = "gbLabel54";
			// 
			// gbLabel53
			// 
			resources.ApplyResources(this.gbLabel53, "gbLabel53");
			this.gbLabel53.Name = "gbLabel53";
			// 
			// gbLabel61
			// 
			resources.ApplyResources(this.gbLabel61, "gbLabel61");
			this.gbLabel61.Name = "gbLabel61";
			// 
			// Dokument_Vorgangsart
			// 
			this.tableLayoutPanelHiddenDok4.SetColumnSpan(this.Dokument_Vorgangsart, 3);
			this.Dokument_Vorgangsart.FormattingEnabled = true;
			resources.ApplyResources(this.Dokument_Vorgangsart, "Dokument_Vorgangsart");
			this.Dokument_Vorgangsart.Name = "Dokument_Vorgangsart";
			this.Dokument_Vorgangsart.Typ = "Vorgangsart";
			// 
			// Dokument_Auftrag
			// 
			this.tableLayoutPanelHiddenDok4.SetColumnSpan(this.Dokument_Auftrag, 3);
			this.Dokument_Auftrag.FormattingEnabled = true;
			resources.ApplyResources(this.Dokument_Auftrag, "Dokument_Auftrag");
			this.Dokument_Auftrag.Name = "Dokument_Auftrag";
			// 
			// gbLabel60
			// 
			resources.ApplyResources(this.gbLabel60, "gbLabel60");
			this.gbLabel60.Name = "gbLabel60";
			// 
			// Dokument_Adresse
			// 
			this.Dokument_Adresse.AutoCompleteEnabled = false;
			this.tableLayoutPanelHiddenDok4.SetColumnSpan(this.Dokument_Adresse, 3);
			this.Dokument_Adresse.DefaultValue = resources.GetObject("Dokument_Adresse.DefaultValue");
			resources.ApplyResources(this.Dokument_Adresse, "Dokument_Adresse");
			this.Dokument_Adresse.Name = "Dokument_Adresse";
			this.Dokument_Adresse.SearchOnLeave = false;
			// 
			// groupBoxDok
			// 
			resources.ApplyResources(this.groupBoxDok, "groupBoxDok");
			this.groupBoxDok.Controls.Add(this.tableLayoutPanelHiddenDok3);
			this.groupBoxDok.Name = "groupBoxDok";
			// 
			// tableLayoutPanelHiddenDok3
			// 
			resources.ApplyResources(this.tableLayoutPanelHiddenDok3, "tableLayoutPanelHiddenDok3");
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.gbLabel50, 0, 0);
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.Dokument_Volltext, 1, 2);
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.gbLabel62, 0, 1);
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.gbLabel55, 0, 2);
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.Dokument_Name, 1, 0);
			this.tableLayoutPanelHiddenDok3.Controls.Add(this.Dokument_Typ, 1, 1);
			this.tableLayoutPanelHiddenDok3.Name = "tableLayoutPanelHiddenDok3";
			// 
			// gbLabel50
			// 
			resources.ApplyResources(this.gbLabel50, "gbLabel50");
			this.gbLabel50.Name = "gbLabel50";
			// 
			// Dokument_Volltext
			// 
			resources.ApplyResources(this.Dokument_Volltext, "Dokument_Volltext");
			this.Dokument_Volltext.Name = "Dokument_Volltext";
			this.Dokument_Volltext.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel62
			// 
			resources.ApplyResources(this.gbLabel62, "gbLabel62");
			this.gbLabel62.Name = "gbLabel62";
			// 
			// gbLabel55
			// 
			resources.ApplyResources(this.gbLabel55, "gbLabel55");
			this.gbLabel55.Name = "gbLabel55";
			// 
			// Dokument_Name
			// 
			resources.ApplyResources(this.Dokument_Name, "Dokument_Name");
			this.Dokument_Name.Name = "Dokument_Name";
			this.Dokument_Name.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Dokument_Typ
			// 
			resources.ApplyResources(this.Dokument_Typ, "Dokument_Typ");
			this.Dokument_Typ.Name = "Dokument_Typ";
			this.Dokument_Typ.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// tabTermin_Kriterien
			// 
			resources.ApplyResources(this.tabTermin_Kriterien, "tabTermin_Kriterien");
			this.tabTermin_Kriterien.BackColor = System.Drawing.SystemColors.Control;
			this.tabTermin_Kriterien.Controls.Add(this.groupBoxTerminBearbeitung);
			this.tabTermin_Kriterien.Controls.Add(this.groupBoxTermindetails);
			this.tabTermin_Kriterien.HelpName = "Termin";
			this.tabTermin_Kriterien.Name = "tabTermin_Kriterien";
			// 
			// groupBoxTerminBearbeitung
			// 
			resources.ApplyResources(this.groupBoxTerminBearbeitung, "groupBoxTerminBearbeitung");
			this.groupBoxTerminBearbeitung.Controls.Add(this.tableLayoutPanel2);
			this.groupBoxTerminBearbeitung.Name = "groupBoxTerminBearbeitung";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.Termin_ErledigtBis, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.Termin_ErledigtVon, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel79, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel78, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.Termin_GeändertBis, 3, 4);
			this.tableLayoutPanel2.Controls.Add(this.Termin_GeändertAb, 1, 4);
			this.tableLayoutPanel2.Controls.Add(this.Termin_ErstelltBis, 3, 2);
			this.tableLayoutPanel2.Controls.Add(this.Termin_ErstelltAb, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.Termin_MitarbeiterGeändert, 1, 3);
			this.tableLayoutPanel2.Controls.Add(this.Termin_MitarbeiterErstellt, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel74, 2, 4);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel73, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel72, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel71, 2, 2);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel70, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.gbLabel69, 0, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// Termin_ErledigtBis
			// 
			resources.ApplyResources(this.Termin_ErledigtBis, "Termin_ErledigtBis");
			this.Termin_ErledigtBis.Name = "Termin_ErledigtBis";
			this.Termin_ErledigtBis.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Termin_ErledigtVon
			// 
			resources.ApplyResources(this.Termin_ErledigtVon, "Termin_ErledigtVon");
			this.Termin_ErledigtVon.Name = "Termin_ErledigtVon";
			this.Termin_ErledigtVon.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel79
			// 
			resources.ApplyResources(this.gbLabel79, "gbLabel79");
			this.gbLabel79.Name = "gbLabel79";
			// 
			// gbLabel78
			// 
			resources.ApplyResources(this.gbLabel78, "gbLabel78");
			this.gbLabel78.Name = "gbLabel78";
			// 
			// Termin_GeändertBis
			// 
			resources.ApplyResources(this.Termin_GeändertBis, "Termin_GeändertBis");
			this.Termin_GeändertBis.Name = "Termin_GeändertBis";
			// 
			// Termin_GeändertAb
			// 
			resources.ApplyResources(this.Termin_GeändertAb, "Termin_GeändertAb");
			this.Termin_GeändertAb.Name = "Termin_GeändertAb";
			// 
			// Termin_ErstelltBis
			// 
			resources.ApplyResources(this.Termin_ErstelltBis, "Termin_ErstelltBis");
			this.Termin_ErstelltBis.Name = "Termin_ErstelltBis";
			// 
			// Termin_ErstelltAb
			// 
			resources.ApplyResources(this.Termin_ErstelltAb, "Termin_ErstelltAb");
			this.Termin_ErstelltAb.Name = "Termin_ErstelltAb";
			// 
			// Termin_MitarbeiterGeändert
			// 
			this.Termin_MitarbeiterGeändert.DefaultValue = resources.GetObject("Termin_MitarbeiterGeändert.DefaultValue");
			resources.ApplyResources(this.Termin_MitarbeiterGeändert, "Termin_MitarbeiterGeändert");
			this.Termin_MitarbeiterGeändert.FirmaFilterActive = false;
			this.Termin_MitarbeiterGeändert.Name = "Termin_MitarbeiterGeändert";
			this.Termin_MitarbeiterGeändert.NurArchivierteContextMenuEnabled = true;
			// 
			// Termin_MitarbeiterErstellt
			// 
			this.Termin_MitarbeiterErstellt.DefaultValue = resources.GetObject("Termin_MitarbeiterErstellt.DefaultValue");
			resources.ApplyResources(this.Termin_MitarbeiterErstellt, "Termin_MitarbeiterErstellt");
			this.Termin_MitarbeiterErstellt.FirmaFilterActive = false;
			this.Termin_MitarbeiterErstellt.Name = "Termin_MitarbeiterErstellt";
			this.Termin_MitarbeiterErstellt.NurArchivierteContextMenuEnabled = true;
			// 
			// gbLabel74
			// 
			resources.ApplyResources(this.gbLabel74, "gbLabel74");
			this.gbLabel74.Name = "gbLabel74";
			// 
			// gbLabel73
			// 
			resources.ApplyResources(this.gbLabel73, "gbLabel73");
			this.gbLabel73.Name = "gbLabel73";
			// 
			// gbLabel72
			// 
			resources.ApplyResources(this.gbLabel72, "gbLabel72");
			this.gbLabel72.Name = "gbLabel72";
			// 
			// gbLabel71
			// 
			resources.ApplyResources(this.gbLabel71, "gbLabel71");
			this.gbLabel71.Name = "gbLabel71";
			// 
			// gbLabel70
			// 
			resources.ApplyResources(this.gbLabel70, "gbLabel70");
			this.gbLabel70.Name = "gbLabel70";
			// 
			// gbLabel69
			// 
			resources.ApplyResources(this.gbLabel69, "gbLabel69");
			this.gbLabel69.Name = "gbLabel69";
			// 
			// groupBoxTermindetails
			// 
			resources.ApplyResources(this.groupBoxTermindetails, "groupBoxTermindetails");
			this.groupBoxTermindetails.Controls.Add(this.tableLayoutPanel1);
			this.groupBoxTermindetails.Name = "groupBoxTermindetails";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.Termin_Beschreibung, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel77, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Ressource, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel76, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Ganztags, 1, 6);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel75, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Auftrag, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Terminart, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel68, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel66, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.Termin_DatumBis, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel64, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel65, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Betreff, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.Termin_Ort, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.Termin_DatumVon, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.gbLabel67, 2, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// Termin_Beschreibung
			// 
			resources.ApplyResources(this.Termin_Beschreibung, "Termin_Beschreibung");
			this.tableLayoutPanel1.SetColumnSpan(this.Termin_Beschreibung, 3);
			this.Termin_Beschreibung.Name = "Termin_Beschreibung";
			this.Termin_Beschreibung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel77
			// 
			resources.ApplyResources(this.gbLabel77, "gbLabel77");
			this.gbLabel77.Name = "gbLabel77";
			// 
			// Termin_Ressource
			// 
			resources.ApplyResources(this.Termin_Ressource, "Termin_Ressource");
			this.Termin_Ressource.FirmaFilterActive = false;
			this.Termin_Ressource.FormattingEnabled = true;
			this.Termin_Ressource.Name = "Termin_Ressource";
			this.Termin_Ressource.NurArchivierteContextMenuEnabled = true;
			// 
			// gbLabel76
			// 
			resources.ApplyResources(this.gbLabel76, "gbLabel76");
			this.gbLabel76.Name = "gbLabel76";
			// 
			// Termin_Ganztags
			// 
			this.Termin_Ganztags.Checked = false;
			resources.ApplyResources(this.Termin_Ganztags, "Termin_Ganztags");
			this.Termin_Ganztags.Name = "Termin_Ganztags";
			this.Termin_Ganztags.Properties.Caption = resources.GetString("Termin_Ganztags.Properties.Caption");
			this.Termin_Ganztags.Properties.ValueGrayed = false;
			this.Termin_Ganztags.ThreeState = false;
			this.Termin_Ganztags.UseVisualStyleBackColor = false;
			// 
			// gbLabel75
			// 
			resources.ApplyResources(this.gbLabel75, "gbLabel75");
			this.gbLabel75.Name = "gbLabel75";
			// 
			// Termin_Auftrag
			// 
			resources.ApplyResources(this.Termin_Auftrag, "Termin_Auftrag");
			this.Termin_Auftrag.FormattingEnabled = true;
			this.Termin_Auftrag.Name = "Termin_Auftrag";
			// 
			// Termin_Terminart
			// 
			this.Termin_Terminart.DefaultValue = resources.GetObject("Termin_Terminart.DefaultValue");
			resources.ApplyResources(this.Termin_Terminart, "Termin_Terminart");
			this.Termin_Terminart.Name = "Termin_Terminart";
			this.Termin_Terminart.Typ = "Terminart";
			// 
			// gbLabel68
			// 
			resources.ApplyResources(this.gbLabel68, "gbLabel68");
			this.gbLabel68.Name = "gbLabel68";
			// 
			// gbLabel66
			// 
			resources.ApplyResources(this.gbLabel66, "gbLabel66");
			this.gbLabel66.Name = "gbLabel66";
			// 
			// Termin_DatumBis
			// 
			resources.ApplyResources(this.Termin_DatumBis, "Termin_DatumBis");
			this.Termin_DatumBis.Name = "Termin_DatumBis";
			// 
			// gbLabel64
			// 
			resources.ApplyResources(this.gbLabel64, "gbLabel64");
			this.gbLabel64.Name = "gbLabel64";
			// 
			// gbLabel65
			// 
			resources.ApplyResources(this.gbLabel65, "gbLabel65");
			this.gbLabel65.Name = "gbLabel65";
			// 
			// Termin_Betreff
			// 
			resources.ApplyResources(this.Termin_Betreff, "Termin_Betreff");
			this.Termin_Betreff.Name = "Termin_Betreff";
			this.Termin_Betreff.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Termin_Ort
			// 
			resources.ApplyResources(this.Termin_Ort, "Termin_Ort");
			this.Termin_Ort.Name = "Termin_Ort";
			this.Termin_Ort.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Termin_DatumVon
			// 
			resources.ApplyResources(this.Termin_DatumVon, "Termin_DatumVon");
			this.Termin_DatumVon.Name = "Termin_DatumVon";
			// 
			// gbLabel67
			// 
			resources.ApplyResources(this.gbLabel67, "gbLabel67");
			this.gbLabel67.Name = "gbLabel67";
			// 
			// tabErgebnis
			// 
			this.tabErgebnis.Controls.Add(this.checkEditDistinct);
			this.tabErgebnis.Controls.Add(this.labelControlAnzeigeErgebnisse);
			this.tabErgebnis.Controls.Add(this.checkEditAnzeigeSuchspeicher);
			this.tabErgebnis.Controls.Add(this.checkEditAnzeigeErgebnisse);
			this.tabErgebnis.Controls.Add(this.standaloneBarDockControlErgebnisse);
			this.tabErgebnis.Controls.Add(this.simpleButtonSuchspeicherIntersect);
			this.tabErgebnis.Controls.Add(this.simpleButtonSuchspeicherRemove);
			this.tabErgebnis.Controls.Add(this.simpleButtonSuchspeicherAdd);
			this.tabErgebnis.Controls.Add(this.gridControlErgebnisse);
			resources.ApplyResources(this.tabErgebnis, "tabErgebnis");
			this.tabErgebnis.Name = "tabErgebnis";
			// 
			// checkEditDistinct
			// 
			resources.ApplyResources(this.checkEditDistinct, "checkEditDistinct");
			this.checkEditDistinct.MenuManager = this.barManagerErgebnisse;
			this.checkEditDistinct.Name = "checkEditDistinct";
			this.checkEditDistinct.Properties.Caption = resources.GetString("checkEditDistinct.Properties.Caption");
			// 
			// labelControlAnzeigeErgebnisse
			// 
			resources.ApplyResources(this.labelControlAnzeigeErgebnisse, "labelControlAnzeigeErgebnisse");
			this.labelControlAnzeigeErgebnisse.Name = "labelControlAnzeigeErgebnisse";
			// 
			// checkEditAnzeigeSuchspeicher
			// 
			resources.ApplyResources(this.checkEditAnzeigeSuchspeicher, "checkEditAnzeigeSuchspeicher");
			this.checkEditAnzeigeSuchspeicher.MenuManager = this.barManagerErgebnisse;
			this.checkEditAnzeigeSuchspeicher.Name = "checkEditAnzeigeSuchspeicher";
			this.checkEditAnzeigeSuchspeicher.Properties.Caption = resources.GetString("checkEditAnzeigeSuchspeicher.Properties.Caption");
			this.checkEditAnzeigeSuchspeicher.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkEditAnzeigeSuchspeicher.Properties.RadioGroupIndex = 0;
			this.checkEditAnzeigeSuchspeicher.TabStop = false;
			// 
			// checkEditAnzeigeErgebnisse
			// 
			resources.ApplyResources(this.checkEditAnzeigeErgebnisse, "checkEditAnzeigeErgebnisse");
			this.checkEditAnzeigeErgebnisse.MenuManager = this.barManagerErgebnisse;
			this.checkEditAnzeigeErgebnisse.Name = "checkEditAnzeigeErgebnisse";
			this.checkEditAnzeigeErgebnisse.Properties.Caption = resources.GetString("checkEditAnzeigeErgebnisse.Properties.Caption");
			this.checkEditAnzeigeErgebnisse.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkEditAnzeigeErgebnisse.Properties.RadioGroupIndex = 0;
			// 
			// simpleButtonSuchspeicherIntersect
			// 
			resources.ApplyResources(this.simpleButtonSuchspeicherIntersect, "simpleButtonSuchspeicherIntersect");
			this.simpleButtonSuchspeicherIntersect.Name = "simpleButtonSuchspeicherIntersect";
			// 
			// simpleButtonSuchspeicherRemove
			// 
			resources.ApplyResources(this.simpleButtonSuchspeicherRemove, "simpleButtonSuchspeicherRemove");
			this.simpleButtonSuchspeicherRemove.Name = "simpleButtonSuchspeicherRemove";
			// 
			// simpleButtonSuchspeicherAdd
			// 
			resources.ApplyResources(this.simpleButtonSuchspeicherAdd, "simpleButtonSuchspeicherAdd");
			this.simpleButtonSuchspeicherAdd.Name = "simpleButtonSuchspeicherAdd";
			// 
			// gridControlErgebnisse
			// 
			resources.ApplyResources(this.gridControlErgebnisse, "gridControlErgebnisse");
			this.gridControlErgebnisse.MainView = this.gridViewErgebnisse;
			this.gridControlErgebnisse.Name = "gridControlErgebnisse";
			this.gridControlErgebnisse.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewErgebnisse});
			// 
			// gridViewErgebnisse
			// 
			this.gridViewErgebnisse.GridControl = this.gridControlErgebnisse;
			this.gridViewErgebnisse.Name = "gridViewErgebnisse";
			// 
			// autoGridColumnInitializerErgebnisse
			// 
			this.autoGridColumnInitializerErgebnisse.GridControl = this.gridControlErgebnisse;
			// 
			// autoGridColumnInitializerBearbeitungsstand
			// 
			this.autoGridColumnInitializerBearbeitungsstand.GridControl = this.gridControlBearbeitungsstand;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(559, 25);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(346, 25);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// GBSuche
			// 
			this.Controls.Add(this.tabSuche);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.status);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Name = "GBSuche";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.panel3)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbfrageBegrenzungUnlimited.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxEinfacheSuche.Properties)).EndInit();
			this.tabSuche.ResumeLayout(false);
			this.tabAuftrag_Kriterien.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlAuftrag)).EndInit();
			this.layoutControlAuftrag.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkBoxFirstRow.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitte.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxUnteraufträge.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxHauptaufträge.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeinde)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemarkung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlurstücksInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlur)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFlurstück)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
			this.tabAdresse_Kriterien.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel6)).EndInit();
			this.panel6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.AdresseInklUnteradressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_archivierte_Adressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_nicht_automatisch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_Unteradressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_laufende_Adressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Adresse_Hauptadressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
			this.tabSQL.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel7)).EndInit();
			this.panel7.ResumeLayout(false);
			this.panel7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.tabAuftrag_Eigene.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel8)).EndInit();
			this.tabAuftrag_Bearbeitungsstand.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel4)).EndInit();
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlBearbeitungsstand)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewBearbeitungsstand)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManagerErgebnisse)).EndInit();
			this.tabRechnung_Kriterien.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel9)).EndInit();
			this.panel9.ResumeLayout(false);
			this.panel9.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox5)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.tableLayoutPanelHiddenRechnung2.ResumeLayout(false);
			this.tableLayoutPanelHiddenRechnung2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_nur_nicht_angerechnet.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_private_Forderungen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_nur_Offene.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Rechnung_öffentliche_Forderungen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBereiche)).EndInit();
			this.groupBereiche.ResumeLayout(false);
			this.groupBereiche.PerformLayout();
			this.tableLayoutPanelHiddenRechnung1.ResumeLayout(false);
			this.tableLayoutPanelHiddenRechnung1.PerformLayout();
			this.tabTagebuch_Kriterien.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel10)).EndInit();
			this.panel10.ResumeLayout(false);
			this.panel10.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupTätigkeit)).EndInit();
			this.groupTätigkeit.ResumeLayout(false);
			this.groupTätigkeit.PerformLayout();
			this.tableLayoutPanelHiddenTage4.ResumeLayout(false);
			this.tableLayoutPanelHiddenTage4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_nichtabgerechneteStunden.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_nichtauftragsbezogen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Tagebuch_auftragsbezogen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupMitarbeiter)).EndInit();
			this.groupMitarbeiter.ResumeLayout(false);
			this.groupMitarbeiter.PerformLayout();
			this.tableLayoutPanelHiddenTage3.ResumeLayout(false);
			this.tableLayoutPanelHiddenTage3.PerformLayout();
			this.tabAdresse_Eigene.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel12)).EndInit();
			this.tabMitarbeiter_Eigene.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel11)).EndInit();
			this.tabDokument_Kriterien.ResumeLayout(false);
			this.tabDokument_Kriterien.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxSonst)).EndInit();
			this.groupBoxSonst.ResumeLayout(false);
			this.groupBoxSonst.PerformLayout();
			this.tableLayoutPanelHiddenDok4.ResumeLayout(false);
			this.tableLayoutPanelHiddenDok4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxDok)).EndInit();
			this.groupBoxDok.ResumeLayout(false);
			this.groupBoxDok.PerformLayout();
			this.tableLayoutPanelHiddenDok3.ResumeLayout(false);
			this.tableLayoutPanelHiddenDok3.PerformLayout();
			this.tabTermin_Kriterien.ResumeLayout(false);
			this.tabTermin_Kriterien.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxTerminBearbeitung)).EndInit();
			this.groupBoxTerminBearbeitung.ResumeLayout(false);
			this.groupBoxTerminBearbeitung.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxTermindetails)).EndInit();
			this.groupBoxTermindetails.ResumeLayout(false);
			this.groupBoxTermindetails.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Termin_Ganztags.Properties)).EndInit();
			this.tabErgebnis.ResumeLayout(false);
			this.tabErgebnis.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkEditDistinct.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAnzeigeSuchspeicher.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditAnzeigeErgebnisse.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlErgebnisse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewErgebnisse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
