using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using VELVORA.Core.Collections;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Attributes;
using VELVORA.Core.Utility;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Ein benutzerdefiniertes Control zur Darstellung Zusammenfassungsdaten eines Auftrags.
    /// </summary>
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
        #region Initialisierung von DevEx-Komponenten

        /// <summary>
        /// Builds the tabs, estimate row and docked panels. All components stay between
        /// BeginInit/SuspendLayout and EndInit/ResumeLayout, so layout runs once after every
        /// property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAuftrag));
            this.tree = new VELVORA.GEObüro.Windows.Forms.Controls.GBAuftragTree();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.editorWrapperControlSchätzungAdresse = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.Stundensatz = new VELVORA.Core.Forms.Controls.TypComboBox();
            this.checkZusammenfassung = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.textboxFestpreis = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
            this.textboxErledigungsgrad = new VELVORA.Core.Forms.Controls.GBDoubleTextBox();
            this.schätzliste = new GBSchätzungListe();
            this.vorbelegen = new VELVORA.Core.Forms.Controls.GBButton();
            this.checkBoxFestpreis = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBoxErledigt = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.StammdatenInfo = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tab = new DevExpress.XtraLayout.TabbedControlGroup();
            this.Auftrag = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Aufträge = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabPageControlling = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Vorgang = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Geograf = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragGemarkung = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragAdresse = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragAuftragsliste = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Tagezeile = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Nebenkosten = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Bemerkung = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Schätzung = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemStundensatz = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Grafik = new DevExpress.XtraLayout.LayoutControlGroup();
            this.LagerortHistorie = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Termin = new DevExpress.XtraLayout.LayoutControlGroup();
            this.TechnDaten = new DevExpress.XtraLayout.LayoutControlGroup();
            this.panelArchiv = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemZusammenfassung = new DevExpress.XtraLayout.LayoutControlItem();
            this.Korrespondenznr = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlInformation = new DevExpress.XtraLayout.LayoutControl();
            this.editorWrapperControlFirma = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlAuftraggeber = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.bearbeitet_durch = new DevExpress.XtraEditors.TextEdit();
            this.textEditAuftragAngelegt = new DevExpress.XtraEditors.TextEdit();
            this.bearbeitet_am = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.bindingSourceZusAuftragsdaten = new System.Windows.Forms.BindingSource(this.components);
            this.controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(this.components);
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelAufträge = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelInfo = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkZusammenfassung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFestpreis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxErledigt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StammdatenInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Auftrag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Aufträge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPageControlling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorgang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Geograf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragGemarkung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAdresse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAuftragsliste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tagezeile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Nebenkosten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bemerkung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Schätzung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStundensatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grafik)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LagerortHistorie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Termin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechnDaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelArchiv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusammenfassung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Korrespondenznr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlInformation)).BeginInit();
            this.layoutControlInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bearbeitet_durch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragAngelegt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bearbeitet_am.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceZusAuftragsdaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dockPanelAufträge.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockPanelInfo.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tree
            // 
            resources.ApplyResources(this.tree, "tree");
            this.tree.DockManager = null;
            this.tree.ForceReadOnly = null;
            this.tree.HighlightColor = System.Drawing.Color.LightGray;
            this.tree.Name = "tree";
            this.tree.SelectParameter = null;
            this.tree.SetFormId = true;
            this.tree.StandardQuer = false;
            this.tree.TabStop = false;
            this.tree.TrimbleAnalyticsGroupName = null;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.editorWrapperControlSchätzungAdresse);
            this.layoutControl1.Controls.Add(this.Stundensatz);
            this.layoutControl1.Controls.Add(this.checkZusammenfassung);
            this.layoutControl1.Controls.Add(this.textboxFestpreis);
            this.layoutControl1.Controls.Add(this.textboxErledigungsgrad);
            this.layoutControl1.Controls.Add(this.schätzliste);
            this.layoutControl1.Controls.Add(this.vorbelegen);
            this.layoutControl1.Controls.Add(this.checkBoxFestpreis);
            this.layoutControl1.Controls.Add(this.checkBoxErledigt);
            this.layoutControl1.Controls.Add(this.StammdatenInfo);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.LayoutVersion = "5";
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1217, 138, 522, 1092);
            this.layoutControl1.OptionsFocus.AllowFocusControlOnActivatedTabPage = true;
            this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // editorWrapperControlSchätzungAdresse
            // 
            resources.ApplyResources(this.editorWrapperControlSchätzungAdresse, "editorWrapperControlSchätzungAdresse");
            this.editorWrapperControlSchätzungAdresse.Name = "editorWrapperControlSchätzungAdresse";
            this.editorWrapperControlSchätzungAdresse.TabellenName = "GBAdresse";
            // 
            // Stundensatz
            // 
            this.Stundensatz.FormattingEnabled = true;
            resources.ApplyResources(this.Stundensatz, "Stundensatz");
            this.Stundensatz.Name = "Stundensatz";
            this.Stundensatz.ShowColor = false;
            this.Stundensatz.Typ = "Stundensatz";
            // 
            // checkZusammenfassung
            // 
            this.checkZusammenfassung.Checked = false;
            resources.ApplyResources(this.checkZusammenfassung, "checkZusammenfassung");
            this.checkZusammenfassung.Name = "checkZusammenfassung";
            this.checkZusammenfassung.Properties.Appearance.Options.UseTextOptions = true;
            this.checkZusammenfassung.Properties.Caption = resources.GetString("checkZusammenfassung.Properties.Caption");
            this.checkZusammenfassung.Properties.ValueGrayed = false;
            this.checkZusammenfassung.StyleController = this.layoutControl1;
            this.checkZusammenfassung.ThreeState = false;
            this.checkZusammenfassung.UseVisualStyleBackColor = false;
            // 
            // textboxFestpreis
            // 
            this.textboxFestpreis.Format = "C";
            resources.ApplyResources(this.textboxFestpreis, "textboxFestpreis");
            this.textboxFestpreis.Name = "textboxFestpreis";
            this.textboxFestpreis.PromptForeColor = System.Drawing.Color.Empty;
            this.textboxFestpreis.ReadOnly = true;
            this.textboxFestpreis.TextChanged += new System.EventHandler(this.textboxFestpreis_TextChanged);
            this.textboxFestpreis.Leave += new System.EventHandler(this.textboxFestpreis_Leave);
            // 
            // textboxErledigungsgrad
            // 
            this.textboxErledigungsgrad.Format = "N2";
            resources.ApplyResources(this.textboxErledigungsgrad, "textboxErledigungsgrad");
            this.textboxErledigungsgrad.Name = "textboxErledigungsgrad";
            this.textboxErledigungsgrad.PostText = " %";
            this.textboxErledigungsgrad.PromptForeColor = System.Drawing.Color.Empty;
            this.textboxErledigungsgrad.ReadOnly = true;
            this.textboxErledigungsgrad.Leave += new System.EventHandler(this.textboxErledigungsgrad_Leave);
            // 
            // schätzliste
            // 
            resources.ApplyResources(this.schätzliste, "schätzliste");
            this.schätzliste.Auftrag = null;
            this.schätzliste.DockManager = null;
            this.schätzliste.EnableAnsichten = false;
            this.schätzliste.ForceReadOnly = null;
            this.schätzliste.Name = "schätzliste";
            this.schätzliste.SelectParameter = null;
            this.schätzliste.StandardQuer = false;
            this.schätzliste.TrimbleAnalyticsGroupName = null;
            this.schätzliste.Zusammenfassung = false;
            // 
            // vorbelegen
            // 
            this.vorbelegen.Appearance.Options.UseTextOptions = true;
            this.vorbelegen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.vorbelegen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.vorbelegen, "vorbelegen");
            this.vorbelegen.Name = "vorbelegen";
            this.vorbelegen.StyleController = this.layoutControl1;
            this.vorbelegen.UseVisualStyleBackColor = false;
            this.vorbelegen.Click += new System.EventHandler(this.vorbelegen_Click);
            // 
            // checkBoxFestpreis
            // 
            this.checkBoxFestpreis.Checked = false;
            resources.ApplyResources(this.checkBoxFestpreis, "checkBoxFestpreis");
            this.checkBoxFestpreis.Name = "checkBoxFestpreis";
            this.checkBoxFestpreis.Properties.Appearance.Options.UseTextOptions = true;
            this.checkBoxFestpreis.Properties.Caption = resources.GetString("checkBoxFestpreis.Properties.Caption");
            this.checkBoxFestpreis.Properties.ValueGrayed = false;
            this.checkBoxFestpreis.StyleController = this.layoutControl1;
            this.checkBoxFestpreis.ThreeState = false;
            this.checkBoxFestpreis.UseVisualStyleBackColor = false;
            this.checkBoxFestpreis.CheckedChanged += new System.EventHandler(this.checkBoxFestpreis_CheckedChanged);
            // 
            // checkBoxErledigt
            // 
            this.checkBoxErledigt.Checked = false;
            resources.ApplyResources(this.checkBoxErledigt, "checkBoxErledigt");
            this.checkBoxErledigt.Name = "checkBoxErledigt";
            this.checkBoxErledigt.Properties.Appearance.Options.UseTextOptions = true;
            this.checkBoxErledigt.Properties.Caption = resources.GetString("checkBoxErledigt.Properties.Caption");
            this.checkBoxErledigt.Properties.ValueGrayed = false;
            this.checkBoxErledigt.StyleController = this.layoutControl1;
            this.checkBoxErledigt.ThreeState = false;
            this.checkBoxErledigt.UseVisualStyleBackColor = false;
            // 
            // StammdatenInfo
            // 
            resources.ApplyResources(this.StammdatenInfo, "StammdatenInfo");
            this.StammdatenInfo.Name = "StammdatenInfo";
            this.StammdatenInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.StammdatenInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.StammdatenInfo.StyleController = this.layoutControl1;
            this.StammdatenInfo.TabStop = false;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tab,
            this.panelArchiv,
            this.layoutControlItemZusammenfassung});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1305, 974);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tab
            // 
            resources.ApplyResources(this.tab, "tab");
            this.tab.Location = new System.Drawing.Point(0, 24);
            this.tab.Name = "tab";
            this.tab.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 9, 9, 0);
            this.tab.SelectedTabPage = this.Auftrag;
            this.tab.Size = new System.Drawing.Size(1285, 930);
            this.tab.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.Auftrag,
            this.Aufträge,
            this.tabPageControlling,
            this.Vorgang,
            this.Geograf,
            this.AuftragGemarkung,
            this.AuftragAdresse,
            this.AuftragAuftragsliste,
            this.Tagezeile,
            this.Nebenkosten,
            this.Bemerkung,
            this.Schätzung,
            this.Grafik,
            this.LagerortHistorie,
            this.Termin,
            this.TechnDaten});
            // 
            // Auftrag
            // 
            resources.ApplyResources(this.Auftrag, "Auftrag");
            this.Auftrag.Location = new System.Drawing.Point(0, 0);
            this.Auftrag.Name = "Auftrag";
            this.Auftrag.Size = new System.Drawing.Size(1261, 892);
            // 
            // Aufträge
            // 
            resources.ApplyResources(this.Aufträge, "Aufträge");
            this.Aufträge.Location = new System.Drawing.Point(0, 0);
            this.Aufträge.Name = "Aufträge";
            this.Aufträge.Size = new System.Drawing.Size(1261, 892);
            // 
            // tabPageControlling
            // 
            resources.ApplyResources(this.tabPageControlling, "tabPageControlling");
            this.tabPageControlling.Location = new System.Drawing.Point(0, 0);
            this.tabPageControlling.Name = "tabPageControlling";
            this.tabPageControlling.Size = new System.Drawing.Size(1261, 892);
            // 
            // Vorgang
            // 
            resources.ApplyResources(this.Vorgang, "Vorgang");
            this.Vorgang.Location = new System.Drawing.Point(0, 0);
            this.Vorgang.Name = "Vorgang";
            this.Vorgang.Size = new System.Drawing.Size(1261, 892);
            // 
            // Geograf
            // 
            resources.ApplyResources(this.Geograf, "Geograf");
            this.Geograf.Location = new System.Drawing.Point(0, 0);
            this.Geograf.Name = "Geograf";
            this.Geograf.Size = new System.Drawing.Size(1261, 892);
            // 
            // AuftragGemarkung
            // 
            resources.ApplyResources(this.AuftragGemarkung, "AuftragGemarkung");
            this.AuftragGemarkung.Location = new System.Drawing.Point(0, 0);
            this.AuftragGemarkung.Name = "AuftragGemarkung";
            this.AuftragGemarkung.Size = new System.Drawing.Size(1261, 892);
            // 
            // AuftragAdresse
            // 
            resources.ApplyResources(this.AuftragAdresse, "AuftragAdresse");
            this.AuftragAdresse.Location = new System.Drawing.Point(0, 0);
            this.AuftragAdresse.Name = "AuftragAdresse";
            this.AuftragAdresse.Size = new System.Drawing.Size(1261, 892);
            // 
            // AuftragAuftragsliste
            // 
            resources.ApplyResources(this.AuftragAuftragsliste, "AuftragAuftragsliste");
            this.AuftragAuftragsliste.Location = new System.Drawing.Point(0, 0);
            this.AuftragAuftragsliste.Name = "AuftragAuftragsliste";
            this.AuftragAuftragsliste.Size = new System.Drawing.Size(1261, 892);
            // 
            // Tagezeile
            // 
            resources.ApplyResources(this.Tagezeile, "Tagezeile");
            this.Tagezeile.Location = new System.Drawing.Point(0, 0);
            this.Tagezeile.Name = "Tagezeile";
            this.Tagezeile.Size = new System.Drawing.Size(1261, 892);
            // 
            // Nebenkosten
            // 
            resources.ApplyResources(this.Nebenkosten, "Nebenkosten");
            this.Nebenkosten.Location = new System.Drawing.Point(0, 0);
            this.Nebenkosten.Name = "Nebenkosten";
            this.Nebenkosten.Size = new System.Drawing.Size(1261, 892);
            // 
            // Bemerkung
            // 
            resources.ApplyResources(this.Bemerkung, "Bemerkung");
            this.Bemerkung.Location = new System.Drawing.Point(0, 0);
            this.Bemerkung.Name = "Bemerkung";
            this.Bemerkung.Size = new System.Drawing.Size(1261, 892);
            // 
            // Schätzung
            // 
            resources.ApplyResources(this.Schätzung, "Schätzung");
            this.Schätzung.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem29,
            this.layoutControlItem30,
            this.emptySpaceItem1,
            this.layoutControlItemStundensatz,
            this.emptySpaceItem5,
            this.layoutControlItem21});
            this.Schätzung.Location = new System.Drawing.Point(0, 0);
            this.Schätzung.Name = "Schätzung";
            this.Schätzung.Size = new System.Drawing.Size(1261, 892);
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.schätzliste;
            resources.ApplyResources(this.layoutControlItem25, "layoutControlItem25");
            this.layoutControlItem25.Location = new System.Drawing.Point(0, 76);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(1261, 816);
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.checkBoxErledigt;
            resources.ApplyResources(this.layoutControlItem26, "layoutControlItem26");
            this.layoutControlItem26.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(74, 26);
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.textboxErledigungsgrad;
            resources.ApplyResources(this.layoutControlItem27, "layoutControlItem27");
            this.layoutControlItem27.Location = new System.Drawing.Point(74, 0);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(94, 26);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.checkBoxFestpreis;
            resources.ApplyResources(this.layoutControlItem28, "layoutControlItem28");
            this.layoutControlItem28.Enabled = false;
            this.layoutControlItem28.Location = new System.Drawing.Point(168, 0);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(94, 26);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.textboxFestpreis;
            resources.ApplyResources(this.layoutControlItem29, "layoutControlItem29");
            this.layoutControlItem29.Location = new System.Drawing.Point(262, 0);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(119, 26);
            this.layoutControlItem29.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem29.TextVisible = false;
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.vorbelegen;
            resources.ApplyResources(this.layoutControlItem30, "layoutControlItem30");
            this.layoutControlItem30.Enabled = false;
            this.layoutControlItem30.Location = new System.Drawing.Point(1147, 0);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(114, 26);
            this.layoutControlItem30.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem30.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(381, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(766, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemStundensatz
            // 
            this.layoutControlItemStundensatz.Control = this.Stundensatz;
            resources.ApplyResources(this.layoutControlItemStundensatz, "layoutControlItemStundensatz");
            this.layoutControlItemStundensatz.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItemStundensatz.Name = "layoutControlItemStundensatz";
            this.layoutControlItemStundensatz.Size = new System.Drawing.Size(490, 25);
            this.layoutControlItemStundensatz.TextSize = new System.Drawing.Size(64, 13);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.Location = new System.Drawing.Point(490, 26);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(771, 50);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.editorWrapperControlSchätzungAdresse;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(490, 25);
            resources.ApplyResources(this.layoutControlItem21, "layoutControlItem21");
            this.layoutControlItem21.TextSize = new System.Drawing.Size(64, 13);
            // 
            // Grafik
            // 
            resources.ApplyResources(this.Grafik, "Grafik");
            this.Grafik.Location = new System.Drawing.Point(0, 0);
            this.Grafik.Name = "Grafik";
            this.Grafik.Size = new System.Drawing.Size(1261, 892);
            // 
            // LagerortHistorie
            // 
            resources.ApplyResources(this.LagerortHistorie, "LagerortHistorie");
            this.LagerortHistorie.Location = new System.Drawing.Point(0, 0);
            this.LagerortHistorie.Name = "LagerortHistorie";
            this.LagerortHistorie.Size = new System.Drawing.Size(1261, 892);
            // 
            // Termin
            // 
            resources.ApplyResources(this.Termin, "Termin");
            this.Termin.Location = new System.Drawing.Point(0, 0);
            this.Termin.Name = "Termin";
            this.Termin.Size = new System.Drawing.Size(1261, 892);
            // 
            // TechnDaten
            // 
            resources.ApplyResources(this.TechnDaten, "TechnDaten");
            this.TechnDaten.Location = new System.Drawing.Point(0, 0);
            this.TechnDaten.Name = "TechnDaten";
            this.TechnDaten.Size = new System.Drawing.Size(1261, 892);
            // 
            // panelArchiv
            // 
            this.panelArchiv.Control = this.StammdatenInfo;
            resources.ApplyResources(this.panelArchiv, "panelArchiv");
            this.panelArchiv.Location = new System.Drawing.Point(0, 0);
            this.panelArchiv.Name = "panelArchiv";
            this.panelArchiv.Size = new System.Drawing.Size(1104, 24);
            this.panelArchiv.TextSize = new System.Drawing.Size(0, 0);
            this.panelArchiv.TextVisible = false;
            // 
            // layoutControlItemZusammenfassung
            // 
            this.layoutControlItemZusammenfassung.Control = this.checkZusammenfassung;
            resources.ApplyResources(this.layoutControlItemZusammenfassung, "layoutControlItemZusammenfassung");
            this.layoutControlItemZusammenfassung.Location = new System.Drawing.Point(1104, 0);
            this.layoutControlItemZusammenfassung.MaxSize = new System.Drawing.Size(181, 24);
            this.layoutControlItemZusammenfassung.MinSize = new System.Drawing.Size(181, 24);
            this.layoutControlItemZusammenfassung.Name = "layoutControlItemZusammenfassung";
            this.layoutControlItemZusammenfassung.Size = new System.Drawing.Size(181, 24);
            this.layoutControlItemZusammenfassung.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemZusammenfassung.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemZusammenfassung.TextVisible = false;
            this.layoutControlItemZusammenfassung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // Korrespondenznr
            // 
            resources.ApplyResources(this.Korrespondenznr, "Korrespondenznr");
            this.Korrespondenznr.Name = "Korrespondenznr";
            this.Korrespondenznr.Properties.ReadOnly = true;
            this.Korrespondenznr.StyleController = this.layoutControlInformation;
            this.Korrespondenznr.Enter += new System.EventHandler(this.Korrespondenznr_Enter);
            this.Korrespondenznr.Leave += new System.EventHandler(this.Korrespondenznr_Leave);
            // 
            // layoutControlInformation
            // 
            this.layoutControlInformation.AllowCustomization = false;
            this.layoutControlInformation.Controls.Add(this.editorWrapperControlFirma);
            this.layoutControlInformation.Controls.Add(this.Korrespondenznr);
            this.layoutControlInformation.Controls.Add(this.editorWrapperControlAuftraggeber);
            this.layoutControlInformation.Controls.Add(this.bearbeitet_durch);
            this.layoutControlInformation.Controls.Add(this.textEditAuftragAngelegt);
            this.layoutControlInformation.Controls.Add(this.bearbeitet_am);
            resources.ApplyResources(this.layoutControlInformation, "layoutControlInformation");
            this.layoutControlInformation.Name = "layoutControlInformation";
            this.layoutControlInformation.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1043, 242, 1263, 688);
            this.layoutControlInformation.Root = this.layoutControlGroup5;
            // 
            // editorWrapperControlFirma
            // 
            resources.ApplyResources(this.editorWrapperControlFirma, "editorWrapperControlFirma");
            this.editorWrapperControlFirma.Name = "editorWrapperControlFirma";
            this.editorWrapperControlFirma.ReadOnly = true;
            this.editorWrapperControlFirma.TabellenName = "GBFirma";
            // 
            // editorWrapperControlAuftraggeber
            // 
            resources.ApplyResources(this.editorWrapperControlAuftraggeber, "editorWrapperControlAuftraggeber");
            this.editorWrapperControlAuftraggeber.Name = "editorWrapperControlAuftraggeber";
            this.editorWrapperControlAuftraggeber.ReadOnly = true;
            this.editorWrapperControlAuftraggeber.TabellenName = "GBAdresse";
            // 
            // bearbeitet_durch
            // 
            resources.ApplyResources(this.bearbeitet_durch, "bearbeitet_durch");
            this.bearbeitet_durch.Name = "bearbeitet_durch";
            this.bearbeitet_durch.Properties.ReadOnly = true;
            this.bearbeitet_durch.StyleController = this.layoutControlInformation;
            // 
            // textEditAuftragAngelegt
            // 
            resources.ApplyResources(this.textEditAuftragAngelegt, "textEditAuftragAngelegt");
            this.textEditAuftragAngelegt.Name = "textEditAuftragAngelegt";
            this.textEditAuftragAngelegt.Properties.ReadOnly = true;
            this.textEditAuftragAngelegt.StyleController = this.layoutControlInformation;
            // 
            // bearbeitet_am
            // 
            resources.ApplyResources(this.bearbeitet_am, "bearbeitet_am");
            this.bearbeitet_am.Name = "bearbeitet_am";
            this.bearbeitet_am.Properties.ReadOnly = true;
            this.bearbeitet_am.StyleController = this.layoutControlInformation;
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.layoutControlGroup5.Name = "Root";
            this.layoutControlGroup5.Size = new System.Drawing.Size(306, 176);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem12,
            this.emptySpaceItem2,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem14,
            this.layoutControlItem19,
            this.layoutControlItem23});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(286, 156);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.Korrespondenznr;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(286, 24);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(103, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 140);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(286, 16);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.bearbeitet_am;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem8.Size = new System.Drawing.Size(286, 24);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(103, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.bearbeitet_durch;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem9.Size = new System.Drawing.Size(286, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(103, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.textEditAuftragAngelegt;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem14.OptionsTableLayoutItem.RowIndex = 1;
            this.layoutControlItem14.Size = new System.Drawing.Size(286, 24);
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.TextSize = new System.Drawing.Size(103, 13);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.editorWrapperControlAuftraggeber;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutControlItem19.Size = new System.Drawing.Size(286, 22);
            resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
            this.layoutControlItem19.TextSize = new System.Drawing.Size(103, 13);
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.editorWrapperControlFirma;
            this.layoutControlItem23.Location = new System.Drawing.Point(0, 118);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem23.OptionsTableLayoutItem.RowIndex = 2;
            this.layoutControlItem23.Size = new System.Drawing.Size(286, 22);
            resources.ApplyResources(this.layoutControlItem23, "layoutControlItem23");
            this.layoutControlItem23.TextSize = new System.Drawing.Size(103, 13);
            // 
            // bindingSourceZusAuftragsdaten
            // 
            this.bindingSourceZusAuftragsdaten.AllowNew = true;
            // 
            // controlPathProvider1
            // 
            this.controlPathProvider1.PrefixName = "Auftrag";
            // 
            // dockManager
            // 
            this.dockManager.DockingOptions.FloatOnDblClick = false;
            this.dockManager.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            this.dockManager.DockingOptions.ShowCloseButton = false;
            this.dockManager.DockingOptions.ShowMaximizeButton = false;
            this.dockManager.Form = this;
            this.dockManager.LayoutVersion = "4";
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.PanelControl"});
            this.panelContainer1.Controls.Add(this.dockPanelAufträge);
            this.panelContainer1.Controls.Add(this.dockPanelInfo);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.ID = new System.Guid("fcdef8f0-a632-42ff-8ab1-361711b8d993");
            resources.ApplyResources(this.panelContainer1, "panelContainer1");
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(313, 200);
            // 
            // dockPanelAufträge
            // 
            this.dockPanelAufträge.Controls.Add(this.dockPanel2_Container);
            this.dockPanelAufträge.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelAufträge.ID = new System.Guid("5675296b-f4da-4786-8bb7-eb2eb3778963");
            resources.ApplyResources(this.dockPanelAufträge, "dockPanelAufträge");
            this.dockPanelAufträge.Name = "dockPanelAufträge";
            this.dockPanelAufträge.OriginalSize = new System.Drawing.Size(313, 782);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.tree);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // dockPanelInfo
            // 
            this.dockPanelInfo.Controls.Add(this.controlContainer3);
            this.dockPanelInfo.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelInfo.FloatVertical = true;
            this.dockPanelInfo.ID = new System.Guid("3adc88b5-f7a6-40d4-9043-ad45d6025b43");
            resources.ApplyResources(this.dockPanelInfo, "dockPanelInfo");
            this.dockPanelInfo.Name = "dockPanelInfo";
            this.dockPanelInfo.OriginalSize = new System.Drawing.Size(313, 192);
            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.layoutControlInformation);
            resources.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            // 
            // GBAuftrag
            // 
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.panelContainer1);
            this.Name = "GBAuftrag";
            this.controlPathProvider1.SetPath(this, "Auftrag.ObjektAuftrag");
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkZusammenfassung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFestpreis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxErledigt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StammdatenInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Auftrag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Aufträge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPageControlling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorgang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Geograf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragGemarkung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAdresse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAuftragsliste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Tagezeile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Nebenkosten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bemerkung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Schätzung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStundensatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Grafik)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LagerortHistorie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Termin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechnDaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelArchiv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusammenfassung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Korrespondenznr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlInformation)).EndInit();
            this.layoutControlInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bearbeitet_durch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAuftragAngelegt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bearbeitet_am.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceZusAuftragsdaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.dockPanelAufträge.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanelInfo.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
