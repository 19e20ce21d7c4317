/*
 * Builds the main window's menu bar and toolbars, tagging items with access-right names and
 * license modules.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    partial class GEObüroMain
    {
        /// <summary>
        /// Creates the components first, then configures them, and continues in
        /// InitializeComponentPart2 through InitializeComponentPart8.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GEObüroMain));
            this.barManager1 = new VELVORA.Core.Forms.LargeButtonBarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItemAuftragBearbeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdresseBearbeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSuche = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItemAuftragsfilter = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.barEditItemDruckjobs = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemImageComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.barButtonItemDruckauftragEdieren = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDruckenNächstesDokument = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItemFirma = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemImageComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barSubItemGEObüro = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemArchivAktiv = new DevExpress.XtraBars.BarCheckItem();
            this.barLargeButtonItemAuskunft = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemDrucken = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSofortDruckenModus = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemDruckenAlleDokumente = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDruckliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemImport = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemDBImport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGemarkungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemLänderdaten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemImportAbrechnungsmodul = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemImportBlz = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemImportZipDokumente = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemExport = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemDBExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemExportAbrechnungsmodule = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGemarkungsExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemExportDatenbankDokumente = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBenutzer = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBeenden = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemAuftrag = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSucheAuftrag = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragsliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemProjekt = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAktenbegleitblatt = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragSchriftverkehr = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSerienbreife = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemTechnischeDaten = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemNachkalkulation = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNebenkostenEingeben = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAktenfinder = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragsbrett = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemAdresse = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSucheAdresse = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdressliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdressSchriftverkehr = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTelefonbuch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdressDublettensuche = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemOutlookSync = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemVorgang = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemVorgangBearbeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSucheVorgang = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGrenztermine = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTerminplan = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdresslisteZuVorgängen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemLaufzeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAufgabenliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDokumentänderungen = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDokumenteInBearbeitung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemDokumentMonitor = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemTagebuch = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemTagebuchBearbeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTruppEingeben = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSucheTagebuch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTagebücherLöschen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTagegeldbescheinigung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemPersonalmonatsliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStundennachweis = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStundenliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStundenübersicht = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTagebuchübersicht = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemÜberstundenAusbezahlen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTagebuchdifferenzen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKurzarbeitübersicht = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStechuhr = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAbgleich = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemLohndatenExportieren = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemPlanung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemTerminkalender = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemEinsatzplanung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSucheTermin = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemOutlookTerminSync = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAufgaben = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDienstreise = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemDienstreiseBearbeiten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDienstplan = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDienstreiseliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemReisekosten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKfzEinsatz = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAußendiensttage = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemPkwKm = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemRechnung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemExterneRechnung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAbrechnungsmodule = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKostatWeb = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRechnungAnzeigen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSucheRechnung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStornierung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemVorschussanforderung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemForderungsliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemFälligkeitsliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAuslagenliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemRechnungsbuch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemUmsatzstatistik = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemMahnungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKontoauszügeErfassen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemÜberweisungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBuchungsÜbersicht = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemStatistik = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemAufträge = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemGeschäftsbuch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemJahresendstatistik = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNachkalkulationsübersicht = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragslistenberichte = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemAmt = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragsübersicht = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGemarkungsstatistik = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNachbearbeitungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragsbestand = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragseingangskontrolle = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemVerrechnungsliste = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemIndividuelleStatistik = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemExtras = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemVorlagen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDatenpflege = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGEObüroEinstellungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemSystemeinstellungen = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemBenutzerverwaltung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemBenutzerKonfig = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemPasswortÄndern = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemRechtegruppe = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemPersonalverwaltung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAbteilung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemMitarbeiter = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemMitarbeitergruppe = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStundensatz = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTagegeldtarif = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTätigkeitsart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTrupp = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemFinanzverwaltung = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemErlösart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKonto = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonBankkennzeichen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKostenstelle = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAbgabeart = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSystemdaten = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemArtikelstamm = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuftragsart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBemerkungsart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemComputer = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemDokumentBemerkung = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDruckart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemFirma = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemFlurstücksinfo = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemFunktion = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemGemarkung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNebekostenart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNebenkostengruppe = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemStatistikKurzname = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTitel = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemVorgangsart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAdresstyp = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemHonorartafel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNamenszusatz = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDienstreiseEinstellungen = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemReiseart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBegründung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBeginnEndeOrt = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAuslagenart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemTerminkalender = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemRessource = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTermingruppe = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemTerminart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemKraftfahrzeug = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemInstrument = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAufgabenStatus = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAufgabenGruppe = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAufragsübersichtAnsicht = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemExterneProgramme = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemZusätzlicheAdressdaten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemZusätzlicheAuftragsdaten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemZusätzlicheMitarbeiterdaten = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemLogEinträge = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemErinnerungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAnpassen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemBenutzereinstellungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemSchnellzugriff = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemSkin = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemFenster = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAlleFensterAndocken = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemAlleFensterSchließen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemVorherigesFenster = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemNächstesFenster = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemGeöffneteFenster = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItemHilfe = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemHilfe = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemHilfeAssistent = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAnleitung = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStartseite = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateSuche = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemLizenzAktualisieren = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemÜberGEObüro = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemSuportinfo = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemHotline = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMailSysteminformation = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFernwartung = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonItemProcessMonitor = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSystemanalyse = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLizenzbestimmungen = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItemSchnellStart = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barBookmarks = new DevExpress.XtraBars.Bar();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection16_16 = new DevExpress.Utils.ImageCollection(this.components);
            this.barItemAktiveErinnerungen = new DevExpress.XtraBars.BarLargeButtonItem();
            this.popupMenuAktiveErinnerung = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barEditItemLogo = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemPictureEditLogo = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.imageCollection32_32 = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.modulExtender = new VELVORA.GEObüro.Windows.Forms.Components.BarItemLizenzControllerExtender();
            this.barItemExtender = new VELVORA.GEObüro.Windows.Forms.Controls.BarItemExtender();
            this.dockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.spinEditBookmarkPriorität = new DevExpress.XtraEditors.SpinEdit();
            this.simpleButtonBookmarkDelete = new DevExpress.XtraEditors.SimpleButton();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.taskbarAssistant1 = new DevExpress.Utils.Taskbar.TaskbarAssistant();
            this.jumpListCategoryAufträge = new DevExpress.Utils.Taskbar.JumpListCategory();
            this.jumpListCategoryAdressen = new DevExpress.Utils.Taskbar.JumpListCategory();
            this.jumpListItemTaskNeuerAuftrag = new DevExpress.Utils.Taskbar.JumpListItemTask();
            this.jumpListItemTaskNeueAdresse = new DevExpress.Utils.Taskbar.JumpListItemTask();
            this.backgroundWorkerDokumentMonitor = new System.ComponentModel.BackgroundWorker();
            this.alertControlForMessage = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.adornerUIManager1 = new DevExpress.Utils.VisualEffects.AdornerUIManager(this.components);
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection16_16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuAktiveErinnerung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEditLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection32_32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            this.popupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditBookmarkPriorität.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adornerUIManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.barBookmarks});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories6"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories7"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories8"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories9"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories10"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories11"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories12")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection16_16;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItemGEObüro,
            this.barSubItemAuftrag,
            this.barSubItemAdresse,
            this.barSubItemVorgang,
            this.barSubItemTagebuch,
            this.barSubItemRechnung,
            this.barSubItemStatistik,
            this.barSubItemExtras,
            this.barSubItemFenster,
            this.barSubItemHilfe,
            this.barSubItemDrucken,
            this.barSubItemImport,
            this.barSubItemExport,
            this.barButtonItemBenutzer,
            this.barButtonItemBeenden,
            this.barButtonItemSuche,
            this.barButtonItemDruckauftragEdieren,
            this.barButtonItemDruckenNächstesDokument,
            this.barButtonItemSofortDruckenModus,
            this.barButtonItemDruckenAlleDokumente,
            this.barButtonItemDruckliste,
            this.barButtonItemDBImport,
            this.barButtonItemGemarkungen,
            this.barButtonItemLänderdaten,
            this.barButtonItemImportAbrechnungsmodul,
            this.barButtonItemImportBlz,
            this.barButtonItemDBExport,
            this.barButtonItemExportAbrechnungsmodule,
            this.barButtonItemAuftragBearbeiten,
            this.barButtonItemSucheAuftrag,
            this.barButtonItemAuftragsliste,
            this.barButtonItemProjekt,
            this.barButtonItemAktenbegleitblatt,
            this.barButtonItemAuftragSchriftverkehr,
            this.barButtonItemSerienbreife,
            this.barButtonItemNachkalkulation,
            this.barSubItemTechnischeDaten,
            this.barButtonItemNebenkostenEingeben,
            this.barButtonItemAktenfinder,
            this.barButtonItemAdresseBearbeiten,
            this.barButtonItemSucheAdresse,
            this.barButtonItemAdressliste,
            this.barButtonItemAdressSchriftverkehr,
            this.barButtonItemTelefonbuch,
            this.barButtonItemAdressDublettensuche,
            this.barButtonItemOutlookSync,
            this.barButtonItemVorgangBearbeiten,
            this.barButtonItemGrenztermine,
            this.barButtonItemTerminplan,
            this.barButtonItemAdresslisteZuVorgängen,
            this.barButtonItemLaufzeiten,
            this.barButtonItemTagebuchBearbeiten,
            this.barButtonItemTruppEingeben,
            this.barButtonItemSucheTagebuch,
            this.barButtonItemTagebücherLöschen,
            this.barButtonItemTagegeldbescheinigung,
            this.barButtonItemPersonalmonatsliste,
            this.barButtonItemStundennachweis,
            this.barButtonItemStundenliste,
            this.barButtonItemTagebuchübersicht,
            this.barButtonItemÜberstundenAusbezahlen,
            this.barButtonItemTagebuchdifferenzen,
            this.barButtonItemKurzarbeitübersicht,
            this.barButtonItemAbgleich,
            this.barButtonItemLohndatenExportieren,
            this.barButtonItemTerminkalender,
            this.barButtonItemStundenübersicht,
            this.barSubItemDienstreise,
            this.barButtonItemDienstreiseBearbeiten,
            this.barButtonItemDienstplan,
            this.barButtonItemDienstreiseliste,
            this.barButtonItemReisekosten,
            this.barButtonItemKfzEinsatz,
            this.barButtonItemAußendiensttage,
            this.barButtonItemPkwKm,
            this.barButtonItemExterneRechnung,
            this.barButtonItemAbrechnungsmodule,
            this.barButtonItemRechnungAnzeigen,
            this.barButtonItemSucheRechnung,
            this.barButtonItemStornierung,
            this.barButtonItemVorschussanforderung,
            this.barButtonItemForderungsliste,
            this.barButtonItemFälligkeitsliste,
            this.barButtonItemAuslagenliste,
            this.barButtonItemRechnungsbuch,
            this.barButtonItemUmsatzstatistik,
            this.barButtonItemMahnungen,
            this.barButtonItemKontoauszügeErfassen,
            this.barButtonItemVorlagen,
            this.barButtonItemDatenpflege,
            this.barButtonItemGEObüroEinstellungen,
            this.barButtonItemZusätzlicheAuftragsdaten,
            this.barButtonItemZusätzlicheAdressdaten,
            this.barSubItemSystemeinstellungen,
            this.barButtonItemZusätzlicheMitarbeiterdaten,
            this.barSubItemExterneProgramme,
            this.barButtonItemLogEinträge,
            this.barButtonItemErinnerungen,
            this.barButtonItemAnpassen,
            this.barButtonItemBenutzereinstellungen,
            this.barSubItemBenutzerverwaltung,
            this.barSubItemPersonalverwaltung,
            this.barSubItemFinanzverwaltung,
            this.barSubItemSystemdaten,
            this.barSubItemDienstreiseEinstellungen,
            this.barSubItemTerminkalender,
            this.barButtonItemBenutzerKonfig,
            this.barButtonItemPasswortÄndern,
            this.barButtonItemRechtegruppe,
            this.barButtonItemAbteilung,
            this.barButtonItemMitarbeiter,
            this.barButtonItemMitarbeitergruppe,
            this.barButtonItemTagegeldtarif,
            this.barButtonItemTätigkeitsart,
            this.barButtonItemTrupp,
            this.barButtonItemErlösart,
            this.barButtonItemKonto,
            this.barButtonItemAdresstyp,
            this.barButtonItemArtikelstamm,
            this.barButtonItemAuftragsart,
            this.barButtonItemBemerkungsart,
            this.barButtonItemComputer,
            this.barButtonItemDruckart,
            this.barButtonItemFirma,
            this.barButtonItemFunktion,
            this.barButtonItemGemarkung,
            this.barButtonItemNebekostenart,
            this.barButtonItemNebenkostengruppe,
            this.barButtonItemTitel,
            this.barButtonItemVorgangsart,
            this.barButtonItemStatistikKurzname,
            this.barButtonItemReiseart,
            this.barButtonItemBegründung,
            this.barButtonItemBeginnEndeOrt,
            this.barButtonItemAuslagenart,
            this.barButtonItemRessource,
            this.barButtonItemTermingruppe,
            this.barButtonItemTerminart,
            this.barButtonItemKraftfahrzeug,
            this.barButtonItemInstrument,
            this.barSubItemAufträge,
            this.barSubItemIndividuelleStatistik,
            this.barButtonItemAlleFensterSchließen,
            this.barButtonItemVorherigesFenster,
            this.barButtonItemNächstesFenster,
            this.barButtonItemHilfe,
            this.barButtonItemÜberGEObüro,
            this.barButtonItemSuportinfo,
            this.barEditItemAuftragsfilter,
            this.barEditItemFirma,
            this.barEditItemDruckjobs,
            this.barButtonItemGeschäftsbuch,
            this.barButtonItemNachkalkulationsübersicht,
            this.barButtonItemAuftragslistenberichte,
            this.barButtonItemAuftragsübersicht,
            this.barButtonItemGemarkungsstatistik,
            this.barButtonItemNachbearbeitungen,
            this.barButtonItemAuftragsbestand,
            this.barButtonItemAuftragseingangskontrolle,
            this.barButtonItemVerrechnungsliste,
            this.barButtonItemJahresendstatistik,
            this.barButtonItemStechuhr,
            this.barButtonItemSucheVorgang,
            this.barButtonItemGemarkungsExport,
            this.barButtonItemFernwartung,
            this.barButtonItemÜberweisungen,
            this.barButtonItemKostenstelle,
            this.barButtonItemAufgabenliste,
            this.barButtonItemEinsatzplanung,
            this.barSubItemPlanung,
            this.barButtonItemSucheTermin,
            this.barButtonItemUpdateSuche,
            this.barButtonItem1,
            this.barSubItemSkin,
            this.barButtonItemStundensatz,
            this.barButtonItemHonorartafel,
            this.barLargeButtonBankkennzeichen,
            this.barButtonItemOutlookTerminSync,
            this.barEditItemSchnellStart,
            this.barButtonItemExportDatenbankDokumente,
            this.barButtonItemImportZipDokumente,
            this.barButtonItem2,
            this.barLargeButtonItemLizenzAktualisieren,
            this.barButtonItemProcessMonitor,
            this.barButtonItemMailSysteminformation,
            this.barButtonItemSystemanalyse,
            this.barLargeButtonItemAmt,
            this.barButtonItemStartseite,
            this.barLargeButtonItemSchnellzugriff,
            this.barButtonItemAnleitung,
            this.barButtonItemDokumentBemerkung,
            this.barButtonItemDokumentänderungen,
            this.barSubItemDokumenteInBearbeitung,
            this.barButtonItemDokumentMonitor,
            this.barButtonItemNamenszusatz,
            this.barButtonItemAbgabeart,
            this.barButtonItemBuchungsÜbersicht,
            this.barButtonItemLizenzbestimmungen,
            this.barCheckItemArchivAktiv,
            this.barButtonItemKostatWeb,
            this.barButtonItemFeedback,
            this.barButtonItemAufgabenStatus,
            this.barButtonItemAufgabenGruppe,
            this.barButtonItemAufgaben,
            this.barButtonItemAuftragsbrett,
            this.barItemAktiveErinnerungen,
            this.barButtonItemAufragsübersichtAnsicht,
            this.barButtonItemHotline,
            this.barLargeButtonItemGeöffneteFenster,
            this.barButtonItemHilfeAssistent,
            this.barLargeButtonItemAuskunft,
            this.barLargeButtonItemFlurstücksinfo,
            this.barButtonItemAlleFensterAndocken,
            this.barEditItemLogo});
            this.barManager1.LargeImages = this.imageCollection32_32;
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 257;
            this.barManager1.OptionsLayout.LayoutVersion = "11";
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2,
            this.repositoryItemImageComboBox3,
            this.repositoryItemImageComboBox4,
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEditLogo});
            this.barManager1.ShowFullMenus = true;
            this.barManager1.ShowFullMenusAfterDelay = false;
            this.barManager1.ToolTipController = this.toolTipController1;
            this.barManager1.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.barManager1_HighlightedLinkChanged);
            this.barManager1.ShowToolbarsContextMenu += new DevExpress.XtraBars.ShowToolbarsContextMenuEventHandler(this.barManager1_ShowToolbarsContextMenu);
            this.barManager1.LayoutUpgrade += new DevExpress.Utils.LayoutUpgradeEventHandler(this.barManager1_LayoutUpgrade);
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.FloatLocation = new System.Drawing.Point(48, 183);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAuftragBearbeiten, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAdresseBearbeiten),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSuche),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItemAuftragsfilter, "", true, true, true, 192),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItemDruckjobs, "", false, true, true, 201),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckauftragEdieren),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckenNächstesDokument),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItemFirma, "", false, true, true, 145)});
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barButtonItemAuftragBearbeiten
            // 
            resources.ApplyResources(this.barButtonItemAuftragBearbeiten, "barButtonItemAuftragBearbeiten");
            this.barButtonItemAuftragBearbeiten.CategoryGuid = new System.Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
            this.barButtonItemAuftragBearbeiten.Id = 44;
            this.barButtonItemAuftragBearbeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragBearbeiten.ImageOptions.ImageIndex")));
            this.barButtonItemAuftragBearbeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragBearbeiten.ImageOptions.LargeImageIndex")));
            this.barButtonItemAuftragBearbeiten.Name = "barButtonItemAuftragBearbeiten";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAuftragBearbeiten, "Auftrag bearbeiten");
            this.barButtonItemAuftragBearbeiten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemAdresseBearbeiten
            // 
            resources.ApplyResources(this.barButtonItemAdresseBearbeiten, "barButtonItemAdresseBearbeiten");
            this.barButtonItemAdresseBearbeiten.CategoryGuid = new System.Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
            this.barButtonItemAdresseBearbeiten.Id = 55;
            this.barButtonItemAdresseBearbeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdresseBearbeiten.ImageOptions.ImageIndex")));
            this.barButtonItemAdresseBearbeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdresseBearbeiten.ImageOptions.LargeImageIndex")));
            this.barButtonItemAdresseBearbeiten.Name = "barButtonItemAdresseBearbeiten";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAdresseBearbeiten, "Adresse bearbeiten");
            this.barButtonItemAdresseBearbeiten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemSuche
            // 
            resources.ApplyResources(this.barButtonItemSuche, "barButtonItemSuche");
            this.barButtonItemSuche.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemSuche.Id = 21;
            this.barButtonItemSuche.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSuche.ImageOptions.ImageIndex")));
            this.barButtonItemSuche.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSuche.ImageOptions.LargeImageIndex")));
            this.barButtonItemSuche.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control))));
            this.barButtonItemSuche.Name = "barButtonItemSuche";
            this.modulExtender.SetNavigatorName(this.barButtonItemSuche, "Suche");
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemSuche, "Suche");
            this.barButtonItemSuche.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSuche_ItemClick);
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.CategoryGuid = new System.Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            this.barButtonItem1.Id = 210;
            this.barButtonItem1.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItem1.ImageOptions.ImageIndex")));
            this.barButtonItem1.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem1.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItem1, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSMC});
            this.barButtonItem1.Name = "barButtonItem1";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItem1, "ManagementCockpit");
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barEditItemAuftragsfilter
            // 
            resources.ApplyResources(this.barEditItemAuftragsfilter, "barEditItemAuftragsfilter");
            this.barEditItemAuftragsfilter.CategoryGuid = new System.Guid("457e9d64-457a-4216-b83c-73f730bcbfde");
            this.barEditItemAuftragsfilter.Edit = this.repositoryItemImageComboBox1;
            this.barEditItemAuftragsfilter.Id = 175;
            this.barEditItemAuftragsfilter.Name = "barEditItemAuftragsfilter";
            this.barItemExtender.SetWrapperTyp(this.barEditItemAuftragsfilter, VELVORA.GEObüro.Contracts.WrapperTyp.Auftragsfilter);
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.Sorted = true;
            // 
            // barEditItemDruckjobs
            // 
            resources.ApplyResources(this.barEditItemDruckjobs, "barEditItemDruckjobs");
            this.barEditItemDruckjobs.CategoryGuid = new System.Guid("457e9d64-457a-4216-b83c-73f730bcbfde");
            this.barEditItemDruckjobs.Edit = this.repositoryItemImageComboBox4;
            this.barEditItemDruckjobs.Id = 177;
            this.barEditItemDruckjobs.Name = "barEditItemDruckjobs";
            this.barItemExtender.SetWrapperTyp(this.barEditItemDruckjobs, VELVORA.GEObüro.Contracts.WrapperTyp.Druckauftrag);
            // 
            // repositoryItemImageComboBox4
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox4, "repositoryItemImageComboBox4");
            this.repositoryItemImageComboBox4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox4.Buttons"))))});
            this.repositoryItemImageComboBox4.Name = "repositoryItemImageComboBox4";
            // 
            // barButtonItemDruckauftragEdieren
            // 
            resources.ApplyResources(this.barButtonItemDruckauftragEdieren, "barButtonItemDruckauftragEdieren");
            this.barButtonItemDruckauftragEdieren.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemDruckauftragEdieren.Id = 22;
            this.barButtonItemDruckauftragEdieren.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDruckauftragEdieren.ImageOptions.ImageIndex")));
            this.barButtonItemDruckauftragEdieren.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDruckauftragEdieren.ImageOptions.LargeImageIndex")));
            this.barButtonItemDruckauftragEdieren.Name = "barButtonItemDruckauftragEdieren";
            // 
            // barButtonItemDruckenNächstesDokument
            // 
            resources.ApplyResources(this.barButtonItemDruckenNächstesDokument, "barButtonItemDruckenNächstesDokument");
            this.barButtonItemDruckenNächstesDokument.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemDruckenNächstesDokument.Id = 23;
            this.barButtonItemDruckenNächstesDokument.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDruckenNächstesDokument.ImageOptions.ImageIndex")));
            this.barButtonItemDruckenNächstesDokument.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDruckenNächstesDokument.ImageOptions.LargeImageIndex")));
            this.barButtonItemDruckenNächstesDokument.Name = "barButtonItemDruckenNächstesDokument";
            // 
            // barEditItemFirma
            // 
            resources.ApplyResources(this.barEditItemFirma, "barEditItemFirma");
            this.barEditItemFirma.CategoryGuid = new System.Guid("457e9d64-457a-4216-b83c-73f730bcbfde");
            this.barEditItemFirma.Edit = this.repositoryItemImageComboBox3;
            this.barEditItemFirma.Id = 176;
            this.modulExtender.SetLizenz(this.barEditItemFirma, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSMULTIAuftragsRecht});
            this.barEditItemFirma.Name = "barEditItemFirma";
            this.barItemExtender.SetWrapperTyp(this.barEditItemFirma, VELVORA.GEObüro.Contracts.WrapperTyp.Firma);
            // 
            // repositoryItemImageComboBox3
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox3, "repositoryItemImageComboBox3");
            this.repositoryItemImageComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox3.Buttons"))))});
            this.repositoryItemImageComboBox3.Name = "repositoryItemImageComboBox3";
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.FloatLocation = new System.Drawing.Point(46, 113);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItemLogo, "", false, true, true, 81),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemGEObüro),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemAuftrag),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemAdresse),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemVorgang),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemTagebuch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemPlanung),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDienstreise),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemRechnung),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemStatistik),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemExtras),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFenster),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHilfe),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.barEditItemSchnellStart, "", false, true, true, 215)});
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
            // 
            // barSubItemGEObüro
            // 
            resources.ApplyResources(this.barSubItemGEObüro, "barSubItemGEObüro");
            this.barSubItemGEObüro.Id = 0;
            this.barSubItemGEObüro.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemArchivAktiv, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemAuskunft, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSuche),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDrucken, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBenutzer, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBeenden)});
            this.barSubItemGEObüro.Name = "barSubItemGEObüro";
            this.barSubItemGEObüro.GetItemData += new System.EventHandler(this.barSubItemReports_GetItemData);
            // 
            // barCheckItemArchivAktiv
            // 
            resources.ApplyResources(this.barCheckItemArchivAktiv, "barCheckItemArchivAktiv");
            this.barCheckItemArchivAktiv.Id = 241;
            this.modulExtender.SetLizenz(this.barCheckItemArchivAktiv, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSARCHIV});
            this.barCheckItemArchivAktiv.Name = "barCheckItemArchivAktiv";
            // 
            // barLargeButtonItemAuskunft
            // 
            resources.ApplyResources(this.barLargeButtonItemAuskunft, "barLargeButtonItemAuskunft");
            this.barLargeButtonItemAuskunft.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barLargeButtonItemAuskunft.Id = 251;
            this.barLargeButtonItemAuskunft.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonItemAuskunft.ImageOptions.ImageIndex")));
            this.barLargeButtonItemAuskunft.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonItemAuskunft.ImageOptions.LargeImageIndex")));
            this.barLargeButtonItemAuskunft.Name = "barLargeButtonItemAuskunft";
            this.modulExtender.SetZugriffsrechtName(this.barLargeButtonItemAuskunft, "Auskunft");
            this.barLargeButtonItemAuskunft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barSubItemDrucken
            // 
            resources.ApplyResources(this.barSubItemDrucken, "barSubItemDrucken");
            this.barSubItemDrucken.Id = 16;
            this.barSubItemDrucken.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckauftragEdieren),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckenNächstesDokument),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSofortDruckenModus),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckenAlleDokumente),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDruckliste)});
            this.barSubItemDrucken.Name = "barSubItemDrucken";
            // 
            // barButtonItemSofortDruckenModus
            // 
            resources.ApplyResources(this.barButtonItemSofortDruckenModus, "barButtonItemSofortDruckenModus");
            this.barButtonItemSofortDruckenModus.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemSofortDruckenModus.Id = 24;
            this.barButtonItemSofortDruckenModus.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSofortDruckenModus.ImageOptions.ImageIndex")));
            this.barButtonItemSofortDruckenModus.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSofortDruckenModus.ImageOptions.LargeImageIndex")));
            this.barButtonItemSofortDruckenModus.Name = "barButtonItemSofortDruckenModus";
            this.barButtonItemSofortDruckenModus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSofortDruckenModus_ItemClick);
            // 
            // barButtonItemDruckenAlleDokumente
            // 
            resources.ApplyResources(this.barButtonItemDruckenAlleDokumente, "barButtonItemDruckenAlleDokumente");
            this.barButtonItemDruckenAlleDokumente.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemDruckenAlleDokumente.Id = 25;
            this.barButtonItemDruckenAlleDokumente.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDruckenAlleDokumente.ImageOptions.ImageIndex")));
            this.barButtonItemDruckenAlleDokumente.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDruckenAlleDokumente.ImageOptions.LargeImageIndex")));
            this.barButtonItemDruckenAlleDokumente.Name = "barButtonItemDruckenAlleDokumente";
            // 
            // barButtonItemDruckliste
            // 
            resources.ApplyResources(this.barButtonItemDruckliste, "barButtonItemDruckliste");
            this.barButtonItemDruckliste.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemDruckliste.Id = 26;
            this.barButtonItemDruckliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDruckliste.ImageOptions.ImageIndex")));
            this.barButtonItemDruckliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDruckliste.ImageOptions.LargeImageIndex")));
            this.barButtonItemDruckliste.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control))));
            this.barButtonItemDruckliste.Name = "barButtonItemDruckliste";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemDruckliste, "Druckliste");
            this.barButtonItemDruckliste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barSubItemImport
            // 
            resources.ApplyResources(this.barSubItemImport, "barSubItemImport");
            this.barSubItemImport.Id = 17;
            this.barSubItemImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDBImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemGemarkungen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLänderdaten),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportAbrechnungsmodul),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportBlz),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportZipDokumente)});
            this.barSubItemImport.Name = "barSubItemImport";
            // 
            // barButtonItemDBImport
            // 
            resources.ApplyResources(this.barButtonItemDBImport, "barButtonItemDBImport");
            this.barButtonItemDBImport.CategoryGuid = new System.Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
            this.barButtonItemDBImport.Id = 27;
            this.barButtonItemDBImport.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDBImport.ImageOptions.ImageIndex")));
            this.barButtonItemDBImport.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDBImport.ImageOptions.LargeImageIndex")));
            this.barButtonItemDBImport.Name = "barButtonItemDBImport";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemDBImport, "DB Import");
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
            this.InitializeComponentPart7();
            this.InitializeComponentPart8();
        }
    }
}
