using System.Drawing;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    partial class AbrechnungsartDetailControl : DevExpress.XtraEditors.XtraUserControl
    {
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private PanelControl panelControl1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelEigenschaften;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelFormat;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelNebenkosten;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlFormat;
        private DevExpress.XtraEditors.GroupControl groupControlStruktur;
        private AbrechnungsartTreeView treeViewAbrechnungsartFormat;
        private MitarbeitergruppenListe mitarbeitergruppenListeAussenStunden;
        private MitarbeitergruppenListe mitarbeitergruppenListeInnenStunden;
        private GBPanel panelAbrechnungsartControls;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelAufteilung;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private RechnungsdatenGridControlContainer gridControlContainerNebenkosten;
        private GEObüro.Windows.Forms.Controls.CustomPropertyGridControl propertyGridControlAbrechnungsart;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private HtmlBodyDesignerControl htmlBodyDesignerControlFormat;
        private DevExpress.XtraEditors.TextEdit AnzeigeName;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelText;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlText;
        private DevExpress.XtraEditors.GroupControl groupControlStrukturText;
        private AbrechnungsartTreeView treeViewAbrechnungsartText;
        private DevExpress.XtraEditors.GroupControl groupControlText;
        private HtmlBodyDesignerControl htmlBodyDesignerControlText;
        private DevExpress.XtraEditors.TextEdit textEditFodis2;
        private DevExpress.XtraEditors.TextEdit textEditFodis1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupFodis;
        public DockPanel dockPanelKoStat;
        private DevExpress.XtraLayout.LayoutControl layoutControlKoStat;
        public GEObüro.Windows.Forms.Controls.MitarbeitergruppenAuswahl mitarbeitergruppenAuswahlKoStat;
        private DevExpress.XtraEditors.TextEdit textEditFodis;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFodis;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFodis1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFodis2;
        private DevExpress.XtraEditors.TextEdit textEditKoStatBemerkung;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.TextEdit textEditKoStatGrenzpunkte;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKoStatGrenzpunkte;
        private ImageComboBoxEdit imageComboBoxEditKoStatKatasternachweisLiegtVor;
        private ImageComboBoxEdit imageComboBoxEditKoStatÖrterlicherGrenztermin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKoStatÖrtlicherGrenztermin;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKoStatKatasternachweisLiegtVor;
        private ImageComboBoxEdit imageComboBoxEditKoStatNurNeueGrenzen;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKoStatNurNeueGrenzen;
        private DevExpress.XtraEditors.TextEdit textEditÜbernahmeerfassung;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemÜbernahmeerfassung;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupKoStatInnenStunden;
        public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupKoStatAussenStunden;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
        private DevExpress.XtraEditors.CheckEdit checkEditKoStatLeistungÜbertragen;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKoStatLeistungÜbertragen;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                abrechnungsHelper.Dispose();
                NebenkostenTableHelper = null;
                StundenTableHelper = null;
                EventDisposer.Detach();

            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsartDetailControl));
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            splitContainerControlFormat = new DevExpress.XtraEditors.SplitContainerControl();
            groupControlStruktur = new DevExpress.XtraEditors.GroupControl();
            treeViewAbrechnungsartFormat = new AbrechnungsartTreeView();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            htmlBodyDesignerControlFormat = new HtmlBodyDesignerControl();
            splitContainerControlText = new DevExpress.XtraEditors.SplitContainerControl();
            groupControlStrukturText = new DevExpress.XtraEditors.GroupControl();
            treeViewAbrechnungsartText = new AbrechnungsartTreeView();
            groupControlText = new DevExpress.XtraEditors.GroupControl();
            htmlBodyDesignerControlText = new HtmlBodyDesignerControl();
            dockManager = new DevExpress.XtraBars.Docking.DockManager(components);
            hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            dockPanelEigenschaften = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            propertyGridControlAbrechnungsart = new GEObüro.Windows.Forms.Controls.CustomPropertyGridControl();
            hideContainerBottom = new DevExpress.XtraBars.Docking.AutoHideContainer();
            panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanelKoStat = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            layoutControlKoStat = new DevExpress.XtraLayout.LayoutControl();
            mitarbeitergruppenListeAussenStunden = new GEObüro.Abrechnungsmodule.Base.MitarbeitergruppenListe();
            checkEditKoStatLeistungÜbertragen = new DevExpress.XtraEditors.CheckEdit();
            mitarbeitergruppenListeInnenStunden = new GEObüro.Abrechnungsmodule.Base.MitarbeitergruppenListe();
            textEditÜbernahmeerfassung = new DevExpress.XtraEditors.TextEdit();
            imageComboBoxEditKoStatNurNeueGrenzen = new DevExpress.XtraEditors.ImageComboBoxEdit();
            imageComboBoxEditKoStatKatasternachweisLiegtVor = new DevExpress.XtraEditors.ImageComboBoxEdit();
            imageComboBoxEditKoStatÖrterlicherGrenztermin = new DevExpress.XtraEditors.ImageComboBoxEdit();
            textEditKoStatBemerkung = new DevExpress.XtraEditors.TextEdit();
            textEditFodis = new DevExpress.XtraEditors.TextEdit();
            textEditFodis1 = new DevExpress.XtraEditors.TextEdit();
            textEditFodis2 = new DevExpress.XtraEditors.TextEdit();
            textEditKoStatGrenzpunkte = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemKoStatGrenzpunkte = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKoStatÖrtlicherGrenztermin = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKoStatKatasternachweisLiegtVor = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKoStatNurNeueGrenzen = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupFodis = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemFodis1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemFodis2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemFodis = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItemÜbernahmeerfassung = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemKoStatLeistungÜbertragen = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroupKoStatAussenStunden = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroupKoStatInnenStunden = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            mitarbeitergruppenAuswahlKoStat = new GEObüro.Windows.Forms.Controls.MitarbeitergruppenAuswahl();
            dockPanelFormat = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            dockPanelText = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            dockPanelNebenkosten = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            gridControlContainerNebenkosten = new RechnungsdatenGridControlContainer();
            dockPanelAufteilung = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            panelAbrechnungsartControls = new GBPanel();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            AnzeigeName = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat.Panel1)).BeginInit();
            splitContainerControlFormat.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat.Panel2)).BeginInit();
            splitContainerControlFormat.Panel2.SuspendLayout();
            splitContainerControlFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupControlStruktur)).BeginInit();
            groupControlStruktur.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText.Panel1)).BeginInit();
            splitContainerControlText.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText.Panel2)).BeginInit();
            splitContainerControlText.Panel2.SuspendLayout();
            splitContainerControlText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupControlStrukturText)).BeginInit();
            groupControlStrukturText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupControlText)).BeginInit();
            groupControlText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dockManager)).BeginInit();
            hideContainerRight.SuspendLayout();
            dockPanelEigenschaften.SuspendLayout();
            dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(propertyGridControlAbrechnungsart)).BeginInit();
            hideContainerBottom.SuspendLayout();
            panelContainer1.SuspendLayout();
            dockPanelKoStat.SuspendLayout();
            dockPanel4_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlKoStat)).BeginInit();
            layoutControlKoStat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(checkEditKoStatLeistungÜbertragen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditÜbernahmeerfassung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatNurNeueGrenzen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatKatasternachweisLiegtVor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditKoStatBemerkung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditKoStatGrenzpunkte.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatGrenzpunkte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatÖrtlicherGrenztermin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatKatasternachweisLiegtVor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatNurNeueGrenzen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupFodis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemÜbernahmeerfassung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatLeistungÜbertragen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupKoStatAussenStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupKoStatInnenStunden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            dockPanelFormat.SuspendLayout();
            dockPanel2_Container.SuspendLayout();
            dockPanelText.SuspendLayout();
            controlContainer3.SuspendLayout();
            dockPanelNebenkosten.SuspendLayout();
            dockPanel3_Container.SuspendLayout();
            dockPanelAufteilung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panelAbrechnungsartControls)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panelControl2)).BeginInit();
            panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(AnzeigeName.Properties)).BeginInit();
            SuspendLayout();
            // 
            // splitContainerControlFormat
            // 
            resources.ApplyResources(splitContainerControlFormat, "splitContainerControlFormat");
            splitContainerControlFormat.Name = "splitContainerControlFormat";
            // 
            // splitContainerControlFormat.Panel1
            // 
            splitContainerControlFormat.Panel1.Controls.Add(groupControlStruktur);
            resources.ApplyResources(splitContainerControlFormat.Panel1, "splitContainerControlFormat.Panel1");
            // 
            // splitContainerControlFormat.Panel2
            // 
            splitContainerControlFormat.Panel2.Controls.Add(groupControl1);
            resources.ApplyResources(splitContainerControlFormat.Panel2, "splitContainerControlFormat.Panel2");
            splitContainerControlFormat.SplitterPosition = 128;
            // 
            // groupControlStruktur
            // 
            groupControlStruktur.Controls.Add(treeViewAbrechnungsartFormat);
            resources.ApplyResources(groupControlStruktur, "groupControlStruktur");
            groupControlStruktur.Name = "groupControlStruktur";
            // 
            // treeViewAbrechnungsartFormat
            // 
            resources.ApplyResources(treeViewAbrechnungsartFormat, "treeViewAbrechnungsartFormat");
            treeViewAbrechnungsartFormat.HideSelection = false;
            treeViewAbrechnungsartFormat.Name = "treeViewAbrechnungsartFormat";
            treeViewAbrechnungsartFormat.AfterSelect += treeViewAbrechnungsart_AfterSelect;
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(htmlBodyDesignerControlFormat);
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Name = "groupControl1";
            // 
            // htmlBodyDesignerControlFormat
            // 
            resources.ApplyResources(htmlBodyDesignerControlFormat, "htmlBodyDesignerControlFormat");
            htmlBodyDesignerControlFormat.Name = "htmlBodyDesignerControlFormat";
            // 
            // splitContainerControlText
            // 
            resources.ApplyResources(splitContainerControlText, "splitContainerControlText");
            splitContainerControlText.Name = "splitContainerControlText";
            // 
            // splitContainerControlText.Panel1
            // 
            splitContainerControlText.Panel1.Controls.Add(groupControlStrukturText);
            resources.ApplyResources(splitContainerControlText.Panel1, "splitContainerControlText.Panel1");
            // 
            // splitContainerControlText.Panel2
            // 
            splitContainerControlText.Panel2.Controls.Add(groupControlText);
            resources.ApplyResources(splitContainerControlText.Panel2, "splitContainerControlText.Panel2");
            splitContainerControlText.SplitterPosition = 128;
            // 
            // groupControlStrukturText
            // 
            groupControlStrukturText.Controls.Add(treeViewAbrechnungsartText);
            resources.ApplyResources(groupControlStrukturText, "groupControlStrukturText");
            groupControlStrukturText.Name = "groupControlStrukturText";
            // 
            // treeViewAbrechnungsartText
            // 
            resources.ApplyResources(treeViewAbrechnungsartText, "treeViewAbrechnungsartText");
            treeViewAbrechnungsartText.HideSelection = false;
            treeViewAbrechnungsartText.Name = "treeViewAbrechnungsartText";
            treeViewAbrechnungsartText.AfterSelect += treeViewAbrechnungsart_AfterSelect;
            // 
            // groupControlText
            // 
            groupControlText.Controls.Add(htmlBodyDesignerControlText);
            resources.ApplyResources(groupControlText, "groupControlText");
            groupControlText.Name = "groupControlText";
            // 
            // htmlBodyDesignerControlText
            // 
            resources.ApplyResources(htmlBodyDesignerControlText, "htmlBodyDesignerControlText");
            htmlBodyDesignerControlText.Name = "htmlBodyDesignerControlText";
            // 
            // dockManager
            // 
            dockManager.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] { hideContainerRight, hideContainerBottom });
            dockManager.DockingOptions.FloatOnDblClick = false;
            dockManager.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            dockManager.DockingOptions.ShowCloseButton = false;
            dockManager.DockingOptions.ShowMaximizeButton = false;
            dockManager.Form = this;
            dockManager.LayoutVersion = "2";
            dockManager.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });
            // 
            // hideContainerRight
            // 
            hideContainerRight.BackColor = Color.FromArgb(235, 236, 239);
            hideContainerRight.Controls.Add(dockPanelEigenschaften);
            resources.ApplyResources(hideContainerRight, "hideContainerRight");
            hideContainerRight.Name = "hideContainerRight";
            // 
            // dockPanelEigenschaften
            // 
            dockPanelEigenschaften.Controls.Add(dockPanel1_Container);
            dockPanelEigenschaften.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            dockPanelEigenschaften.ID = new System.Guid("00296787-2f77-4ca1-8f4d-77ab70c9581d");
            resources.ApplyResources(dockPanelEigenschaften, "dockPanelEigenschaften");
            dockPanelEigenschaften.Name = "dockPanelEigenschaften";
            dockPanelEigenschaften.OriginalSize = new Size(200, 200);
            dockPanelEigenschaften.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            dockPanelEigenschaften.SavedIndex = 0;
            dockPanelEigenschaften.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanel1_Container
            // 
            dockPanel1_Container.Controls.Add(propertyGridControlAbrechnungsart);
            resources.ApplyResources(dockPanel1_Container, "dockPanel1_Container");
            dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // propertyGridControlAbrechnungsart
            // 
            resources.ApplyResources(propertyGridControlAbrechnungsart, "propertyGridControlAbrechnungsart");
            propertyGridControlAbrechnungsart.Name = "propertyGridControlAbrechnungsart";
            propertyGridControlAbrechnungsart.OptionsBehavior.ResizeRowHeaders = false;
            propertyGridControlAbrechnungsart.OptionsLayout.LayoutVersion = "1";
            propertyGridControlAbrechnungsart.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            propertyGridControlAbrechnungsart.ApplyingPropertySortNames += propertyGridControlAbrechnungsart_ApplyingPropertySortNames;
            // 
            // hideContainerBottom
            // 
            hideContainerBottom.BackColor = Color.FromArgb(240, 240, 240);
            hideContainerBottom.Controls.Add(panelContainer1);
            resources.ApplyResources(hideContainerBottom, "hideContainerBottom");
            hideContainerBottom.Name = "hideContainerBottom";
            // 
            // panelContainer1
            // 
            panelContainer1.ActiveChild = dockPanelKoStat;
            panelContainer1.Controls.Add(dockPanelFormat);
            panelContainer1.Controls.Add(dockPanelText);
            panelContainer1.Controls.Add(dockPanelNebenkosten);
            panelContainer1.Controls.Add(dockPanelKoStat);
            panelContainer1.Controls.Add(dockPanelAufteilung);
            panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            panelContainer1.FloatVertical = true;
            panelContainer1.ID = new System.Guid("e4277ceb-7b03-40d8-8d65-98f5c9799c34");
            resources.ApplyResources(panelContainer1, "panelContainer1");
            panelContainer1.Name = "panelContainer1";
            panelContainer1.OriginalSize = new Size(200, 469);
            panelContainer1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            panelContainer1.SavedIndex = 0;
            panelContainer1.Tabbed = true;
            panelContainer1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // dockPanelKoStat
            // 
            dockPanelKoStat.Controls.Add(dockPanel4_Container);
            dockPanelKoStat.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelKoStat.ID = new System.Guid("cbcfa680-0d09-4120-a23c-7b0988e2d5c3");
            resources.ApplyResources(dockPanelKoStat, "dockPanelKoStat");
            dockPanelKoStat.Name = "dockPanelKoStat";
            dockPanelKoStat.OriginalSize = new Size(1031, 441);
            // 
            // dockPanel4_Container
            // 
            dockPanel4_Container.Controls.Add(layoutControlKoStat);
            dockPanel4_Container.Controls.Add(mitarbeitergruppenAuswahlKoStat);
            resources.ApplyResources(dockPanel4_Container, "dockPanel4_Container");
            dockPanel4_Container.Name = "dockPanel4_Container";
            // 
            // layoutControlKoStat
            // 
            layoutControlKoStat.Controls.Add(mitarbeitergruppenListeAussenStunden);
            layoutControlKoStat.Controls.Add(checkEditKoStatLeistungÜbertragen);
            layoutControlKoStat.Controls.Add(mitarbeitergruppenListeInnenStunden);
            layoutControlKoStat.Controls.Add(textEditÜbernahmeerfassung);
            layoutControlKoStat.Controls.Add(imageComboBoxEditKoStatNurNeueGrenzen);
            layoutControlKoStat.Controls.Add(imageComboBoxEditKoStatKatasternachweisLiegtVor);
            layoutControlKoStat.Controls.Add(imageComboBoxEditKoStatÖrterlicherGrenztermin);
            layoutControlKoStat.Controls.Add(textEditKoStatBemerkung);
            layoutControlKoStat.Controls.Add(textEditFodis);
            layoutControlKoStat.Controls.Add(textEditFodis1);
            layoutControlKoStat.Controls.Add(textEditFodis2);
            layoutControlKoStat.Controls.Add(textEditKoStatGrenzpunkte);
            resources.ApplyResources(layoutControlKoStat, "layoutControlKoStat");
            layoutControlKoStat.LayoutVersion = "1";
            layoutControlKoStat.Name = "layoutControlKoStat";
            layoutControlKoStat.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(628, 323, 250, 350);
            layoutControlKoStat.Root = layoutControlGroup2;
            // 
            // mitarbeitergruppenListeAussenStunden
            // 
            mitarbeitergruppenListeAussenStunden.Aussen = true;
            mitarbeitergruppenListeAussenStunden.AutoSizeHeight = true;
            mitarbeitergruppenListeAussenStunden.EnableAnsichten = false;
            resources.ApplyResources(mitarbeitergruppenListeAussenStunden, "mitarbeitergruppenListeAussenStunden");
            mitarbeitergruppenListeAussenStunden.Name = "mitarbeitergruppenListeAussenStunden";
            mitarbeitergruppenListeAussenStunden.RundeStunden = false;
            mitarbeitergruppenListeAussenStunden.UseKoStatMitarbietergruppen = true;
            // 
            // checkEditKoStatLeistungÜbertragen
            // 
            resources.ApplyResources(checkEditKoStatLeistungÜbertragen, "checkEditKoStatLeistungÜbertragen");
            checkEditKoStatLeistungÜbertragen.Name = "checkEditKoStatLeistungÜbertragen";
            checkEditKoStatLeistungÜbertragen.Properties.Caption = resources.GetString("checkEditKoStatLeistungÜbertragen.Properties.Caption");
            checkEditKoStatLeistungÜbertragen.StyleController = layoutControlKoStat;
            // 
            // mitarbeitergruppenListeInnenStunden
            // 
            mitarbeitergruppenListeInnenStunden.AutoSizeHeight = true;
            mitarbeitergruppenListeInnenStunden.EnableAnsichten = false;
            mitarbeitergruppenListeInnenStunden.Innen = true;
            resources.ApplyResources(mitarbeitergruppenListeInnenStunden, "mitarbeitergruppenListeInnenStunden");
            mitarbeitergruppenListeInnenStunden.Name = "mitarbeitergruppenListeInnenStunden";
            mitarbeitergruppenListeInnenStunden.RundeStunden = false;
            mitarbeitergruppenListeInnenStunden.UseKoStatMitarbietergruppen = true;
            // 
            // textEditÜbernahmeerfassung
            // 
            resources.ApplyResources(textEditÜbernahmeerfassung, "textEditÜbernahmeerfassung");
            textEditÜbernahmeerfassung.Name = "textEditÜbernahmeerfassung";
            textEditÜbernahmeerfassung.Properties.DisplayFormat.FormatString = "f2";
            textEditÜbernahmeerfassung.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditÜbernahmeerfassung.Properties.EditFormat.FormatString = "f2";
            textEditÜbernahmeerfassung.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditÜbernahmeerfassung.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditÜbernahmeerfassung.Properties.Mask.UseMaskAsDisplayFormat");
            textEditÜbernahmeerfassung.Properties.MaskSettings.Set("mask", "f2");
            textEditÜbernahmeerfassung.StyleController = layoutControlKoStat;
            // 
            // imageComboBoxEditKoStatNurNeueGrenzen
            // 
            resources.ApplyResources(imageComboBoxEditKoStatNurNeueGrenzen, "imageComboBoxEditKoStatNurNeueGrenzen");
            imageComboBoxEditKoStatNurNeueGrenzen.Name = "imageComboBoxEditKoStatNurNeueGrenzen";
            imageComboBoxEditKoStatNurNeueGrenzen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("imageComboBoxEditKoStatNurNeueGrenzen.Properties.Buttons")) });
            imageComboBoxEditKoStatNurNeueGrenzen.StyleController = layoutControlKoStat;
            // 
            // imageComboBoxEditKoStatKatasternachweisLiegtVor
            // 
            resources.ApplyResources(imageComboBoxEditKoStatKatasternachweisLiegtVor, "imageComboBoxEditKoStatKatasternachweisLiegtVor");
            imageComboBoxEditKoStatKatasternachweisLiegtVor.Name = "imageComboBoxEditKoStatKatasternachweisLiegtVor";
            imageComboBoxEditKoStatKatasternachweisLiegtVor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("imageComboBoxEditKoStatKatasternachweisLiegtVor.Properties.Buttons")) });
            imageComboBoxEditKoStatKatasternachweisLiegtVor.StyleController = layoutControlKoStat;
            // 
            // imageComboBoxEditKoStatÖrterlicherGrenztermin
            // 
            resources.ApplyResources(imageComboBoxEditKoStatÖrterlicherGrenztermin, "imageComboBoxEditKoStatÖrterlicherGrenztermin");
            imageComboBoxEditKoStatÖrterlicherGrenztermin.Name = "imageComboBoxEditKoStatÖrterlicherGrenztermin";
            imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties.Buttons")) });
            imageComboBoxEditKoStatÖrterlicherGrenztermin.StyleController = layoutControlKoStat;
            // 
            // textEditKoStatBemerkung
            // 
            resources.ApplyResources(textEditKoStatBemerkung, "textEditKoStatBemerkung");
            textEditKoStatBemerkung.Name = "textEditKoStatBemerkung";
            textEditKoStatBemerkung.StyleController = layoutControlKoStat;
            // 
            // textEditFodis
            // 
            resources.ApplyResources(textEditFodis, "textEditFodis");
            textEditFodis.Name = "textEditFodis";
            textEditFodis.Properties.DisplayFormat.FormatString = "f2";
            textEditFodis.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis.Properties.EditFormat.FormatString = "f2";
            textEditFodis.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis.Properties.Mask.EditMask = resources.GetString("textEditFodis.Properties.Mask.EditMask");
            textEditFodis.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditFodis.Properties.Mask.UseMaskAsDisplayFormat");
            textEditFodis.StyleController = layoutControlKoStat;
            // 
            // textEditFodis1
            // 
            resources.ApplyResources(textEditFodis1, "textEditFodis1");
            textEditFodis1.Name = "textEditFodis1";
            textEditFodis1.Properties.DisplayFormat.FormatString = "f2";
            textEditFodis1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis1.Properties.EditFormat.FormatString = "f2";
            textEditFodis1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis1.Properties.Mask.EditMask = resources.GetString("textEditFodis1.Properties.Mask.EditMask");
            textEditFodis1.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditFodis1.Properties.Mask.UseMaskAsDisplayFormat");
            textEditFodis1.StyleController = layoutControlKoStat;
            // 
            // textEditFodis2
            // 
            resources.ApplyResources(textEditFodis2, "textEditFodis2");
            textEditFodis2.Name = "textEditFodis2";
            textEditFodis2.Properties.DisplayFormat.FormatString = "f2";
            textEditFodis2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis2.Properties.EditFormat.FormatString = "f2";
            textEditFodis2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            textEditFodis2.Properties.Mask.EditMask = resources.GetString("textEditFodis2.Properties.Mask.EditMask");
            textEditFodis2.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditFodis2.Properties.Mask.UseMaskAsDisplayFormat");
            textEditFodis2.StyleController = layoutControlKoStat;
            // 
            // textEditKoStatGrenzpunkte
            // 
            resources.ApplyResources(textEditKoStatGrenzpunkte, "textEditKoStatGrenzpunkte");
            textEditKoStatGrenzpunkte.Name = "textEditKoStatGrenzpunkte";
            textEditKoStatGrenzpunkte.StyleController = layoutControlKoStat;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemKoStatGrenzpunkte, layoutControlItemKoStatÖrtlicherGrenztermin, layoutControlItemKoStatKatasternachweisLiegtVor, layoutControlItemKoStatNurNeueGrenzen, layoutControlItem4, layoutControlGroupFodis, layoutControlItemKoStatLeistungÜbertragen, layoutControlGroup1 });
            layoutControlGroup2.Name = "Root";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 10, 10);
            layoutControlGroup2.Size = new Size(1031, 411);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItemKoStatGrenzpunkte
            // 
            layoutControlItemKoStatGrenzpunkte.Control = textEditKoStatGrenzpunkte;
            resources.ApplyResources(layoutControlItemKoStatGrenzpunkte, "layoutControlItemKoStatGrenzpunkte");
            layoutControlItemKoStatGrenzpunkte.Location = new Point(0, 47);
            layoutControlItemKoStatGrenzpunkte.Name = "layoutControlItemKoStatGrenzpunkte";
            layoutControlItemKoStatGrenzpunkte.Size = new Size(1019, 24);
            layoutControlItemKoStatGrenzpunkte.TextSize = new Size(142, 13);
            // 
            // layoutControlItemKoStatÖrtlicherGrenztermin
            // 
            layoutControlItemKoStatÖrtlicherGrenztermin.Control = imageComboBoxEditKoStatÖrterlicherGrenztermin;
            layoutControlItemKoStatÖrtlicherGrenztermin.Location = new Point(0, 71);
            layoutControlItemKoStatÖrtlicherGrenztermin.Name = "layoutControlItemKoStatÖrtlicherGrenztermin";
            layoutControlItemKoStatÖrtlicherGrenztermin.Size = new Size(1019, 24);
            resources.ApplyResources(layoutControlItemKoStatÖrtlicherGrenztermin, "layoutControlItemKoStatÖrtlicherGrenztermin");
            layoutControlItemKoStatÖrtlicherGrenztermin.TextSize = new Size(142, 13);
            // 
            // layoutControlItemKoStatKatasternachweisLiegtVor
            // 
            layoutControlItemKoStatKatasternachweisLiegtVor.Control = imageComboBoxEditKoStatKatasternachweisLiegtVor;
            layoutControlItemKoStatKatasternachweisLiegtVor.Location = new Point(0, 119);
            layoutControlItemKoStatKatasternachweisLiegtVor.Name = "layoutControlItemKoStatKatasternachweisLiegtVor";
            layoutControlItemKoStatKatasternachweisLiegtVor.Size = new Size(1019, 24);
            resources.ApplyResources(layoutControlItemKoStatKatasternachweisLiegtVor, "layoutControlItemKoStatKatasternachweisLiegtVor");
            layoutControlItemKoStatKatasternachweisLiegtVor.TextSize = new Size(142, 13);
            // 
            // layoutControlItemKoStatNurNeueGrenzen
            // 
            layoutControlItemKoStatNurNeueGrenzen.Control = imageComboBoxEditKoStatNurNeueGrenzen;
            layoutControlItemKoStatNurNeueGrenzen.Location = new Point(0, 95);
            layoutControlItemKoStatNurNeueGrenzen.Name = "layoutControlItemKoStatNurNeueGrenzen";
            layoutControlItemKoStatNurNeueGrenzen.Size = new Size(1019, 24);
            resources.ApplyResources(layoutControlItemKoStatNurNeueGrenzen, "layoutControlItemKoStatNurNeueGrenzen");
            layoutControlItemKoStatNurNeueGrenzen.TextSize = new Size(142, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = textEditKoStatBemerkung;
            layoutControlItem4.Location = new Point(0, 23);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(1019, 24);
            resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
            layoutControlItem4.TextSize = new Size(142, 13);
            // 
            // layoutControlGroupFodis
            // 
            resources.ApplyResources(layoutControlGroupFodis, "layoutControlGroupFodis");
            layoutControlGroupFodis.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemFodis1, layoutControlItemFodis2, layoutControlItemFodis, emptySpaceItem1, layoutControlItemÜbernahmeerfassung });
            layoutControlGroupFodis.Location = new Point(760, 143);
            layoutControlGroupFodis.Name = "layoutControlGroupFodis";
            layoutControlGroupFodis.Size = new Size(259, 248);
            // 
            // layoutControlItemFodis1
            // 
            layoutControlItemFodis1.Control = textEditFodis1;
            resources.ApplyResources(layoutControlItemFodis1, "layoutControlItemFodis1");
            layoutControlItemFodis1.Location = new Point(0, 24);
            layoutControlItemFodis1.Name = "layoutControlItemFodis1";
            layoutControlItemFodis1.Size = new Size(235, 24);
            layoutControlItemFodis1.TextSize = new Size(142, 13);
            // 
            // layoutControlItemFodis2
            // 
            layoutControlItemFodis2.Control = textEditFodis2;
            resources.ApplyResources(layoutControlItemFodis2, "layoutControlItemFodis2");
            layoutControlItemFodis2.Location = new Point(0, 48);
            layoutControlItemFodis2.Name = "layoutControlItemFodis2";
            layoutControlItemFodis2.Size = new Size(235, 24);
            layoutControlItemFodis2.TextSize = new Size(142, 13);
            // 
            // layoutControlItemFodis
            // 
            layoutControlItemFodis.Control = textEditFodis;
            layoutControlItemFodis.Location = new Point(0, 0);
            layoutControlItemFodis.Name = "layoutControlItemFodis";
            layoutControlItemFodis.Size = new Size(235, 24);
            resources.ApplyResources(layoutControlItemFodis, "layoutControlItemFodis");
            layoutControlItemFodis.TextSize = new Size(142, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 96);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(235, 110);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItemÜbernahmeerfassung
            // 
            layoutControlItemÜbernahmeerfassung.Control = textEditÜbernahmeerfassung;
            layoutControlItemÜbernahmeerfassung.Location = new Point(0, 72);
            layoutControlItemÜbernahmeerfassung.Name = "layoutControlItemÜbernahmeerfassung";
            layoutControlItemÜbernahmeerfassung.Size = new Size(235, 24);
            resources.ApplyResources(layoutControlItemÜbernahmeerfassung, "layoutControlItemÜbernahmeerfassung");
            layoutControlItemÜbernahmeerfassung.TextSize = new Size(142, 13);
            // 
            // layoutControlItemKoStatLeistungÜbertragen
            // 
            layoutControlItemKoStatLeistungÜbertragen.Control = checkEditKoStatLeistungÜbertragen;
            layoutControlItemKoStatLeistungÜbertragen.Location = new Point(0, 0);
            layoutControlItemKoStatLeistungÜbertragen.Name = "layoutControlItemKoStatLeistungÜbertragen";
            layoutControlItemKoStatLeistungÜbertragen.Size = new Size(1019, 23);
            layoutControlItemKoStatLeistungÜbertragen.TextSize = new Size(0, 0);
            layoutControlItemKoStatLeistungÜbertragen.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroupKoStatAussenStunden, layoutControlGroupKoStatInnenStunden });
            layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            layoutControlGroup1.Location = new Point(0, 143);
            layoutControlGroup1.Name = "layoutControlGroup1";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 100D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 100D;
            layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] { columnDefinition1, columnDefinition2 });
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] { rowDefinition1 });
            layoutControlGroup1.Size = new Size(760, 248);
            // 
            // layoutControlGroupKoStatAussenStunden
            // 
            layoutControlGroupKoStatAussenStunden.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroupKoStatAussenStunden.Location = new Point(0, 0);
            layoutControlGroupKoStatAussenStunden.Name = "layoutControlGroupKoStatAussenStunden";
            layoutControlGroupKoStatAussenStunden.Size = new Size(380, 248);
            resources.ApplyResources(layoutControlGroupKoStatAussenStunden, "layoutControlGroupKoStatAussenStunden");
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = mitarbeitergruppenListeAussenStunden;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(356, 206);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroupKoStatInnenStunden
            // 
            layoutControlGroupKoStatInnenStunden.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2 });
            layoutControlGroupKoStatInnenStunden.Location = new Point(380, 0);
            layoutControlGroupKoStatInnenStunden.Name = "layoutControlGroupKoStatInnenStunden";
            layoutControlGroupKoStatInnenStunden.OptionsTableLayoutItem.ColumnIndex = 1;
            layoutControlGroupKoStatInnenStunden.Size = new Size(380, 248);
            resources.ApplyResources(layoutControlGroupKoStatInnenStunden, "layoutControlGroupKoStatInnenStunden");
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = mitarbeitergruppenListeInnenStunden;
            layoutControlItem2.Location = new Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(356, 206);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // mitarbeitergruppenAuswahlKoStat
            // 
            resources.ApplyResources(mitarbeitergruppenAuswahlKoStat, "mitarbeitergruppenAuswahlKoStat");
            mitarbeitergruppenAuswahlKoStat.Name = "mitarbeitergruppenAuswahlKoStat";
            // 
            // dockPanelFormat
            // 
            dockPanelFormat.Controls.Add(dockPanel2_Container);
            dockPanelFormat.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelFormat.FloatVertical = true;
            dockPanelFormat.ID = new System.Guid("7c09812c-8a06-4c81-96e2-89cb76e34b64");
            resources.ApplyResources(dockPanelFormat, "dockPanelFormat");
            dockPanelFormat.Name = "dockPanelFormat";
            dockPanelFormat.OriginalSize = new Size(1031, 441);
            // 
            // dockPanel2_Container
            // 
            dockPanel2_Container.Controls.Add(splitContainerControlFormat);
            resources.ApplyResources(dockPanel2_Container, "dockPanel2_Container");
            dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // dockPanelText
            // 
            dockPanelText.Controls.Add(controlContainer3);
            dockPanelText.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelText.ID = new System.Guid("12e33b93-a23e-4c96-b476-30bcaf4530fc");
            resources.ApplyResources(dockPanelText, "dockPanelText");
            dockPanelText.Name = "dockPanelText";
            dockPanelText.OriginalSize = new Size(1031, 441);
            dockPanelText.Enter += dockPanelText_Enter;
            // 
            // controlContainer3
            // 
            controlContainer3.Controls.Add(splitContainerControlText);
            resources.ApplyResources(controlContainer3, "controlContainer3");
            controlContainer3.Name = "controlContainer3";
            // 
            // dockPanelNebenkosten
            // 
            dockPanelNebenkosten.Controls.Add(dockPanel3_Container);
            dockPanelNebenkosten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelNebenkosten.ID = new System.Guid("cfabcaaa-ce0c-410b-8631-c671e25d7025");
            resources.ApplyResources(dockPanelNebenkosten, "dockPanelNebenkosten");
            dockPanelNebenkosten.Name = "dockPanelNebenkosten";
            dockPanelNebenkosten.OriginalSize = new Size(1031, 441);
            // 
            // dockPanel3_Container
            // 
            dockPanel3_Container.Controls.Add(gridControlContainerNebenkosten);
            resources.ApplyResources(dockPanel3_Container, "dockPanel3_Container");
            dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // gridControlContainerNebenkosten
            // 
            resources.ApplyResources(gridControlContainerNebenkosten, "gridControlContainerNebenkosten");
            gridControlContainerNebenkosten.Name = "gridControlContainerNebenkosten";
            // 
            // dockPanelAufteilung
            // 
            dockPanelAufteilung.Controls.Add(controlContainer1);
            dockPanelAufteilung.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanelAufteilung.ID = new System.Guid("787a5ce4-5a35-441f-8f37-2fa614e1fd80");
            resources.ApplyResources(dockPanelAufteilung, "dockPanelAufteilung");
            dockPanelAufteilung.Name = "dockPanelAufteilung";
            dockPanelAufteilung.OriginalSize = new Size(1031, 441);
            // 
            // controlContainer1
            // 
            resources.ApplyResources(controlContainer1, "controlContainer1");
            controlContainer1.Name = "controlContainer1";
            // 
            // panelAbrechnungsartControls
            // 
            resources.ApplyResources(panelAbrechnungsartControls, "panelAbrechnungsartControls");
            panelAbrechnungsartControls.Name = "panelAbrechnungsartControls";
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(panelAbrechnungsartControls);
            panelControl1.Controls.Add(panelControl2);
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.Name = "panelControl1";
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(labelControl1);
            panelControl2.Controls.Add(AnzeigeName);
            resources.ApplyResources(panelControl2, "panelControl2");
            panelControl2.Name = "panelControl2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // AnzeigeName
            // 
            resources.ApplyResources(AnzeigeName, "AnzeigeName");
            AnzeigeName.Name = "AnzeigeName";
            AnzeigeName.Properties.MaxLength = 80;
            // 
            // AbrechnungsartDetailControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panelControl1);
            Controls.Add(hideContainerBottom);
            Controls.Add(hideContainerRight);
            Name = "AbrechnungsartDetailControl";
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat.Panel1)).EndInit();
            splitContainerControlFormat.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat.Panel2)).EndInit();
            splitContainerControlFormat.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlFormat)).EndInit();
            splitContainerControlFormat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupControlStruktur)).EndInit();
            groupControlStruktur.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText.Panel1)).EndInit();
            splitContainerControlText.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText.Panel2)).EndInit();
            splitContainerControlText.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControlText)).EndInit();
            splitContainerControlText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupControlStrukturText)).EndInit();
            groupControlStrukturText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupControlText)).EndInit();
            groupControlText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dockManager)).EndInit();
            hideContainerRight.ResumeLayout(false);
            dockPanelEigenschaften.ResumeLayout(false);
            dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(propertyGridControlAbrechnungsart)).EndInit();
            hideContainerBottom.ResumeLayout(false);
            panelContainer1.ResumeLayout(false);
            dockPanelKoStat.ResumeLayout(false);
            dockPanel4_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlKoStat)).EndInit();
            layoutControlKoStat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(checkEditKoStatLeistungÜbertragen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditÜbernahmeerfassung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatNurNeueGrenzen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatKatasternachweisLiegtVor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(imageComboBoxEditKoStatÖrterlicherGrenztermin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditKoStatBemerkung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditFodis2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditKoStatGrenzpunkte.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatGrenzpunkte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatÖrtlicherGrenztermin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatKatasternachweisLiegtVor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatNurNeueGrenzen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupFodis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemFodis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemÜbernahmeerfassung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItemKoStatLeistungÜbertragen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupKoStatAussenStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroupKoStatInnenStunden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            dockPanelFormat.ResumeLayout(false);
            dockPanel2_Container.ResumeLayout(false);
            dockPanelText.ResumeLayout(false);
            controlContainer3.ResumeLayout(false);
            dockPanelNebenkosten.ResumeLayout(false);
            dockPanel3_Container.ResumeLayout(false);
            dockPanelAufteilung.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panelAbrechnungsartControls)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panelControl1)).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(panelControl2)).EndInit();
            panelControl2.ResumeLayout(false);
            panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(AnzeigeName.Properties)).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
