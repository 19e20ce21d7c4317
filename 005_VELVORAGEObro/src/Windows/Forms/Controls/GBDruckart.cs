/*
 * Provides the editor for print types (Druckart): a tree of base print types with computer- and
 * user-specific variants, plus a detail area for printer rows, mail options and post-print
 * applications. Selecting a node calls SetSelect. SetSelect loads the record and deserializes its
 * XML Konfig column into a DruckartKonfig through SetKonfig, then fills the controls. On save,
 * CheckAll copies the controls back into that object and writes it as XML into the row, and
 * OnUpdating issues the UPDATE. The _inSelect flag stops tree selection events and record
 * selection from calling each other again. Variants are tied to their base only by sharing its
 * Name, so renames and deletes work by name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Printing;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Ressource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using static VELVORA.GEObüro.Drawing.Printing.DokumentDruck;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Detail control whose tree rows come from GBDruckart. The current record's printer table is
	/// edited through the nested DruckartListe grid.
	/// </summary>
	public class GBDruckart : DetailListenDruckControl
	{
		private System.ComponentModel.Container components;

		private System.Windows.Forms.TreeView tree;
		private VELVORA.Core.Forms.Controls.BaseComboBox Mail;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox MailText;
        private VELVORA.Core.Forms.Controls.GBCheckBox Bearbeiten;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart.DruckartListe Liste;
		private VELVORA.Core.Forms.Controls.GBTextBox NAME;
		private VELVORA.Core.Forms.Controls.GBCheckBox Fax;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxBenutzer Benutzer;
		private VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox Computer;

		/// <summary>
		/// Base name of the node selected last. SaveChanges compares it with the saved Name to
		/// decide whether variants must be renamed too.
		/// </summary>
		private string selectedName;

		/// <summary>
		/// Configuration of the current record. SetKonfig replaces it, refreshDruckartKonfig
		/// overwrites it from the controls, and CheckAll and OnUpdating serialize it.
		/// </summary>
		private VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart.DruckartKonfig druck;

		private bool _inSelect; // Flag für das Programmieren der Changed-Events
		private VELVORA.Core.Forms.Controls.GBCheckBox RtfToPdfByWord;
		private GBMultiLineTextBox MailAnhänge;
		private VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxMailAnhängeMitUnterverzeichnissen;
		private VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxMailVersandoptionenAnzeigen;
		private LayoutControl layoutControl1;
		private LayoutControlGroup Root;
		private TabbedControlGroup tabbedControlGroup1;
		private LayoutControlGroup layoutControlGroup2;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem10;
		private LayoutControlItem layoutControlItem11;
		private LayoutControlItem layoutControlItem12;
		private LayoutControlItem layoutControlItem13;
		private SplitterItem splitterItem1;
		private LayoutControlGroup layoutControlGroup3;
		private LayoutControlItem layoutControlItem9;
		private SplitterItem splitterItem2;
		private LayoutControlGroup layoutControlGroup4;
		private LayoutControlGroup layoutControlGroup5;
        private VELVORA.Core.Forms.Controls.GBRadioButton checkEditDetails;
        private LayoutControlItem layoutControlItem14;
        private VELVORA.Core.Forms.Controls.GBRadioButton checkEditListe;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlGroup layoutControlGroup7;
        private SimpleSeparator simpleSeparator1;
        private ButtonEdit buttonEditAppAfterPdfExport;
        private ButtonEdit buttonEditAppAfterPrint;
        private LayoutControlGroup layoutControlGroup8;
        private LayoutControlItem layoutControlItem16;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlGroup layoutControlGroup9;
        private VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxEmbeddXRechnung;
        private LayoutControlItem layoutControlItem18;

        /// <summary>
        /// InitializeComponent must run first, because createTree and the data binding below use
        /// the controls it creates. createTree fills the tree immediately.
        /// </summary>
        public GBDruckart()
		{
            InitializeComponent();

            createTree(); 

			// Binds the combo to the EMailArten values. handleMailbox and refreshDruckartKonfig
			// cast SelectedIndex directly to that enum, so the combo order must match the enum
			// values.
			Mail.SetDataSourceFor(typeof(VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart.EMailArten));

			MailAnhänge.TextChanged += new System.EventHandler(Checkbox_CheckedChanged);
            // Keeps the inherited radioDetail in step with the detail radio shown in the layout.
            // The Load handler copies the inherited state back once the control is shown.
            this.checkEditDetails.CheckedChanged += new EventHandler((_, __) =>
            {
                this.radioDetail.Checked = this.checkEditDetails.Checked;
            });
            this.Load += new EventHandler((_, __) =>
            {
                this.checkEditDetails.Checked = this.radioDetail.Checked;
            });

            this.layoutControl1.AllowCustomization = false;
            this.buttonEditAppAfterPdfExport.ButtonClick += ButtonEdit_ButtonClick_ChooseApplicationPath;
            this.buttonEditAppAfterPrint.ButtonClick += ButtonEdit_ButtonClick_ChooseApplicationPath;
        }

        /// <summary>
        /// Shared by both application path editors. The sender decides which editor receives the
        /// chosen file.
        /// </summary>
        private void ButtonEdit_ButtonClick_ChooseApplicationPath(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var buttonEdit = (ButtonEdit)sender;
            // A null result means the dialog was cancelled, and the existing path is kept.
            var appPath = VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(this).AskForOpenFile(null, null, "Anwendung auswhählen", null, null);
            if (appPath != null)
            {
                buttonEdit.EditValue = appPath;
            }
        }

        #region Dispose

        /// <summary> 
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		public override string getElementName()
		{
			return "";
		}

		/// <summary>
		/// Writes one table block per node by pointing the form's ID at each node in turn. The
		/// caller's ID is saved first and restored before the base report runs.
		/// </summary>
		public override bool WriteReport(ReportWriter rp, bool detail)
		{
			var frm = (FormDetail)FindForm();
			string id = frm.ID;

			// Detail mode prints only the selected node and its subtree. Otherwise every root and
			// all of its descendants are printed.
			if (detail)
			{
				if (tree.SelectedNode != null)
				{
					writeNode(tree.SelectedNode, frm, rp);
				}
			}
			else
			{
				foreach (TreeNode node in tree.Nodes)
				{
					writeNode(node, frm, rp);
				}
			}
			frm.ID = id;
			return base.WriteReport(rp, detail);
		}

		/// <summary>
		/// Recursive. Each node is written as a header table, the printer grid and a mail table,
		/// followed by a page break, and then its child nodes are written in tree order.
		/// </summary>
		private void writeNode(TreeNode currNode, FormDetail form, ReportWriter rp)
		{
			// Setting the form ID here comes before the writes below, which read the form's
			// current controls.
			form.ID = ((DruckartTag)currNode.Tag).ID.ToString();
			rp.OpenTag("table");
			rp.WritePaar("Name", NAME);
			rp.WritePaar(ml.ml_string(1251, "Benutzer"), Benutzer);
			rp.WritePaar(ml.ml_string(1265, "Computer"), Computer);
			rp.CloseTag();

			rp.Write("\n");
			rp.Write(Liste.DataGrid);
			rp.Write("\n");

			rp.OpenTag("table");
			rp.WritePaar(Bearbeiten);
			rp.WritePaar(Mail);
			rp.WritePaar(MailText);
			rp.WritePaar(MailAnhänge);
			rp.CloseTag();
			rp.WritePageBreak();
			foreach (TreeNode node in currNode.Nodes)
			{
				writeNode(node, form, rp);
			}
		}

		// HINWEIS: Die folgende Prozedur ist für den Windows Form-Designer erforderlich.
		// Sie kann mit dem Windows Form-Designer modifiziert werden.
		// Verwenden Sie nicht den Code-Editor zur Bearbeitung.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBDruckart));
            this.tree = new System.Windows.Forms.TreeView();
            this.Liste = new VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart.DruckartListe();
            this.gbCheckBoxMailVersandoptionenAnzeigen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gbCheckBoxEmbeddXRechnung = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.buttonEditAppAfterPdfExport = new DevExpress.XtraEditors.ButtonEdit();
            this.buttonEditAppAfterPrint = new DevExpress.XtraEditors.ButtonEdit();
            this.checkEditListe = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.checkEditDetails = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.Computer = new VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox();
            this.Benutzer = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxBenutzer();
            this.NAME = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.Fax = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.MailAnhänge = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.MailText = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
            this.RtfToPdfByWord = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Bearbeiten = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Mail = new VELVORA.Core.Forms.Controls.BaseComboBox();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).BeginInit();
            this.groupBoxDruckausgabe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxMailVersandoptionenAnzeigen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxEmbeddXRechnung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditAppAfterPdfExport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditAppAfterPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditListe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Fax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RtfToPdfByWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bearbeiten.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            this.SuspendLayout();
            // 
            // radioÜbersicht
            // 
            this.radioÜbersicht.TabStop = false;
            // 
            // groupBoxDruckausgabe
            // 
            resources.ApplyResources(this.groupBoxDruckausgabe, "groupBoxDruckausgabe");
            // 
            // tree
            // 
            this.tree.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tree, "tree");
            this.tree.Name = "tree";
            this.tree.TabStop = false;
            this.tree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tree_MouseClick);
            // 
            // Liste
            // 
            this.Liste.EnableAnsichten = false;
            resources.ApplyResources(this.Liste, "Liste");
            this.Liste.Name = "Liste";
            // 
            // gbCheckBoxMailVersandoptionenAnzeigen
            // 
            this.gbCheckBoxMailVersandoptionenAnzeigen.Checked = false;
            resources.ApplyResources(this.gbCheckBoxMailVersandoptionenAnzeigen, "gbCheckBoxMailVersandoptionenAnzeigen");
            this.gbCheckBoxMailVersandoptionenAnzeigen.Name = "gbCheckBoxMailVersandoptionenAnzeigen";
            this.gbCheckBoxMailVersandoptionenAnzeigen.Properties.Caption = resources.GetString("gbCheckBoxMailVersandoptionenAnzeigen.Properties.Caption");
            this.gbCheckBoxMailVersandoptionenAnzeigen.Properties.ValueGrayed = false;
            this.gbCheckBoxMailVersandoptionenAnzeigen.StyleController = this.layoutControl1;
            this.gbCheckBoxMailVersandoptionenAnzeigen.ThreeState = false;
            this.gbCheckBoxMailVersandoptionenAnzeigen.UseVisualStyleBackColor = false;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gbCheckBoxEmbeddXRechnung);
            this.layoutControl1.Controls.Add(this.buttonEditAppAfterPdfExport);
            this.layoutControl1.Controls.Add(this.buttonEditAppAfterPrint);
            this.layoutControl1.Controls.Add(this.checkEditListe);
            this.layoutControl1.Controls.Add(this.checkEditDetails);
            this.layoutControl1.Controls.Add(this.Computer);
            this.layoutControl1.Controls.Add(this.Benutzer);
            this.layoutControl1.Controls.Add(this.NAME);
            this.layoutControl1.Controls.Add(this.Fax);
            this.layoutControl1.Controls.Add(this.tree);
            this.layoutControl1.Controls.Add(this.gbCheckBoxMailAnhängeMitUnterverzeichnissen);
            this.layoutControl1.Controls.Add(this.gbCheckBoxMailVersandoptionenAnzeigen);
            this.layoutControl1.Controls.Add(this.Liste);
            this.layoutControl1.Controls.Add(this.MailAnhänge);
            this.layoutControl1.Controls.Add(this.MailText);
            this.layoutControl1.Controls.Add(this.RtfToPdfByWord);
            this.layoutControl1.Controls.Add(this.Bearbeiten);
            this.layoutControl1.Controls.Add(this.Mail);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1270, 191, 650, 400);
            this.layoutControl1.Root = this.Root;
            // 
            // gbCheckBoxEmbeddXRechnung
            // 
            this.gbCheckBoxEmbeddXRechnung.Checked = false;
            resources.ApplyResources(this.gbCheckBoxEmbeddXRechnung, "gbCheckBoxEmbeddXRechnung");
            this.gbCheckBoxEmbeddXRechnung.Name = "gbCheckBoxEmbeddXRechnung";
            this.gbCheckBoxEmbeddXRechnung.Properties.Caption = resources.GetString("gbCheckBoxEmbeddXRechnung.Properties.Caption");
            this.gbCheckBoxEmbeddXRechnung.Properties.ValueGrayed = false;
            this.gbCheckBoxEmbeddXRechnung.StyleController = this.layoutControl1;
            this.gbCheckBoxEmbeddXRechnung.ThreeState = false;
            this.gbCheckBoxEmbeddXRechnung.UseVisualStyleBackColor = true;
            // 
            // buttonEditAppAfterPdfExport
            // 
            resources.ApplyResources(this.buttonEditAppAfterPdfExport, "buttonEditAppAfterPdfExport");
            this.buttonEditAppAfterPdfExport.Name = "buttonEditAppAfterPdfExport";
            this.buttonEditAppAfterPdfExport.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditAppAfterPdfExport.StyleController = this.layoutControl1;
            // 
            // buttonEditAppAfterPrint
            // 
            resources.ApplyResources(this.buttonEditAppAfterPrint, "buttonEditAppAfterPrint");
            this.buttonEditAppAfterPrint.Name = "buttonEditAppAfterPrint";
            this.buttonEditAppAfterPrint.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditAppAfterPrint.StyleController = this.layoutControl1;
            // 
            // checkEditListe
            // 
            resources.ApplyResources(this.checkEditListe, "checkEditListe");
            this.checkEditListe.Name = "checkEditListe";
            this.checkEditListe.Properties.Caption = resources.GetString("checkEditListe.Properties.Caption");
            this.checkEditListe.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.checkEditListe.StyleController = this.layoutControl1;
            // 
            // checkEditDetails
            // 
            resources.ApplyResources(this.checkEditDetails, "checkEditDetails");
            this.checkEditDetails.Name = "checkEditDetails";
            this.checkEditDetails.Properties.Caption = resources.GetString("checkEditDetails.Properties.Caption");
            this.checkEditDetails.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.checkEditDetails.StyleController = this.layoutControl1;
            // 
            // Computer
            // 
            resources.ApplyResources(this.Computer, "Computer");
            this.Computer.Name = "Computer";
            this.Computer.ShowColor = false;
            this.Computer.Typ = "Computer";
            // 
            // Benutzer
            // 
            resources.ApplyResources(this.Benutzer, "Benutzer");
            this.Benutzer.Name = "Benutzer";
            this.Benutzer.Typ = "Benutzer";
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.Name = "NAME";
            this.NAME.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Fax
            // 
            resources.ApplyResources(this.Fax, "Fax");
            this.Fax.Checked = false;
            this.Fax.Name = "Fax";
            this.Fax.Properties.Caption = resources.GetString("Fax.Properties.Caption");
            this.Fax.Properties.ValueGrayed = false;
            this.Fax.StyleController = this.layoutControl1;
            this.Fax.ThreeState = false;
            this.Fax.UseVisualStyleBackColor = false;
            this.Fax.CheckStateChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // gbCheckBoxMailAnhängeMitUnterverzeichnissen
            // 
            resources.ApplyResources(this.gbCheckBoxMailAnhängeMitUnterverzeichnissen, "gbCheckBoxMailAnhängeMitUnterverzeichnissen");
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Checked = false;
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Name = "gbCheckBoxMailAnhängeMitUnterverzeichnissen";
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Properties.Caption = resources.GetString("gbCheckBoxMailAnhängeMitUnterverzeichnissen.Properties.Caption");
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Properties.ValueGrayed = false;
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.StyleController = this.layoutControl1;
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.ThreeState = false;
            this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.UseVisualStyleBackColor = false;
            // 
            // MailAnhänge
            // 
            resources.ApplyResources(this.MailAnhänge, "MailAnhänge");
            this.MailAnhänge.Name = "MailAnhänge";
            this.MailAnhänge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // MailText
            // 
            resources.ApplyResources(this.MailText, "MailText");
            this.MailText.Name = "MailText";
            this.MailText.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.MailText.TextChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // RtfToPdfByWord
            // 
            this.RtfToPdfByWord.Checked = false;
            resources.ApplyResources(this.RtfToPdfByWord, "RtfToPdfByWord");
            this.RtfToPdfByWord.Name = "RtfToPdfByWord";
            this.RtfToPdfByWord.Properties.Caption = resources.GetString("RtfToPdfByWord.Properties.Caption");
            this.RtfToPdfByWord.Properties.ValueGrayed = false;
            this.RtfToPdfByWord.StyleController = this.layoutControl1;
            this.RtfToPdfByWord.ThreeState = false;
            this.RtfToPdfByWord.UseVisualStyleBackColor = true;
            this.RtfToPdfByWord.CheckedChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // Bearbeiten
            // 
            this.Bearbeiten.Checked = false;
            resources.ApplyResources(this.Bearbeiten, "Bearbeiten");
            this.Bearbeiten.Name = "Bearbeiten";
            this.Bearbeiten.Properties.Caption = resources.GetString("Bearbeiten.Properties.Caption");
            this.Bearbeiten.Properties.ValueGrayed = false;
            this.Bearbeiten.StyleController = this.layoutControl1;
            this.Bearbeiten.ThreeState = false;
            this.Bearbeiten.UseVisualStyleBackColor = false;
            this.Bearbeiten.CheckedChanged += new System.EventHandler(this.Checkbox_CheckedChanged);
            // 
            // Mail
            // 
            resources.ApplyResources(this.Mail, "Mail");
            this.Mail.Name = "Mail";
            this.Mail.SelectedIndexChanged += new System.EventHandler(this.Mail_SelectedIndexChanged);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1,
            this.splitterItem1,
            this.layoutControlGroup7,
            this.layoutControlGroup9});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(888, 529);
            this.Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(155, 50);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup1;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(713, 459);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup8});
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.splitterItem2,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.layoutControlItem18});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(689, 412);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.Mail;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(689, 25);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(52, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.gbCheckBoxMailVersandoptionenAnzeigen;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(689, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.RtfToPdfByWord;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(689, 24);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.Bearbeiten;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 97);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(689, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new System.Drawing.Point(0, 249);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new System.Drawing.Size(689, 10);
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem7});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 259);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(689, 153);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.gbCheckBoxMailAnhängeMitUnterverzeichnissen;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 84);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(665, 24);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.MailAnhänge;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(665, 84);
            this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 121);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(689, 128);
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.MailText;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(665, 83);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.gbCheckBoxEmbeddXRechnung;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 73);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(689, 24);
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(689, 412);
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.Liste;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(689, 412);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(689, 412);
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.Fax;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(689, 412);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem16,
            this.layoutControlItem17});
            this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Size = new System.Drawing.Size(689, 412);
            resources.ApplyResources(this.layoutControlGroup8, "layoutControlGroup8");
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.buttonEditAppAfterPrint;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(689, 42);
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem16.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem16.TextSize = new System.Drawing.Size(195, 13);
            this.layoutControlItem16.TextToControlDistance = 5;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.buttonEditAppAfterPdfExport;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(689, 370);
            resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
            this.layoutControlItem17.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem17.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem17.TextSize = new System.Drawing.Size(223, 13);
            this.layoutControlItem17.TextToControlDistance = 5;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem1.Location = new System.Drawing.Point(145, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 509);
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.GroupBordersVisible = false;
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup6,
            this.layoutControlItem10});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new System.Drawing.Size(145, 509);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem14,
            this.layoutControlItem15});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 416);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new System.Drawing.Size(145, 93);
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.checkEditDetails;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(121, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.checkEditListe;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(121, 24);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.tree;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(145, 416);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.GroupBordersVisible = false;
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.simpleSeparator1,
            this.layoutControlItem12,
            this.layoutControlItem13});
            this.layoutControlGroup9.Location = new System.Drawing.Point(155, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(713, 50);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.NAME;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(321, 50);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(31, 13);
            this.layoutControlItem11.TextToControlDistance = 5;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(321, 0);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(1, 50);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.Benutzer;
            this.layoutControlItem12.Location = new System.Drawing.Point(322, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(391, 25);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextSize = new System.Drawing.Size(52, 13);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.Computer;
            this.layoutControlItem13.Location = new System.Drawing.Point(322, 25);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(391, 25);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(52, 13);
            // 
            // GBDruckart
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBDruckart";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.groupBoxDruckausgabe, 0);
            this.Controls.SetChildIndex(this.layoutControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).EndInit();
            this.groupBoxDruckausgabe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxMailVersandoptionenAnzeigen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxEmbeddXRechnung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditAppAfterPdfExport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditAppAfterPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditListe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Fax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxMailAnhängeMitUnterverzeichnissen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RtfToPdfByWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Bearbeiten.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Replaces the adapter's UPDATE only when no command was supplied. The parameters are
        /// added in the order of the positional ? placeholders: name, computer, user, serialized
        /// Konfig, and the element ID.
        /// </summary>
        protected override void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
		{
			if (e.StatementType == StatementType.Update & e.Command == null)
			{
                // The Konfig value is serialized again from druck, so it reflects the state
                // refreshDruckartKonfig captured in CheckAll.
                OleDbCommand cmd = GBDB.Instance.CreateCommand("UPDATE GBDruckart SET Name = ?, #Computer = ?, #Benutzer = ?, Konfig = ? WHERE ID = ?");
				cmd.Parameters.Add(GBDB.Instance.CreateParameter((NAME.Text)));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(Computer.SelectedValue));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(Benutzer.SelectedValue));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(createDruckartString(druck)));
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(CurrentElem.ElementId));
				cmd.ExecuteNonQuery();
			}
			else
			{
				base.OnUpdating(o, e);
			}
		}

		/// <summary>
		/// Edits in the printer grid count as changes even when the record fields are unchanged.
		/// </summary>
		public override bool HasChanges()
		{
			return Liste.HasChanges() | base.HasChanges();
		}

		/// <summary>
		/// A true result blocks saving. After the validation calls, the controls are captured into
		/// druck and written as XML into the Konfig column of the first row.
		/// </summary>
		public override bool CheckAll()
		{
			bool checkAll = (Liste.CheckAll() || base.CheckAll());
			refreshDruckartKonfig();
			ds.Tables[0].Rows[0]["Konfig"] = createDruckartString(druck);

			// Looks for another record with the same name and the same computer or user
			// assignment. A null computer or user is matched as NULL, so variants do not count
			// for the base.
			if (!checkAll)
			{
				// Existiert schon ein solcher Datensatz?
				string sql = "select ID from GBDruckart where Name=?";
				// A missing computer or user is matched with IS NULL instead of a parameter. For
				// example, for a base named Brief the query becomes "Name=? and #Computer IS NULL
				// and #Benutzer IS NULL" with one parameter.
				if (Computer.SelectedValue != null)
				{
					sql += " and #Computer=?";
				}
				else
				{
					sql += " and #Computer IS NULL";
				}
				if (Benutzer.SelectedValue != null)
				{
					sql += " and #Benutzer=?";
				}
				else
				{
					sql += " and #Benutzer IS NULL";
				}
                OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
				// Parameters are added only for the non-null criteria, in the same order as the ?
				// markers built above.
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(NAME.Text?.ToString() ?? string.Empty));
				if (Computer.SelectedValue != null)
				{
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(Computer.SelectedValue));
				}
				if (Benutzer.SelectedValue != null)
				{
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(Benutzer.SelectedValue));
				}
                // Finding the current record's own ID is not a conflict. Any other ID, or no
                // loaded row, raises the duplicate error.
                object id = cmd.ExecuteScalar();
				if (id != null)
				{
					if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || (!ds.Tables[0].Rows[0]["ID"].Equals(id)))
					{
						ErrorMessage(ml.ml_string(2307, "Es besteht bereits eine gleichnamige Druckart, die dem angegebenen Computer oder Benutzer zugeordnet ist."));
						checkAll = true;
					}
				}
			}

			return checkAll;
		}

		/// <summary>
		/// The tree is cleared while _inSelect is set, so the selection events fired by the clear
		/// do not start SetSelect. The previous flag value is restored afterwards.
		/// </summary>
		public override void SaveChanges()
		{
			bool inSelect = _inSelect;
			_inSelect = true;
			tree.Nodes.Clear();
			_inSelect = inSelect;

			// A renamed base must carry its variants along. updateName runs before
			// base.SaveChanges, while selectedName still holds the old name.
			if (selectedName != ds.Tables[0].Rows[0]["Name"].ToString())
			{
				updateName();
			}
			base.SaveChanges();
		}

		/// <summary>
		/// Renames only the variant rows, those with a computer or user set, from selectedName to
		/// the new Name. The base row itself is saved by the normal update. For example, renaming
		/// Brief to Brief2 changes every variant named Brief.
		/// </summary>
		private void updateName()
		{
			// The three parameters are, in order: the old name for the existence check, the new
			// name, and the old name for the WHERE clause.
			string sql = "IF (SELECT COUNT(Name) FROM GBDruckart WHERE Name = ?) > 0 ";
			sql += "BEGIN UPDATE GBDruckart SET Name = ? WHERE Name = ? AND (#Computer IS NOT NULL OR #Benutzer IS NOT NULL) END\t";
            OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(selectedName ?? string.Empty));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(ds.Tables[0].Rows[0]["Name"].ToString()));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(selectedName ?? string.Empty));
            cmd.ExecuteNonQuery();
        }

		/// <summary>
		/// Asks which kind of print type to create. Choosing DruckartTypen.Keine, or any other
		/// value, falls through to the cancel message.
		/// </summary>
		protected override void Addnew()
		{
			var frm = new VELVORA.GEObüro.Windows.Forms.FormDruckartWahl
			{
				StartPosition = FormStartPosition.CenterParent
			};
			frm.ShowDialog();
			DruckartTypen newPrintingTypeChoice = frm.DruckartTyp;
			switch (newPrintingTypeChoice)
			{
				case DruckartTypen.Basis:
					base.Addnew();
					handleForm(true, newPrintingTypeChoice);
					break;
				// A variant needs a selected node, because handleForm copies that node's name into
				// NAME and variants are linked to their base by that shared name.
				case DruckartTypen.Computer:
				case DruckartTypen.Benutzer:
					if (tree.SelectedNode != null)
					{
						base.Addnew();
						handleForm(true, newPrintingTypeChoice);
					}
					else
					{
						ErrorMessage(ml.ml_string(2308, "Zunächst eine Basisdruckart auswählen!"));
					}
					break;
				default:
					ErrorMessage(ml.ml_string(2309, "Anlegen einer Druckart abgebrochen!"));
					break;
			}
		}

		/// <summary>
		/// The standard print types cannot be deleted. The other cases are split by node type,
		/// because deleting a base also removes every variant with the same name.
		/// </summary>
		protected override bool Delete()
		{
			if (IsStandardDruckart())
			{
				ErrorMessage(ml.ml_string(2310, "Druckart 'Standard'/'StandardQuer' darf nicht gelöscht werden!"));
				return true;
			}

			var currentDruckart = (DruckartTag)tree.SelectedNode.Tag;

			if (currentDruckart.Typ != DruckartTypen.Basis)
				return DeleteUnterDruckart(currentDruckart);
            else
				return DeleteBasisDruckart(currentDruckart);
		}

		/// <summary>
		/// Compares the localized display text of the selected node, not its stored ID.
		/// </summary>
		private bool IsStandardDruckart()
		{
			return tree.SelectedNode.Text == ml.ml_string(1098, "Standard") || tree.SelectedNode.Text == ml.ml_string(4623, "StandardQuer");
		}

		/// <summary>
		/// After a successful delete, the transaction is committed and the tree is rebuilt. The
		/// variant's base node is then selected through BasisID.
		/// </summary>
		private bool DeleteUnterDruckart(DruckartTag tag)
		{
			bool ret = base.Delete();
			if (ret)
			{
				GBDB.Instance.CommitTransaction();

				treefill();

				SetNode(tag.BasisID.ToString());
			}

			return ret;
		}

		/// <summary>
		/// Asks for confirmation first. Documents and print lists pointing at this record are moved
		/// to Standard before the row is removed.
		/// </summary>
		private bool DeleteBasisDruckart(DruckartTag tag)
		{
			bool ret = false;

			if (this.ConfirmMessage(ml.ml_string(3971, "Es handelt sich um eine Basis-Druckart! Alle Unter-Druckarten werden ebenfalls gelöscht! \nWirklich löschen?"), true))
			{
				SetStandardDruckart();

				ret = base.Delete();
				if (ret)
				{
					// Removes the remaining rows that share the base's name, which are its
					// variants.
					OleDbCommand cmd = GBDB.Instance.CreateCommand("DELETE FROM GBDruckart WHERE Name = ?");
					cmd.Parameters.Add(GBDB.Instance.CreateParameter(tag.Row["Name"].ToString()));
					cmd.ExecuteNonQuery();
					GBDB.Instance.CommitTransaction();

					treefill();

					SetFirstNode();
				}
			}

			return ret;
		}

		/// <summary>
		/// Points every GBDokument and GBDruckliste row that references the current element at the
		/// row named Standard.
		/// </summary>
		private void SetStandardDruckart()
		{
			// switch default #Druckart to Standard
			string sql =
				@"
DECLARE @druckart INT;

SELECT @druckart=ID
FROM GBDruckart
WHERE NAME='Standard';

UPDATE GBDokument
SET #Druckart=@druckart
WHERE #Druckart=?;

UPDATE GBDruckliste
SET #Druckart=@druckart
WHERE #Druckart=?;
";
            // Both ? markers receive the same current element ID, one for each UPDATE statement.
            OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(CurrentElem.ElementId));
            cmd.Parameters.Add(GBDB.Instance.CreateParameter(CurrentElem.ElementId));
            cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// The tree is cleared without triggering selection handling. SetNode rebuilds it on demand
		/// when the requeried record is selected.
		/// </summary>
		protected override void Requery()
		{
			bool inSelect = _inSelect;
			_inSelect = true;
			tree.Nodes.Clear();
			_inSelect = inSelect;
			base.Requery();
		}

		/// <summary>
		/// Re-entry guard: selecting a tree node fires AfterSelect, which would call SetSelect
		/// again while this call is still running.
		/// </summary>
		public override void SetSelect(SelectEventArgs e)
		{
			if (!_inSelect)
			{
				_inSelect = true;

				// für entsprechendes Detailfenster die ID des Elements Adresse weiterleiten...
				base.SetSelect(e);
				// IDs beginning with "-" select no tree node. The configuration is still loaded
				// below.
				if (!e.ElementId.StartsWith("-"))
				{
					SetNode(e.ElementId);
				}

				// With no loaded row, an empty string is passed, and SetKonfig then builds a
				// default configuration.
				string xml = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["Konfig"].ToString() : string.Empty;
				SetKonfig(xml);
				_inSelect = false;
			}
		}

		/// <summary>
		/// If the ID is not found, the tree is rebuilt once and searched again. For example, this
		/// finds a record added after the last fill.
		/// </summary>
		private void SetNode(string elemID)
		{
			TreeNode treeNodeLayout = findNode(tree.Nodes, elemID);
			if (treeNodeLayout == null)
			{
				treefill();
				treeNodeLayout = findNode(tree.Nodes, elemID);
			}

			SetNode(treeNodeLayout);
		}

		/// <summary>
		/// Falls back to rebuilding the tree when it is empty. Nothing is selected if it is still
		/// empty afterwards.
		/// </summary>
		private void SetFirstNode()
		{
			var firstNode = GetFirstNode();

			if (firstNode == null)
			{
				treefill();
				firstNode = GetFirstNode();
			}

			if (firstNode != null)
			{
				SetNode(firstNode);
			}
		}

		private TreeNode GetFirstNode()
		{
			if (tree.Nodes.Count <= 0)
			{
				return null;
			}

			return tree.Nodes[0];
		}

		/// <summary>
		/// Setting SelectedNode fires AfterSelect. Callers run inside SetSelect with _inSelect set,
		/// so that event does not re-enter. Ancestors are expanded so the node is visible.
		/// </summary>
		private void SetNode(TreeNode node)
		{
			tree.SelectedNode = node;
			expandRoot(node);
			if (node != null)
			{
				var dt = (DruckartTag)node.Tag;
				selectedName = dt.BasisName;

				// Formular enablen und Werte in Felder laden
				handleForm(false, dt.Typ);

				// Mailbox enablen ja nach Typ
				handleMailbox();
			}
		}

		/// <summary>
		/// With neu set, the fields are cleared and selectedName is emptied. NAME always shows the
		/// selected node's base name, and it is editable only for bases. For variants, only the
		/// matching computer or user combo is enabled.
		/// </summary>
		private void handleForm(bool neu, DruckartTypen nodeTyp)
		{
			if (neu)
			{
				clearControls();
				selectedName = string.Empty;
			}

			if (tree.SelectedNode != null)
			{
				NAME.Text = ((DruckartTag)tree.SelectedNode.Tag).BasisName;
			}
			Benutzer.Enabled = Computer.Enabled = NAME.Enabled = false;

			switch (nodeTyp)
			{
				case DruckartTypen.Basis:
					if (neu)
					{
						NAME.Text = string.Empty;
					}
					// For example, "Standard" gives false, so the field stays read-only, while
					// "Brief" gives true.
					NAME.Enabled = NAME.Text == null || (NAME.Text.ToString() != ml.ml_string(1098, "Standard") && NAME.Text.ToString() != ml.ml_string(4623, "StandardQuer")); //STANDARD darf nicht umbenannt werden!
					NAME.Focus();
					break;

				case DruckartTypen.Computer:
					Computer.Enabled = true;
					if (neu)
					{
						Computer.LoadComboList(GEObüroMain.ComputerID);
						Computer.SelectedIndex = 0;
					}
					Computer.Focus();
					break;

				case DruckartTypen.Benutzer:
					Benutzer.Enabled = true;
					if (neu)
					{
						Benutzer.LoadComboList(GBForm.UserID);
						Benutzer.SelectedIndex = 0;
					}
					Benutzer.Focus();
					break;
			}
		}

		#region DruckartTreeView

		private void Mail_SelectedIndexChanged(object sender, EventArgs e)
		{
			handleMailbox();
		}

		/// <summary>
		/// Enables the mail controls for the chosen mail type. A missing selection counts as Keine.
		/// </summary>
		private void handleMailbox()
		{
			VELVORA.GEObüro.Windows.Forms.Controls.GBDruckart.EMailArten index = (Mail.SelectedIndex > -1) ? (EMailArten)(Mail.SelectedIndex) : EMailArten.Keine;

			// PDF (3) enables all of these controls. Direkt (1) disables only the mail text.
			// PDF_ohne_Email (5) keeps the mail text but disables the attachments, editing and
			// dialog options. Keine disables everything.
			MailText.Enabled = (index != EMailArten.Keine && index != EMailArten.Direkt && index != EMailArten.DirektHTML);
			MailAnhänge.Enabled = (index != EMailArten.Keine && index != EMailArten.PDF_ohne_Email);
			gbCheckBoxMailAnhängeMitUnterverzeichnissen.Enabled = (index != EMailArten.Keine && index != EMailArten.PDF_ohne_Email);
			Bearbeiten.Enabled = (index != EMailArten.Keine && index != EMailArten.PDF_ohne_Email);
			gbCheckBoxMailVersandoptionenAnzeigen.Enabled = (index != EMailArten.Keine && index != EMailArten.PDF_ohne_Email);
		}

		/// <summary>
		/// Resets the mail fields and gives the grid an empty table with the current column schema.
		/// </summary>
		private void clearControls()
		{
			Mail.SelectedIndex = -1;
			MailText.Text = string.Empty;
			gbCheckBoxMailAnhängeMitUnterverzeichnissen.Checked = false;
			MailAnhänge.Text = string.Empty;
			Liste.setDataSource(createEmptyDS().Tables[0]);
		}

		/// <summary>
		/// Defines the printer grid's schema in a DataTable named Konfig. The bool columns and
		/// Drucker reject DBNull.
		/// </summary>
		public static DataSet createEmptyDS()
		{
            var dataSet = new DataSet
            {
                Tables = { "Konfig" }
            };
            dataSet.Tables[0].Columns.Add("Drucker", typeof(string)).AllowDBNull = false;
			dataSet.Tables[0].Columns.Add("Schacht", typeof(string));
			// A new row therefore starts with 1 copy and every bool column false.
			dataSet.Tables[0].Columns.Add("Kopien", typeof(int)).DefaultValue = 1;
			DataColumn colΩ = dataSet.Tables[0].Columns.Add("Druckergebnis_immer_sichern", typeof(bool));
			colΩ.DefaultValue = false;
			colΩ.AllowDBNull = false;
			DataColumn colPDFΩ = dataSet.Tables[0].Columns.Add("Druckergebnis_als_PDF", typeof(bool));
			colPDFΩ.DefaultValue = false;
			colPDFΩ.AllowDBNull = false;
			dataSet.Tables[0].Columns.Add("Seite_von", typeof(int));
			dataSet.Tables[0].Columns.Add("Seite_bis", typeof(int));
			DataColumn colDuplexΩ = dataSet.Tables[0].Columns.Add("Duplex", typeof(bool));
			colDuplexΩ.AllowDBNull = false;
			colDuplexΩ.DefaultValue = false;
			dataSet.Tables[0].Columns.Add("Makro", typeof(string));
			DataColumn colQuerΩ = dataSet.Tables[0].Columns.Add("Quer", typeof(bool));
			colQuerΩ.AllowDBNull = false;
			colQuerΩ.DefaultValue = false;
			dataSet.Tables[0].Columns.Add("PrinterSettings", typeof(byte[]));

            return dataSet;
		}

		private void GBDruckart_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
		}

		private void GBDruckart_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
		}

		/// <summary>
		/// Loads the XML into druck and shows its printer rows. A stored table with fewer columns
		/// than the current schema is copied into a new table, so the added columns get their
		/// defaults.
		/// </summary>
		private void SetKonfig(string xmlString)
		{
			druck = createDruckartKonfig(xmlString);

			DataSet dsl = createEmptyDS();

			DataTable dt = dsl.Tables[0];

			if (druck.DruckerKonfig != null && druck.DruckerKonfig.Tables.Count > 0)
			{
				// For example, a stored table without PrinterSettings has 10 of the 11 columns.
				// Its rows are copied by column name, and PrinterSettings stays empty.
				if (druck.DruckerKonfig.Tables[0].Columns.Count < dt.Columns.Count)
				{
					foreach (DataRow row in druck.DruckerKonfig.Tables[0].Rows)
					{
						DataRow drl = dt.NewRow();
						foreach (DataColumn col in druck.DruckerKonfig.Tables[0].Columns)
						{
							if (dt.Columns.Contains(col.ColumnName))
							{
								drl[col.ColumnName] = row[col.ColumnName];
							}
						}

						dt.Rows.Add(drl);
					}

					druck.DruckerKonfig = dsl;
				}
				else
				{
					// A table with a complete schema is edited in place, so grid changes land
					// directly in druck.DruckerKonfig.
					dt = druck.DruckerKonfig.Tables[0];
				}
			}

			// Marks the copied rows as unchanged, so loading a record does not show up as a change
			// in the grid.
			dsl.AcceptChanges();
			Liste.setDataSource(dt);
			dt.ColumnChanged -= new DataColumnChangeEventHandler(GBDruckart_ColumnChanged);
			dt.ColumnChanged += new DataColumnChangeEventHandler(GBDruckart_ColumnChanged);
			dt.RowDeleted -= new DataRowChangeEventHandler(GBDruckart_RowDeleted);
			dt.RowDeleted += new DataRowChangeEventHandler(GBDruckart_RowDeleted);

			// An empty Konfig leaves the mail fields untouched and applies the base class's
			// standard settings instead.
			if (xmlString == string.Empty)
			{
				RefreshStandardSettings();
			}
			else
			{
				MailText.Text = druck.MailText;
				MailAnhänge.Text = druck.MailAnhänge;
				gbCheckBoxMailAnhängeMitUnterverzeichnissen.Checked = druck.MailAnhängeMitUnterverzeichnissen;
				Mail.SelectedIndex = druck.MailArt;
				Bearbeiten.Checked = druck.MailBearbeiten;
				gbCheckBoxMailVersandoptionenAnzeigen.Checked = druck.MailDialogÖffnen;
				Fax.Checked = druck.FaxMerken;
				RtfToPdfByWord.Checked = druck.RtfToPdfByWord;
				gbCheckBoxEmbeddXRechnung.Checked = druck.EmbeddingXRechnung;
				this.buttonEditAppAfterPrint.EditValue = druck.ProcessAppAfterPrinting;
				this.buttonEditAppAfterPdfExport.EditValue = druck.ProcessAppAfterPdfExport;
			}
		}

		/// <summary>
		/// Copies the controls into druck. Mail values whose controls handleMailbox disabled are
		/// stored as empty or false, so the chosen mail type decides what is persisted.
		/// </summary>
		private void refreshDruckartKonfig()
		{
			// happens, because one cannot select Liste.DataGrid.DataMember=String.Empty (read-only), but Grid.SetDataBinding(table)
			// --> Grid.DataSource=table, therefore it has to be considered if DataSource is of Type DataTable or DataView
			var dt = (DataTable) Liste.DataGrid.DataSource;
			druck.DruckerKonfig = dt.DataSet;

			// For example, with mail type Direkt the mail text control is disabled, and an empty
			// string is saved even if text remains in the box.
			if (MailText.Text != null && MailText.Enabled == true)
			{
				druck.MailText = MailText.Text.ToString();
			}
			else
			{
				druck.MailText = string.Empty;
			}

			if (MailAnhänge.Text != null && MailAnhänge.Enabled == true)
			{
				druck.MailAnhänge = MailAnhänge.Text.ToString();
			}
			else
			{
				druck.MailAnhänge = string.Empty;
			}

			// true.Equals guards against a Checked value that is not a boolean, which then counts
			// as false.
			druck.MailAnhängeMitUnterverzeichnissen = gbCheckBoxMailAnhängeMitUnterverzeichnissen.Enabled == true && true.Equals(gbCheckBoxMailAnhängeMitUnterverzeichnissen.Checked);
			druck.MailArt = Mail.SelectedIndex;
			druck.MailBearbeiten = Bearbeiten.Enabled == true && true.Equals(Bearbeiten.Checked);
			druck.MailDialogÖffnen = gbCheckBoxMailVersandoptionenAnzeigen.Enabled == true && true.Equals(gbCheckBoxMailVersandoptionenAnzeigen.Checked);
			// These three options do not depend on the mail type and are always taken from their
			// controls.
			druck.FaxMerken = true.Equals(Fax.Checked);
			druck.RtfToPdfByWord = true.Equals(RtfToPdfByWord.Checked);
			druck.EmbeddingXRechnung = true.Equals(gbCheckBoxEmbeddXRechnung.Checked);
			druck.ProcessAppAfterPrinting = this.buttonEditAppAfterPrint.EditValue as string;
			druck.ProcessAppAfterPdfExport = this.buttonEditAppAfterPdfExport.EditValue as string;
		}

		/// <summary>
		/// Null or empty input yields a fresh DruckartKonfig whose DruckerKonfig is null. SetKonfig
		/// then falls back to an empty table.
		/// </summary>
		private DruckartKonfig createDruckartKonfig(string xmlString)
		{
			if (xmlString != null && xmlString != string.Empty)
			{
                // The string is parsed as XML content, not as a file name or URL, and DTDs are
                // rejected.
                XmlReader reader = new XmlTextReader(xmlString,
                                                     XmlNodeType.Document,
                                                     null)
                {
                    DtdProcessing = DtdProcessing.Prohibit
                };
                return (DruckartKonfig)Serializer.CreateXmlSerializer<DruckartKonfig>().Deserialize(reader);
			}

            return new DruckartKonfig();
		}

		/// <summary>
		/// Serializes with the system default encoding, then turns each byte into the char with the
		/// same code. For example, byte 0xE4 becomes U+00E4. The result is what the Konfig column
		/// stores.
		/// </summary>
		public static string createDruckartString(DruckartKonfig druckart)
		{
			// Accepting changes first means the DataSet is serialized without pending row states.
			druckart.DruckerKonfig.AcceptChanges();

            MemoryStream objStreamer=new MemoryStream();
            var serializer = Serializer.CreateXmlSerializer<DruckartKonfig>();
            TextWriter stringWriter = new StreamWriter(objStreamer, System.Text.Encoding.Default);
            serializer.Serialize(stringWriter, druckart);
            stringWriter.Close();
            byte[] arrayBytes = objStreamer.ToArray();

            var accu = new System.Text.StringBuilder();
			foreach (byte arrayByte in arrayBytes)
			{
				accu.Append(Convert.ToChar(arrayByte));
			}

			return accu.ToString();
		}

        #endregion

        #region DruckartBaumansicht

        /// <summary>
        /// The image list order 0 to 2 matches the image indices createNode uses for base, computer
        /// and user nodes.
        /// </summary>
        private void createTree()
		{
            var images = new ImageList();

            // The menu's delete item works on the tree selection, which tree_MouseClick moves to
            // the clicked node.
            images.Images.AddRange(new Bitmap[] { Icons16.Druckart_16x16, Icons16.PC_16x16, Icons16.User_Red_16x16 });

            tree.ImageList = images;

			tree.Cursor = Cursors.Hand;
			//auf Änderungen der Selection def. Eventhandler
			tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(tree_AfterSelect);

			//mit rechter MM. löschen
			tree.ContextMenu = createContextMenu();
			treefill();
		}

		/// <summary>
		/// Selects the node under the mouse for any button. A right-click therefore makes the
		/// context menu act on the node that was clicked.
		/// </summary>
		private void tree_MouseClick(object sender, MouseEventArgs e)
		{
            TreeViewHitTestInfo hitTestInfo = tree.HitTest(e.Location);

            if (hitTestInfo.Node != null)
            {
                tree.SelectedNode = hitTestInfo.Node;
            }
        }

		/// <summary>
		/// Its single item runs the same delete path as the form's delete command.
		/// </summary>
		private ContextMenu createContextMenu()
		{
			var contextMenu = new ContextMenu();
			var menu = new VELVORA.Core.Forms.Components.ContextMenuItem(ml.ml_string(108, "Löschen"), Icons16.Delete_Red_16x16, Shortcut.None, GBDruckart_Löschen);

			contextMenu.MenuItems.Add(menu);
			return contextMenu;
		}

		private void GBDruckart_Löschen(object sender, EventArgs e)
		{
			OnLöschen();
		}

		/// <summary>
		/// Rebuilds the tree from one query. The rows are sorted by name and then by computer and
		/// user name, and each computer or user row is attached to the base node added most
		/// recently.
		/// </summary>
		private void treefill()
		{
			tree.Nodes.Clear();

			// die Tabelle BasisNodes, die lediglich die einzelnen BasisDruckarten enthält (ohne die Unterdruckarten)
			// wird ohne eine zwischengeschaltete Übersetzungstabelle aufgebaut

            var sbQuery = new System.Text.StringBuilder();
			sbQuery.Append("SELECT GBDruckart.ID, GBDruckart.Name, GBDruckart.#Computer AS ComputerID, ");
			sbQuery.Append("GBDruckart.#Benutzer AS BenutzerID, GBComputer.Name AS ComputerName, GBBenutzer.Name AS BenutzerName, ");
			sbQuery.Append("Konfig FROM GBDruckart LEFT OUTER JOIN ");
			sbQuery.Append("GBComputer ON GBDruckart.#Computer = GBComputer.ID LEFT OUTER JOIN ");
			sbQuery.Append("GBBenutzer ON GBDruckart.#Benutzer = GBBenutzer.ID ");
			sbQuery.Append("ORDER BY GBDruckart.Name, GBComputer.Name, GBBenutzer.Name ");

            // The adapter is disposed after filling, and the DataTable keeps the rows.
            var dtTreePair = new DataTable();
			using (System.Data.OleDb.OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sbQuery.ToString()))
			{
				da.Fill(dtTreePair);
			}

			// Tree aufbauen per Schleife
			TreeNode node = new TreeNode();

			// basisID is carried forward so every variant remembers its base's ID, which
			// DeleteUnterDruckart uses to reselect the base.
			int basisID = -1;
			// A row is a base when it has neither a computer nor a user. A row with both set
			// matches none of the three branches and adds no node.
			foreach (DataRow dr in dtTreePair.Rows)
			{
				if (dr["ComputerID"] is DBNull & dr["BenutzerID"] is DBNull)
				{
					basisID = (int)dr["ID"];

					node = createNode(dr, DruckartTypen.Basis, basisID);

					tree.Nodes.Add(node);
				}

				if (!(dr["ComputerID"] is DBNull) & dr["BenutzerID"] is DBNull)
				{
					node.Nodes.Add(createNode(dr, DruckartTypen.Computer, basisID));
				}

				if (!(dr["BenutzerID"] is DBNull) & dr["ComputerID"] is DBNull)
				{
					node.Nodes.Add(createNode(dr, DruckartTypen.Benutzer, basisID));
				}
			}
		}

		/// <summary>
		/// The node text is the base name, computer name or user name, depending on typ. The
		/// DruckartTag carries the row and IDs that the rest of the control uses.
		/// </summary>
		private TreeNode createNode(DataRow dr, DruckartTypen typ, int basisID)
		{
			var node = new TreeNode();

			switch (typ)
			{
				case DruckartTypen.Basis:
					node = new TreeNode(dr["Name"].ToString(), 0, 0);
					break;

				case DruckartTypen.Computer:
					node = new TreeNode(dr["ComputerName"].ToString(), 1, 1);
					break;

				case DruckartTypen.Benutzer:
					node = new TreeNode(dr["BenutzerName"].ToString(), 2, 2);
					break;
			}

			node.Tag = new DruckartTag(dr, typ, basisID);

			return node;
		}

		/// <summary>
		/// Reacts only to selections made outside SetSelect, so selecting from code does not reload
		/// the record twice.
		/// </summary>
		private void tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (tree.SelectedNode.Tag != null)
			{
				if (!_inSelect)
				{
					SetSelect(new SelectEventArgs("Druckart", ((DruckartTag)tree.SelectedNode.Tag).ID));
				}
			}
		}

		/// <summary>
		/// Depth-first search comparing each tag's ID as a string. The first match is returned, or
		/// null if none is found.
		/// </summary>
		private TreeNode findNode(TreeNodeCollection nodes, string ID)
		{
			TreeNode node = null;

			foreach (TreeNode subNode in nodes)
			{
				if (subNode.Tag is DruckartTag tag)
				{
					if (tag.ID.ToString() == ID)
					{
						node = subNode;
						break;
					}
				}

				if ((node = findNode(subNode.Nodes, ID)) != null)
				{
					break;
				}
			}

			return node;
		}

		/// <summary>
		/// Expands each ancestor in turn up to the root. Root nodes and null need nothing.
		/// </summary>
		private void expandRoot(TreeNode n)
		{
			if (n != null && n.Parent != null)
			{
				n.Parent.Expand();

				// nächst-höherer Node
				expandRoot(n.Parent);
			}
		}

		#endregion

		private void Checkbox_CheckedChanged(object sender, EventArgs e)
		{
		}

		#region Liste

		/// <summary>
		/// Grid of printer rows. The Drucker and Schacht columns use combos, PrinterSettings shows
		/// a button, and stored printer settings lock the tray choice.
		/// </summary>
		public class DruckartListe : GBBasisListe
		{
			private VELVORA.Core.Forms.Controls.TextCompletionComboBox schachtCombo;
			private VELVORA.Core.Forms.Components.DataGridButtonColumn printerSettingsColumn;
			private const string createPrinterSettings = "erstellen";
			private const string editPrinterSettings = "bearbeiten";
			private readonly VELVORA.Core.Contracts.IUserCommunicator userCommunicator;

			public DruckartListe()
			{
				MappingHeaderTextHash.Add("KOPIEN", ml.ml_string(230, "Anzahl"));
                MappingHeaderTextHash.Add("DRUCKER", ml.ml_string(737, "Drucker"));
                MappingHeaderTextHash.Add("SCHACHT", ml.ml_string(1875, "Schacht"));
                MappingHeaderTextHash.Add("SEITE_VON", ml.ml_string(1876, "Seite von"));
                MappingHeaderTextHash.Add("SEITE_BIS", ml.ml_string(1877, "Seite bis"));
                MappingHeaderTextHash.Add("DUPLEX", ml.ml_string(1878, "Duplex"));
                MappingHeaderTextHash.Add("MAKRO", ml.ml_string(1879, "Makro"));
                MappingHeaderTextHash.Add("QUER", ml.ml_string(1880, "Quer"));
                MappingHeaderTextHash.Add("PRINTERSETTINGS", "Einstellungen");

				// The taller rows leave room for the combo and button editors.
				Grid.PreferredRowHeight = 30;
                userCommunicator = VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(this);
				Grid.MouseClick += Grid_MouseClick;

				var menu = new VELVORA.Core.Forms.Components.ContextMenuItem("Einstellung löschen", (o, s) =>
				{
					DeleteEinstellung();
				});
				contextMenuPrinterSettings.MenuItems.Add(menu);
			}

			private ContextMenu contextMenuPrinterSettings = new ContextMenu();

			/// <summary>
			/// A right-click on a PrinterSettings cell first makes that cell current, so
			/// DeleteEinstellung clears the clicked row.
			/// </summary>
			private void Grid_MouseClick(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right)
				{
					if (Grid.Hti.Row >= 0 && Grid.Hti.Column >= 0)
					{
						if (Grid.DataView.Table.Columns[Grid.Hti.Column].ColumnName == "PrinterSettings")
						{
							Grid.CurrentCell = new DataGridCell(Grid.Hti.Row, Grid.Hti.Column);
							contextMenuPrinterSettings.Show(Grid, e.Location);
						}
					}
				}
			}

            /// <summary>
            /// Every data column is made writable. Special editors are created by column name
            /// before the base style is applied.
            /// </summary>
            protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
            {
				c.ReadOnly = false;

                switch (c.ColumnName)
                {
					// Standard is listed first and means the system default printer in
					// SetPrinterTo. If the installed printers cannot be listed, an error is shown
					// and only Standard remains.
					case "Drucker":
						var druckerCombo = new VELVORA.Core.Forms.Controls.TextCompletionComboBox();
						druckerCombo.Items.Add(ml.ml_string(1098, "Standard"));

						try
						{
							foreach (string printerName in PrinterSettings.InstalledPrinters)
							{
								druckerCombo.Items.Add(printerName);
							}
						}
						catch
						{
							ErrorMessage(ml.ml_string(2312, "Es können keine installierten Drucker gefunden werden!"));
						}
						cs = new VELVORA.Core.Forms.Components.CustomDataGridColumnStyle(druckerCombo);
						// Changing the printer clears stored printer settings, since they were
						// captured for the previous printer. The handler is removed and then added
						// so it is attached only once.
						cs.AfterCommit -= Cs_AfterCommit;
						cs.AfterCommit += Cs_AfterCommit;
						cs.MappingName = c.ColumnName;
						cs.NullText = string.Empty;
						cs = base.CreateColumnStyle(c, cs);
						break;

					// Starts with only an empty entry. cbo_Enter fills in the trays of the row's
					// printer each time the combo is entered.
					case "Schacht":
						schachtCombo = new VELVORA.Core.Forms.Controls.TextCompletionComboBox();
						schachtCombo.Enter -= cbo_Enter;
						schachtCombo.Enter += cbo_Enter;
						schachtCombo.Items.Add(string.Empty);
						cs = new VELVORA.Core.Forms.Components.CustomDataGridColumnStyle(schachtCombo);
						cs.MappingName = c.ColumnName;
						cs = base.CreateColumnStyle(c, cs);
						cs.NullText = string.Empty;
						break;

					case "Kopien":
						cs = base.CreateColumnStyle(c, cs);
						cs.ReadOnly = false;
						cs.NullText = "0";
						break;

					// The Painting handler sets the button text for each row: bearbeiten when
					// settings are stored, erstellen otherwise.
					case "PrinterSettings":
						printerSettingsColumn = new VELVORA.Core.Forms.Components.DataGridButtonColumn(null);
						// refresh button text
						printerSettingsColumn.Painting -= PrinterSettingsColumn_Painting;
						printerSettingsColumn.Painting += PrinterSettingsColumn_Painting;
						cs = printerSettingsColumn;
						cs.Control.Click -= DruckartListe_Click;
						cs.Control.Click += DruckartListe_Click;
						printerSettingsColumn.Button.ContextMenu = contextMenuPrinterSettings;
						cs = base.CreateColumnStyle(c, cs);
						cs.Width = 100;
						break;

					default:
						cs = base.CreateColumnStyle(c, cs);
						cs.ReadOnly = false;
						break;
				}

				return cs;
			}

			private void DeleteEinstellung()
			{
				CurrentRow["PrinterSettings"] = DBNull.Value;
			}

			/// <summary>
			/// Schacht becomes read-only once PrinterSettings are stored, because
			/// SavePrinterSettings writes the tray from those settings.
			/// </summary>
			protected override bool isReadOnly(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs, DataRowView row)
			{
				return (cs.MappingName == "Schacht" && (row["PrinterSettings"] != DBNull.Value)) || base.isReadOnly(cs, row);
			}

			/// <summary>
			/// The painted value is the DataRowView of the row being drawn, so each row shows its
			/// own label.
			/// </summary>
			private void PrinterSettingsColumn_Painting(object sender, VELVORA.Core.EventArgs<object> onPaintingEventArgs)
			{
				var row = (DataRowView) onPaintingEventArgs.Value;
				var column = (VELVORA.Core.Forms.Components.DataGridButtonColumn) sender;
				bool hasPrinterSettingsFromDB = row["PrinterSettings"] != DBNull.Value;
				column.Control.Text = hasPrinterSettingsFromDB ? editPrinterSettings : createPrinterSettings;
			}

            /// <summary>
            /// Runs after a printer change is committed in the Drucker column.
            /// </summary>
            private void Cs_AfterCommit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
			{
				DeleteEinstellung();
			}

			/// <summary>
			/// Uses the stored settings when they exist, and otherwise a default for the row's
			/// printer. The properties dialog opens only for a valid printer, and results are saved
			/// only when the dialog confirms.
			/// </summary>
			private void DruckartListe_Click(object sender, EventArgs e)
			{
				var printerSettings = DruckKonfiguration
					.GetStoredPrinterSettingsForPrinter(CurrentRow)
					?? GetDefaultPrinterSettingsForPrinter(CurrentRow);

				if (printerSettings.IsValid)
				{
					if (new VELVORA.Core.Printing.SystemPrinterSettings().ShowPrinterProperties(printerSettings, this.Handle))
					{
						SavePrinterSettings(printerSettings, CurrentRow);
					}
				}
				else
				{
					this.userCommunicator.Info("Einstellungen", "Es wurde kein gültiger Drucker ausgewählt.");
				}
			}

			private PrinterSettings GetDefaultPrinterSettingsForPrinter(DataRow konfigurationsRow)
			{
				using (var printDocument = new PrintDocument())
				{
					SetPrinterTo(konfigurationsRow, printDocument);
					return printDocument.DefaultPageSettings.PrinterSettings;
				}
			}

			/// <summary>
			/// Stores the settings as binary-serialized bytes and copies the values the grid shows
			/// into the other columns of the row.
			/// </summary>
			private void SavePrinterSettings(PrinterSettings printerSettings, DataRow konfigurationsRow)
			{
				using (var stream = new MemoryStream())
				using (new BinaryWriter(stream))
				{
					var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					formatter.Serialize(stream, printerSettings);
					konfigurationsRow["PrinterSettings"] = stream.ToArray();
					// Upper-case names such as KOPIEN still resolve, because a DataTable looks up
					// column names case-insensitively when no exact match exists.
					konfigurationsRow["KOPIEN"] = printerSettings.Copies;
					// A page number of 0 or less means no range, and the cell is set to DBNull.
					konfigurationsRow["SEITE_VON"] = printerSettings.FromPage > 0 ? printerSettings.FromPage : (object) DBNull.Value;
					konfigurationsRow["SEITE_BIS"] = printerSettings.ToPage > 0 ? printerSettings.ToPage : (object) DBNull.Value;
					konfigurationsRow["SCHACHT"] = printerSettings.DefaultPageSettings.PaperSource.SourceName;
					konfigurationsRow["QUER"] = printerSettings.DefaultPageSettings.Landscape;
					// Only Horizontal and Vertical count as duplex. Simplex and Default give
					// false.
					konfigurationsRow["DUPLEX"] = printerSettings.Duplex == Duplex.Horizontal || printerSettings.Duplex == Duplex.Vertical;
				}
				// refresh button text
				printerSettingsColumn.Control.Text = createPrinterSettings;
			}

			/// <summary>
			/// An empty printer name or Standard leaves the PrintDocument on the system default
			/// printer. Any other name has environment variables replaced first.
			/// </summary>
			private void SetPrinterTo(DataRow konfigurationsRow, PrintDocument doc)
			{
				string printerName = konfigurationsRow["Drucker"] as string;
                new DevExpress.Printing.PrinterItemContainer();
				if (!string.IsNullOrEmpty(printerName) && printerName != ml.ml_string(1098, "Standard"))
				{
					doc.PrinterSettings.PrinterName = DruckKonfiguration.ReplaceEnvVars(printerName);
				}
			}

			/// <summary>
			/// Rebuilds the tray list from the current row's printer. An invalid printer leaves
			/// only the empty entry.
			/// </summary>
			private void cbo_Enter(object sender, EventArgs e)
			{
				schachtCombo.Items.Clear();
				schachtCombo.Items.Add(string.Empty);
				var rowView = Bm.Current as DataRowView;
				using (var doc = new PrintDocument())
				{
					SetPrinterTo(rowView.Row, doc);
					if (doc.PrinterSettings.IsValid)
					{
						foreach (PaperSource paperSource in doc.PrinterSettings.PaperSources)
						{
							schachtCombo.Items.Add(paperSource.SourceName);
						}
					}
				}
			}
		}
		#endregion

		#region DruckartTag
		/// <summary>
		/// Tree node payload. Name is the row's own name, which variants share with their base.
		/// BasisID is the ID of the base the node was grouped under.
		/// </summary>
		public class DruckartTag
		{
			private DataRow m_row;
			private DruckartTypen m_typ;
			private int m_ID;
			private string m_name;
			private int m_basisID;

			public int ID => m_ID;

			public DataRow Row => m_row;

			public DruckartTypen Typ => m_typ;

			public string BasisName => m_name;

			/// <summary>
			/// For a base node this equals its own ID.
			/// </summary>
			public int BasisID => m_basisID;

			public DruckartTag(DataRow dr, DruckartTypen typ, int basisID)
			{
				m_row = dr;
				m_typ = typ;
				m_ID = (int)dr["ID"];
				m_name = dr["Name"].ToString();
				m_basisID = basisID;
			}
		}

		#endregion

		#region enum Mails

		/// <summary>
		/// The numeric values double as combo indices, because handleMailbox and SetKonfig cast
		/// between SelectedIndex and this enum.
		/// </summary>
		[TypeConverterAttribute(typeof(Core.ComponentModel.GenericEnumConverter))]
		public enum EMailArten
		{
			[Description("Nicht als E-Mail versenden")]
			Keine = 0,
			[Description("Direkt nur Text - Inhalt des RTF-Dokuments als unformatierten Text in die E-Mail einfügen")]
			Direkt = 1,
			[Description("Als RTF - RTF-Dokument als Anhang der E-Mail hinzufügen")]
			RTF = 2,
			[Description("Als PDF - RTF-Dokument im PDF-Format als Anhang der E-Mail hinzufügen")]
			PDF = 3,
			[Description("Direkt Html (benötigt Outlook) - Inhalt des RTF-Dokuments als formatierten Text in die E-Mail einfügen")]
			DirektHTML = 4,
			[Description("PDF erstellen (keine E-Mail) - RTF-Dokument im PDF-Format als Druckergebnis-Vorgang speichern")]
			PDF_ohne_Email = 5,
		}
		#endregion

		/// <summary>
		/// Keine is the value that makes Addnew cancel creation.
		/// </summary>
		[TypeConverterAttribute(typeof(Core.ComponentModel.GenericEnumConverter))]
		public enum DruckartTypen
		{
			[ML.ml_Description(4737, "Basis")]
			Basis = 0,
			[ML.ml_Description(1265, "Computer")]
			Computer = 1,
			[ML.ml_Description(1251, "Benutzer")]
			Benutzer = 2,
			[ML.ml_Description(242, "Keine")]
			Keine = 3,
		}

		/// <summary>
		/// XML-serialized into the Konfig column by createDruckartString and read back by
		/// createDruckartKonfig. DruckerKonfig holds the table defined by createEmptyDS.
		/// </summary>
		public class DruckartKonfig : VELVORA.GEObüro.Contracts.Dokumente.IDruckartKonfig
		{
			// sind die eigebundenen Drucker gleich benannt,
			// spiegeln diese DataTables auch identische Druckerkonfigurationen wider
			public DataSet DruckerKonfig { get; set; }

			public int MailArt { get; set; }
			public string MailText { get; set; }
			public string MailAnhänge { get; set; }
			public bool MailBearbeiten { get; set; }
			public bool MailDialogÖffnen { get; set; }
			public bool FaxMerken { get; set; }
			public bool RtfToPdfByWord { get; set; }
			public bool MailAnhängeMitUnterverzeichnissen { get; set; }
            public string ProcessAppAfterPrinting { get; set; }
            public string ProcessAppAfterPdfExport { get; set; }
			public bool EmbeddingXRechnung { get; set; }

            public DruckartKonfig()
			{
			}
		}

		/// <summary>
		/// Panel holding a print type string. Setting DruckartString raises no event.
		/// </summary>
		[Serializable()]
        public class GroupBoxDruckart : System.Windows.Forms.Panel
            {
                private string m_strDruckartString;

                public event EventHandler DruckartStringChanged;

                public string DruckartString
                {
                    get
                    {
                        return m_strDruckartString;
                    }

                    set
                    {
                        m_strDruckartString = value;
                    }
                }

                /// <summary>
                /// Raises DruckartStringChanged only when called explicitly, and only if a handler
                /// is attached.
                /// </summary>
                public void OnDruckartStringChanged()
                {
                    if (DruckartStringChanged != null) DruckartStringChanged(this, new EventArgs());
                }
        }

    }
}
