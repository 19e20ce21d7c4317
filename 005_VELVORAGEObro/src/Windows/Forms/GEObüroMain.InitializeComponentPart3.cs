/*
 * Configures bar menu items of the main form: localized resources, category, id and image indices,
 * license modules and access-right names via modulExtender, and click handlers. Submenus list
 * their child items through LinksPersistInfo; a true second argument starts a group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;
using System.Xml.Schema;

using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using Autofac;
using Autofac.Core;

using NLog;

using s2industries.ZUGFeRD;


using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEOgraf.IO;



using VELVORA.Core;
using VELVORA.Core.Contracts;

using VELVORA.Terminkalender;
using VELVORA.Terminkalender.Contracts;


using Microsoft.Win32;


namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain
    {
        /// <summary>
        /// Builds its own ComponentResourceManager for GEObüroMain. Image indices are cast from
        /// GetObject to int, so a missing or non-integer key fails while the form is being built.
        /// </summary>
        private void InitializeComponentPart3()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GEObüroMain));
            modulExtender.SetLizenz(barButtonItemTagegeldbescheinigung, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemTagegeldbescheinigung.Name = "barButtonItemTagegeldbescheinigung";
            modulExtender.SetZugriffsrechtName(barButtonItemTagegeldbescheinigung, "Tagegeldbescheinigung");
            barButtonItemTagegeldbescheinigung.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemPersonalmonatsliste
            // 
            resources.ApplyResources(barButtonItemPersonalmonatsliste, "barButtonItemPersonalmonatsliste");
            barButtonItemPersonalmonatsliste.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemPersonalmonatsliste.Id = 74;
            barButtonItemPersonalmonatsliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemPersonalmonatsliste.ImageOptions.ImageIndex")));
            barButtonItemPersonalmonatsliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemPersonalmonatsliste.ImageOptions.LargeImageIndex")));

            modulExtender.SetLizenz(barButtonItemPersonalmonatsliste, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemPersonalmonatsliste.Name = "barButtonItemPersonalmonatsliste";
            modulExtender.SetZugriffsrechtName(barButtonItemPersonalmonatsliste, "Personalmonatsliste");
            barButtonItemPersonalmonatsliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemStundennachweis
            // 
            resources.ApplyResources(barButtonItemStundennachweis, "barButtonItemStundennachweis");
            barButtonItemStundennachweis.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemStundennachweis.Id = 75;
            barButtonItemStundennachweis.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStundennachweis.ImageOptions.ImageIndex")));
            barButtonItemStundennachweis.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStundennachweis.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemStundennachweis, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemStundennachweis.Name = "barButtonItemStundennachweis";
            modulExtender.SetZugriffsrechtName(barButtonItemStundennachweis, "Stundennachweis");
            barButtonItemStundennachweis.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemStundenliste
            // 
            resources.ApplyResources(barButtonItemStundenliste, "barButtonItemStundenliste");
            barButtonItemStundenliste.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemStundenliste.Id = 76;
            barButtonItemStundenliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStundenliste.ImageOptions.ImageIndex")));
            barButtonItemStundenliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStundenliste.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemStundenliste, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSSTAT});
            barButtonItemStundenliste.Name = "barButtonItemStundenliste";
            modulExtender.SetZugriffsrechtName(barButtonItemStundenliste, "Stundenliste");
            barButtonItemStundenliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemStundenübersicht
            // 
            resources.ApplyResources(barButtonItemStundenübersicht, "barButtonItemStundenübersicht");
            barButtonItemStundenübersicht.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemStundenübersicht.Id = 84;
            barButtonItemStundenübersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStundenübersicht.ImageOptions.ImageIndex")));
            barButtonItemStundenübersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStundenübersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemStundenübersicht, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSSTAT});
            barButtonItemStundenübersicht.Name = "barButtonItemStundenübersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemStundenübersicht, "Stundenübersicht");
            barButtonItemStundenübersicht.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemTagebuchübersicht
            // 
            resources.ApplyResources(barButtonItemTagebuchübersicht, "barButtonItemTagebuchübersicht");
            barButtonItemTagebuchübersicht.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemTagebuchübersicht.Id = 77;
            barButtonItemTagebuchübersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchübersicht.ImageOptions.ImageIndex")));
            barButtonItemTagebuchübersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchübersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemTagebuchübersicht, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemTagebuchübersicht.Name = "barButtonItemTagebuchübersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemTagebuchübersicht, "Tagebuchübersicht");
            barButtonItemTagebuchübersicht.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemÜberstundenAusbezahlen
            // 
            resources.ApplyResources(barButtonItemÜberstundenAusbezahlen, "barButtonItemÜberstundenAusbezahlen");
            barButtonItemÜberstundenAusbezahlen.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemÜberstundenAusbezahlen.Id = 78;
            barButtonItemÜberstundenAusbezahlen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemÜberstundenAusbezahlen.ImageOptions.ImageIndex")));
            barButtonItemÜberstundenAusbezahlen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemÜberstundenAusbezahlen.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemÜberstundenAusbezahlen, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemÜberstundenAusbezahlen.Name = "barButtonItemÜberstundenAusbezahlen";
            modulExtender.SetZugriffsrechtName(barButtonItemÜberstundenAusbezahlen, "Überstunden ausbezahlen");
            barButtonItemÜberstundenAusbezahlen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemTagebuchdifferenzen
            // 
            resources.ApplyResources(barButtonItemTagebuchdifferenzen, "barButtonItemTagebuchdifferenzen");
            barButtonItemTagebuchdifferenzen.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemTagebuchdifferenzen.Id = 79;
            barButtonItemTagebuchdifferenzen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchdifferenzen.ImageOptions.ImageIndex")));
            barButtonItemTagebuchdifferenzen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTagebuchdifferenzen.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemTagebuchdifferenzen, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemTagebuchdifferenzen.Name = "barButtonItemTagebuchdifferenzen";
            modulExtender.SetZugriffsrechtName(barButtonItemTagebuchdifferenzen, "Tagebuchdifferenz");
            barButtonItemTagebuchdifferenzen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemKurzarbeitübersicht
            // 
            resources.ApplyResources(barButtonItemKurzarbeitübersicht, "barButtonItemKurzarbeitübersicht");
            barButtonItemKurzarbeitübersicht.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemKurzarbeitübersicht.Id = 80;
            barButtonItemKurzarbeitübersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKurzarbeitübersicht.ImageOptions.ImageIndex")));
            barButtonItemKurzarbeitübersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKurzarbeitübersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemKurzarbeitübersicht, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTAGE});
            barButtonItemKurzarbeitübersicht.Name = "barButtonItemKurzarbeitübersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemKurzarbeitübersicht, "Kurzarbeitübersicht");
            barButtonItemKurzarbeitübersicht.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemStechuhr
            // 
            resources.ApplyResources(barButtonItemStechuhr, "barButtonItemStechuhr");
            barButtonItemStechuhr.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemStechuhr.Id = 189;
            barButtonItemStechuhr.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStechuhr.ImageOptions.ImageIndex")));
            barButtonItemStechuhr.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStechuhr.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemStechuhr, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSZEIT});
            barButtonItemStechuhr.Name = "barButtonItemStechuhr";
            modulExtender.SetZugriffsrechtName(barButtonItemStechuhr, "Zeiterfassung");
            barButtonItemStechuhr.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemAbgleich
            // 
            resources.ApplyResources(barButtonItemAbgleich, "barButtonItemAbgleich");
            barButtonItemAbgleich.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemAbgleich.Id = 81;
            barButtonItemAbgleich.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAbgleich.ImageOptions.ImageIndex")));
            barButtonItemAbgleich.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAbgleich.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAbgleich, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_STECH});
            barButtonItemAbgleich.Name = "barButtonItemAbgleich";
            modulExtender.SetZugriffsrechtName(barButtonItemAbgleich, "Tagebuchabgleich");
            barButtonItemAbgleich.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);

            // 
            // barButtonItemLohndatenExportieren
            // 
            resources.ApplyResources(barButtonItemLohndatenExportieren, "barButtonItemLohndatenExportieren");
            barButtonItemLohndatenExportieren.CategoryGuid = new System.Guid("98b57b28-6595-4be2-b2ae-aac340589f09");
            barButtonItemLohndatenExportieren.Id = 82;
            barButtonItemLohndatenExportieren.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemLohndatenExportieren.ImageOptions.ImageIndex")));
            barButtonItemLohndatenExportieren.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemLohndatenExportieren.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemLohndatenExportieren, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_LOHN});
            barButtonItemLohndatenExportieren.Name = "barButtonItemLohndatenExportieren";
            modulExtender.SetZugriffsrechtName(barButtonItemLohndatenExportieren, "Lohndaten");
            barButtonItemLohndatenExportieren.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barSubItemPlanung
            // 
            resources.ApplyResources(barSubItemPlanung, "barSubItemPlanung");
            barSubItemPlanung.Id = 203;
            barSubItemPlanung.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemTerminkalender),
            new LinkPersistInfo(barButtonItemEinsatzplanung),
            new LinkPersistInfo(barButtonItemSucheTermin),
            new LinkPersistInfo(barButtonItemOutlookTerminSync),
            new LinkPersistInfo(barButtonItemAufgaben)});
            barSubItemPlanung.Name = "barSubItemPlanung";
            // 
            // barButtonItemTerminkalender
            // 
            resources.ApplyResources(barButtonItemTerminkalender, "barButtonItemTerminkalender");
            barButtonItemTerminkalender.CategoryGuid = new System.Guid("e437d2ad-c0c5-47c8-9cc7-e8ed6aa303da");
            barButtonItemTerminkalender.Enabled = false;
            barButtonItemTerminkalender.Id = 83;
            barButtonItemTerminkalender.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemTerminkalender.ImageOptions.ImageIndex")));
            barButtonItemTerminkalender.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemTerminkalender.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemTerminkalender, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTERMIN});
            barButtonItemTerminkalender.Name = "barButtonItemTerminkalender";
            modulExtender.SetZugriffsrechtName(barButtonItemTerminkalender, "Terminkalender");
            barButtonItemTerminkalender.ItemClick += new ItemClickEventHandler(barButtonItemTerminkalender_ItemClick);
            // 
            // barButtonItemEinsatzplanung
            // 
            resources.ApplyResources(barButtonItemEinsatzplanung, "barButtonItemEinsatzplanung");
            barButtonItemEinsatzplanung.CategoryGuid = new System.Guid("e437d2ad-c0c5-47c8-9cc7-e8ed6aa303da");
            barButtonItemEinsatzplanung.Id = 202;
            barButtonItemEinsatzplanung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemEinsatzplanung.ImageOptions.ImageIndex")));
            barButtonItemEinsatzplanung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemEinsatzplanung.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemEinsatzplanung, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSPLAN});
            barButtonItemEinsatzplanung.Name = "barButtonItemEinsatzplanung";
            modulExtender.SetZugriffsrechtName(barButtonItemEinsatzplanung, "Einsatzplanung");
            barButtonItemEinsatzplanung.ItemClick += new ItemClickEventHandler(barButtonItemEinsatzplanung_ItemClick);
            // 
            // barButtonItemSucheTermin
            // 
            resources.ApplyResources(barButtonItemSucheTermin, "barButtonItemSucheTermin");
            barButtonItemSucheTermin.CategoryGuid = new System.Guid("e437d2ad-c0c5-47c8-9cc7-e8ed6aa303da");
            barButtonItemSucheTermin.Id = 206;
            barButtonItemSucheTermin.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheTermin.ImageOptions.ImageIndex")));
            barButtonItemSucheTermin.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheTermin.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemSucheTermin, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSTERMIN});
            barButtonItemSucheTermin.Name = "barButtonItemSucheTermin";
            modulExtender.SetZugriffsrechtName(barButtonItemSucheTermin, "Suche Termin");
            barButtonItemSucheTermin.ItemClick += new ItemClickEventHandler(barButtonItemSuche_ItemClick);
            // 
            // barButtonItemOutlookTerminSync
            // 
            resources.ApplyResources(barButtonItemOutlookTerminSync, "barButtonItemOutlookTerminSync");
            barButtonItemOutlookTerminSync.Id = 217;
            barButtonItemOutlookTerminSync.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemOutlookTerminSync.ImageOptions.ImageIndex")));
            barButtonItemOutlookTerminSync.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemOutlookTerminSync.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemOutlookTerminSync, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSGRUND,
            Components.LizenzControllerExtender.Modul.BSOUT,
            Components.LizenzControllerExtender.Modul.BSTERMIN});
            barButtonItemOutlookTerminSync.Name = "barButtonItemOutlookTerminSync";
            modulExtender.SetZugriffsrechtName(barButtonItemOutlookTerminSync, "Terminkalender");
            barButtonItemOutlookTerminSync.ItemClick += new ItemClickEventHandler(barButtonItemOutlookTerminSync_ItemClick);
            // 
            // barButtonItemAufgaben
            // 
            resources.ApplyResources(barButtonItemAufgaben, "barButtonItemAufgaben");
            barButtonItemAufgaben.Id = 246;
            barButtonItemAufgaben.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAufgaben.ImageOptions.ImageIndex")));
            barButtonItemAufgaben.ImageOptions.LargeImageKey = resources.GetString("barButtonItemAufgaben.ImageOptions.LargeImageKey");
            barButtonItemAufgaben.Name = "barButtonItemAufgaben";
            modulExtender.SetZugriffsrechtName(barButtonItemAufgaben, "Aufgabe");
            barButtonItemAufgaben.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barSubItemDienstreise
            // 
            resources.ApplyResources(barSubItemDienstreise, "barSubItemDienstreise");
            barSubItemDienstreise.Id = 85;
            barSubItemDienstreise.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemDienstreiseBearbeiten),
            new LinkPersistInfo(barButtonItemDienstplan),
            new LinkPersistInfo(barButtonItemDienstreiseliste, true),
            new LinkPersistInfo(barButtonItemReisekosten),
            new LinkPersistInfo(barButtonItemKfzEinsatz, true),
            new LinkPersistInfo(barButtonItemAußendiensttage),
            new LinkPersistInfo(barButtonItemPkwKm)});
            modulExtender.SetLizenz(barSubItemDienstreise, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barSubItemDienstreise.Name = "barSubItemDienstreise";
            barSubItemDienstreise.GetItemData += new EventHandler(barSubItemReports_GetItemData);
            // 
            // barButtonItemDienstreiseBearbeiten
            // 
            resources.ApplyResources(barButtonItemDienstreiseBearbeiten, "barButtonItemDienstreiseBearbeiten");
            barButtonItemDienstreiseBearbeiten.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemDienstreiseBearbeiten.Id = 86;
            barButtonItemDienstreiseBearbeiten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDienstreiseBearbeiten.ImageOptions.ImageIndex")));
            barButtonItemDienstreiseBearbeiten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDienstreiseBearbeiten.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemDienstreiseBearbeiten, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemDienstreiseBearbeiten.Name = "barButtonItemDienstreiseBearbeiten";
            modulExtender.SetZugriffsrechtName(barButtonItemDienstreiseBearbeiten, "Dienstreise");
            barButtonItemDienstreiseBearbeiten.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemDienstplan
            // 
            resources.ApplyResources(barButtonItemDienstplan, "barButtonItemDienstplan");
            barButtonItemDienstplan.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemDienstplan.Id = 87;
            barButtonItemDienstplan.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDienstplan.ImageOptions.ImageIndex")));
            barButtonItemDienstplan.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDienstplan.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemDienstplan, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemDienstplan.Name = "barButtonItemDienstplan";
            modulExtender.SetZugriffsrechtName(barButtonItemDienstplan, "Dienstplan");
            barButtonItemDienstplan.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemDienstreiseliste
            // 
            resources.ApplyResources(barButtonItemDienstreiseliste, "barButtonItemDienstreiseliste");
            barButtonItemDienstreiseliste.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemDienstreiseliste.Id = 88;
            barButtonItemDienstreiseliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemDienstreiseliste.ImageOptions.ImageIndex")));
            barButtonItemDienstreiseliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemDienstreiseliste.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemDienstreiseliste, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemDienstreiseliste.Name = "barButtonItemDienstreiseliste";
            modulExtender.SetZugriffsrechtName(barButtonItemDienstreiseliste, "Dienstreiseliste");
            barButtonItemDienstreiseliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemReisekosten
            // 
            resources.ApplyResources(barButtonItemReisekosten, "barButtonItemReisekosten");
            barButtonItemReisekosten.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemReisekosten.Id = 89;
            barButtonItemReisekosten.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemReisekosten.ImageOptions.ImageIndex")));
            barButtonItemReisekosten.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemReisekosten.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemReisekosten, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemReisekosten.Name = "barButtonItemReisekosten";
            modulExtender.SetZugriffsrechtName(barButtonItemReisekosten, "Reisekosten");
            barButtonItemReisekosten.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemKfzEinsatz
            // 
            resources.ApplyResources(barButtonItemKfzEinsatz, "barButtonItemKfzEinsatz");
            barButtonItemKfzEinsatz.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemKfzEinsatz.Id = 90;
            barButtonItemKfzEinsatz.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKfzEinsatz.ImageOptions.ImageIndex")));
            barButtonItemKfzEinsatz.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKfzEinsatz.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemKfzEinsatz, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemKfzEinsatz.Name = "barButtonItemKfzEinsatz";
            modulExtender.SetZugriffsrechtName(barButtonItemKfzEinsatz, "Kfz-Einsatz");
            barButtonItemKfzEinsatz.ItemClick += new ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barButtonItemAußendiensttage
            // 
            resources.ApplyResources(barButtonItemAußendiensttage, "barButtonItemAußendiensttage");
            barButtonItemAußendiensttage.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemAußendiensttage.Id = 91;
            barButtonItemAußendiensttage.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAußendiensttage.ImageOptions.ImageIndex")));
            barButtonItemAußendiensttage.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAußendiensttage.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAußendiensttage, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemAußendiensttage.Name = "barButtonItemAußendiensttage";
            modulExtender.SetZugriffsrechtName(barButtonItemAußendiensttage, "Außendiensttage");
            barButtonItemAußendiensttage.ItemClick += new ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barButtonItemPkwKm
            // 
            resources.ApplyResources(barButtonItemPkwKm, "barButtonItemPkwKm");
            barButtonItemPkwKm.CategoryGuid = new System.Guid("59b4779b-ce29-471a-b39b-83d36be82db1");
            barButtonItemPkwKm.Id = 92;
            barButtonItemPkwKm.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemPkwKm.ImageOptions.ImageIndex")));
            barButtonItemPkwKm.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemPkwKm.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemPkwKm, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSREISE});
            barButtonItemPkwKm.Name = "barButtonItemPkwKm";
            modulExtender.SetZugriffsrechtName(barButtonItemPkwKm, "Pkw-Km");
            barButtonItemPkwKm.ItemClick += new ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barSubItemRechnung
            // 
            resources.ApplyResources(barSubItemRechnung, "barSubItemRechnung");
            barSubItemRechnung.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barSubItemRechnung.Id = 6;
            barSubItemRechnung.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemExterneRechnung),
            new LinkPersistInfo(barButtonItemAbrechnungsmodule, true),
            new LinkPersistInfo(barButtonItemKostatWeb),
            new LinkPersistInfo(barButtonItemRechnungAnzeigen),
            new LinkPersistInfo(barButtonItemSucheRechnung),
            new LinkPersistInfo(barButtonItemStornierung),
            new LinkPersistInfo(barButtonItemVorschussanforderung),
            new LinkPersistInfo(barButtonItemForderungsliste),
            new LinkPersistInfo(barButtonItemFälligkeitsliste),
            new LinkPersistInfo(barButtonItem2),
            new LinkPersistInfo(barButtonItemAuslagenliste),
            new LinkPersistInfo(barButtonItemRechnungsbuch),
            new LinkPersistInfo(barButtonItemUmsatzstatistik),
            new LinkPersistInfo(barButtonItemMahnungen),
            new LinkPersistInfo(barButtonItemKontoauszügeErfassen),
            new LinkPersistInfo(barButtonItemÜberweisungen),
            new LinkPersistInfo(barButtonItemBuchungsÜbersicht)});
            barSubItemRechnung.Name = "barSubItemRechnung";
            barItemExtender.SetWrapperTyp(barSubItemRechnung, WrapperTyp.Rechnung);
            barSubItemRechnung.GetItemData += new EventHandler(barSubItemReports_GetItemData);
            // 
            // barButtonItemExterneRechnung
            // 
            resources.ApplyResources(barButtonItemExterneRechnung, "barButtonItemExterneRechnung");
            barButtonItemExterneRechnung.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemExterneRechnung.Id = 93;
            barButtonItemExterneRechnung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemExterneRechnung.ImageOptions.ImageIndex")));
            barButtonItemExterneRechnung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemExterneRechnung.ImageOptions.LargeImageIndex")));
            barButtonItemExterneRechnung.Name = "barButtonItemExterneRechnung";
            modulExtender.SetZugriffsrechtName(barButtonItemExterneRechnung, "RechnungEinfach");
            barButtonItemExterneRechnung.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemAbrechnungsmodule
            // 
            resources.ApplyResources(barButtonItemAbrechnungsmodule, "barButtonItemAbrechnungsmodule");
            barButtonItemAbrechnungsmodule.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemAbrechnungsmodule.Id = 94;
            barButtonItemAbrechnungsmodule.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAbrechnungsmodule.ImageOptions.ImageIndex")));
            barButtonItemAbrechnungsmodule.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAbrechnungsmodule.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemAbrechnungsmodule, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BSSQLRECH,
            Components.LizenzControllerExtender.Modul.BSSQLLV});
            barButtonItemAbrechnungsmodule.Name = "barButtonItemAbrechnungsmodule";
            modulExtender.SetZugriffsrechtName(barButtonItemAbrechnungsmodule, "Abrechnungsmodule");
            barButtonItemAbrechnungsmodule.ItemClick += new ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barButtonItemKostatWeb
            // 
            resources.ApplyResources(barButtonItemKostatWeb, "barButtonItemKostatWeb");
            barButtonItemKostatWeb.Id = 243;
            barButtonItemKostatWeb.Name = "barButtonItemKostatWeb";
            // 
            // barButtonItemRechnungAnzeigen
            // 
            resources.ApplyResources(barButtonItemRechnungAnzeigen, "barButtonItemRechnungAnzeigen");
            barButtonItemRechnungAnzeigen.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemRechnungAnzeigen.Id = 95;
            barButtonItemRechnungAnzeigen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemRechnungAnzeigen.ImageOptions.ImageIndex")));
            barButtonItemRechnungAnzeigen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemRechnungAnzeigen.ImageOptions.LargeImageIndex")));
            barButtonItemRechnungAnzeigen.Name = "barButtonItemRechnungAnzeigen";
            modulExtender.SetZugriffsrechtName(barButtonItemRechnungAnzeigen, "Rechnung anzeigen");
            barButtonItemRechnungAnzeigen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemSucheRechnung
            // 
            resources.ApplyResources(barButtonItemSucheRechnung, "barButtonItemSucheRechnung");
            barButtonItemSucheRechnung.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemSucheRechnung.Id = 96;
            barButtonItemSucheRechnung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemSucheRechnung.ImageOptions.ImageIndex")));
            barButtonItemSucheRechnung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemSucheRechnung.ImageOptions.LargeImageIndex")));
            barButtonItemSucheRechnung.Name = "barButtonItemSucheRechnung";
            modulExtender.SetZugriffsrechtName(barButtonItemSucheRechnung, "Suche Rechnung");
            barButtonItemSucheRechnung.ItemClick += new ItemClickEventHandler(barButtonItemSuche_ItemClick);
            // 
            // barButtonItemStornierung
            // 
            resources.ApplyResources(barButtonItemStornierung, "barButtonItemStornierung");
            barButtonItemStornierung.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemStornierung.Id = 97;
            barButtonItemStornierung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemStornierung.ImageOptions.ImageIndex")));
            barButtonItemStornierung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemStornierung.ImageOptions.LargeImageIndex")));
            barButtonItemStornierung.Name = "barButtonItemStornierung";
            modulExtender.SetZugriffsrechtName(barButtonItemStornierung, "Stornierung");
            barButtonItemStornierung.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemVorschussanforderung
            // 
            resources.ApplyResources(barButtonItemVorschussanforderung, "barButtonItemVorschussanforderung");
            barButtonItemVorschussanforderung.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemVorschussanforderung.Id = 98;
            barButtonItemVorschussanforderung.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemVorschussanforderung.ImageOptions.ImageIndex")));
            barButtonItemVorschussanforderung.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemVorschussanforderung.ImageOptions.LargeImageIndex")));
            barButtonItemVorschussanforderung.Name = "barButtonItemVorschussanforderung";
            modulExtender.SetNavigatorName(barButtonItemVorschussanforderung, "Auftrag");
            modulExtender.SetZugriffsrechtName(barButtonItemVorschussanforderung, "Vorschuss");
            barButtonItemVorschussanforderung.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            //
            // barButtonItemForderungsliste
            //  
            resources.ApplyResources(barButtonItemForderungsliste, "barButtonItemForderungsliste");
            barButtonItemForderungsliste.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemForderungsliste.Id = 99;
            barButtonItemForderungsliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemForderungsliste.ImageOptions.ImageIndex")));
            barButtonItemForderungsliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemForderungsliste.ImageOptions.LargeImageIndex")));
            barButtonItemForderungsliste.Name = "barButtonItemForderungsliste";
            modulExtender.SetZugriffsrechtName(barButtonItemForderungsliste, "Forderungsliste");
            barButtonItemForderungsliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemFälligkeitsliste
            // 
            resources.ApplyResources(barButtonItemFälligkeitsliste, "barButtonItemFälligkeitsliste");
            barButtonItemFälligkeitsliste.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemFälligkeitsliste.Id = 199;
            barButtonItemFälligkeitsliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemFälligkeitsliste.ImageOptions.ImageIndex")));
            barButtonItemFälligkeitsliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemFälligkeitsliste.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemFälligkeitsliste, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_FIBUXL});
            barButtonItemFälligkeitsliste.Name = "barButtonItemFälligkeitsliste";
            modulExtender.SetZugriffsrechtName(barButtonItemFälligkeitsliste, "Fälligkeitsliste");
            barButtonItemFälligkeitsliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(barButtonItem2, "barButtonItem2");
            barButtonItem2.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItem2.Id = 221;
            barButtonItem2.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItem2.ImageOptions.ImageIndex")));
            modulExtender.SetLizenz(barButtonItem2, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_FIBUXL});
            barButtonItem2.Name = "barButtonItem2";
            modulExtender.SetZugriffsrechtName(barButtonItem2, "Eingangsrechnung");
            barButtonItem2.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);

            // 
            // barButtonItemAuslagenliste
            // 
            resources.ApplyResources(barButtonItemAuslagenliste, "barButtonItemAuslagenliste");
            barButtonItemAuslagenliste.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemAuslagenliste.Id = 100;
            barButtonItemAuslagenliste.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemAuslagenliste.ImageOptions.ImageIndex")));
            barButtonItemAuslagenliste.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemAuslagenliste.ImageOptions.LargeImageIndex")));
            barButtonItemAuslagenliste.Name = "barButtonItemAuslagenliste";
            modulExtender.SetZugriffsrechtName(barButtonItemAuslagenliste, "Auslagenliste");
            barButtonItemAuslagenliste.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemRechnungsbuch
            // 
            resources.ApplyResources(barButtonItemRechnungsbuch, "barButtonItemRechnungsbuch");
            barButtonItemRechnungsbuch.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemRechnungsbuch.Id = 101;
            barButtonItemRechnungsbuch.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemRechnungsbuch.ImageOptions.ImageIndex")));
            barButtonItemRechnungsbuch.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemRechnungsbuch.ImageOptions.LargeImageIndex")));
            barButtonItemRechnungsbuch.Name = "barButtonItemRechnungsbuch";
            modulExtender.SetZugriffsrechtName(barButtonItemRechnungsbuch, "Rechnungsbuch");
            barButtonItemRechnungsbuch.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemUmsatzstatistik
            // 
            resources.ApplyResources(barButtonItemUmsatzstatistik, "barButtonItemUmsatzstatistik");
            barButtonItemUmsatzstatistik.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemUmsatzstatistik.Id = 102;
            barButtonItemUmsatzstatistik.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemUmsatzstatistik.ImageOptions.ImageIndex")));
            barButtonItemUmsatzstatistik.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemUmsatzstatistik.ImageOptions.LargeImageIndex")));
            barButtonItemUmsatzstatistik.Name = "barButtonItemUmsatzstatistik";
            modulExtender.SetZugriffsrechtName(barButtonItemUmsatzstatistik, "Umsatzstatistik");
            barButtonItemUmsatzstatistik.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemMahnungen
            // 
            resources.ApplyResources(barButtonItemMahnungen, "barButtonItemMahnungen");
            barButtonItemMahnungen.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemMahnungen.Id = 103;
            barButtonItemMahnungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemMahnungen.ImageOptions.ImageIndex")));
            barButtonItemMahnungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemMahnungen.ImageOptions.LargeImageIndex")));
            barButtonItemMahnungen.Name = "barButtonItemMahnungen";
            modulExtender.SetZugriffsrechtName(barButtonItemMahnungen, "Mahnliste");
            barButtonItemMahnungen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemKontoauszügeErfassen
            // 
            resources.ApplyResources(barButtonItemKontoauszügeErfassen, "barButtonItemKontoauszügeErfassen");
            barButtonItemKontoauszügeErfassen.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemKontoauszügeErfassen.Id = 104;
            barButtonItemKontoauszügeErfassen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemKontoauszügeErfassen.ImageOptions.ImageIndex")));
            barButtonItemKontoauszügeErfassen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemKontoauszügeErfassen.ImageOptions.LargeImageIndex")));
            barButtonItemKontoauszügeErfassen.Name = "barButtonItemKontoauszügeErfassen";
            modulExtender.SetZugriffsrechtName(barButtonItemKontoauszügeErfassen, "Kontoauszüge");
            barButtonItemKontoauszügeErfassen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemÜberweisungen
            // 
            resources.ApplyResources(barButtonItemÜberweisungen, "barButtonItemÜberweisungen");
            barButtonItemÜberweisungen.CategoryGuid = new System.Guid("55b64893-d873-4e97-8555-d18e83cbaea6");
            barButtonItemÜberweisungen.Id = 197;
            barButtonItemÜberweisungen.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemÜberweisungen.ImageOptions.ImageIndex")));
            barButtonItemÜberweisungen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemÜberweisungen.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemÜberweisungen, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_FIBUXL});
            barButtonItemÜberweisungen.Name = "barButtonItemÜberweisungen";
            modulExtender.SetZugriffsrechtName(barButtonItemÜberweisungen, "Überweisungen");
            barButtonItemÜberweisungen.ItemClick += new ItemClickEventHandler(barButtonItem_ItemClick);
            // 
            // barButtonItemBuchungsÜbersicht
            // 
            resources.ApplyResources(barButtonItemBuchungsÜbersicht, "barButtonItemBuchungsÜbersicht");
            barButtonItemBuchungsÜbersicht.Id = 239;
            barButtonItemBuchungsÜbersicht.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItemBuchungsÜbersicht.ImageOptions.ImageIndex")));
            barButtonItemBuchungsÜbersicht.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItemBuchungsÜbersicht.ImageOptions.LargeImageIndex")));
            modulExtender.SetLizenz(barButtonItemBuchungsÜbersicht, new Components.LizenzControllerExtender.Modul[] {
            Components.LizenzControllerExtender.Modul.BS_FIBU,
            Components.LizenzControllerExtender.Modul.BS_FIBUXL});
            barButtonItemBuchungsÜbersicht.Name = "barButtonItemBuchungsÜbersicht";
            modulExtender.SetZugriffsrechtName(barButtonItemBuchungsÜbersicht, "Buchungen");
            barButtonItemBuchungsÜbersicht.ItemClick += new ItemClickEventHandler(doSelect_ItemClick);
            // 
            // barSubItemStatistik
            // 
            resources.ApplyResources(barSubItemStatistik, "barSubItemStatistik");
            barSubItemStatistik.Id = 7;
            barSubItemStatistik.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barSubItemAufträge),
            new LinkPersistInfo(barSubItemIndividuelleStatistik),
            new LinkPersistInfo(barButtonItem1)});
            barSubItemStatistik.Name = "barSubItemStatistik";
            barSubItemStatistik.GetItemData += new EventHandler(barSubItemReports_GetItemData);
            // 
            // barSubItemAufträge
            // 
            resources.ApplyResources(barSubItemAufträge, "barSubItemAufträge");
            barSubItemAufträge.Id = 158;
            barSubItemAufträge.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(barButtonItemGeschäftsbuch),
            new LinkPersistInfo(barButtonItemJahresendstatistik),
            new LinkPersistInfo(barButtonItemNachkalkulationsübersicht),
            new LinkPersistInfo(barButtonItemAuftragslistenberichte),
            new LinkPersistInfo(barLargeButtonItemAmt),
            new LinkPersistInfo(barButtonItemAuftragsübersicht),
            new LinkPersistInfo(barButtonItemGemarkungsstatistik),
            new LinkPersistInfo(barButtonItemNachbearbeitungen),
            new LinkPersistInfo(barButtonItemAuftragsbestand),
            new LinkPersistInfo(barButtonItemAuftragseingangskontrolle),
            new LinkPersistInfo(barButtonItemVerrechnungsliste)});
            barSubItemAufträge.Name = "barSubItemAufträge";
            // 
            // barButtonItemGeschäftsbuch
            // 
            resources.ApplyResources(barButtonItemGeschäftsbuch, "barButtonItemGeschäftsbuch");
            barButtonItemGeschäftsbuch.CategoryGuid = new System.Guid("1c24a9bf-5ec2-4ea3-995e-0785073ead25");
            barButtonItemGeschäftsbuch.Id = 178;
        }
    }

}
