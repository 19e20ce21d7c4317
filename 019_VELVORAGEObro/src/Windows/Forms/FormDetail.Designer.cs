using System;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;


namespace VELVORA.GEObüro.Windows.Forms
{
	public partial class FormDetail
	{
        private DevExpress.XtraEditors.SimpleButton shareButton;
        private DevExpress.XtraEditors.SimpleButton copyWindowButton;
		private DevExpress.XtraEditors.PanelControl panel1;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBToolTipLabel label1;
        private System.Windows.Forms.ContextMenu contextMenu;
		private DevExpress.XtraEditors.PanelControl panelContent;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DevExpress.XtraEditors.CheckEdit checkEditFavorit;
        private DevExpress.Utils.ImageCollection imageCollection1;
		private MenuItem menuItemDruckart;
		private MenuItem menuItemBenutzereinstellungen;
	    private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDetail));
			this.panel1 = new DevExpress.XtraEditors.PanelControl();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemDruckart = new System.Windows.Forms.MenuItem();
			this.menuItemBenutzereinstellungen = new System.Windows.Forms.MenuItem();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBToolTipLabel();
			this.panelContent = new DevExpress.XtraEditors.PanelControl();
			this.shareButton = new DevExpress.XtraEditors.SimpleButton();
            this.copyWindowButton = new DevExpress.XtraEditors.SimpleButton();
			this.checkEditFavorit = new DevExpress.XtraEditors.CheckEdit();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.barButtonItemNeu = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSpeichern = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemLöschen = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemAktualisieren = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemDokumentvorschau = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemDokumentErzeugen = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemVerschmelzen = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemAusschneiden = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemKopieren = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemEinfügen = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemVorwärts = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRückwärts = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemShowGEObüroMain = new DevExpress.XtraBars.BarButtonItem();
			this.ribbonPageHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroupObjekt = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroupDrucken = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroupBearbeiten = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroupNavigation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFavorit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(164)))), ((int)(((byte)(164)))));
			this.panel1.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("panel1.Appearance.BackColor2")));
			this.panel1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("panel1.Appearance.GradientMode")));
			this.panel1.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel1.ContextMenu = this.contextMenu;
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Name = "panel1";
			//
			// contextMenu
			//
			this.contextMenu.MenuItems.AddRange(
        new System.Windows.Forms.MenuItem[] { this.menuItemDruckart,
        this.menuItemBenutzereinstellungen});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenuDruckart_Popup);
			//
			// menuItemDruckart
			//
			this.menuItemDruckart.Index = 0;
			resources.ApplyResources(this.menuItemDruckart, "menuItemDruckart");
			//
			// menuItemBenutzereinstellungen
			//
			this.menuItemBenutzereinstellungen.Index = 1;
		    resources.ApplyResources(this.menuItemBenutzereinstellungen, "menuItemBenutzereinstellungen");
			
			//
			// tableLayoutPanel1
			//
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.panelContent, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.shareButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.copyWindowButton, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.checkEditFavorit, 4, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			//
			// label1
			//
			this.label1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.label1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("label1.Appearance.Font")));
			this.label1.Appearance.ForeColor = System.Drawing.Color.White;
			this.label1.Appearance.Options.UseBackColor = true;
			this.label1.Appearance.Options.UseFont = true;
			this.label1.Appearance.Options.UseForeColor = true;
			this.label1.Appearance.Options.UseTextOptions = true;
			this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.label1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// panelContent
			//
			this.panelContent.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.panelContent.Appearance.Options.UseBackColor = true;
			this.panelContent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.panelContent, "panelContent");
			this.panelContent.Name = "panelContent";
			this.tableLayoutPanel1.SetRowSpan(this.panelContent, 2);
			//
            // shareButton
            //
            resources.ApplyResources(this.shareButton, "shareButton");
            this.shareButton.Name = "shareButton";
            this.shareButton.TabStop = false;
            //
            // copyWindowButton
            //
            resources.ApplyResources(this.copyWindowButton, "copyWindowButton");
            this.copyWindowButton.Name = "copyWindowButton";
            this.copyWindowButton.TabStop = false;
            //
            // checkEditFavorit
            //
            resources.ApplyResources(this.checkEditFavorit, "checkEditFavorit");
            this.checkEditFavorit.Name = "checkEditFavorit";
			this.checkEditFavorit.Properties.Caption = resources.GetString("checkEditFavorit.Properties.Caption");
			this.checkEditFavorit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			this.checkEditFavorit.Properties.ImageOptions.ImageIndexChecked = 0;
            this.checkEditFavorit.Properties.ImageOptions.ImageIndexUnchecked = 1;
            this.checkEditFavorit.Properties.ImageOptions.Images = this.imageCollection1;
            this.checkEditFavorit.TabStop = false;
            //
			// imageCollection1
			//
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.InsertImage(VELVORA.Ressource.Icons16.star_gelb_16x16, "star_gelb_16x16", typeof(VELVORA.Ressource.Icons16), 0);
            this.imageCollection1.Images.SetKeyName(0, "star_gelb_16x16");
            this.imageCollection1.InsertImage(VELVORA.Ressource.Icons16.star_weiß_16x16, "star_weiß_16x16", typeof(VELVORA.Ressource.Icons16), 1);
            this.imageCollection1.Images.SetKeyName(1, "star_weiß_16x16");
			//
			// ribbonControl1
			//
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new BarItem[] {
			this.ribbonControl1.ExpandCollapseItem,
			this.barButtonItemNeu,
			this.barButtonItemSpeichern,
			this.barButtonItemLöschen,
			this.barButtonItemAktualisieren,
			this.barButtonItemDokumentvorschau,
			this.barButtonItemDokumentErzeugen,
			this.barButtonItemVerschmelzen,
			this.barButtonItemAusschneiden,
			this.barButtonItemKopieren,
			this.barButtonItemEinfügen,
			this.barButtonItemVorwärts,
			this.barButtonItemRückwärts,
			this.barButtonItemShowGEObüroMain});
			resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
			this.ribbonControl1.MaxItemId = 14;
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.OptionsExpandCollapseMenu.EnableExpandCollapseMenu = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl1.OptionsExpandCollapseMenu.ShowQuickAccessToolbarItem = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
        this.ribbonPageHome});
			this.ribbonControl1.PopupShowMode = DevExpress.XtraBars.PopupShowMode.Classic;
			this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2019;
			this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
			this.ribbonControl1.ShowToolbarCustomizeItem = false;
			this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
			this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
			//
			// barButtonItemNeu
			// 
			resources.ApplyResources(this.barButtonItemNeu, "barButtonItemNeu");
          this.barButtonItemNeu.Id = 1;
          this.barButtonItemNeu.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control));
          this.barButtonItemNeu.Name = "barButtonItemNeu";
          //
          // barButtonItemSpeichern
          //
          resources.ApplyResources(this.barButtonItemSpeichern, "barButtonItemSpeichern");
          this.barButtonItemSpeichern.Id = 2;
          this.barButtonItemSpeichern.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
          this.barButtonItemSpeichern.Name = "barButtonItemSpeichern";
          //
          // barButtonItemLöschen
          //
          resources.ApplyResources(this.barButtonItemLöschen, "barButtonItemLöschen");
          this.barButtonItemLöschen.CausesValidation = true;
          this.barButtonItemLöschen.Id = 3;
          this.barButtonItemLöschen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control));
          this.barButtonItemLöschen.Name = "barButtonItemLöschen";
          //
          // barButtonItemAktualisieren
          //
          resources.ApplyResources(this.barButtonItemAktualisieren, "barButtonItemAktualisieren");
          this.barButtonItemAktualisieren.Id = 4;
          this.barButtonItemAktualisieren.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
          this.barButtonItemAktualisieren.Name = "barButtonItemAktualisieren";
          //
          // barButtonItemDokumentvorschau
          //
          resources.ApplyResources(this.barButtonItemDokumentvorschau, "barButtonItemDokumentvorschau");
          this.barButtonItemDokumentvorschau.Id = 5;
          this.barButtonItemDokumentvorschau.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control));
          this.barButtonItemDokumentvorschau.Name = "barButtonItemDokumentvorschau";
          //
          // barButtonItemDokumentErzeugen
          //
          resources.ApplyResources(this.barButtonItemDokumentErzeugen, "barButtonItemDokumentErzeugen");
          this.barButtonItemDokumentErzeugen.Id = 6;
          this.barButtonItemDokumentErzeugen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
          this.barButtonItemDokumentErzeugen.Name = "barButtonItemDokumentErzeugen";
          //
          // barButtonItemVerschmelzen
          //
          resources.ApplyResources(this.barButtonItemVerschmelzen, "barButtonItemVerschmelzen");
          this.barButtonItemVerschmelzen.Id = 7;
          this.barButtonItemVerschmelzen.Name = "barButtonItemVerschmelzen";
          //
          // barButtonItemAusschneiden
          //
          resources.ApplyResources(this.barButtonItemAusschneiden, "barButtonItemAusschneiden");
          this.barButtonItemAusschneiden.Id = 8;
          this.barButtonItemAusschneiden.Name = "barButtonItemAusschneiden";
          //
          // barButtonItemKopieren
          //
          resources.ApplyResources(this.barButtonItemKopieren, "barButtonItemKopieren");
          this.barButtonItemKopieren.Id = 9;
          this.barButtonItemKopieren.Name = "barButtonItemKopieren";
          //
          // barButtonItemEinfügen
          //
          resources.ApplyResources(this.barButtonItemEinfügen, "barButtonItemEinfügen");
          this.barButtonItemEinfügen.Id = 10;
          this.barButtonItemEinfügen.Name = "barButtonItemEinfügen";
          //
          // barButtonItemVorwärts
          //
          resources.ApplyResources(this.barButtonItemVorwärts, "barButtonItemVorwärts");
          this.barButtonItemVorwärts.Id = 11;
          this.barButtonItemVorwärts.Name = "barButtonItemVorwärts";
          //
          // barButtonItemRückwärts
          //
          resources.ApplyResources(this.barButtonItemRückwärts, "barButtonItemRückwärts");
          this.barButtonItemRückwärts.Id = 12;
          this.barButtonItemRückwärts.Name = "barButtonItemRückwärts";
          //
          // barButtonItemShowGEObüroMain
          //
          resources.ApplyResources(this.barButtonItemShowGEObüroMain, "barButtonItemShowGEObüroMain");
          this.barButtonItemShowGEObüroMain.Id = 13;
          this.barButtonItemShowGEObüroMain.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItemShowGEObüroMain.ImageOptions.SvgImage")));
          this.barButtonItemShowGEObüroMain.Name = "barButtonItemShowGEObüroMain";
          //
          // ribbonPageHome
          //
          this.ribbonPageHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroupObjekt,
			this.ribbonPageGroupDrucken,
			this.ribbonPageGroupBearbeiten,
			this.ribbonPageGroupNavigation,
			this.ribbonPageGroup1});
          this.ribbonPageHome.Name = "ribbonPageHome";
          resources.ApplyResources(this.ribbonPageHome, "ribbonPageHome");
          //
          // ribbonPageGroupObjekt
          //
          this.ribbonPageGroupObjekt.ItemLinks.Add(this.barButtonItemNeu);
          this.ribbonPageGroupObjekt.ItemLinks.Add(this.barButtonItemSpeichern);
          this.ribbonPageGroupObjekt.ItemLinks.Add(this.barButtonItemLöschen);
          this.ribbonPageGroupObjekt.ItemLinks.Add(this.barButtonItemAktualisieren);
          this.ribbonPageGroupObjekt.ItemLinks.Add(this.barButtonItemVerschmelzen);
          this.ribbonPageGroupObjekt.Name = "ribbonPageGroupObjekt";
          resources.ApplyResources(this.ribbonPageGroupObjekt, "ribbonPageGroupObjekt");
          //
          // ribbonPageGroupDrucken
          //
          this.ribbonPageGroupDrucken.ItemLinks.Add(this.barButtonItemDokumentvorschau);
          this.ribbonPageGroupDrucken.ItemLinks.Add(this.barButtonItemDokumentErzeugen);
          this.ribbonPageGroupDrucken.Name = "ribbonPageGroupDrucken";
          resources.ApplyResources(this.ribbonPageGroupDrucken, "ribbonPageGroupDrucken");
          //
          // ribbonPageGroupBearbeiten
          //
          this.ribbonPageGroupBearbeiten.ItemLinks.Add(this.barButtonItemAusschneiden);
          this.ribbonPageGroupBearbeiten.ItemLinks.Add(this.barButtonItemKopieren);
          this.ribbonPageGroupBearbeiten.ItemLinks.Add(this.barButtonItemEinfügen);
          this.ribbonPageGroupBearbeiten.Name = "ribbonPageGroupBearbeiten";
          resources.ApplyResources(this.ribbonPageGroupBearbeiten, "ribbonPageGroupBearbeiten");
          //
          // ribbonPageGroupNavigation
          //
          this.ribbonPageGroupNavigation.ItemLinks.Add(this.barButtonItemVorwärts);
          this.ribbonPageGroupNavigation.ItemLinks.Add(this.barButtonItemRückwärts);
          this.ribbonPageGroupNavigation.Name = "ribbonPageGroupNavigation";
          resources.ApplyResources(this.ribbonPageGroupNavigation, "ribbonPageGroupNavigation");
          //
          // ribbonPageGroup1
          //
          this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemShowGEObüroMain);
          this.ribbonPageGroup1.Name = "ribbonPageGroup1";
          resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
          //
          // FormDetail
          //
          resources.ApplyResources(this, "$this");
			this.Controls.Add(this.ribbonControl1);
			this.Controls.Add(this.panel1);
			this.Name = "FormDetail";
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditFavorit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHome;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupObjekt;
        public BarButtonItem barButtonItemNeu;
        public BarButtonItem barButtonItemSpeichern;
        public BarButtonItem barButtonItemLöschen;
        public BarButtonItem barButtonItemAktualisieren;
        public BarButtonItem barButtonItemDokumentvorschau;
        public BarButtonItem barButtonItemDokumentErzeugen;
        public BarButtonItem barButtonItemVerschmelzen;
        public BarButtonItem barButtonItemAusschneiden;
        public BarButtonItem barButtonItemKopieren;
        public BarButtonItem barButtonItemEinfügen;
        private BarButtonItem barButtonItemVorwärts;
        private BarButtonItem barButtonItemRückwärts;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupDrucken;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupBearbeiten;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupNavigation;
        private DevExpress.XtraBars.BarButtonItem barButtonItemShowGEObüroMain;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
	}
}
