/*
 * Sets up the main form's bar items: each block loads text and image indices from the form's
 * resources, assigns an id, a category and, through the extenders, license modules and
 * access-right names, then attaches a click handler; sub-items group their buttons through
 * LinksPersistInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.IO;
using VELVORA.GEOgraf;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.Terminkalender.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Windows.Forms.Components;
using NLog;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Columns;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain
    {
        #region InitializeComponentPart4

        /// <summary>
        /// Every ImageIndex lookup casts the resource value to int, so a renamed field needs its
        /// resource key renamed too.
        /// </summary>
        private void InitializeComponentPart4()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(GEObüroMain));
            barButtonItemGeschäftsbuch.ImageOptions.ImageIndex = (int)resources.GetObject("barButtonItemGeschäftsbuch.ImageOptions.ImageIndex");
            barButtonItemGeschäftsbuch.ImageOptions.LargeImageIndex = (int)resources.GetObject("barButtonItemGeschäftsbuch.ImageOptions.LargeImageIndex");
            barButtonItemGeschäftsbuch.Name = "barButtonItemGeschäftsbuch";
            modulExtender.SetZugriffsrechtName(barButtonItemGeschäftsbuch, "Geschäftsbuch");
            
            barButtonItemGeschäftsbuch.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemJahresendstatistik
            // 
            resources.ApplyResources(barButtonItemJahresendstatistik, "barButtonItemJahresendstatistik");
            barButtonItemJahresendstatistik.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemJahresendstatistik.Id = 188;
            barButtonItemJahresendstatistik.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemJahresendstatistik.ImageOptions.ImageIndex")));
            barButtonItemJahresendstatistik.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemJahresendstatistik.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemJahresendstatistik, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemJahresendstatistik.Name = "barButtonItemJahresendstatistik";
            modulExtender.SetZugriffsrechtName(barButtonItemJahresendstatistik, "Jahresendstatistik");
            
            barButtonItemJahresendstatistik.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemNachkalkulationsübersicht
            // 
            resources.ApplyResources(barButtonItemNachkalkulationsübersicht, "barButtonItemNachkalkulationsübersicht");
            barButtonItemNachkalkulationsübersicht.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemNachkalkulationsübersicht.Id = 179;
            barButtonItemNachkalkulationsübersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNachkalkulationsübersicht.ImageOptions.ImageIndex")));
            barButtonItemNachkalkulationsübersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNachkalkulationsübersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemNachkalkulationsübersicht, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemNachkalkulationsübersicht.Name = "barButtonItemNachkalkulationsübersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemNachkalkulationsübersicht, "Nachkalkulationsübersicht");
            
            barButtonItemNachkalkulationsübersicht.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemAuftragslistenberichte
            // 
            resources.ApplyResources(barButtonItemAuftragslistenberichte, "barButtonItemAuftragslistenberichte");
            barButtonItemAuftragslistenberichte.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemAuftragslistenberichte.Id = 180;
            barButtonItemAuftragslistenberichte.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragslistenberichte.ImageOptions.ImageIndex")));
            barButtonItemAuftragslistenberichte.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragslistenberichte.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAuftragslistenberichte, Components.LizenzControllerExtender.Modul.BSSTATLT);
            barButtonItemAuftragslistenberichte.Name = "barButtonItemAuftragslistenberichte";
            modulExtender.SetZugriffsrechtName(barButtonItemAuftragslistenberichte, "Auftragslistenberichte");
            
            barButtonItemAuftragslistenberichte.ItemClick += barButtonItem_ItemClick;
            // 
            // barLargeButtonItemAmt
            // 
            resources.ApplyResources(barLargeButtonItemAmt, "barLargeButtonItemAmt");
            barLargeButtonItemAmt.Id = 229;
            barLargeButtonItemAmt.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonItemAmt.ImageOptions.ImageIndex")));
            barLargeButtonItemAmt.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonItemAmt.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barLargeButtonItemAmt, Components.LizenzControllerExtender.Modul.BSAMT);
            barLargeButtonItemAmt.Name = "barLargeButtonItemAmt";
            
            // 
            // barButtonItemAuftragsübersicht
            // 
            resources.ApplyResources(barButtonItemAuftragsübersicht, "barButtonItemAuftragsübersicht");
            barButtonItemAuftragsübersicht.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemAuftragsübersicht.Id = 181;
            barButtonItemAuftragsübersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsübersicht.ImageOptions.ImageIndex")));
            barButtonItemAuftragsübersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsübersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAuftragsübersicht, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemAuftragsübersicht.Name = "barButtonItemAuftragsübersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemAuftragsübersicht, "Auftragsübersicht");
            
            barButtonItemAuftragsübersicht.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemGemarkungsstatistik
            // 
            resources.ApplyResources(barButtonItemGemarkungsstatistik, "barButtonItemGemarkungsstatistik");
            barButtonItemGemarkungsstatistik.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemGemarkungsstatistik.Id = 182;
            barButtonItemGemarkungsstatistik.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungsstatistik.ImageOptions.ImageIndex")));
            barButtonItemGemarkungsstatistik.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGemarkungsstatistik.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemGemarkungsstatistik, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemGemarkungsstatistik.Name = "barButtonItemGemarkungsstatistik";
            modulExtender.SetZugriffsrechtName(barButtonItemGemarkungsstatistik, "Gemarkungsstatistik");
            
            barButtonItemGemarkungsstatistik.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemNachbearbeitungen
            // 
            resources.ApplyResources(barButtonItemNachbearbeitungen, "barButtonItemNachbearbeitungen");
            barButtonItemNachbearbeitungen.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemNachbearbeitungen.Id = 183;
            barButtonItemNachbearbeitungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNachbearbeitungen.ImageOptions.ImageIndex")));
            barButtonItemNachbearbeitungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNachbearbeitungen.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemNachbearbeitungen, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemNachbearbeitungen.Name = "barButtonItemNachbearbeitungen";
            modulExtender.SetZugriffsrechtName(barButtonItemNachbearbeitungen, "Nachbearbeitungen");
            
            barButtonItemNachbearbeitungen.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemAuftragsbestand
            // 
            resources.ApplyResources(barButtonItemAuftragsbestand, "barButtonItemAuftragsbestand");
            barButtonItemAuftragsbestand.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemAuftragsbestand.Id = 184;
            barButtonItemAuftragsbestand.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsbestand.ImageOptions.ImageIndex")));
            barButtonItemAuftragsbestand.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsbestand.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAuftragsbestand, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemAuftragsbestand.Name = "barButtonItemAuftragsbestand";
            modulExtender.SetZugriffsrechtName(barButtonItemAuftragsbestand, "Auftragsbestand");
            
            barButtonItemAuftragsbestand.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemAuftragseingangskontrolle
            // 
            resources.ApplyResources(barButtonItemAuftragseingangskontrolle, "barButtonItemAuftragseingangskontrolle");
            barButtonItemAuftragseingangskontrolle.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemAuftragseingangskontrolle.Id = 185;
            barButtonItemAuftragseingangskontrolle.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragseingangskontrolle.ImageOptions.ImageIndex")));
            barButtonItemAuftragseingangskontrolle.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragseingangskontrolle.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAuftragseingangskontrolle, Components.LizenzControllerExtender.Modul.BSSTAT);
            barButtonItemAuftragseingangskontrolle.Name = "barButtonItemAuftragseingangskontrolle";
            modulExtender.SetZugriffsrechtName(barButtonItemAuftragseingangskontrolle, "Auftragseingangskontrolle");
            
            barButtonItemAuftragseingangskontrolle.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemVerrechnungsliste
            // 
            resources.ApplyResources(barButtonItemVerrechnungsliste, "barButtonItemVerrechnungsliste");
            barButtonItemVerrechnungsliste.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemVerrechnungsliste.Id = 186;
            barButtonItemVerrechnungsliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVerrechnungsliste.ImageOptions.ImageIndex")));
            barButtonItemVerrechnungsliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVerrechnungsliste.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemVerrechnungsliste, Components.LizenzControllerExtender.Modul.BSMULTIMehrereFirmen);
            barButtonItemVerrechnungsliste.Name = "barButtonItemVerrechnungsliste";
            modulExtender.SetZugriffsrechtName(barButtonItemVerrechnungsliste, "Verrechnungsliste");
            
            barButtonItemVerrechnungsliste.ItemClick += barButtonItem_ItemClick;
            // 
            // barSubItemIndividuelleStatistik
            // 
            resources.ApplyResources(barSubItemIndividuelleStatistik, "barSubItemIndividuelleStatistik");
            barSubItemIndividuelleStatistik.CategoryGuid = new Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barSubItemIndividuelleStatistik.Id = 159;
            barSubItemIndividuelleStatistik.Name = "barSubItemIndividuelleStatistik";
            barItemExtender.SetWrapperTyp(barSubItemIndividuelleStatistik, WrapperTyp.IndivStatistik);
            modulExtender.SetZugriffsrechtName(barSubItemIndividuelleStatistik, "Individuelle_Statistik");
            // 
            // barSubItemExtras
            // 
            resources.ApplyResources(barSubItemExtras, "barSubItemExtras");
            barSubItemExtras.Id = 8;
            barSubItemExtras.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barButtonItemVorlagen),
                    new LinkPersistInfo(barButtonItemDatenpflege),
                    new LinkPersistInfo(barButtonItemGEObüroEinstellungen),
                    new LinkPersistInfo(barSubItemSystemeinstellungen),
                    new LinkPersistInfo(barSubItemExterneProgramme),
                    new LinkPersistInfo(barButtonItemZusätzlicheAdressdaten),
                    new LinkPersistInfo(barButtonItemZusätzlicheAuftragsdaten),
                    new LinkPersistInfo(barButtonItemZusätzlicheMitarbeiterdaten),
                    new LinkPersistInfo(barButtonItemLogEinträge),
                    new LinkPersistInfo(barButtonItemErinnerungen),
                    new LinkPersistInfo(barButtonItemAnpassen),
                    new LinkPersistInfo(barButtonItemBenutzereinstellungen),
                    new LinkPersistInfo(barLargeButtonItemSchnellzugriff),
                    new LinkPersistInfo(barSubItemSkin)});
            barSubItemExtras.Name = "barSubItemExtras";
            barSubItemExtras.GetItemData += barSubItemReports_GetItemData;
            // 
            // barButtonItemVorlagen
            // 
            resources.ApplyResources(barButtonItemVorlagen, "barButtonItemVorlagen");
            barButtonItemVorlagen.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemVorlagen.Id = 105;
            barButtonItemVorlagen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVorlagen.ImageOptions.ImageIndex")));
            barButtonItemVorlagen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVorlagen.ImageOptions.LargeImageIndex")));
            barButtonItemVorlagen.Name = "barButtonItemVorlagen";
            barButtonItemVorlagen.ItemClick += barButtonItemVorlagen_ItemClick;
            // 
            // barButtonItemDatenpflege
            // 
            resources.ApplyResources(barButtonItemDatenpflege, "barButtonItemDatenpflege");
            barButtonItemDatenpflege.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemDatenpflege.Id = 107;
            barButtonItemDatenpflege.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDatenpflege.ImageOptions.ImageIndex")));
            barButtonItemDatenpflege.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDatenpflege.ImageOptions.LargeImageIndex")));
            barButtonItemDatenpflege.Name = "barButtonItemDatenpflege";
            barButtonItemDatenpflege.ItemClick += barButtonItemDatenpflege_ItemClick;
            // 
            // barButtonItemGEObüroEinstellungen
            // 
            resources.ApplyResources(barButtonItemGEObüroEinstellungen, "barButtonItemGEObüroEinstellungen");
            barButtonItemGEObüroEinstellungen.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemGEObüroEinstellungen.Id = 108;
            barButtonItemGEObüroEinstellungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGEObüroEinstellungen.ImageOptions.ImageIndex")));
            barButtonItemGEObüroEinstellungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGEObüroEinstellungen.ImageOptions.LargeImageIndex")));
            barButtonItemGEObüroEinstellungen.ItemShortcut = new BarShortcut((Keys.Control | Keys.I));
            barButtonItemGEObüroEinstellungen.Name = "barButtonItemGEObüroEinstellungen";
            barButtonItemGEObüroEinstellungen.ItemClick += barButtonItemGEObüroEinstellungen_ItemClick;
            // 
            // barSubItemSystemeinstellungen
            // 
            resources.ApplyResources(barSubItemSystemeinstellungen, "barSubItemSystemeinstellungen");
            barSubItemSystemeinstellungen.Id = 110;
            barSubItemSystemeinstellungen.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barSubItemBenutzerverwaltung),
                    new LinkPersistInfo(barSubItemPersonalverwaltung),
                    new LinkPersistInfo(barSubItemFinanzverwaltung),
                    new LinkPersistInfo(barSubItemSystemdaten),
                    new LinkPersistInfo(barSubItemDienstreiseEinstellungen),
                    new LinkPersistInfo(barSubItemTerminkalender)});
            barSubItemSystemeinstellungen.Name = "barSubItemSystemeinstellungen";
            // 
            // barSubItemBenutzerverwaltung
            // 
            resources.ApplyResources(barSubItemBenutzerverwaltung, "barSubItemBenutzerverwaltung");
            barSubItemBenutzerverwaltung.Id = 116;
            barSubItemBenutzerverwaltung.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barButtonItemBenutzerKonfig),
                    new LinkPersistInfo(barButtonItemPasswortÄndern),
                    new LinkPersistInfo(barButtonItemRechtegruppe)});
            barSubItemBenutzerverwaltung.Name = "barSubItemBenutzerverwaltung";
            // 
            // barButtonItemBenutzerKonfig
            // 
            resources.ApplyResources(barButtonItemBenutzerKonfig, "barButtonItemBenutzerKonfig");
            barButtonItemBenutzerKonfig.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemBenutzerKonfig.Id = 123;
            barButtonItemBenutzerKonfig.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBenutzerKonfig.ImageOptions.ImageIndex")));
            barButtonItemBenutzerKonfig.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBenutzerKonfig.ImageOptions.LargeImageIndex")));
            barButtonItemBenutzerKonfig.Name = "barButtonItemBenutzerKonfig";
            modulExtender.SetZugriffsrechtName(barButtonItemBenutzerKonfig, "Benutzer");
            
            barButtonItemBenutzerKonfig.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemPasswortÄndern
            // 
            resources.ApplyResources(barButtonItemPasswortÄndern, "barButtonItemPasswortÄndern");
            barButtonItemPasswortÄndern.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemPasswortÄndern.Id = 124;
            barButtonItemPasswortÄndern.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemPasswortÄndern.ImageOptions.ImageIndex")));
            barButtonItemPasswortÄndern.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemPasswortÄndern.ImageOptions.LargeImageIndex")));
            barButtonItemPasswortÄndern.Name = "barButtonItemPasswortÄndern";
            barButtonItemPasswortÄndern.ItemClick += barButtonItemPasswortÄndern_ItemClick;
            // 
            // barButtonItemRechtegruppe
            // 
            resources.ApplyResources(barButtonItemRechtegruppe, "barButtonItemRechtegruppe");
            barButtonItemRechtegruppe.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemRechtegruppe.Id = 125;
            barButtonItemRechtegruppe.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemRechtegruppe.ImageOptions.ImageIndex")));
            barButtonItemRechtegruppe.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemRechtegruppe.ImageOptions.LargeImageIndex")));
            barButtonItemRechtegruppe.Name = "barButtonItemRechtegruppe";
            modulExtender.SetZugriffsrechtName(barButtonItemRechtegruppe, "Rechtegruppe");
            
            barButtonItemRechtegruppe.ItemClick += barButtonItem_ItemClick;
            // 
            // barSubItemPersonalverwaltung
            // 
            resources.ApplyResources(barSubItemPersonalverwaltung, "barSubItemPersonalverwaltung");
            barSubItemPersonalverwaltung.Id = 117;
            barSubItemPersonalverwaltung.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barButtonItemAbteilung),
                    new LinkPersistInfo(barButtonItemMitarbeiter),
                    new LinkPersistInfo(barButtonItemMitarbeitergruppe),
                    new LinkPersistInfo(barButtonItemStundensatz),
                    new LinkPersistInfo(barButtonItemTagegeldtarif),
                    new LinkPersistInfo(barButtonItemTätigkeitsart),
                    new LinkPersistInfo(barButtonItemTrupp)});
            barSubItemPersonalverwaltung.Name = "barSubItemPersonalverwaltung";
            // 
            // barButtonItemAbteilung
            // 
            resources.ApplyResources(barButtonItemAbteilung, "barButtonItemAbteilung");
            barButtonItemAbteilung.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemAbteilung.Id = 126;
            barButtonItemAbteilung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAbteilung.ImageOptions.ImageIndex")));
            barButtonItemAbteilung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAbteilung.ImageOptions.LargeImageIndex")));
            barButtonItemAbteilung.Name = "barButtonItemAbteilung";
            modulExtender.SetZugriffsrechtName(barButtonItemAbteilung, "Abteilung");
            
            barButtonItemAbteilung.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemMitarbeiter
            // 
            resources.ApplyResources(barButtonItemMitarbeiter, "barButtonItemMitarbeiter");
            barButtonItemMitarbeiter.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemMitarbeiter.Id = 127;
            barButtonItemMitarbeiter.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemMitarbeiter.ImageOptions.ImageIndex")));
            barButtonItemMitarbeiter.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemMitarbeiter.ImageOptions.LargeImageIndex")));
            barButtonItemMitarbeiter.Name = "barButtonItemMitarbeiter";
            modulExtender.SetZugriffsrechtName(barButtonItemMitarbeiter, "Mitarbeiter");
            
            barButtonItemMitarbeiter.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemMitarbeitergruppe
            // 
            resources.ApplyResources(barButtonItemMitarbeitergruppe, "barButtonItemMitarbeitergruppe");
            barButtonItemMitarbeitergruppe.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemMitarbeitergruppe.Id = 128;
            barButtonItemMitarbeitergruppe.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemMitarbeitergruppe.ImageOptions.ImageIndex")));
            barButtonItemMitarbeitergruppe.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemMitarbeitergruppe.ImageOptions.LargeImageIndex")));
            barButtonItemMitarbeitergruppe.Name = "barButtonItemMitarbeitergruppe";
            modulExtender.SetZugriffsrechtName(barButtonItemMitarbeitergruppe, "Mitarbeitergruppe");
            
            barButtonItemMitarbeitergruppe.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemStundensatz
            // 
            resources.ApplyResources(barButtonItemStundensatz, "barButtonItemStundensatz");
            barButtonItemStundensatz.Id = 214;
            barButtonItemStundensatz.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStundensatz.ImageOptions.ImageIndex")));
            barButtonItemStundensatz.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStundensatz.ImageOptions.LargeImageIndex")));
            barButtonItemStundensatz.Name = "barButtonItemStundensatz";
            modulExtender.SetZugriffsrechtName(barButtonItemStundensatz, "Stundensatz");
            
            barButtonItemStundensatz.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemTagegeldtarif
            // 
            resources.ApplyResources(barButtonItemTagegeldtarif, "barButtonItemTagegeldtarif");
            barButtonItemTagegeldtarif.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemTagegeldtarif.Id = 129;
            barButtonItemTagegeldtarif.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagegeldtarif.ImageOptions.ImageIndex")));
            barButtonItemTagegeldtarif.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagegeldtarif.ImageOptions.LargeImageIndex")));
            barButtonItemTagegeldtarif.Name = "barButtonItemTagegeldtarif";
            modulExtender.SetZugriffsrechtName(barButtonItemTagegeldtarif, "Tagegeldtarif");
            
            barButtonItemTagegeldtarif.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemTätigkeitsart
            // 
            resources.ApplyResources(barButtonItemTätigkeitsart, "barButtonItemTätigkeitsart");
            barButtonItemTätigkeitsart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemTätigkeitsart.Id = 130;
            barButtonItemTätigkeitsart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTätigkeitsart.ImageOptions.ImageIndex")));
            barButtonItemTätigkeitsart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTätigkeitsart.ImageOptions.LargeImageIndex")));
            barButtonItemTätigkeitsart.Name = "barButtonItemTätigkeitsart";
            modulExtender.SetZugriffsrechtName(barButtonItemTätigkeitsart, "Tätigkeitsart");
            
            barButtonItemTätigkeitsart.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemTrupp
            // 
            resources.ApplyResources(barButtonItemTrupp, "barButtonItemTrupp");
            barButtonItemTrupp.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemTrupp.Id = 131;
            barButtonItemTrupp.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTrupp.ImageOptions.ImageIndex")));
            barButtonItemTrupp.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTrupp.ImageOptions.LargeImageIndex")));
            barButtonItemTrupp.Name = "barButtonItemTrupp";
            modulExtender.SetZugriffsrechtName(barButtonItemTrupp, "Trupp");
            
            barButtonItemTrupp.ItemClick += doSelect_ItemClick;
            // 
            // barSubItemFinanzverwaltung
            // 
            resources.ApplyResources(barSubItemFinanzverwaltung, "barSubItemFinanzverwaltung");
            barSubItemFinanzverwaltung.Id = 118;
            barSubItemFinanzverwaltung.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barButtonItemErlösart),
                    new LinkPersistInfo(barButtonItemKonto),
                    new LinkPersistInfo(barLargeButtonBankkennzeichen),
                    new LinkPersistInfo(barButtonItemKostenstelle),
                    new LinkPersistInfo(barButtonItemAbgabeart)});
            barSubItemFinanzverwaltung.Name = "barSubItemFinanzverwaltung";
            // 
            // barButtonItemErlösart
            // 
            resources.ApplyResources(barButtonItemErlösart, "barButtonItemErlösart");
            barButtonItemErlösart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemErlösart.Id = 132;
            barButtonItemErlösart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemErlösart.ImageOptions.ImageIndex")));
            barButtonItemErlösart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemErlösart.ImageOptions.LargeImageIndex")));
            barButtonItemErlösart.Name = "barButtonItemErlösart";
            modulExtender.SetZugriffsrechtName(barButtonItemErlösart, "Erlösart");
            
            barButtonItemErlösart.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemKonto
            // 
            resources.ApplyResources(barButtonItemKonto, "barButtonItemKonto");
            barButtonItemKonto.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemKonto.Id = 134;
            barButtonItemKonto.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKonto.ImageOptions.ImageIndex")));
            barButtonItemKonto.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKonto.ImageOptions.LargeImageIndex")));
            barButtonItemKonto.Name = "barButtonItemKonto";
            modulExtender.SetNavigatorName(barButtonItemKonto, "Kontenplan");
            modulExtender.SetZugriffsrechtName(barButtonItemKonto, "Konto");
            
            barButtonItemKonto.ItemClick += doSelect_ItemClick;
            // 
            // barLargeButtonBankkennzeichen
            // 
            resources.ApplyResources(barLargeButtonBankkennzeichen, "barLargeButtonBankkennzeichen");
            barLargeButtonBankkennzeichen.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barLargeButtonBankkennzeichen.Id = 216;
            barLargeButtonBankkennzeichen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLargeButtonBankkennzeichen.ImageOptions.ImageIndex")));
            barLargeButtonBankkennzeichen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barLargeButtonBankkennzeichen.ImageOptions.LargeImageIndex")));
            barLargeButtonBankkennzeichen.Name = "barLargeButtonBankkennzeichen";
            modulExtender.SetNavigatorName(barLargeButtonBankkennzeichen, "Blz");
            modulExtender.SetZugriffsrechtName(barLargeButtonBankkennzeichen, "Blz");
            
            barLargeButtonBankkennzeichen.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemKostenstelle
            // 
            resources.ApplyResources(barButtonItemKostenstelle, "barButtonItemKostenstelle");
            barButtonItemKostenstelle.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemKostenstelle.Id = 200;
            barButtonItemKostenstelle.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKostenstelle.ImageOptions.ImageIndex")));
            barButtonItemKostenstelle.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKostenstelle.ImageOptions.LargeImageIndex")));
            barButtonItemKostenstelle.Name = "barButtonItemKostenstelle";
            modulExtender.SetZugriffsrechtName(barButtonItemKostenstelle, "Kostenstelle");
            
            barButtonItemKostenstelle.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemAbgabeart
            // 
            resources.ApplyResources(barButtonItemAbgabeart, "barButtonItemAbgabeart");
            barButtonItemAbgabeart.Id = 238;
            barButtonItemAbgabeart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAbgabeart.ImageOptions.ImageIndex")));
            barButtonItemAbgabeart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAbgabeart.ImageOptions.LargeImageIndex")));
            barButtonItemAbgabeart.Name = "barButtonItemAbgabeart";
            modulExtender.SetZugriffsrechtName(barButtonItemAbgabeart, "Abgabeart");
            
            barButtonItemAbgabeart.ItemClick += doSelect_ItemClick;
            // 
            // barSubItemSystemdaten
            // 
            resources.ApplyResources(barSubItemSystemdaten, "barSubItemSystemdaten");
            barSubItemSystemdaten.Id = 120;
            barSubItemSystemdaten.LinksPersistInfo.AddRange(new[] {
                    new LinkPersistInfo(barButtonItemArtikelstamm),
                    new LinkPersistInfo(barButtonItemAuftragsart),
                    new LinkPersistInfo(barButtonItemBemerkungsart),
                    new LinkPersistInfo(barButtonItemComputer),
                    new LinkPersistInfo(barButtonItemDokumentBemerkung),
                    new LinkPersistInfo(barButtonItemDruckart),
                    new LinkPersistInfo(barButtonItemFirma),
                    new LinkPersistInfo(barLargeButtonItemFlurstücksinfo),
                    new LinkPersistInfo(barButtonItemFunktion),
                    new LinkPersistInfo(barButtonItemGemarkung),
                    new LinkPersistInfo(barButtonItemNebekostenart),
                    new LinkPersistInfo(barButtonItemNebenkostengruppe),
                    new LinkPersistInfo(barButtonItemStatistikKurzname),
                    new LinkPersistInfo(barButtonItemTitel),
                    new LinkPersistInfo(barButtonItemVorgangsart),
                    new LinkPersistInfo(barButtonItemAdresstyp),
                    new LinkPersistInfo(barButtonItemHonorartafel),
                    new LinkPersistInfo(barButtonItemNamenszusatz)});
            barSubItemSystemdaten.Name = "barSubItemSystemdaten";
            // 
            // barButtonItemArtikelstamm
            // 
            resources.ApplyResources(barButtonItemArtikelstamm, "barButtonItemArtikelstamm");
            barButtonItemArtikelstamm.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemArtikelstamm.Id = 137;
            barButtonItemArtikelstamm.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemArtikelstamm.ImageOptions.ImageIndex")));
            barButtonItemArtikelstamm.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemArtikelstamm.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemArtikelstamm, Components.LizenzControllerExtender.Modul.BSSQLRECH, Components.LizenzControllerExtender.Modul.BSSQLLV);
            barButtonItemArtikelstamm.Name = "barButtonItemArtikelstamm";
            modulExtender.SetZugriffsrechtName(barButtonItemArtikelstamm, "Artikelstamm");
            
            barButtonItemArtikelstamm.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemAuftragsart
            // 
            resources.ApplyResources(barButtonItemAuftragsart, "barButtonItemAuftragsart");
            barButtonItemAuftragsart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemAuftragsart.Id = 139;
            barButtonItemAuftragsart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsart.ImageOptions.ImageIndex")));
            barButtonItemAuftragsart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuftragsart.ImageOptions.LargeImageIndex")));
            barButtonItemAuftragsart.Name = "barButtonItemAuftragsart";
            modulExtender.SetZugriffsrechtName(barButtonItemAuftragsart, "Auftragsart");
            
            barButtonItemAuftragsart.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemBemerkungsart
            // 
            resources.ApplyResources(barButtonItemBemerkungsart, "barButtonItemBemerkungsart");
            barButtonItemBemerkungsart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemBemerkungsart.Id = 140;
            barButtonItemBemerkungsart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBemerkungsart.ImageOptions.ImageIndex")));
            barButtonItemBemerkungsart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBemerkungsart.ImageOptions.LargeImageIndex")));
            barButtonItemBemerkungsart.Name = "barButtonItemBemerkungsart";
            modulExtender.SetZugriffsrechtName(barButtonItemBemerkungsart, "Bemerkungsart");
            
            barButtonItemBemerkungsart.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemComputer
            // 
            resources.ApplyResources(barButtonItemComputer, "barButtonItemComputer");
            barButtonItemComputer.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemComputer.Id = 141;
            barButtonItemComputer.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemComputer.ImageOptions.ImageIndex")));
            barButtonItemComputer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemComputer.ImageOptions.LargeImageIndex")));
            barButtonItemComputer.Name = "barButtonItemComputer";
            modulExtender.SetZugriffsrechtName(barButtonItemComputer, "Computer");
            
            barButtonItemComputer.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemDokumentBemerkung
            // 
            resources.ApplyResources(barButtonItemDokumentBemerkung, "barButtonItemDokumentBemerkung");
            barButtonItemDokumentBemerkung.Id = 232;
            barButtonItemDokumentBemerkung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDokumentBemerkung.ImageOptions.ImageIndex")));
            barButtonItemDokumentBemerkung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDokumentBemerkung.ImageOptions.LargeImageIndex")));
            barButtonItemDokumentBemerkung.Name = "barButtonItemDokumentBemerkung";
            modulExtender.SetZugriffsrechtName(barButtonItemDokumentBemerkung, "DokumentBemerkung");
            
            barButtonItemDokumentBemerkung.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemDruckart
            // 
            resources.ApplyResources(barButtonItemDruckart, "barButtonItemDruckart");
            barButtonItemDruckart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemDruckart.Id = 142;
            barButtonItemDruckart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDruckart.ImageOptions.ImageIndex")));
            barButtonItemDruckart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDruckart.ImageOptions.LargeImageIndex")));
            barButtonItemDruckart.Name = "barButtonItemDruckart";
            modulExtender.SetZugriffsrechtName(barButtonItemDruckart, "Druckart");
            
            barButtonItemDruckart.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemFirma
            // 
            resources.ApplyResources(barButtonItemFirma, "barButtonItemFirma");
            barButtonItemFirma.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemFirma.Id = 143;
            barButtonItemFirma.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemFirma.ImageOptions.ImageIndex")));
            barButtonItemFirma.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemFirma.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemFirma, Components.LizenzControllerExtender.Modul.BSMULTI);
            barButtonItemFirma.Name = "barButtonItemFirma";
            modulExtender.SetZugriffsrechtName(barButtonItemFirma, "Firma");
            
            barButtonItemFirma.ItemClick += doSelect_ItemClick;
            // 
            // barLargeButtonItemFlurstücksinfo
            // 
            resources.ApplyResources(barLargeButtonItemFlurstücksinfo, "barLargeButtonItemFlurstücksinfo");
            barLargeButtonItemFlurstücksinfo.Id = 252;
            barLargeButtonItemFlurstücksinfo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barLargeButtonItemFlurstücksinfo.ImageOptions.Image")));
            barLargeButtonItemFlurstücksinfo.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barLargeButtonItemFlurstücksinfo.ImageOptions.LargeImage")));
            barLargeButtonItemFlurstücksinfo.Name = "barLargeButtonItemFlurstücksinfo";
            modulExtender.SetZugriffsrechtName(barLargeButtonItemFlurstücksinfo, "Flurstücksinfo");
            
            barLargeButtonItemFlurstücksinfo.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemFunktion
            // 
            resources.ApplyResources(barButtonItemFunktion, "barButtonItemFunktion");
            barButtonItemFunktion.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemFunktion.Id = 144;
            barButtonItemFunktion.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemFunktion.ImageOptions.ImageIndex")));
            barButtonItemFunktion.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemFunktion.ImageOptions.LargeImageIndex")));
            barButtonItemFunktion.Name = "barButtonItemFunktion";
            modulExtender.SetZugriffsrechtName(barButtonItemFunktion, "Funktion");
            
            barButtonItemFunktion.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemGemarkung
            // 
            resources.ApplyResources(barButtonItemGemarkung, "barButtonItemGemarkung");
            barButtonItemGemarkung.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemGemarkung.Id = 145;
            barButtonItemGemarkung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemGemarkung.ImageOptions.ImageIndex")));
            barButtonItemGemarkung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemGemarkung.ImageOptions.LargeImageIndex")));
            barButtonItemGemarkung.Name = "barButtonItemGemarkung";
            modulExtender.SetZugriffsrechtName(barButtonItemGemarkung, "Gemarkung");
            
            barButtonItemGemarkung.ItemClick += barButtonItem_ItemClick;
            // 
            // barButtonItemNebekostenart
            // 
            resources.ApplyResources(barButtonItemNebekostenart, "barButtonItemNebekostenart");
            barButtonItemNebekostenart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemNebekostenart.Id = 146;
            barButtonItemNebekostenart.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNebekostenart.ImageOptions.ImageIndex")));
            barButtonItemNebekostenart.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNebekostenart.ImageOptions.LargeImageIndex")));
            barButtonItemNebekostenart.Name = "barButtonItemNebekostenart";
            modulExtender.SetZugriffsrechtName(barButtonItemNebekostenart, "Nebenkostenart");
            
            barButtonItemNebekostenart.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemNebenkostengruppe
            // 
            resources.ApplyResources(barButtonItemNebenkostengruppe, "barButtonItemNebenkostengruppe");
            barButtonItemNebenkostengruppe.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemNebenkostengruppe.Id = 147;
            barButtonItemNebenkostengruppe.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemNebenkostengruppe.ImageOptions.ImageIndex")));
            barButtonItemNebenkostengruppe.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemNebenkostengruppe.ImageOptions.LargeImageIndex")));
            barButtonItemNebenkostengruppe.Name = "barButtonItemNebenkostengruppe";
            modulExtender.SetZugriffsrechtName(barButtonItemNebenkostengruppe, "Nebenkostengruppe");
            
            barButtonItemNebenkostengruppe.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemStatistikKurzname
            // 
            resources.ApplyResources(barButtonItemStatistikKurzname, "barButtonItemStatistikKurzname");
            barButtonItemStatistikKurzname.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemStatistikKurzname.Id = 187;
            barButtonItemStatistikKurzname.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStatistikKurzname.ImageOptions.ImageIndex")));
            barButtonItemStatistikKurzname.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStatistikKurzname.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemStatistikKurzname, Components.LizenzControllerExtender.Modul.BSAMT);
            barButtonItemStatistikKurzname.Name = "barButtonItemStatistikKurzname";
            modulExtender.SetZugriffsrechtName(barButtonItemStatistikKurzname, "StatistikKurzname");
            
            barButtonItemStatistikKurzname.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemTitel
            // 
            resources.ApplyResources(barButtonItemTitel, "barButtonItemTitel");
            barButtonItemTitel.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
            barButtonItemTitel.Id = 194;
            barButtonItemTitel.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTitel.ImageOptions.ImageIndex")));
            barButtonItemTitel.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTitel.ImageOptions.LargeImageIndex")));
            barButtonItemTitel.Name = "barButtonItemTitel";
            modulExtender.SetZugriffsrechtName(barButtonItemTitel, "Titel");
            
            barButtonItemTitel.ItemClick += doSelect_ItemClick;
            // 
            // barButtonItemVorgangsart
            // 
            resources.ApplyResources(barButtonItemVorgangsart, "barButtonItemVorgangsart");
            barButtonItemVorgangsart.CategoryGuid = new Guid("90a1774b-eff9-41f2-bbe5-80334822232c");
        }
        #endregion
    }
}
