/*
 * Configures the main form's menu: submenu link order, plus resource texts, images, ids, license
 * modules, access-right names and click handlers for entries.
 */
namespace VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
{
    #region InitializeComponentPart2

    /// <summary>
    /// In LinkPersistInfo, a true second argument starts a new group.
    /// </summary>
    private void InitializeComponentPart2()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(GEObüroMain));
        barButtonItemDBImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemDBImport_ItemClick);
        resources.ApplyResources(barButtonItemGemarkungen, "barButtonItemGemarkungen");
        barButtonItemGemarkungen.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemGemarkungen.Id = 28;
        barButtonItemGemarkungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungen.ImageOptions.ImageIndex")));
        barButtonItemGemarkungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungen.ImageOptions.LargeImageIndex")));
        barButtonItemGemarkungen.Name = "barButtonItemGemarkungen";
        modulExtender.SetZugriffsrechtName(barButtonItemGemarkungen, "Import");
        barButtonItemGemarkungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemGemarkungen_ItemClick);
        resources.ApplyResources(barButtonItemLänderdaten, "barButtonItemLänderdaten");
        barButtonItemLänderdaten.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemLänderdaten.Id = 29;
        barButtonItemLänderdaten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemLänderdaten.ImageOptions.ImageIndex")));
        barButtonItemLänderdaten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemLänderdaten.ImageOptions.LargeImageIndex")));
        barButtonItemLänderdaten.Name = "barButtonItemLänderdaten";
        modulExtender.SetZugriffsrechtName(barButtonItemLänderdaten, "Import");
        barButtonItemLänderdaten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemLänderdaten_ItemClick);
        resources.ApplyResources(barButtonItemImportAbrechnungsmodul, "barButtonItemImportAbrechnungsmodul");
        barButtonItemImportAbrechnungsmodul.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemImportAbrechnungsmodul.Id = 30;
        barButtonItemImportAbrechnungsmodul.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemImportAbrechnungsmodul.ImageOptions.ImageIndex")));
        barButtonItemImportAbrechnungsmodul.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemImportAbrechnungsmodul.ImageOptions.LargeImageIndex")));
        barButtonItemImportAbrechnungsmodul.Name = "barButtonItemImportAbrechnungsmodul";
        modulExtender.SetZugriffsrechtName(barButtonItemImportAbrechnungsmodul, "Import");
        barButtonItemImportAbrechnungsmodul.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemImportAbrechnungsmodul_ItemClick);
        resources.ApplyResources(barButtonItemImportBlz, "barButtonItemImportBlz");
        barButtonItemImportBlz.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemImportBlz.Id = 191;
        barButtonItemImportBlz.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemImportBlz.ImageOptions.ImageIndex")));
        barButtonItemImportBlz.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemImportBlz.ImageOptions.LargeImageIndex")));
        barButtonItemImportBlz.Name = "barButtonItemImportBlz";
        modulExtender.SetZugriffsrechtName(barButtonItemImportBlz, "Import");
        barButtonItemImportBlz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemImportBlz_ItemClick);
        resources.ApplyResources(barButtonItemImportZipDokumente, "barButtonItemImportZipDokumente");
        barButtonItemImportZipDokumente.Id = 220;
        barButtonItemImportZipDokumente.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemImportZipDokumente.ImageOptions.ImageIndex")));
        barButtonItemImportZipDokumente.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemImportZipDokumente.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemImportZipDokumente, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSGRUND,
            Components.LizenzControllerExtender.Modul.BSDOKU});
        barButtonItemImportZipDokumente.Name = "barButtonItemImportZipDokumente";
        modulExtender.SetZugriffsrechtName(barButtonItemImportZipDokumente, "Import");
        barButtonItemImportZipDokumente.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemImportZipDokumente_ItemClick);
        // 
        // barSubItemExport
        // 
        resources.ApplyResources(barSubItemExport, "barSubItemExport");
        barSubItemExport.Id = 18;
        barSubItemExport.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemDBExport),
            new LinkPersistInfo(barButtonItemExportAbrechnungsmodule),
            new LinkPersistInfo(barButtonItemGemarkungsExport),
            new LinkPersistInfo(barButtonItemExportDatenbankDokumente)});
        barSubItemExport.Name = "barSubItemExport";
        resources.ApplyResources(barButtonItemDBExport, "barButtonItemDBExport");
        barButtonItemDBExport.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemDBExport.Id = 31;
        barButtonItemDBExport.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDBExport.ImageOptions.ImageIndex")));
        barButtonItemDBExport.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDBExport.ImageOptions.LargeImageIndex")));
        barButtonItemDBExport.Name = "barButtonItemDBExport";
        modulExtender.SetZugriffsrechtName(barButtonItemDBExport, "DB Export");
        barButtonItemDBExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemDBExport_ItemClick);
        resources.ApplyResources(barButtonItemExportAbrechnungsmodule, "barButtonItemExportAbrechnungsmodule");
        barButtonItemExportAbrechnungsmodule.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemExportAbrechnungsmodule.Id = 32;
        barButtonItemExportAbrechnungsmodule.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemExportAbrechnungsmodule.ImageOptions.ImageIndex")));
        barButtonItemExportAbrechnungsmodule.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemExportAbrechnungsmodule.ImageOptions.LargeImageIndex")));
        barButtonItemExportAbrechnungsmodule.Name = "barButtonItemExportAbrechnungsmodule";
        modulExtender.SetZugriffsrechtName(barButtonItemExportAbrechnungsmodule, "Export");
        barButtonItemExportAbrechnungsmodule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemExportAbrechnungsmodule_ItemClick);
        resources.ApplyResources(barButtonItemGemarkungsExport, "barButtonItemGemarkungsExport");
        barButtonItemGemarkungsExport.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemGemarkungsExport.Id = 192;
        barButtonItemGemarkungsExport.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungsExport.ImageOptions.ImageIndex")));
        barButtonItemGemarkungsExport.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungsExport.ImageOptions.LargeImageIndex")));
        barButtonItemGemarkungsExport.Name = "barButtonItemGemarkungsExport";
        modulExtender.SetZugriffsrechtName(barButtonItemGemarkungsExport, "Export");
        barButtonItemGemarkungsExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemGemarkungenExport_ItemClick);
        resources.ApplyResources(barButtonItemExportDatenbankDokumente, "barButtonItemExportDatenbankDokumente");
        barButtonItemExportDatenbankDokumente.Id = 219;
        barButtonItemExportDatenbankDokumente.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemExportDatenbankDokumente.ImageOptions.ImageIndex")));
        barButtonItemExportDatenbankDokumente.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemExportDatenbankDokumente.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemExportDatenbankDokumente, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSGRUND,
            Components.LizenzControllerExtender.Modul.BSDOKU});
        barButtonItemExportDatenbankDokumente.Name = "barButtonItemExportDatenbankDokumente";
        modulExtender.SetZugriffsrechtName(barButtonItemExportDatenbankDokumente, "Export");
        barButtonItemExportDatenbankDokumente.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemFilestreamArchive_ItemClick);
        // 
        // barButtonItemBenutzer
        // 
        resources.ApplyResources(barButtonItemBenutzer, "barButtonItemBenutzer");
        barButtonItemBenutzer.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemBenutzer.Id = 19;
        barButtonItemBenutzer.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBenutzer.ImageOptions.ImageIndex")));
        barButtonItemBenutzer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBenutzer.ImageOptions.LargeImageIndex")));
        barButtonItemBenutzer.Name = "barButtonItemBenutzer";
        modulExtender.SetZugriffsrechtName(barButtonItemBenutzer, "Benutzer abmelden");
        barButtonItemBenutzer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemBenutzer_ItemClick);
        // 
        // barButtonItemBeenden
        // 
        resources.ApplyResources(barButtonItemBeenden, "barButtonItemBeenden");
        barButtonItemBeenden.CategoryGuid = new Guid("38b89099-72dc-42f1-8501-e7db2ca520c2");
        barButtonItemBeenden.Id = 20;
        barButtonItemBeenden.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBeenden.ImageOptions.ImageIndex")));
        barButtonItemBeenden.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBeenden.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemBeenden, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.FREE});
        barButtonItemBeenden.Name = "barButtonItemBeenden";
        barButtonItemBeenden.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemBeenden_ItemClick);
        // 
        // barSubItemAuftrag
        // 
        resources.ApplyResources(barSubItemAuftrag, "barSubItemAuftrag");
        barSubItemAuftrag.Id = 2;
        barSubItemAuftrag.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemAuftragBearbeiten),
            new LinkPersistInfo(barButtonItemSucheAuftrag),
            new LinkPersistInfo(barButtonItemAuftragsliste),
            new LinkPersistInfo(barButtonItemProjekt),
            new LinkPersistInfo(barButtonItemAktenbegleitblatt, true),
            new LinkPersistInfo(barButtonItemAuftragSchriftverkehr),
            new LinkPersistInfo( barButtonItemSerienbreife),
            new LinkPersistInfo(barSubItemTechnischeDaten),
            new LinkPersistInfo(barButtonItemNachkalkulation),
            new LinkPersistInfo(barButtonItemNebenkostenEingeben),
            new LinkPersistInfo(barButtonItemAktenfinder),
            new LinkPersistInfo(barButtonItemAuftragsbrett)
        });
        barSubItemAuftrag.Name = "barSubItemAuftrag";
        barSubItemAuftrag.GetItemData += new EventHandler(barSubItemReports_GetItemData);
        // 
        // barButtonItemSucheAuftrag
        // 
        resources.ApplyResources(barButtonItemSucheAuftrag, "barButtonItemSucheAuftrag");
        barButtonItemSucheAuftrag.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemSucheAuftrag.Id = 45;
        barButtonItemSucheAuftrag.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheAuftrag.ImageOptions.ImageIndex")));
        barButtonItemSucheAuftrag.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheAuftrag.ImageOptions.LargeImageIndex")));
        barButtonItemSucheAuftrag.Name = "barButtonItemSucheAuftrag";
        modulExtender.SetNavigatorName(barButtonItemSucheAuftrag, "Suche");
        modulExtender.SetZugriffsrechtName(barButtonItemSucheAuftrag, "Suche Auftrag");
        barButtonItemSucheAuftrag.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemSuche_ItemClick);
        // 
        // barButtonItemAuftragsliste
        // 
        resources.ApplyResources(barButtonItemAuftragsliste, "barButtonItemAuftragsliste");
        barButtonItemAuftragsliste.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemAuftragsliste.Id = 46;
        barButtonItemAuftragsliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsliste.ImageOptions.ImageIndex")));
        barButtonItemAuftragsliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsliste.ImageOptions.LargeImageIndex")));
        barButtonItemAuftragsliste.Name = "barButtonItemAuftragsliste";
        modulExtender.SetZugriffsrechtName(barButtonItemAuftragsliste, "Auftragsliste");
        barButtonItemAuftragsliste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(doSelect_ItemClick);
        // 
        // barButtonItemProjekt
        // 
        resources.ApplyResources(barButtonItemProjekt, "barButtonItemProjekt");
        barButtonItemProjekt.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemProjekt.Id = 47;
        barButtonItemProjekt.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemProjekt.ImageOptions.ImageIndex")));
        barButtonItemProjekt.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemProjekt.ImageOptions.LargeImageIndex")));
        barButtonItemProjekt.Name = "barButtonItemProjekt";
        modulExtender.SetZugriffsrechtName(barButtonItemProjekt, "Projekt");
        barButtonItemProjekt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(doSelect_ItemClick);
        // 
        // barButtonItemAktenbegleitblatt
        // 
        resources.ApplyResources(barButtonItemAktenbegleitblatt, "barButtonItemAktenbegleitblatt");
        barButtonItemAktenbegleitblatt.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemAktenbegleitblatt.Id = 48;
        barButtonItemAktenbegleitblatt.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAktenbegleitblatt.ImageOptions.ImageIndex")));
        barButtonItemAktenbegleitblatt.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAktenbegleitblatt.ImageOptions.LargeImageIndex")));
        barButtonItemAktenbegleitblatt.Name = "barButtonItemAktenbegleitblatt";
        modulExtender.SetNavigatorName(barButtonItemAktenbegleitblatt, "Auftrag");
        modulExtender.SetZugriffsrechtName(barButtonItemAktenbegleitblatt, "Aktenbegleitblatt");
        barButtonItemAktenbegleitblatt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAuftragSchriftverkehr
        // 
        resources.ApplyResources(barButtonItemAuftragSchriftverkehr, "barButtonItemAuftragSchriftverkehr");
        barButtonItemAuftragSchriftverkehr.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemAuftragSchriftverkehr.Id = 49;
        barButtonItemAuftragSchriftverkehr.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragSchriftverkehr.ImageOptions.ImageIndex")));
        barButtonItemAuftragSchriftverkehr.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragSchriftverkehr.ImageOptions.LargeImageIndex")));
        barButtonItemAuftragSchriftverkehr.Name = "barButtonItemAuftragSchriftverkehr";
        modulExtender.SetNavigatorName(barButtonItemAuftragSchriftverkehr, "Auftrag");
        modulExtender.SetZugriffsrechtName(barButtonItemAuftragSchriftverkehr, "Schriftverkehr");
        barButtonItemAuftragSchriftverkehr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemSerienbreife
        // 
        resources.ApplyResources(barButtonItemSerienbreife, "barButtonItemSerienbreife");
        barButtonItemSerienbreife.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemSerienbreife.Id = 50;
        barButtonItemSerienbreife.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSerienbreife.ImageOptions.ImageIndex")));
        barButtonItemSerienbreife.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSerienbreife.ImageOptions.LargeImageIndex")));
        barButtonItemSerienbreife.Name = "barButtonItemSerienbreife";
        modulExtender.SetZugriffsrechtName(barButtonItemSerienbreife, "Serienbriefe");
        barButtonItemSerienbreife.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barSubItemTechnischeDaten
        // 
        barSubItemTechnischeDaten.AllowSerializeChildren = DevExpress.Utils.DefaultBoolean.False;
        resources.ApplyResources(barSubItemTechnischeDaten, "barSubItemTechnischeDaten");
        barSubItemTechnischeDaten.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barSubItemTechnischeDaten.Id = 52;
        barSubItemTechnischeDaten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barSubItemTechnischeDaten.ImageOptions.ImageIndex")));
        barSubItemTechnischeDaten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barSubItemTechnischeDaten.ImageOptions.LargeImageIndex")));
        barSubItemTechnischeDaten.Name = "barSubItemTechnischeDaten";
        barItemExtender.SetWrapperTyp(barSubItemTechnischeDaten, Contracts.WrapperTyp.TechnischeDaten);
        // 
        // barButtonItemNachkalkulation
        // 
        resources.ApplyResources(barButtonItemNachkalkulation, "barButtonItemNachkalkulation");
        barButtonItemNachkalkulation.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemNachkalkulation.Id = 51;
        barButtonItemNachkalkulation.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNachkalkulation.ImageOptions.ImageIndex")));
        barButtonItemNachkalkulation.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNachkalkulation.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemNachkalkulation, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
        barButtonItemNachkalkulation.Name = "barButtonItemNachkalkulation";
        modulExtender.SetNavigatorName(barButtonItemNachkalkulation, "Auftrag");
        modulExtender.SetZugriffsrechtName(barButtonItemNachkalkulation, "Nachkalkulation");
        barButtonItemNachkalkulation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemNebenkostenEingeben
        // 
        resources.ApplyResources(barButtonItemNebenkostenEingeben, "barButtonItemNebenkostenEingeben");
        barButtonItemNebenkostenEingeben.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemNebenkostenEingeben.Id = 53;
        barButtonItemNebenkostenEingeben.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNebenkostenEingeben.ImageOptions.ImageIndex")));
        barButtonItemNebenkostenEingeben.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNebenkostenEingeben.ImageOptions.LargeImageIndex")));
        barButtonItemNebenkostenEingeben.Name = "barButtonItemNebenkostenEingeben";
        modulExtender.SetZugriffsrechtName(barButtonItemNebenkostenEingeben, "Nebenkosten");
        barButtonItemNebenkostenEingeben.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAktenfinder
        // 
        resources.ApplyResources(barButtonItemAktenfinder, "barButtonItemAktenfinder");
        barButtonItemAktenfinder.CategoryGuid = new Guid("afd7b624-2ed6-4c35-8fb5-69263584d16f");
        barButtonItemAktenfinder.Id = 54;
        barButtonItemAktenfinder.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAktenfinder.ImageOptions.ImageIndex")));
        barButtonItemAktenfinder.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAktenfinder.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemAktenfinder, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSAKTE});
        barButtonItemAktenfinder.Name = "barButtonItemAktenfinder";
        modulExtender.SetNavigatorName(barButtonItemAktenfinder, "Auftrag");
        modulExtender.SetZugriffsrechtName(barButtonItemAktenfinder, "Aktenfinder");
        barButtonItemAktenfinder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAuftragsbrett
        // 
        resources.ApplyResources(barButtonItemAuftragsbrett, "barButtonItemAuftragsbrett");
        barButtonItemAuftragsbrett.Id = 247;
        barButtonItemAuftragsbrett.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsbrett.ImageOptions.ImageIndex")));
        barButtonItemAuftragsbrett.ImageOptions.LargeImageKey = resources.GetString("barButtonItemAuftragsbrett.ImageOptions.LargeImageKey");
        barButtonItemAuftragsbrett.Name = "barButtonItemAuftragsbrett";
        modulExtender.SetZugriffsrechtName(barButtonItemAuftragsbrett, "Auftragsboard");
        barButtonItemAuftragsbrett.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barSubItemAdresse
        // 
        resources.ApplyResources(barSubItemAdresse, "barSubItemAdresse");
        barSubItemAdresse.Id = 3;
        barSubItemAdresse.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemAdresseBearbeiten),
            new LinkPersistInfo(barButtonItemSucheAdresse),
            new LinkPersistInfo(barButtonItemAdressliste),
            new LinkPersistInfo(barButtonItemAdressSchriftverkehr, true),
            new LinkPersistInfo(barButtonItemTelefonbuch),
            new LinkPersistInfo(barButtonItemAdressDublettensuche),
            new LinkPersistInfo(barButtonItemOutlookSync)});
        barSubItemAdresse.Name = "barSubItemAdresse";
        barSubItemAdresse.GetItemData += new EventHandler(barSubItemReports_GetItemData);
        // 
        // barButtonItemSucheAdresse
        // 
        resources.ApplyResources(barButtonItemSucheAdresse, "barButtonItemSucheAdresse");
        barButtonItemSucheAdresse.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemSucheAdresse.Id = 56;
        barButtonItemSucheAdresse.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheAdresse.ImageOptions.ImageIndex")));
        barButtonItemSucheAdresse.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheAdresse.ImageOptions.LargeImageIndex")));
        barButtonItemSucheAdresse.Name = "barButtonItemSucheAdresse";
        modulExtender.SetZugriffsrechtName(barButtonItemSucheAdresse, "Suche Adresse");
        barButtonItemSucheAdresse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemSuche_ItemClick);
        // 
        // barButtonItemAdressliste
        // 
        resources.ApplyResources(barButtonItemAdressliste, "barButtonItemAdressliste");
        barButtonItemAdressliste.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemAdressliste.Id = 58;
        barButtonItemAdressliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdressliste.ImageOptions.ImageIndex")));
        barButtonItemAdressliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdressliste.ImageOptions.LargeImageIndex")));
        barButtonItemAdressliste.Name = "barButtonItemAdressliste";
        modulExtender.SetZugriffsrechtName(barButtonItemAdressliste, "Adressliste");
        barButtonItemAdressliste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(doSelect_ItemClick);
        // 
        // barButtonItemAdressSchriftverkehr
        // 
        resources.ApplyResources(barButtonItemAdressSchriftverkehr, "barButtonItemAdressSchriftverkehr");
        barButtonItemAdressSchriftverkehr.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemAdressSchriftverkehr.Id = 59;
        barButtonItemAdressSchriftverkehr.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdressSchriftverkehr.ImageOptions.ImageIndex")));
        barButtonItemAdressSchriftverkehr.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdressSchriftverkehr.ImageOptions.LargeImageIndex")));
        barButtonItemAdressSchriftverkehr.Name = "barButtonItemAdressSchriftverkehr";
        modulExtender.SetNavigatorName(barButtonItemAdressSchriftverkehr, "Adresse");
        modulExtender.SetZugriffsrechtName(barButtonItemAdressSchriftverkehr, "AdressSchriftverkehr");
        barButtonItemAdressSchriftverkehr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemTelefonbuch
        // 
        resources.ApplyResources(barButtonItemTelefonbuch, "barButtonItemTelefonbuch");
        barButtonItemTelefonbuch.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemTelefonbuch.Id = 60;
        barButtonItemTelefonbuch.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTelefonbuch.ImageOptions.ImageIndex")));
        barButtonItemTelefonbuch.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTelefonbuch.ImageOptions.LargeImageIndex")));
        barButtonItemTelefonbuch.Name = "barButtonItemTelefonbuch";
        modulExtender.SetZugriffsrechtName(barButtonItemTelefonbuch, "Telefonbuch");
        barButtonItemTelefonbuch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAdressDublettensuche
        // 
        resources.ApplyResources(barButtonItemAdressDublettensuche, "barButtonItemAdressDublettensuche");
        barButtonItemAdressDublettensuche.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemAdressDublettensuche.Id = 61;
        barButtonItemAdressDublettensuche.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdressDublettensuche.ImageOptions.ImageIndex")));
        barButtonItemAdressDublettensuche.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdressDublettensuche.ImageOptions.LargeImageIndex")));
        barButtonItemAdressDublettensuche.Name = "barButtonItemAdressDublettensuche";
        modulExtender.SetZugriffsrechtName(barButtonItemAdressDublettensuche, "AdressDubletten");
        barButtonItemAdressDublettensuche.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemOutlookSync
        // 
        resources.ApplyResources(barButtonItemOutlookSync, "barButtonItemOutlookSync");
        barButtonItemOutlookSync.CategoryGuid = new Guid("f0037f3d-5382-4c68-8e84-b0775497116a");
        barButtonItemOutlookSync.Id = 62;
        barButtonItemOutlookSync.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemOutlookSync.ImageOptions.ImageIndex")));
        barButtonItemOutlookSync.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemOutlookSync.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemOutlookSync, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSOUT});
        barButtonItemOutlookSync.Name = "barButtonItemOutlookSync";
        modulExtender.SetZugriffsrechtName(barButtonItemOutlookSync, "OutlookSyncForm");
        barButtonItemOutlookSync.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemOutlookSync_ItemClick);
        // 
        // barSubItemVorgang
        // 
        resources.ApplyResources(barSubItemVorgang, "barSubItemVorgang");
        barSubItemVorgang.Id = 4;
        barSubItemVorgang.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemVorgangBearbeiten),
            new LinkPersistInfo(barButtonItemSucheVorgang),
            new LinkPersistInfo(barButtonItemGrenztermine),
            new LinkPersistInfo(barButtonItemTerminplan, true),
            new LinkPersistInfo(barButtonItemAdresslisteZuVorgängen),
            new LinkPersistInfo(barButtonItemLaufzeiten),
            new LinkPersistInfo(barButtonItemAufgabenliste),
            new LinkPersistInfo(barButtonItemDokumentänderungen, true),
            new LinkPersistInfo(barSubItemDokumenteInBearbeitung)});
        barSubItemVorgang.Name = "barSubItemVorgang";
        barSubItemVorgang.GetItemData += new EventHandler(barSubItemReports_GetItemData);
        // 
        // barButtonItemVorgangBearbeiten
        // 
        resources.ApplyResources(barButtonItemVorgangBearbeiten, "barButtonItemVorgangBearbeiten");
        barButtonItemVorgangBearbeiten.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemVorgangBearbeiten.Id = 63;
        barButtonItemVorgangBearbeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVorgangBearbeiten.ImageOptions.ImageIndex")));
        barButtonItemVorgangBearbeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVorgangBearbeiten.ImageOptions.LargeImageIndex")));
        barButtonItemVorgangBearbeiten.Name = "barButtonItemVorgangBearbeiten";
        modulExtender.SetZugriffsrechtName(barButtonItemVorgangBearbeiten, "Vorgang bearbeiten");
        barButtonItemVorgangBearbeiten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemSucheVorgang
        // 
        resources.ApplyResources(barButtonItemSucheVorgang, "barButtonItemSucheVorgang");
        barButtonItemSucheVorgang.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemSucheVorgang.Id = 190;
        barButtonItemSucheVorgang.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheVorgang.ImageOptions.ImageIndex")));
        barButtonItemSucheVorgang.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheVorgang.ImageOptions.LargeImageIndex")));
        barButtonItemSucheVorgang.Name = "barButtonItemSucheVorgang";
        modulExtender.SetZugriffsrechtName(barButtonItemSucheVorgang, "Suche Vorgang");
        barButtonItemSucheVorgang.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemSuche_ItemClick);
        // 
        // barButtonItemGrenztermine
        // 
        resources.ApplyResources(barButtonItemGrenztermine, "barButtonItemGrenztermine");
        barButtonItemGrenztermine.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemGrenztermine.Id = 65;
        barButtonItemGrenztermine.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGrenztermine.ImageOptions.ImageIndex")));
        barButtonItemGrenztermine.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGrenztermine.ImageOptions.LargeImageIndex")));
        barButtonItemGrenztermine.Name = "barButtonItemGrenztermine";
        modulExtender.SetZugriffsrechtName(barButtonItemGrenztermine, "Grenztermine");
        barButtonItemGrenztermine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemTerminplan
        // 
        resources.ApplyResources(barButtonItemTerminplan, "barButtonItemTerminplan");
        barButtonItemTerminplan.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemTerminplan.Id = 66;
        barButtonItemTerminplan.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTerminplan.ImageOptions.ImageIndex")));
        barButtonItemTerminplan.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTerminplan.ImageOptions.LargeImageIndex")));
        barButtonItemTerminplan.Name = "barButtonItemTerminplan";
        modulExtender.SetZugriffsrechtName(barButtonItemTerminplan, "Terminplan");
        barButtonItemTerminplan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAdresslisteZuVorgängen
        // 
        resources.ApplyResources(barButtonItemAdresslisteZuVorgängen, "barButtonItemAdresslisteZuVorgängen");
        barButtonItemAdresslisteZuVorgängen.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemAdresslisteZuVorgängen.Id = 67;
        barButtonItemAdresslisteZuVorgängen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdresslisteZuVorgängen.ImageOptions.ImageIndex")));
        barButtonItemAdresslisteZuVorgängen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdresslisteZuVorgängen.ImageOptions.LargeImageIndex")));
        barButtonItemAdresslisteZuVorgängen.Name = "barButtonItemAdresslisteZuVorgängen";
        modulExtender.SetZugriffsrechtName(barButtonItemAdresslisteZuVorgängen, "VorgangAdressliste");
        barButtonItemAdresslisteZuVorgängen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemLaufzeiten
        // 
        resources.ApplyResources(barButtonItemLaufzeiten, "barButtonItemLaufzeiten");
        barButtonItemLaufzeiten.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemLaufzeiten.Id = 68;
        barButtonItemLaufzeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemLaufzeiten.ImageOptions.ImageIndex")));
        barButtonItemLaufzeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemLaufzeiten.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemLaufzeiten, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSSTAT});
        barButtonItemLaufzeiten.Name = "barButtonItemLaufzeiten";
        modulExtender.SetZugriffsrechtName(barButtonItemLaufzeiten, "Laufzeiten");
        barButtonItemLaufzeiten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemAufgabenliste
        // 
        resources.ApplyResources(barButtonItemAufgabenliste, "barButtonItemAufgabenliste");
        barButtonItemAufgabenliste.CategoryGuid = new Guid("e1309e2b-a2e6-4d9d-812c-657a28c671b7");
        barButtonItemAufgabenliste.Id = 201;
        barButtonItemAufgabenliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAufgabenliste.ImageOptions.ImageIndex")));
        barButtonItemAufgabenliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAufgabenliste.ImageOptions.LargeImageIndex")));
        barButtonItemAufgabenliste.Name = "barButtonItemAufgabenliste";
        modulExtender.SetZugriffsrechtName(barButtonItemAufgabenliste, "AufgabenListe");
        barButtonItemAufgabenliste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemDokumentänderungen
        // 
        resources.ApplyResources(barButtonItemDokumentänderungen, "barButtonItemDokumentänderungen");
        barButtonItemDokumentänderungen.Id = 235;
        barButtonItemDokumentänderungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDokumentänderungen.ImageOptions.ImageIndex")));
        barButtonItemDokumentänderungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDokumentänderungen.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemDokumentänderungen, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSGRUND,
            Components.LizenzControllerExtender.Modul.BSDOKU});
        barButtonItemDokumentänderungen.Name = "barButtonItemDokumentänderungen";
        modulExtender.SetZugriffsrechtName(barButtonItemDokumentänderungen, "DokumentÄnderungsVerlauf");
        barButtonItemDokumentänderungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barSubItemDokumenteInBearbeitung
        // 
        resources.ApplyResources(barSubItemDokumenteInBearbeitung, "barSubItemDokumenteInBearbeitung");
        barSubItemDokumenteInBearbeitung.Id = 234;
        barSubItemDokumenteInBearbeitung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barSubItemDokumenteInBearbeitung.ImageOptions.ImageIndex")));
        barSubItemDokumenteInBearbeitung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barSubItemDokumenteInBearbeitung.ImageOptions.LargeImageIndex")));
        barSubItemDokumenteInBearbeitung.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemDokumentMonitor, true)});
        barSubItemDokumenteInBearbeitung.Name = "barSubItemDokumenteInBearbeitung";
        barItemExtender.SetWrapperTyp(barSubItemDokumenteInBearbeitung, Contracts.WrapperTyp.DokumenteInBearbeitung);
        // 
        // barButtonItemDokumentMonitor
        // 
        resources.ApplyResources(barButtonItemDokumentMonitor, "barButtonItemDokumentMonitor");
        modulExtender.SetDefaultID(barButtonItemDokumentMonitor, "1");
        barButtonItemDokumentMonitor.Id = 236;
        barButtonItemDokumentMonitor.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDokumentMonitor.ImageOptions.ImageIndex")));
        barButtonItemDokumentMonitor.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDokumentMonitor.ImageOptions.LargeImageIndex")));
        barButtonItemDokumentMonitor.Name = "barButtonItemDokumentMonitor";
        modulExtender.SetZugriffsrechtName(barButtonItemDokumentMonitor, "DokumentenMonitor");
        barButtonItemDokumentMonitor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barSubItemTagebuch
        // 
        resources.ApplyResources(barSubItemTagebuch, "barSubItemTagebuch");
        barSubItemTagebuch.Id = 5;
        barSubItemTagebuch.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemTagebuchBearbeiten),
            new LinkPersistInfo(barButtonItemTruppEingeben),
            new LinkPersistInfo(barButtonItemSucheTagebuch),
            new LinkPersistInfo(barButtonItemTagebücherLöschen),
            new LinkPersistInfo(barButtonItemTagegeldbescheinigung, true),
            new LinkPersistInfo(barButtonItemPersonalmonatsliste),
            new LinkPersistInfo(barButtonItemStundennachweis),
            new LinkPersistInfo(barButtonItemStundenliste),
            new LinkPersistInfo(barButtonItemStundenübersicht),
            new LinkPersistInfo(barButtonItemTagebuchübersicht),
            new LinkPersistInfo(barButtonItemÜberstundenAusbezahlen),
            new LinkPersistInfo(barButtonItemTagebuchdifferenzen),
            new LinkPersistInfo(barButtonItemKurzarbeitübersicht),
            new LinkPersistInfo(barButtonItemStechuhr, true),
            new LinkPersistInfo(barButtonItemAbgleich),
            new LinkPersistInfo(barButtonItemLohndatenExportieren)});
        barSubItemTagebuch.Name = "barSubItemTagebuch";
        barSubItemTagebuch.GetItemData += new EventHandler(barSubItemReports_GetItemData);
        // 
        // barButtonItemTagebuchBearbeiten
        // 
        resources.ApplyResources(barButtonItemTagebuchBearbeiten, "barButtonItemTagebuchBearbeiten");
        barButtonItemTagebuchBearbeiten.CategoryGuid = new Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
        barButtonItemTagebuchBearbeiten.Id = 69;
        barButtonItemTagebuchBearbeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchBearbeiten.ImageOptions.ImageIndex")));
        barButtonItemTagebuchBearbeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchBearbeiten.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemTagebuchBearbeiten, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
        barButtonItemTagebuchBearbeiten.Name = "barButtonItemTagebuchBearbeiten";
        modulExtender.SetZugriffsrechtName(barButtonItemTagebuchBearbeiten, "Tagebuch");
        barButtonItemTagebuchBearbeiten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemTruppEingeben
        // 
        resources.ApplyResources(barButtonItemTruppEingeben, "barButtonItemTruppEingeben");
        barButtonItemTruppEingeben.CategoryGuid = new Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
        barButtonItemTruppEingeben.Id = 70;
        barButtonItemTruppEingeben.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTruppEingeben.ImageOptions.ImageIndex")));
        barButtonItemTruppEingeben.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTruppEingeben.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemTruppEingeben, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
        barButtonItemTruppEingeben.Name = "barButtonItemTruppEingeben";
        modulExtender.SetZugriffsrechtName(barButtonItemTruppEingeben, "TagebuchTruppEingabe");
        barButtonItemTruppEingeben.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemSucheTagebuch
        // 
        resources.ApplyResources(barButtonItemSucheTagebuch, "barButtonItemSucheTagebuch");
        barButtonItemSucheTagebuch.CategoryGuid = new Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
        barButtonItemSucheTagebuch.Id = 71;
        barButtonItemSucheTagebuch.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheTagebuch.ImageOptions.ImageIndex")));
        barButtonItemSucheTagebuch.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheTagebuch.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemSucheTagebuch, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
        barButtonItemSucheTagebuch.Name = "barButtonItemSucheTagebuch";
        modulExtender.SetZugriffsrechtName(barButtonItemSucheTagebuch, "Suche Tagebuch");
        barButtonItemSucheTagebuch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemSuche_ItemClick);
        // 
        // barButtonItemTagebücherLöschen
        // 
        resources.ApplyResources(barButtonItemTagebücherLöschen, "barButtonItemTagebücherLöschen");
        barButtonItemTagebücherLöschen.CategoryGuid = new Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
        barButtonItemTagebücherLöschen.Id = 72;
        barButtonItemTagebücherLöschen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagebücherLöschen.ImageOptions.ImageIndex")));
        barButtonItemTagebücherLöschen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagebücherLöschen.ImageOptions.LargeImageIndex")));
        modulExtender.SetLizenz(barButtonItemTagebücherLöschen, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
        barButtonItemTagebücherLöschen.Name = "barButtonItemTagebücherLöschen";
        modulExtender.SetZugriffsrechtName(barButtonItemTagebücherLöschen, "TagebücherLöschen");
        barButtonItemTagebücherLöschen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ItemClick);
        // 
        // barButtonItemTagegeldbescheinigung
        // 
        resources.ApplyResources(barButtonItemTagegeldbescheinigung, "barButtonItemTagegeldbescheinigung");
        barButtonItemTagegeldbescheinigung.CategoryGuid = new Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
        barButtonItemTagegeldbescheinigung.Id = 73;
        barButtonItemTagegeldbescheinigung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagegeldbescheinigung.ImageOptions.ImageIndex")));
        barButtonItemTagegeldbescheinigung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagegeldbescheinigung.ImageOptions.LargeImageIndex")));
    }

    #endregion
}
