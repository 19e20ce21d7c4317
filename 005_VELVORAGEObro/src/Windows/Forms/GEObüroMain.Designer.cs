using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Windows.Forms.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    partial class GEObüroMain
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GEObüroMain));
            // 
            // barButtonItemVorgangsart
            // 
            this.barButtonItemVorgangsart.Id = 148;
            this.barButtonItemVorgangsart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVorgangsart.ImageOptions.ImageIndex")));
            this.barButtonItemVorgangsart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVorgangsart.ImageOptions.LargeImageIndex")));
            this.barButtonItemVorgangsart.Name = "barButtonItemVorgangsart";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemVorgangsart, "Vorgangsart");
            this.barButtonItemVorgangsart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemAdresstyp
            // 
            resources.ApplyResources(this.barButtonItemAdresstyp, "barButtonItemAdresstyp");
            this.barButtonItemAdresstyp.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemAdresstyp.Id = 136;
            this.barButtonItemAdresstyp.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAdresstyp.ImageOptions.ImageIndex")));
            this.barButtonItemAdresstyp.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAdresstyp.ImageOptions.LargeImageIndex")));
            this.barButtonItemAdresstyp.Name = "barButtonItemAdresstyp";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAdresstyp, "Adresstyp");
            this.barButtonItemAdresstyp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemHonorartafel
            // 
            resources.ApplyResources(this.barButtonItemHonorartafel, "barButtonItemHonorartafel");
            this.barButtonItemHonorartafel.Id = 215;
            this.barButtonItemHonorartafel.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemHonorartafel.ImageOptions.ImageIndex")));
            this.barButtonItemHonorartafel.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemHonorartafel.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemHonorartafel, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSHO});
            this.barButtonItemHonorartafel.Name = "barButtonItemHonorartafel";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemHonorartafel, "Honorartafel");
            this.barButtonItemHonorartafel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemNamenszusatz
            // 
            resources.ApplyResources(this.barButtonItemNamenszusatz, "barButtonItemNamenszusatz");
            this.barButtonItemNamenszusatz.Id = 237;
            this.barButtonItemNamenszusatz.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNamenszusatz.ImageOptions.ImageIndex")));
            this.barButtonItemNamenszusatz.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNamenszusatz.ImageOptions.LargeImageIndex")));
            this.barButtonItemNamenszusatz.Name = "barButtonItemNamenszusatz";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemNamenszusatz, "Namenszusatz");
            this.barButtonItemNamenszusatz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barSubItemDienstreiseEinstellungen
            // 
            resources.ApplyResources(this.barSubItemDienstreiseEinstellungen, "barSubItemDienstreiseEinstellungen");
            this.barSubItemDienstreiseEinstellungen.Id = 121;
            this.barSubItemDienstreiseEinstellungen.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReiseart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBegründung),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBeginnEndeOrt),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAuslagenart)});
            this.modulExtender.SetLizenz(this.barSubItemDienstreiseEinstellungen, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barSubItemDienstreiseEinstellungen.Name = "barSubItemDienstreiseEinstellungen";
            // 
            // barButtonItemReiseart
            // 
            resources.ApplyResources(this.barButtonItemReiseart, "barButtonItemReiseart");
            this.barButtonItemReiseart.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemReiseart.Id = 149;
            this.barButtonItemReiseart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemReiseart.ImageOptions.ImageIndex")));
            this.barButtonItemReiseart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemReiseart.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemReiseart, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemReiseart.Name = "barButtonItemReiseart";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemReiseart, "Reiseart");
            this.barButtonItemReiseart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemBegründung
            // 
            resources.ApplyResources(this.barButtonItemBegründung, "barButtonItemBegründung");
            this.barButtonItemBegründung.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemBegründung.Id = 150;
            this.barButtonItemBegründung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBegründung.ImageOptions.ImageIndex")));
            this.barButtonItemBegründung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBegründung.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemBegründung, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemBegründung.Name = "barButtonItemBegründung";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemBegründung, "Begründung");
            this.barButtonItemBegründung.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemBeginnEndeOrt
            // 
            resources.ApplyResources(this.barButtonItemBeginnEndeOrt, "barButtonItemBeginnEndeOrt");
            this.barButtonItemBeginnEndeOrt.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemBeginnEndeOrt.Id = 151;
            this.barButtonItemBeginnEndeOrt.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBeginnEndeOrt.ImageOptions.ImageIndex")));
            this.barButtonItemBeginnEndeOrt.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBeginnEndeOrt.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemBeginnEndeOrt, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemBeginnEndeOrt.Name = "barButtonItemBeginnEndeOrt";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemBeginnEndeOrt, "BeginnEndeOrt");
            this.barButtonItemBeginnEndeOrt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemAuslagenart
            // 
            resources.ApplyResources(this.barButtonItemAuslagenart, "barButtonItemAuslagenart");
            this.barButtonItemAuslagenart.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemAuslagenart.Id = 152;
            this.barButtonItemAuslagenart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuslagenart.ImageOptions.ImageIndex")));
            this.barButtonItemAuslagenart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuslagenart.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemAuslagenart, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemAuslagenart.Name = "barButtonItemAuslagenart";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAuslagenart, "Auslagenart");
            this.barButtonItemAuslagenart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barSubItemTerminkalender
            // 
            resources.ApplyResources(this.barSubItemTerminkalender, "barSubItemTerminkalender");
            this.barSubItemTerminkalender.Id = 122;
            this.barSubItemTerminkalender.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRessource),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTermingruppe),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTerminart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemKraftfahrzeug),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemInstrument),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAufgabenStatus),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAufgabenGruppe),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAufragsübersichtAnsicht)});
            this.barSubItemTerminkalender.Name = "barSubItemTerminkalender";
            // 
            // barButtonItemRessource
            // 
            resources.ApplyResources(this.barButtonItemRessource, "barButtonItemRessource");
            this.barButtonItemRessource.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemRessource.Id = 153;
            this.barButtonItemRessource.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemRessource.ImageOptions.ImageIndex")));
            this.barButtonItemRessource.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemRessource.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemRessource, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTERMIN});
            this.barButtonItemRessource.Name = "barButtonItemRessource";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemRessource, "Ressource");
            this.barButtonItemRessource.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemTermingruppe
            // 
            resources.ApplyResources(this.barButtonItemTermingruppe, "barButtonItemTermingruppe");
            this.barButtonItemTermingruppe.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemTermingruppe.Id = 154;
            this.barButtonItemTermingruppe.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTermingruppe.ImageOptions.ImageIndex")));
            this.barButtonItemTermingruppe.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTermingruppe.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemTermingruppe, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTERMIN});
            this.barButtonItemTermingruppe.Name = "barButtonItemTermingruppe";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemTermingruppe, "Termingruppe");
            this.barButtonItemTermingruppe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemTerminart
            // 
            resources.ApplyResources(this.barButtonItemTerminart, "barButtonItemTerminart");
            this.barButtonItemTerminart.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemTerminart.Id = 155;
            this.barButtonItemTerminart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTerminart.ImageOptions.ImageIndex")));
            this.barButtonItemTerminart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTerminart.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemTerminart, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTERMIN});
            this.barButtonItemTerminart.Name = "barButtonItemTerminart";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemTerminart, "Terminart");
            this.barButtonItemTerminart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemKraftfahrzeug
            // 
            resources.ApplyResources(this.barButtonItemKraftfahrzeug, "barButtonItemKraftfahrzeug");
            this.barButtonItemKraftfahrzeug.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemKraftfahrzeug.Id = 156;
            this.barButtonItemKraftfahrzeug.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKraftfahrzeug.ImageOptions.ImageIndex")));
            this.barButtonItemKraftfahrzeug.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKraftfahrzeug.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemKraftfahrzeug, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTERMIN,
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemKraftfahrzeug.Name = "barButtonItemKraftfahrzeug";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemKraftfahrzeug, "Kraftfahrzeug");
            this.barButtonItemKraftfahrzeug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemInstrument
            // 
            resources.ApplyResources(this.barButtonItemInstrument, "barButtonItemInstrument");
            this.barButtonItemInstrument.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemInstrument.Id = 157;
            this.barButtonItemInstrument.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemInstrument.ImageOptions.ImageIndex")));
            this.barButtonItemInstrument.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemInstrument.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemInstrument, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[] {
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSTERMIN,
            VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul.BSREISE});
            this.barButtonItemInstrument.Name = "barButtonItemInstrument";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemInstrument, "Instrument");
            this.barButtonItemInstrument.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemAufgabenStatus
            // 
            resources.ApplyResources(this.barButtonItemAufgabenStatus, "barButtonItemAufgabenStatus");
            this.barButtonItemAufgabenStatus.Id = 244;
            this.barButtonItemAufgabenStatus.Name = "barButtonItemAufgabenStatus";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAufgabenStatus, "AufgabenStatus");
            this.barButtonItemAufgabenStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemAufgabenGruppe
            // 
            resources.ApplyResources(this.barButtonItemAufgabenGruppe, "barButtonItemAufgabenGruppe");
            this.barButtonItemAufgabenGruppe.Id = 245;
            this.barButtonItemAufgabenGruppe.Name = "barButtonItemAufgabenGruppe";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAufgabenGruppe, "AufgabenGruppe");
            this.barButtonItemAufgabenGruppe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barButtonItemAufragsübersichtAnsicht
            // 
            resources.ApplyResources(this.barButtonItemAufragsübersichtAnsicht, "barButtonItemAufragsübersichtAnsicht");
            this.barButtonItemAufragsübersichtAnsicht.Id = 249;
            this.barButtonItemAufragsübersichtAnsicht.ImageOptions.ImageKey = resources.GetString("barButtonItemAufragsübersichtAnsicht.ImageOptions.ImageKey");
            this.barButtonItemAufragsübersichtAnsicht.ImageOptions.LargeImageKey = resources.GetString("barButtonItemAufragsübersichtAnsicht.ImageOptions.LargeImageKey");
            this.barButtonItemAufragsübersichtAnsicht.Name = "barButtonItemAufragsübersichtAnsicht";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAufragsübersichtAnsicht, "AuftragsübersichtAnsicht");
            this.barButtonItemAufragsübersichtAnsicht.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barSubItemExterneProgramme
            // 
            this.barSubItemExterneProgramme.AllowSerializeChildren = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.barSubItemExterneProgramme, "barSubItemExterneProgramme");
            this.barSubItemExterneProgramme.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barSubItemExterneProgramme.Id = 111;
            this.barSubItemExterneProgramme.Name = "barSubItemExterneProgramme";
            this.barItemExtender.SetWrapperTyp(this.barSubItemExterneProgramme, VELVORA.GEObüro.Contracts.WrapperTyp.ExterneProgramme);
            // 
            // barButtonItemZusätzlicheAdressdaten
            // 
            resources.ApplyResources(this.barButtonItemZusätzlicheAdressdaten, "barButtonItemZusätzlicheAdressdaten");
            this.barButtonItemZusätzlicheAdressdaten.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemZusätzlicheAdressdaten.Id = 193;
            this.barButtonItemZusätzlicheAdressdaten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheAdressdaten.ImageOptions.ImageIndex")));
            this.barButtonItemZusätzlicheAdressdaten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheAdressdaten.ImageOptions.LargeImageIndex")));
            this.barButtonItemZusätzlicheAdressdaten.Name = "barButtonItemZusätzlicheAdressdaten";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemZusätzlicheAdressdaten, "ZusätzlicheAdressdaten");
            this.barButtonItemZusätzlicheAdressdaten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemZusätzlicheAuftragsdaten
            // 
            resources.ApplyResources(this.barButtonItemZusätzlicheAuftragsdaten, "barButtonItemZusätzlicheAuftragsdaten");
            this.barButtonItemZusätzlicheAuftragsdaten.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemZusätzlicheAuftragsdaten.Id = 109;
            this.barButtonItemZusätzlicheAuftragsdaten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheAuftragsdaten.ImageOptions.ImageIndex")));
            this.barButtonItemZusätzlicheAuftragsdaten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheAuftragsdaten.ImageOptions.LargeImageIndex")));
            this.barButtonItemZusätzlicheAuftragsdaten.Name = "barButtonItemZusätzlicheAuftragsdaten";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemZusätzlicheAuftragsdaten, "ZusätzlicheAuftragsdaten");
            this.barButtonItemZusätzlicheAuftragsdaten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemZusätzlicheMitarbeiterdaten
            // 
            resources.ApplyResources(this.barButtonItemZusätzlicheMitarbeiterdaten, "barButtonItemZusätzlicheMitarbeiterdaten");
            this.barButtonItemZusätzlicheMitarbeiterdaten.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemZusätzlicheMitarbeiterdaten.Id = 198;
            this.barButtonItemZusätzlicheMitarbeiterdaten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheMitarbeiterdaten.ImageOptions.ImageIndex")));
            this.barButtonItemZusätzlicheMitarbeiterdaten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemZusätzlicheMitarbeiterdaten.ImageOptions.LargeImageIndex")));
            this.barButtonItemZusätzlicheMitarbeiterdaten.Name = "barButtonItemZusätzlicheMitarbeiterdaten";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemZusätzlicheMitarbeiterdaten, "ZusätzlicheMitarbeiterdaten");
            this.barButtonItemZusätzlicheMitarbeiterdaten.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemLogEinträge
            // 
            resources.ApplyResources(this.barButtonItemLogEinträge, "barButtonItemLogEinträge");
            this.barButtonItemLogEinträge.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemLogEinträge.Id = 112;
            this.barButtonItemLogEinträge.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemLogEinträge.ImageOptions.ImageIndex")));
            this.barButtonItemLogEinträge.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemLogEinträge.ImageOptions.LargeImageIndex")));
            this.barButtonItemLogEinträge.Name = "barButtonItemLogEinträge";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemLogEinträge, "Log");
            this.barButtonItemLogEinträge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemErinnerungen
            // 
            resources.ApplyResources(this.barButtonItemErinnerungen, "barButtonItemErinnerungen");
            this.barButtonItemErinnerungen.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemErinnerungen.Id = 113;
            this.barButtonItemErinnerungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemErinnerungen.ImageOptions.ImageIndex")));
            this.barButtonItemErinnerungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemErinnerungen.ImageOptions.LargeImageIndex")));
            this.barButtonItemErinnerungen.Name = "barButtonItemErinnerungen";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemErinnerungen, "Erinnerungen");
            this.barButtonItemErinnerungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemAnpassen
            // 
            resources.ApplyResources(this.barButtonItemAnpassen, "barButtonItemAnpassen");
            this.barButtonItemAnpassen.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemAnpassen.Id = 114;
            this.barButtonItemAnpassen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAnpassen.ImageOptions.ImageIndex")));
            this.barButtonItemAnpassen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAnpassen.ImageOptions.LargeImageIndex")));
            this.barButtonItemAnpassen.Name = "barButtonItemAnpassen";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemAnpassen, "Anpassen...");
            this.barButtonItemAnpassen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAnpassen_ItemClick);
            // 
            // barButtonItemBenutzereinstellungen
            // 
            resources.ApplyResources(this.barButtonItemBenutzereinstellungen, "barButtonItemBenutzereinstellungen");
            this.barButtonItemBenutzereinstellungen.CategoryGuid = new System.Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            this.barButtonItemBenutzereinstellungen.Id = 115;
            this.barButtonItemBenutzereinstellungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBenutzereinstellungen.ImageOptions.ImageIndex")));
            this.barButtonItemBenutzereinstellungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBenutzereinstellungen.ImageOptions.LargeImageIndex")));
            this.barButtonItemBenutzereinstellungen.Name = "barButtonItemBenutzereinstellungen";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemBenutzereinstellungen, "Benutzereinstellungen");
            this.barButtonItemBenutzereinstellungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.doSelect_ItemClick);
            // 
            // barLargeButtonItemSchnellzugriff
            // 
            this.barLargeButtonItemSchnellzugriff.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barLargeButtonItemSchnellzugriff, "barLargeButtonItemSchnellzugriff");
            this.barLargeButtonItemSchnellzugriff.Id = 231;
            this.barLargeButtonItemSchnellzugriff.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonItemSchnellzugriff.ImageOptions.ImageIndex")));
            this.barLargeButtonItemSchnellzugriff.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonItemSchnellzugriff.ImageOptions.LargeImageIndex")));
            this.barLargeButtonItemSchnellzugriff.LargeImageIndexHot = 93;
            this.barLargeButtonItemSchnellzugriff.Name = "barLargeButtonItemSchnellzugriff";
            this.barLargeButtonItemSchnellzugriff.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItemSkin
            // 
            resources.ApplyResources(this.barSubItemSkin, "barSubItemSkin");
            this.barSubItemSkin.Id = 212;
            this.barSubItemSkin.Name = "barSubItemSkin";
            // 
            // barSubItemFenster
            // 
            resources.ApplyResources(this.barSubItemFenster, "barSubItemFenster");
            this.barSubItemFenster.Id = 9;
            this.barSubItemFenster.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAlleFensterAndocken, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAlleFensterSchließen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemVorherigesFenster, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNächstesFenster),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemGeöffneteFenster, true)});
            this.barSubItemFenster.Name = "barSubItemFenster";
            // 
            // barButtonItemAlleFensterAndocken
            // 
            resources.ApplyResources(this.barButtonItemAlleFensterAndocken, "barButtonItemAlleFensterAndocken");
            this.barButtonItemAlleFensterAndocken.Id = 255;
            this.barButtonItemAlleFensterAndocken.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAlleFensterAndocken.ImageOptions.ImageIndex")));
            this.barButtonItemAlleFensterAndocken.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAlleFensterAndocken.ImageOptions.LargeImageIndex")));
            this.barButtonItemAlleFensterAndocken.Name = "barButtonItemAlleFensterAndocken";
            this.barButtonItemAlleFensterAndocken.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAlleFensterAndocken_ItemClick);
            // 
            // barButtonItemAlleFensterSchließen
            // 
            resources.ApplyResources(this.barButtonItemAlleFensterSchließen, "barButtonItemAlleFensterSchließen");
            this.barButtonItemAlleFensterSchließen.CategoryGuid = new System.Guid("c8aff718-4d84-47df-b8e3-67410ce66e05");
            this.barButtonItemAlleFensterSchließen.Id = 160;
            this.barButtonItemAlleFensterSchließen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAlleFensterSchließen.ImageOptions.ImageIndex")));
            this.barButtonItemAlleFensterSchließen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAlleFensterSchließen.ImageOptions.LargeImageIndex")));
            this.barButtonItemAlleFensterSchließen.Name = "barButtonItemAlleFensterSchließen";
            this.barButtonItemAlleFensterSchließen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAlleFensterSchließen_ItemClick);
            // 
            // barButtonItemVorherigesFenster
            // 
            resources.ApplyResources(this.barButtonItemVorherigesFenster, "barButtonItemVorherigesFenster");
            this.barButtonItemVorherigesFenster.CategoryGuid = new System.Guid("c8aff718-4d84-47df-b8e3-67410ce66e05");
            this.barButtonItemVorherigesFenster.Id = 164;
            this.barButtonItemVorherigesFenster.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVorherigesFenster.ImageOptions.ImageIndex")));
            this.barButtonItemVorherigesFenster.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVorherigesFenster.ImageOptions.LargeImageIndex")));
            this.barButtonItemVorherigesFenster.Name = "barButtonItemVorherigesFenster";
            this.barButtonItemVorherigesFenster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemVorwärts_ItemClick);
            // 
            // barButtonItemNächstesFenster
            // 
            resources.ApplyResources(this.barButtonItemNächstesFenster, "barButtonItemNächstesFenster");
            this.barButtonItemNächstesFenster.CategoryGuid = new System.Guid("c8aff718-4d84-47df-b8e3-67410ce66e05");
            this.barButtonItemNächstesFenster.Id = 165;
            this.barButtonItemNächstesFenster.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNächstesFenster.ImageOptions.ImageIndex")));
            this.barButtonItemNächstesFenster.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNächstesFenster.ImageOptions.LargeImageIndex")));
            this.barButtonItemNächstesFenster.Name = "barButtonItemNächstesFenster";
            this.barButtonItemNächstesFenster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemZurück_ItemClick);
            // 
            // barLargeButtonItemGeöffneteFenster
            // 
            resources.ApplyResources(this.barLargeButtonItemGeöffneteFenster, "barLargeButtonItemGeöffneteFenster");
            this.barLargeButtonItemGeöffneteFenster.CategoryGuid = new System.Guid("c8aff718-4d84-47df-b8e3-67410ce66e05");
            this.barLargeButtonItemGeöffneteFenster.Id = 253;
            this.barLargeButtonItemGeöffneteFenster.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonItemGeöffneteFenster.ImageOptions.ImageIndex")));
            this.barLargeButtonItemGeöffneteFenster.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonItemGeöffneteFenster.ImageOptions.LargeImageIndex")));
            this.barLargeButtonItemGeöffneteFenster.Name = "barLargeButtonItemGeöffneteFenster";
            this.barLargeButtonItemGeöffneteFenster.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemGeöffneteFenster_ItemClick);
            // 
            // barSubItemHilfe
            // 
            resources.ApplyResources(this.barSubItemHilfe, "barSubItemHilfe");
            this.barSubItemHilfe.Id = 10;
            this.barSubItemHilfe.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHilfe),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHilfeAssistent),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAnleitung),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartseite, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUpdateSuche),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemLizenzAktualisieren),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemÜberGEObüro, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSuportinfo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHotline),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMailSysteminformation),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFeedback),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFernwartung, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemProcessMonitor),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSystemanalyse),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLizenzbestimmungen)});
            this.barSubItemHilfe.Name = "barSubItemHilfe";
            // 
            // barButtonItemHilfe
            // 
            resources.ApplyResources(this.barButtonItemHilfe, "barButtonItemHilfe");
            this.barButtonItemHilfe.CategoryGuid = new System.Guid("47fff899-5ac2-40b2-b807-dc662b3de13c");
            this.barButtonItemHilfe.Id = 168;
            this.barButtonItemHilfe.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemHilfe.ImageOptions.ImageIndex")));
            this.barButtonItemHilfe.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemHilfe.ImageOptions.LargeImageIndex")));
            this.barButtonItemHilfe.Name = "barButtonItemHilfe";
            this.barButtonItemHilfe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemInhalt_HilfeClick);
            // 
            // barButtonItemHilfeAssistent
            // 
            resources.ApplyResources(this.barButtonItemHilfeAssistent, "barButtonItemHilfeAssistent");
            this.barButtonItemHilfeAssistent.Id = 250;
            this.barButtonItemHilfeAssistent.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemHilfeAssistent.ImageOptions.ImageIndex")));
            this.barButtonItemHilfeAssistent.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemHilfeAssistent.ImageOptions.LargeImageIndex")));
            this.barButtonItemHilfeAssistent.Name = "barButtonItemHilfeAssistent";
            // 
            // barButtonItemAnleitung
            // 
            resources.ApplyResources(this.barButtonItemAnleitung, "barButtonItemAnleitung");
            this.barButtonItemAnleitung.Id = 233;
            this.barButtonItemAnleitung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAnleitung.ImageOptions.ImageIndex")));
            this.barButtonItemAnleitung.Name = "barButtonItemAnleitung";
            this.barButtonItemAnleitung.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonItemAnleitung_ItemClick);
            // 
            // barButtonItemStartseite
            // 
            resources.ApplyResources(this.barButtonItemStartseite, "barButtonItemStartseite");
            this.barButtonItemStartseite.Id = 230;
            this.barButtonItemStartseite.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStartseite.ImageOptions.ImageIndex")));
            this.barButtonItemStartseite.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStartseite.ImageOptions.LargeImageIndex")));
            this.barButtonItemStartseite.Name = "barButtonItemStartseite";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemStartseite, "Neuigkeiten");
            this.barButtonItemStartseite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemUpdateSuche
            // 
            resources.ApplyResources(this.barButtonItemUpdateSuche, "barButtonItemUpdateSuche");
            this.barButtonItemUpdateSuche.Id = 207;
            this.barButtonItemUpdateSuche.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemUpdateSuche.ImageOptions.ImageIndex")));
            this.barButtonItemUpdateSuche.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemUpdateSuche.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemUpdateSuche, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[1]);
            this.barButtonItemUpdateSuche.Name = "barButtonItemUpdateSuche";
            this.barButtonItemUpdateSuche.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpdateSuche_ItemClick);
            // 
            // barLargeButtonItemLizenzAktualisieren
            // 
            resources.ApplyResources(this.barLargeButtonItemLizenzAktualisieren, "barLargeButtonItemLizenzAktualisieren");
            this.barLargeButtonItemLizenzAktualisieren.Id = 223;
            this.barLargeButtonItemLizenzAktualisieren.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonItemLizenzAktualisieren.ImageOptions.ImageIndex")));
            this.barLargeButtonItemLizenzAktualisieren.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonItemLizenzAktualisieren.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barLargeButtonItemLizenzAktualisieren, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[1]);
            this.barLargeButtonItemLizenzAktualisieren.Name = "barLargeButtonItemLizenzAktualisieren";
            this.modulExtender.SetZugriffsrechtName(this.barLargeButtonItemLizenzAktualisieren, "LizenzAktualisieren");
            this.barLargeButtonItemLizenzAktualisieren.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemLizenzAktualisieren_ItemClick);
            // 
            // barButtonItemÜberGEObüro
            // 
            resources.ApplyResources(this.barButtonItemÜberGEObüro, "barButtonItemÜberGEObüro");
            this.barButtonItemÜberGEObüro.CategoryGuid = new System.Guid("47fff899-5ac2-40b2-b807-dc662b3de13c");
            this.barButtonItemÜberGEObüro.Id = 172;
            this.barButtonItemÜberGEObüro.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemÜberGEObüro.ImageOptions.ImageIndex")));
            this.barButtonItemÜberGEObüro.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemÜberGEObüro.ImageOptions.LargeImageIndex")));
            this.modulExtender.SetLizenz(this.barButtonItemÜberGEObüro, new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender.Modul[1]);
            this.barButtonItemÜberGEObüro.Name = "barButtonItemÜberGEObüro";
            this.modulExtender.SetZugriffsrechtName(this.barButtonItemÜberGEObüro, "ÜberGEObüro");
            this.barButtonItemÜberGEObüro.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemÜberGEObüro_ItemClick);
            // 
            // barButtonItemSuportinfo
            // 
            resources.ApplyResources(this.barButtonItemSuportinfo, "barButtonItemSuportinfo");
            this.barButtonItemSuportinfo.CategoryGuid = new System.Guid("47fff899-5ac2-40b2-b807-dc662b3de13c");
            this.barButtonItemSuportinfo.Id = 173;
            this.barButtonItemSuportinfo.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSuportinfo.ImageOptions.ImageIndex")));
            this.barButtonItemSuportinfo.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSuportinfo.ImageOptions.LargeImageIndex")));
            this.barButtonItemSuportinfo.Name = "barButtonItemSuportinfo";
            this.barButtonItemSuportinfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSuportinfo_ItemClick);
            // 
            // barButtonItemHotline
            // 
            resources.ApplyResources(this.barButtonItemHotline, "barButtonItemHotline");
            this.barButtonItemHotline.Id = 250;
            this.barButtonItemHotline.ImageOptions.ImageKey = resources.GetString("barButtonItemHotline.ImageOptions.ImageKey");
            this.barButtonItemHotline.ImageOptions.LargeImageKey = resources.GetString("barButtonItemHotline.ImageOptions.LargeImageKey");
            this.barButtonItemHotline.Name = "barButtonItemHotline";
            this.barButtonItemHotline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHotline_ItemClick);
            // 
            // barButtonItemMailSysteminformation
            // 
            resources.ApplyResources(this.barButtonItemMailSysteminformation, "barButtonItemMailSysteminformation");
            this.barButtonItemMailSysteminformation.Id = 227;
            this.barButtonItemMailSysteminformation.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemMailSysteminformation.ImageOptions.ImageIndex")));
            this.barButtonItemMailSysteminformation.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemMailSysteminformation.ImageOptions.LargeImageIndex")));
            this.barButtonItemMailSysteminformation.Name = "barButtonItemMailSysteminformation";
            this.barButtonItemMailSysteminformation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemMailSysteminformation_ItemClick);
            // 
            // barButtonItemFeedback
            // 
            resources.ApplyResources(this.barButtonItemFeedback, "barButtonItemFeedback");
            this.barButtonItemFeedback.Id = 242;
            this.barButtonItemFeedback.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemFeedback.ImageOptions.ImageIndex")));
            this.barButtonItemFeedback.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemFeedback.ImageOptions.LargeImageIndex")));
            this.barButtonItemFeedback.Name = "barButtonItemFeedback";
            // 
            // barButtonItemFernwartung
            // 
            resources.ApplyResources(this.barButtonItemFernwartung, "barButtonItemFernwartung");
            this.barButtonItemFernwartung.CategoryGuid = new System.Guid("47fff899-5ac2-40b2-b807-dc662b3de13c");
            this.barButtonItemFernwartung.Id = 196;
            this.barButtonItemFernwartung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemFernwartung.ImageOptions.ImageIndex")));
            this.barButtonItemFernwartung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemFernwartung.ImageOptions.LargeImageIndex")));
            this.barButtonItemFernwartung.Name = "barButtonItemFernwartung";
            this.barButtonItemFernwartung.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemFernwartung_ItemClick);
            // 
            // barButtonItemProcessMonitor
            // 
            resources.ApplyResources(this.barButtonItemProcessMonitor, "barButtonItemProcessMonitor");
            this.barButtonItemProcessMonitor.Id = 225;
            this.barButtonItemProcessMonitor.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemProcessMonitor.ImageOptions.ImageIndex")));
            this.barButtonItemProcessMonitor.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemProcessMonitor.ImageOptions.LargeImageIndex")));
            this.barButtonItemProcessMonitor.Name = "barButtonItemProcessMonitor";
            this.barButtonItemProcessMonitor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemProcessMonitor_ItemClick);
            // 
            // barButtonItemSystemanalyse
            // 
            resources.ApplyResources(this.barButtonItemSystemanalyse, "barButtonItemSystemanalyse");
            this.barButtonItemSystemanalyse.Id = 228;
            this.barButtonItemSystemanalyse.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSystemanalyse.ImageOptions.ImageIndex")));
            this.barButtonItemSystemanalyse.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSystemanalyse.ImageOptions.LargeImageIndex")));
            this.barButtonItemSystemanalyse.Name = "barButtonItemSystemanalyse";
            this.barButtonItemSystemanalyse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSystemanalyse_ItemClick);
            // 
            // barButtonItemLizenzbestimmungen
            // 
            resources.ApplyResources(this.barButtonItemLizenzbestimmungen, "barButtonItemLizenzbestimmungen");
            this.barButtonItemLizenzbestimmungen.Id = 240;
            this.barButtonItemLizenzbestimmungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemLizenzbestimmungen.ImageOptions.ImageIndex")));
            this.barButtonItemLizenzbestimmungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemLizenzbestimmungen.ImageOptions.LargeImageIndex")));
            this.barButtonItemLizenzbestimmungen.Name = "barButtonItemLizenzbestimmungen";
            this.barButtonItemLizenzbestimmungen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLizenzbestimmungen_ItemClick);
            // 
            // barEditItemSchnellStart
            // 
            resources.ApplyResources(this.barEditItemSchnellStart, "barEditItemSchnellStart");
            this.barEditItemSchnellStart.Edit = this.repositoryItemTextEdit1;
            this.barEditItemSchnellStart.Id = 218;
            this.barEditItemSchnellStart.Name = "barEditItemSchnellStart";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // barBookmarks
            // 
            this.barBookmarks.BarName = "Schnellzugriff";
            this.barBookmarks.DockCol = 0;
            this.barBookmarks.DockRow = 0;
            this.barBookmarks.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
            this.barBookmarks.OptionsBar.DisableClose = true;
            this.barBookmarks.OptionsBar.DisableCustomization = true;
            this.barBookmarks.OptionsBar.DrawBorder = false;
            this.barBookmarks.OptionsBar.DrawDragBorder = false;
            resources.ApplyResources(this.barBookmarks, "barBookmarks");
            this.barBookmarks.Visible = false;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PaintStyleName = "Skin";
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // imageCollection16_16
            // 
            this.imageCollection16_16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection16_16.ImageStream")));
            this.imageCollection16_16.RegisterAssemblies(new string[] {
            "VELVORA.Ressource"});
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.A3_16, "A3_16.png", "VELVORA.Ressource.Icons._16x16.A3_16.png", 0);
            this.imageCollection16_16.Images.SetKeyName(0, "A3_16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Abgleich_16x16, "Abgleich_16x16.png", "VELVORA.Ressource.Icons._16x16.Abgleich_16x16.png", 1);
            this.imageCollection16_16.Images.SetKeyName(1, "Abgleich_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.About_16x16, "About_16x16.png", "VELVORA.Ressource.Icons._16x16.About_16x16.png", 2);
            this.imageCollection16_16.Images.SetKeyName(2, "About_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Abschnitt_kopieren_16x16, "Abschnitt-kopieren_16x16.png", "VELVORA.Ressource.Icons._16x16.Abschnitt-kopieren_16x16.png", 3);
            this.imageCollection16_16.Images.SetKeyName(3, "Abschnitt-kopieren_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Abschnittsname_16x16, "Abschnittsname_16x16.png", "VELVORA.Ressource.Icons._16x16.Abschnittsname_16x16.png", 4);
            this.imageCollection16_16.Images.SetKeyName(4, "Abschnittsname_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Abteilung_16x16, "Abteilung_16x16.png", "VELVORA.Ressource.Icons._16x16.Abteilung_16x16.png", 5);
            this.imageCollection16_16.Images.SetKeyName(5, "Abteilung_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Adress_Schriftverkehr_16x16, "Adress-Schriftverkehr_16x16.png", "VELVORA.Ressource.Icons._16x16.Adress-Schriftverkehr_16x16.png", 6);
            this.imageCollection16_16.Images.SetKeyName(6, "Adress-Schriftverkehr_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Adressliste_Vorgaenge_16x16, "Adressliste-Vorgaenge_16x16.png", "VELVORA.Ressource.Icons._16x16.Adressliste-Vorgaenge_16x16.png", 7);
            this.imageCollection16_16.Images.SetKeyName(7, "Adressliste-Vorgaenge_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Adresstyp_16x16, "Adresstyp_16x16.png", "VELVORA.Ressource.Icons._16x16.Adresstyp_16x16.png", 8);
            this.imageCollection16_16.Images.SetKeyName(8, "Adresstyp_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Airbrush_16x16, "Airbrush_16x16.png", "VELVORA.Ressource.Icons._16x16.Airbrush_16x16.png", 9);
            this.imageCollection16_16.Images.SetKeyName(9, "Airbrush_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Aktenbegleitblatt_16x16, "Aktenbegleitblatt_16x16.png", "VELVORA.Ressource.Icons._16x16.Aktenbegleitblatt_16x16.png", 10);
            this.imageCollection16_16.Images.SetKeyName(10, "Aktenbegleitblatt_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Aktenfinder_Name_Ändern_16x16, "Aktenfinder-Name-Ändern_16x16.png", "VELVORA.Ressource.Icons._16x16.Aktenfinder-Name-ändern_16x16.png", 11);
            this.imageCollection16_16.Images.SetKeyName(11, "Aktenfinder-Name-Ändern_16x16.png");
            this.imageCollection16_16.InsertImage(global::VELVORA.GEObüro.Windows.Forms.Properties.Resources.Aktenfinder_16x16, "Aktenfinder_16x16.png", "VELVORA.Ressource.Icons._16x16.Aktenfinder_16x16.png", 12);
            this.imageCollection16_16.Images.SetKeyName(12, "Aktenfinder_16x16.png");

        }
    }
}
