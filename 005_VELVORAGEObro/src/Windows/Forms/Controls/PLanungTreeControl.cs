/*
 * A user control for editing a planning tree that is stored as an XML string. Planungstring holds
 * the saved XML, and PlanungHelper.XmlToTable turns it into the DataTable that the PlanungTree
 * shows. Selecting a node shows one of three editor groups, filled from that node's DataRow, and
 * each editor's event handler writes changes back into the same row. SaveChanges serializes the
 * table back into Planungstring, while rejectChanges and SetSelect reload it from that string.
 * HasChanges compares the live table against the saved string. A lazily built Autofac container
 * supplies the Auftragsart editor's services and is disposed with the control.
 */
using Autofac;
using VELVORA.Core;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.Core.Contracts.Settings;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using VELVORA.GEObüro.Editors;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    internal class PlanungTreeControl : GBControl, IDetailSettingsView, ISettingItemGenerator
    {
        private VELVORA.Core.Forms.Controls.GBTextBox Auftrag_Name;
        private VELVORA.Core.Forms.Controls.GBTextBox Abschnitt_Name;
        private VELVORA.Core.Forms.Controls.GBIntegerTextBox Abschnitt_Nummer;

        private VELVORA.GEObüro.Windows.Forms.Controls.PlanungTree tree;
        System.Collections.ArrayList ISettingItemGenerator.ExceptControls => null;

        private GBComboBoxUniversal Vorgang_Vorgangsart;
        private GBMultiLineTextBox Vorgang_Bemerkung;
        private VELVORA.Core.Forms.Controls.GBIntegerTextBox Vorgang_Tage;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private SplitterItem splitterItem1;
        private LayoutControlGroup layoutControlGroupAbschnittBearbeiten;
        private LayoutControlItem layoutControlItemAbschnittName;
        private LayoutControlItem layoutControlItemAbschnittNummer;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlGroup layoutControlGroupAuftrag;
        private LayoutControlItem layoutControlItemAuftragName;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlGroup layoutControlGroupVorgangBearbeiten;
        private LayoutControlItem layoutControlItemVorgangVorgangsart;
        private LayoutControlItem layoutControlItemVorgangBemerkung;
        private EmptySpaceItem emptySpaceItem6;
        private LayoutControlItem layoutControlItemVorgangBeginn;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// The saved state: HasChanges compares against it, and rejectChanges and SetSelect rebuild
        /// the tree from it.
        /// </summary>
        private string planungstring;

        private EditorWrapperControl editorWrapperControl1;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem5;
        private ControlIdentExtender controlIdentExtender1;
        /// <summary>
        /// Built by AttachEditorWrapper on first use and released in Dispose.
        /// </summary>
        private Autofac.IContainer context;
        public PlanungHelper PlanungHelper = new PlanungHelper();

        private GEObüroRepositoryItemAdapter repositoryAdapter;

        public PlanungTreeControl()
        {
            InitializeComponent();

            // When DesignMode is true, no handlers are attached and no container is built.
            if (!this.DesignMode)
            {
                ((GEObüroComboBox)this.Vorgang_Vorgangsart).Filter = "(ID = 1 or ID>=10) AND planbar=1";

                this.tree.SelectNode += new TreeViewEventHandler(this.tree_SelectNode);

                this.tree.NodeAdded += new TreeViewEventHandler(this.tree_NodeAdded);

                // Runs after InitializeComponent, so it overrides the true value set there.
                this.tree.SetFormId = false;

                this.AttachEditorWrapper();

                // Uses the Changing event, so the row receives the new Auftragsart as soon as the
                // editor proposes it.
                this.editorWrapperControl1.Edit.EditValueChanging += Edit_EditValueChanging;

                this.Vorgang_Bemerkung.TextChanged += this.Vorgang_Bemerkung_TextChanged;

                this.Vorgang_Tage.TextChanged += this.Vorgang_Tage_TextChanged;

            }

        }

        /// <summary>
        /// All three editor groups start with Visibility Never; only SetSelect and tree_SelectNode
        /// change that.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanungTreeControl));
            this.tree = new VELVORA.GEObüro.Windows.Forms.Controls.PlanungTree();
            this.Vorgang_Bemerkung = new GBMultiLineTextBox();
            this.Vorgang_Tage = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.Vorgang_Vorgangsart = new GBComboBoxUniversal();
            this.Auftrag_Name = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Abschnitt_Nummer = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.Abschnitt_Name = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.editorWrapperControl1 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroupAbschnittBearbeiten = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAbschnittName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAbschnittNummer = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupAuftrag = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAuftragName = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupVorgangBearbeiten = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemVorgangVorgangsart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemVorgangBemerkung = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemVorgangBeginn = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.controlIdentExtender1 = new VELVORA.Core.Forms.Settings.ControlIdentExtender();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAbschnittBearbeiten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbschnittName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbschnittNummer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAuftrag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAuftragName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVorgangBearbeiten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangVorgangsart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangBemerkung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangBeginn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // tree
            // 
            this.tree.HighlightColor = System.Drawing.Color.LightGray;
            resources.ApplyResources(this.tree, "tree");
            this.tree.Name = "tree";
            this.tree.SelectParameter = null;
            this.tree.SetFormId = true;
            // 
            // Vorgang_Bemerkung
            // 
            resources.ApplyResources(this.Vorgang_Bemerkung, "Vorgang_Bemerkung");
            this.Vorgang_Bemerkung.Name = "Vorgang_Bemerkung";
            this.Vorgang_Bemerkung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Vorgang_Tage
            // 
            resources.ApplyResources(this.Vorgang_Tage, "Vorgang_Tage");
            this.Vorgang_Tage.Name = "Vorgang_Tage";
            this.Vorgang_Tage.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Vorgang_Vorgangsart
            // 
            this.Vorgang_Vorgangsart.FormattingEnabled = true;
            resources.ApplyResources(this.Vorgang_Vorgangsart, "Vorgang_Vorgangsart");
            this.Vorgang_Vorgangsart.Name = "Vorgang_Vorgangsart";
            this.Vorgang_Vorgangsart.Typ = "Vorgangsart";
            this.Vorgang_Vorgangsart.SelectedIndexChanged += new System.EventHandler(this.Vorgang_Vorgangsart_SelectedIndexChanged);
            // 
            // Auftrag_Name
            // 
            resources.ApplyResources(this.Auftrag_Name, "Auftrag_Name");
            this.Auftrag_Name.Name = "Auftrag_Name";
            this.Auftrag_Name.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Auftrag_Name.ReadOnly = true;
            // 
            // Abschnitt_Nummer
            // 
            resources.ApplyResources(this.Abschnitt_Nummer, "Abschnitt_Nummer");
            this.Abschnitt_Nummer.Name = "Abschnitt_Nummer";
            this.Abschnitt_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Abschnitt_Nummer.Leave += new System.EventHandler(this.Abschnitt_Nummer_Leave);
            // 
            // Abschnitt_Name
            // 
            resources.ApplyResources(this.Abschnitt_Name, "Abschnitt_Name");
            this.Abschnitt_Name.Name = "Abschnitt_Name";
            this.Abschnitt_Name.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.Abschnitt_Name.Leave += new System.EventHandler(this.Abschnitt_Name_Leave);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.editorWrapperControl1);
            this.layoutControl1.Controls.Add(this.Vorgang_Bemerkung);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.tree);
            this.layoutControl1.Controls.Add(this.Auftrag_Name);
            this.layoutControl1.Controls.Add(this.Abschnitt_Nummer);
            this.layoutControl1.Controls.Add(this.Vorgang_Vorgangsart);
            this.layoutControl1.Controls.Add(this.Vorgang_Tage);
            this.layoutControl1.Controls.Add(this.Abschnitt_Name);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // editorWrapperControl1
            // 
            resources.ApplyResources(this.editorWrapperControl1, "editorWrapperControl1");
            this.editorWrapperControl1.Name = "editorWrapperControl1";
            this.editorWrapperControl1.ResolveName = "GBAuftragsart";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.splitterItem1,
            this.layoutControlGroupAbschnittBearbeiten,
            this.layoutControlGroupAuftrag,
            this.layoutControlGroupVorgangBearbeiten,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(789, 541);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tree;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(149, 521);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(149, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 521);
            // 
            // layoutControlGroupAbschnittBearbeiten
            // 
            this.layoutControlGroupAbschnittBearbeiten.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAbschnittName,
            this.layoutControlItemAbschnittNummer,
            this.emptySpaceItem2,
            this.layoutControlItem3,
            this.emptySpaceItem5});
            this.layoutControlGroupAbschnittBearbeiten.Location = new System.Drawing.Point(159, 0);
            this.layoutControlGroupAbschnittBearbeiten.Name = "layoutControlGroupAbschnittBearbeiten";
            this.layoutControlGroupAbschnittBearbeiten.Size = new System.Drawing.Size(610, 118);
            resources.ApplyResources(this.layoutControlGroupAbschnittBearbeiten, "layoutControlGroupAbschnittBearbeiten");
            this.layoutControlGroupAbschnittBearbeiten.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemAbschnittName
            // 
            this.layoutControlItemAbschnittName.Control = this.Abschnitt_Name;
            this.layoutControlItemAbschnittName.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAbschnittName.MaxSize = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittName.MinSize = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittName.Name = "layoutControlItemAbschnittName";
            this.layoutControlItemAbschnittName.Size = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemAbschnittName, "layoutControlItemAbschnittName");
            this.layoutControlItemAbschnittName.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItemAbschnittNummer
            // 
            this.layoutControlItemAbschnittNummer.Control = this.Abschnitt_Nummer;
            this.layoutControlItemAbschnittNummer.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemAbschnittNummer.MaxSize = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittNummer.MinSize = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittNummer.Name = "layoutControlItemAbschnittNummer";
            this.layoutControlItemAbschnittNummer.Size = new System.Drawing.Size(211, 24);
            this.layoutControlItemAbschnittNummer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemAbschnittNummer, "layoutControlItemAbschnittNummer");
            this.layoutControlItemAbschnittNummer.TextSize = new System.Drawing.Size(63, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(211, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(375, 48);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.editorWrapperControl1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(259, 25);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(259, 25);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(259, 25);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(63, 13);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(259, 48);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(327, 25);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupAuftrag
            // 
            this.layoutControlGroupAuftrag.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAuftragName,
            this.emptySpaceItem3});
            this.layoutControlGroupAuftrag.Location = new System.Drawing.Point(159, 118);
            this.layoutControlGroupAuftrag.Name = "layoutControlGroupAuftrag";
            this.layoutControlGroupAuftrag.Size = new System.Drawing.Size(610, 69);
            resources.ApplyResources(this.layoutControlGroupAuftrag, "layoutControlGroupAuftrag");
            this.layoutControlGroupAuftrag.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemAuftragName
            // 
            this.layoutControlItemAuftragName.Control = this.Auftrag_Name;
            this.layoutControlItemAuftragName.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAuftragName.MaxSize = new System.Drawing.Size(218, 24);
            this.layoutControlItemAuftragName.MinSize = new System.Drawing.Size(218, 24);
            this.layoutControlItemAuftragName.Name = "layoutControlItemAuftragName";
            this.layoutControlItemAuftragName.Size = new System.Drawing.Size(218, 24);
            this.layoutControlItemAuftragName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemAuftragName, "layoutControlItemAuftragName");
            this.layoutControlItemAuftragName.TextSize = new System.Drawing.Size(63, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(218, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(368, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupVorgangBearbeiten
            // 
            this.layoutControlGroupVorgangBearbeiten.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemVorgangVorgangsart,
            this.layoutControlItemVorgangBemerkung,
            this.emptySpaceItem6,
            this.layoutControlItemVorgangBeginn,
            this.layoutControlItem2,
            this.emptySpaceItem4});
            this.layoutControlGroupVorgangBearbeiten.Location = new System.Drawing.Point(159, 187);
            this.layoutControlGroupVorgangBearbeiten.Name = "layoutControlGroupVorgangBearbeiten";
            this.layoutControlGroupVorgangBearbeiten.Size = new System.Drawing.Size(610, 172);
            resources.ApplyResources(this.layoutControlGroupVorgangBearbeiten, "layoutControlGroupVorgangBearbeiten");
            this.layoutControlGroupVorgangBearbeiten.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemVorgangVorgangsart
            // 
            this.layoutControlItemVorgangVorgangsart.Control = this.Vorgang_Vorgangsart;
            this.layoutControlItemVorgangVorgangsart.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemVorgangVorgangsart.MaxSize = new System.Drawing.Size(259, 25);
            this.layoutControlItemVorgangVorgangsart.MinSize = new System.Drawing.Size(259, 25);
            this.layoutControlItemVorgangVorgangsart.Name = "layoutControlItemVorgangVorgangsart";
            this.layoutControlItemVorgangVorgangsart.Size = new System.Drawing.Size(259, 25);
            this.layoutControlItemVorgangVorgangsart.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemVorgangVorgangsart, "layoutControlItemVorgangVorgangsart");
            this.layoutControlItemVorgangVorgangsart.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItemVorgangBemerkung
            // 
            this.layoutControlItemVorgangBemerkung.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemVorgangBemerkung.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItemVorgangBemerkung.Control = this.Vorgang_Bemerkung;
            this.layoutControlItemVorgangBemerkung.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItemVorgangBemerkung.MaxSize = new System.Drawing.Size(0, 78);
            this.layoutControlItemVorgangBemerkung.MinSize = new System.Drawing.Size(410, 78);
            this.layoutControlItemVorgangBemerkung.Name = "layoutControlItemVorgangBemerkung";
            this.layoutControlItemVorgangBemerkung.Size = new System.Drawing.Size(586, 78);
            this.layoutControlItemVorgangBemerkung.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemVorgangBemerkung, "layoutControlItemVorgangBemerkung");
            this.layoutControlItemVorgangBemerkung.TextSize = new System.Drawing.Size(63, 13);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(259, 24);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(327, 25);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemVorgangBeginn
            // 
            this.layoutControlItemVorgangBeginn.Control = this.Vorgang_Tage;
            this.layoutControlItemVorgangBeginn.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemVorgangBeginn.MaxSize = new System.Drawing.Size(134, 24);
            this.layoutControlItemVorgangBeginn.MinSize = new System.Drawing.Size(134, 24);
            this.layoutControlItemVorgangBeginn.Name = "layoutControlItemVorgangBeginn";
            this.layoutControlItemVorgangBeginn.Size = new System.Drawing.Size(134, 24);
            this.layoutControlItemVorgangBeginn.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItemVorgangBeginn, "layoutControlItemVorgangBeginn");
            this.layoutControlItemVorgangBeginn.TextSize = new System.Drawing.Size(63, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(134, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(42, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(176, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(410, 24);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(159, 359);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(610, 162);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // PlanungTreeControl
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "PlanungTreeControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAbschnittBearbeiten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbschnittName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbschnittNummer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAuftrag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAuftragName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVorgangBearbeiten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangVorgangsart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangBemerkung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVorgangBeginn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        public string Planungstring
        {
            get { return planungstring; }
            set
            {
                // Null or empty input is replaced by the helper's XML for XmlToTable(null), so
                // later XmlToTable calls get XML written by TableToXml.
                if (value == null || value == "")
                    value = PlanungHelper.TableToXml(PlanungHelper.XmlToTable(null));
                this.planungstring = value;
            }
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (context != null)
                {
                    context.Dispose();
                    context = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs ForceReFocus first, so the focused editor's Leave handler commits its value before
        /// comparing. The result is true if the base reports changes, if the row count differs from
        /// the saved XML, or if any row is not Unchanged. Example: the saved XML has 5 rows and one
        /// name was edited, so 4 rows are Unchanged and 4 != 5 gives true.
        /// </summary>
        public override bool HasChanges()
        {
            this.ForceReFocus();
            bool ret = base.HasChanges();

            DataTable savedTable = PlanungHelper.XmlToTable(planungstring);
            int savedCount = savedTable.Rows.Count;
            DataTable treeTable = tree.Table;
            if (
                savedCount != treeTable.Rows.Count
                || treeTable.Select("", "", DataViewRowState.Unchanged).Length != treeTable.Rows.Count
                )
                ret = true;
            return ret;
        }
        protected override void rejectChanges()
        {
            // AcceptChanges after the rebuild marks every reloaded row Unchanged, so HasChanges
            // returns false right after a reject.
            tree.Table = tree.Table = PlanungHelper.XmlToTable(planungstring);
            tree.Rebuild();
            tree.Table.AcceptChanges();
        }
        public override bool CheckAll()
        {
            return tree.CheckAll();
        }
        public override void SaveChanges()
        {
            // Serializing before AcceptChanges matters: AcceptChanges removes rows marked Deleted
            // and resets row states, which sets the baseline for HasChanges.
            this.Planungstring = PlanungHelper.TableToXml(tree.Table);
            tree.Table.AcceptChanges();
            tree.Rebuild();
        }
        /// <summary>
        /// Hides every editor group because no node is selected after the reload.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            layoutControlGroupAuftrag.Visibility = LayoutVisibility.Never;
            layoutControlGroupAbschnittBearbeiten.Visibility = LayoutVisibility.Never;
            layoutControlGroupVorgangBearbeiten.Visibility = LayoutVisibility.Never;

            tree.Table = PlanungHelper.XmlToTable(planungstring);
            tree.Rebuild();

            tree.Table.AcceptChanges();
        }

        /// <summary>
        /// Resolves the repository adapter and executor from the container and hands both to the
        /// Auftragsart editor.
        /// </summary>
        private void AttachEditorWrapper()
        {
            if (context == null)
            {
                var builder = GEObüro.Editors.IoC.CreateBuilder();
                context = builder.Build();
            }

            this.repositoryAdapter = this.context.Resolve<GEObüroRepositoryItemAdapter>();
            IExecutor executor = this.context.Resolve<IExecutor>();


            this.editorWrapperControl1.Attach(this.repositoryAdapter, executor);
        }

        /// <summary>
        /// Builds the whole dictionary on each call. An unknown name throws KeyNotFoundException
        /// from the Dictionary indexer.
        /// </summary>
        public ISettingsItem GetSettingsItem(string name)
        {
            return Generate()[name];
        }

        /// <summary>
        /// The form's settings go under a fixed key. After that, each control registered with
        /// controlIdentExtender1 that supports Xtra serialization is added under its identifier.
        /// Dictionary.Add throws ArgumentException if an identifier is used twice or matches the
        /// fixed key.
        /// </summary>
        public IDictionary<string, ISettingsItem> Generate()
        {
            var res = new Dictionary<string, ISettingsItem>();

            var settings = new FormSettingsItem(this.FindForm());
            res.Add("87C162DA-EBBA-47CD-A663-E22E80661F2D", settings);

            foreach (System.Windows.Forms.Control con in controlIdentExtender1.Identifier.Keys)
            {
                ISettingsItem item = null;

                if (con is DevExpress.Utils.Serializing.ISupportXtraSerializer)
                {
                    item = new XtraSerializerSettingsItem((DevExpress.Utils.Serializing.ISupportXtraSerializer)con, con.Name, con);
                }


                if (item != null)
                {
                    res.Add(controlIdentExtender1.Identifier[con], item);
                }
            }

            return res;
        }


        /// <summary>
        /// The node's Tag carries its DataRow, and the Typ column picks the editor group. Every
        /// group is hidden first, so a type other than the three handled cases shows no editor at
        /// all.
        /// </summary>
        private void tree_SelectNode(object sender, TreeViewEventArgs e)
        {
            DataRow r = (DataRow)e.Node.Tag;
            layoutControlGroupAuftrag.Visibility = LayoutVisibility.Never;
            layoutControlGroupAbschnittBearbeiten.Visibility = LayoutVisibility.Never;
            layoutControlGroupVorgangBearbeiten.Visibility = LayoutVisibility.Never;

            switch ((PlanungHelper.PlanungTyp)r["Typ"])
            {
                case PlanungHelper.PlanungTyp.Auftrag:
                    Auftrag_Name.Text = r["Name"];
                    layoutControlGroupAuftrag.Visibility = LayoutVisibility.Always;
                    break;


                case PlanungHelper.PlanungTyp.Abschnitt:
                    Abschnitt_Name.Text = r["Name"];
                    // A DBNull Nummer leaves the box empty instead of showing a number.
                    if (r["Nummer"] is int)
                        Abschnitt_Nummer.Value = (int)r["Nummer"];
                    else
                        Abschnitt_Nummer.Text = "";
                    // The as-cast turns DBNull or any non-int value into null, which clears the
                    // editor.
                    editorWrapperControl1.Edit.EditValue = r["AuftragsartAbschnitt"] as int?;

                    layoutControlGroupAbschnittBearbeiten.Visibility = LayoutVisibility.Always;
                    break;


                case PlanungHelper.PlanungTyp.Vorgang:
                    if (r["Tage"] is int)
                        Vorgang_Tage.Value = (int)r["Tage"];
                    else
                        Vorgang_Tage.Text = "";
                    // The write-back handlers below compare the old and new values before
                    // assigning, so filling the editors here leaves an unedited row Unchanged.
                    Vorgang_Vorgangsart.SelectedValue = r["Vorgangsart"];
                    Vorgang_Bemerkung.Text = r["Bemerkung"];
                    layoutControlGroupVorgangBearbeiten.Visibility = LayoutVisibility.Always;
                    break;
            }
        }


        /// <summary>
        /// Moves focus to the first editor for the new node's type, with FocusSelect forced to true
        /// so the field's content is selected. The original FocusSelect setting is restored
        /// afterwards. Auftrag nodes have no editor and receive no focus.
        /// </summary>
        private void tree_NodeAdded(object sender, TreeViewEventArgs e)
        {
            DataRow r = (DataRow)e.Node.Tag;
            PromptedTextBox id = null;
            switch ((PlanungHelper.PlanungTyp)r["Typ"])
            {
                case PlanungHelper.PlanungTyp.Abschnitt:
                    id = Abschnitt_Name;
                    break;

                case PlanungHelper.PlanungTyp.Vorgang:
                    id = Vorgang_Tage;
                    break;
            }


            if (id != null)
            {
                bool focusSelect = id.FocusSelect;
                id.FocusSelect = true;
                id.Focus();
                id.FocusSelect = focusSelect;
            }
        }



        /// <summary>
        /// Null text and a DBNull Name both count as an empty string, so blank compared with
        /// missing is not treated as an edit.
        /// </summary>
        private void Abschnitt_Name_Leave(object sender, EventArgs e)
        {

            DataRow r = tree.SelectedRow;
            string tx = Abschnitt_Name.Text == null ? "" : Abschnitt_Name.Text.ToString();
            if ((string)(r["Name"] == DBNull.Value ? "" : r["Name"]) != tx)
                r["Name"] = Abschnitt_Name.Text;
        }

        /// <summary>
        /// Values that are not int become null, which stores null in the row.
        /// </summary>
        private void Edit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {

            DataRow r = tree.SelectedRow;
            int? idNew = e.NewValue as int?;
            int? idOld = r["AuftragsartAbschnitt"] as int?;
            if (idOld != idNew)
                r["AuftragsartAbschnitt"] = idNew;
        }

        /// <summary>
        /// The number passes through tree.checkAbschnittNummer, and the result is written back into
        /// the box before the comparison. Example: if the stored value is DBNull, oldValue is null,
        /// so any number differs and is written.
        /// </summary>
        private void Abschnitt_Nummer_Leave(object sender, EventArgs e)
        {
            Abschnitt_Nummer.Value = tree.checkAbschnittNummer(Abschnitt_Nummer.Value);
            int? oldValue = tree.SelectedRow["Nummer"] as int?;
            int newValue = Abschnitt_Nummer.Value;
            if (oldValue != newValue)
                tree.SelectedRow["Nummer"] = Abschnitt_Nummer.Value;
        }

        /// <summary>
        /// Compares string forms. Empty text maps to "", and DBNull.ToString() is also "", so
        /// clearing a value that was already blank writes nothing. On a change, the node caption
        /// and Name are rebuilt as Kurzname, four spaces and Langname, plus the " Nach N Tage(n)"
        /// suffix when Tage is an int. Example: Tage 3 gives "K    L Nach 3 Tage(n)". Without a
        /// selected Vorgangsart, the caption is text 1622.
        /// </summary>
        private void Vorgang_Tage_TextChanged(object sender, EventArgs e)
        {
            DataRow r = tree.SelectedRow;
            // TextChanged can fire when no row is selected, so that case is skipped.
            if (r != null)
            {
                string tage = string.IsNullOrEmpty(Convert.ToString(Vorgang_Tage.Text)) ? "" : Vorgang_Tage.Value.ToString();
                if (r["Tage"].ToString() != tage)
                {
                    r["Tage"] = Vorgang_Tage.Value;
                    GEObüroComboBox.SQLComboItem cbItem = this.Vorgang_Vorgangsart.SelectedItem as GEObüroComboBox.SQLComboItem;
                    r["Name"] = tree.SelectedNode.Text = cbItem == null
                        ? VELVORA.GEObüro.ML.ml.ml_string(1622, "Vorgang")
                        : string.Format("{0}    {1}{2}", cbItem.Kurzname, cbItem.Langname, r["Tage"] is int ? string.Format(VELVORA.GEObüro.ML.ml.ml_string(5465, " Nach {0} Tage(n)"), r["Tage"]) : "");
                }
            }
        }

        /// <summary>
        /// A DBNull Vorgangsart is read as null, and a null selection is stored as DBNull. The row
        /// is written only when the id really changes, and then the caption is rebuilt with the
        /// same format as in Vorgang_Tage_TextChanged.
        /// </summary>
        private void Vorgang_Vorgangsart_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow r = tree.SelectedRow;
            int? vorgangsArtOld = r["Vorgangsart"] is DBNull ? (int?)null : (int?)r["Vorgangsart"];
            int? vorgangsArtNew = (int?)Vorgang_Vorgangsart.SelectedValue;
            if (vorgangsArtOld != vorgangsArtNew)
            {
                r["Vorgangsart"] = Vorgang_Vorgangsart.SelectedValue ?? DBNull.Value;

                GEObüroComboBox.SQLComboItem cbItem = this.Vorgang_Vorgangsart.SelectedItem as GEObüroComboBox.SQLComboItem;
                if (cbItem != null)
                    r["Name"] = tree.SelectedNode.Text = string.Format("{0}    {1}{2}", cbItem.Kurzname, cbItem.Langname, r["Tage"] is int ? string.Format(VELVORA.GEObüro.ML.ml.ml_string(5465, " Nach {0} Tage(n)"), r["Tage"]) : "");
                else
                    r["Name"] = tree.SelectedNode.Text = VELVORA.GEObüro.ML.ml.ml_string(1622, "Vorgang");
            }
        }
        /// <summary>
        /// Follows the same null/DBNull-to-empty comparison as Abschnitt_Name_Leave, applied to the
        /// Bemerkung column.
        /// </summary>
        private void Vorgang_Bemerkung_TextChanged(object sender, EventArgs e)
        {

            DataRow r = tree.SelectedRow;
            string tx = Vorgang_Bemerkung.Text == null ? "" : Vorgang_Bemerkung.Text.ToString();
            if ((string)(r["Bemerkung"] == DBNull.Value ? "" : r["Bemerkung"]) != tx)
                r["Bemerkung"] = Vorgang_Bemerkung.Text;
        }

        /// <summary>
        /// Erzwingt ein Refresh am fokussierten Steuerelement,
        /// ohne den Fokus zu entreißen. (Nötig für Errorprovider und Fehleranzeige)
        /// </summary>
        public void ForceReFocus()
        {

            // Assumes the hosting form is a VELVORAForm; any other host throws
            // InvalidCastException here. Moving focus to a neighbour and straight back makes the
            // focused editor fire Leave and commit its value, so HasChanges sees the latest input.
            Control c = ((VELVORAForm)this.FindForm()).FocusedControl;
            if (c != null)
            {
                // Tries the next control forward, then backward. If there is no neighbour, focus
                // does not move and no Leave fires.
                Control n = this.GetNextControl(c, true) ?? this.GetNextControl(c, false);
                if (n != null)
                {
                    n.Focus();
                    c.Focus();
                }
            }
        }

        /// <summary>
        /// Returns the tree's own table, so changes made through it appear in the tree and in
        /// HasChanges.
        /// </summary>
        public DataTable GetDataSource()
        {
            return tree.Table;
        }
    }



}
