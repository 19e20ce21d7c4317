/*
 * Walks the user through articles whose format differs between the local table and the table being
 * imported, one Guid at a time. Each step shows the old and new format side by side, and the user
 * keeps one, which stores it and moves on; after the last conflict the form closes with OK.
 * selectedGuidID is the index into the conflict list, and the progress bar and counter label
 * follow it. Back goes to the previous conflict, "accept all" closes with OK at once, and cancel
 * closes with Cancel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormatConflictForm : GBForm
	{
		#region member variables
		private DataTable importingArtikels;
		private DataTable localArtikels;
		private DataRow importingArtikel;
		private DataRow localArtikel;
		private List<Guid> conflictedArtikels;
		private IAbrechnungsmodul abrechnungsModul;
		/// <summary>
		/// Index into conflictedArtikels, not a Guid or database ID.
		/// </summary>
		private int selectedGuidID;
		/// <summary>
		/// Keeps OnLoad from selecting the first conflict again if it runs twice.
		/// </summary>
		private bool loaded;
		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private SplitContainer splitContainer1;
		private TableLayoutPanel tableLayoutPanel2;
		private GBLabel lblcurrent;
		private GBLabel lblInfo;
		private GroupControl groupControl1;
		private FormatEditUserControl UserControlAlt;
		private GroupControl groupControl2;
		private FormatEditUserControl UserControlNeu;
		private SimpleButton buttonAlleÜbernehmen;
		private SimpleButton buttonZurück;
		private SimpleButton buttonAbbruch;
		private GroupControl groupControlArtikel;
		private System.Windows.Forms.TextBox textBoxModul;
		private GBLabel label3;
		private System.Windows.Forms.TextBox textBoxParagraph;
		private System.Windows.Forms.TextBox textBoxName;
		private GBLabel label2;
		private GBLabel label1;
		private ProgressBarControl progressBarControl;
		private GBPanel panel1;
		private SimpleButton buttonAltesFormat;
		private GBPanel panel2;
		private SimpleButton buttonNeuesFormat;
		#endregion
		#region properties
		/// <summary>
		/// Settings are stored as an array of three: the base form's settings followed by those of
		/// the two editors.
		/// </summary>
		public override object Settings
		{
			get
			{
				return new object[] { base.Settings, UserControlAlt.Settings, UserControlNeu.Settings };
			}
			set
			{
				object[] settings = value as object[];
				// Any value without that shape goes to the base form unchanged.
				if (settings != null && settings.Length == 3 && settings[1] is object[] && settings[2] is object[])
				{
					base.Settings = settings[0];
					UserControlAlt.Settings = settings[1];
					UserControlNeu.Settings = settings[2];
					return;
				}
				base.Settings = value;
			}
		}
		#endregion
		#region constructors, dispose and code generated regions
		public FormatConflictForm(DataTable localArtikels, DataTable importingArtikels, List<Guid> conflictedArtikels, int rechnungsmodulId)
		{
			this.InitializeComponent();
			this.conflictedArtikels = conflictedArtikels;
			this.localArtikels = localArtikels;
			this.importingArtikels = importingArtikels;
			// If the call with true returns null, it is tried again with false.
			this.abrechnungsModul = Abrechnungsmodul.CreateDBAbrechnungsmodul(rechnungsmodulId,true);
			if(this.abrechnungsModul == null)
				this.abrechnungsModul = Abrechnungsmodul.CreateDBAbrechnungsmodul(rechnungsmodulId,false);
			this.Text += " (" + abrechnungsModul.Name + ")";
			this.textBoxModul.Text = abrechnungsModul.Name;
			this.UserControlAlt.EditMode = true;
			this.UserControlNeu.EditMode = true;
			this.InitProgressbar();
		}
		
		private void InitProgressbar()
		{
			// The bar counts from 0 to the number of conflicts, and the first SelectGuid steps it
			// to 1 for the first article.
			this.progressBarControl.Properties.Maximum = this.conflictedArtikels.Count;
			this.progressBarControl.Properties.Minimum = 0;
			this.progressBarControl.Properties.Step = 1;
			this.progressBarControl.Position = 0;
			this.lblcurrent.Text = progressBarControl.Text.ToString() + "/" + this.progressBarControl.Properties.Maximum.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatConflictForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblInfo = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.lblcurrent = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.buttonAlleÜbernehmen = new DevExpress.XtraEditors.SimpleButton();
			this.buttonZurück = new DevExpress.XtraEditors.SimpleButton();
			this.buttonAbbruch = new DevExpress.XtraEditors.SimpleButton();
			this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.UserControlAlt = new VELVORA.GEObüro.Windows.Forms.Controls.FormatEditUserControl();
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.buttonAltesFormat = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.UserControlNeu = new VELVORA.GEObüro.Windows.Forms.Controls.FormatEditUserControl();
			this.panel2 = new VELVORA.Core.Forms.GBPanel();
			this.buttonNeuesFormat = new DevExpress.XtraEditors.SimpleButton();
			this.groupControlArtikel = new DevExpress.XtraEditors.GroupControl();
			this.textBoxModul = new System.Windows.Forms.TextBox();
			this.label3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.textBoxParagraph = new System.Windows.Forms.TextBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlArtikel)).BeginInit();
			this.groupControlArtikel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.lblInfo, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.groupControlArtikel, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Name = "lblInfo";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.lblcurrent, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.buttonAlleÜbernehmen, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.buttonZurück, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.buttonAbbruch, 4, 0);
			this.tableLayoutPanel2.Controls.Add(this.progressBarControl, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// lblcurrent
			// 
			resources.ApplyResources(this.lblcurrent, "lblcurrent");
			this.lblcurrent.Name = "lblcurrent";
			// 
			// buttonAlleÜbernehmen
			// 
			resources.ApplyResources(this.buttonAlleÜbernehmen, "buttonAlleÜbernehmen");
			this.buttonAlleÜbernehmen.Name = "buttonAlleÜbernehmen";
			this.buttonAlleÜbernehmen.Click += new System.EventHandler(this.buttonAlleÜbernehmen_Click);
			// 
			// buttonZurück
			// 
			resources.ApplyResources(this.buttonZurück, "buttonZurück");
			this.buttonZurück.Name = "buttonZurück";
			this.buttonZurück.Click += new System.EventHandler(this.buttonZurück_Click);
			// 
			// buttonAbbruch
			// 
			resources.ApplyResources(this.buttonAbbruch, "buttonAbbruch");
			this.buttonAbbruch.Name = "buttonAbbruch";
			this.buttonAbbruch.Click += new System.EventHandler(this.buttonAbbruch_Click);
			// 
			// progressBarControl
			// 
			resources.ApplyResources(this.progressBarControl, "progressBarControl");
			this.progressBarControl.Name = "progressBarControl";
			this.progressBarControl.Properties.Step = 1;
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.groupControl1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.groupControl2);
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.UserControlAlt);
			this.groupControl1.Controls.Add(this.panel1);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Name = "groupControl1";
			// 
			// UserControlAlt
			// 
			resources.ApplyResources(this.UserControlAlt, "UserControlAlt");
			this.UserControlAlt.HTMLText = null;
			this.UserControlAlt.Name = "UserControlAlt";
			this.UserControlAlt.Settings = new object[] { false };
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonAltesFormat);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// buttonAltesFormat
			// 
			resources.ApplyResources(this.buttonAltesFormat, "buttonAltesFormat");
			this.buttonAltesFormat.Name = "buttonAltesFormat";
			this.buttonAltesFormat.Click += new System.EventHandler(this.buttonAltesFormat_Click);
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.UserControlNeu);
			this.groupControl2.Controls.Add(this.panel2);
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Name = "groupControl2";
			// 
			// UserControlNeu
			// 
			resources.ApplyResources(this.UserControlNeu, "UserControlNeu");
			this.UserControlNeu.HTMLText = null;
			this.UserControlNeu.Name = "UserControlNeu";
			this.UserControlNeu.Settings = new object[] { false };
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonNeuesFormat);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// buttonNeuesFormat
			// 
			resources.ApplyResources(this.buttonNeuesFormat, "buttonNeuesFormat");
			this.buttonNeuesFormat.Name = "buttonNeuesFormat";
			this.buttonNeuesFormat.Click += new System.EventHandler(this.buttonNeuesFormat_Click);
			// 
			// groupControlArtikel
			// 
			this.groupControlArtikel.Controls.Add(this.textBoxModul);
			this.groupControlArtikel.Controls.Add(this.label3);
			this.groupControlArtikel.Controls.Add(this.textBoxParagraph);
			this.groupControlArtikel.Controls.Add(this.textBoxName);
			this.groupControlArtikel.Controls.Add(this.label2);
			this.groupControlArtikel.Controls.Add(this.label1);
			resources.ApplyResources(this.groupControlArtikel, "groupControlArtikel");
			this.groupControlArtikel.Name = "groupControlArtikel";
			// 
			// textBoxModul
			// 
			resources.ApplyResources(this.textBoxModul, "textBoxModul");
			this.textBoxModul.Name = "textBoxModul";
			this.textBoxModul.ReadOnly = true;
			this.textBoxModul.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// textBoxParagraph
			// 
			resources.ApplyResources(this.textBoxParagraph, "textBoxParagraph");
			this.textBoxParagraph.Name = "textBoxParagraph";
			this.textBoxParagraph.ReadOnly = true;
			this.textBoxParagraph.TabStop = false;
			// 
			// textBoxName
			// 
			resources.ApplyResources(this.textBoxName, "textBoxName");
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.ReadOnly = true;
			this.textBoxName.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// FormatConflictForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "FormatConflictForm";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControlArtikel)).EndInit();
			this.groupControlArtikel.ResumeLayout(false);
			this.groupControlArtikel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		#region overwrite handlers
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if(loaded)
				return;

			loaded = true;
			SelectGuid();
			buttonNeuesFormat.Focus();
		}
		#endregion
		#region methods
		private void SelectGuid()
		{			
			progressBarControl.PerformStep();
			lblcurrent.Text = progressBarControl.Text.ToString() + "/" +this.progressBarControl.Properties.Maximum.ToString();
			// Example with three conflicts: loading shows 1/3; Proceed moves to 2/3; Back sets
			// Step to -1, so this step returns to 1/3.
			SelectGuid(conflictedArtikels[selectedGuidID]);
		}

		private void SelectGuid(Guid guid)
		{			
			// Both tables must contain the Guid; if either lookup finds nothing, [0] throws.
			localArtikel = localArtikels.Select("Guid = '" + guid + "'")[0];
			importingArtikel = importingArtikels.Select("Guid = '" + guid + "'")[0];
			this.UserControlAlt.SetForRow(localArtikel);
			this.UserControlNeu.SetForRow(importingArtikel);
			// Any exception from CreateBerechnung is swallowed, so the article is still shown
			// without a billing type set in the editors.
			try
			{
				AbrechnungsartBerechnung berechnung = abrechnungsModul.CreateBerechnung(guid);
				this.UserControlAlt.SetAbrechnungsart(berechnung);
				this.UserControlNeu.SetAbrechnungsart(berechnung);
			}
			catch(Exception){}
			// Paragraph and name always come from the importing row.
			textBoxParagraph.Text = importingArtikel["Paragraph"].ToString();
			textBoxName.Text = importingArtikel["Name"].ToString();
		}

		private void SelectNext(bool forward)
		{
			int incr = forward ? 1 : -1;
			this.selectedGuidID += incr;
			// The step is set to the direction so that PerformStep in SelectGuid moves the bar the
			// same way as the index.
			progressBarControl.Properties.Step = incr;
			SelectGuid();
		}

		private void ConfirmAndClose()
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
		#region event handler
		private void buttonAltesFormat_Click(object sender, EventArgs e)
		{
			SaveLocalFormat();
			Proceed();
		}
		
		private void buttonNeuesFormat_Click(object sender, EventArgs e)
		{	
			SaveImportingFormat();						
			Proceed();
		}
		
		/// <summary>
		/// speichert die Daten des neuen Formats im PackageTable
		/// </summary>
		private void SaveImportingFormat()
		{
			this.UserControlNeu.RefreshCurrentRowFormat();
			this.UserControlNeu.UpdateDataBy(importingArtikel);
		}
		
		/// <summary>
		/// speichert die Daten des Formats vom Artikelstamm im PackageTable
		/// </summary>
		private void SaveLocalFormat()
		{				
			this.UserControlAlt.RefreshCurrentRowFormat();
			this.UserControlNeu.UpdateDataBy(this.localArtikel);	
		}

		/// <summary>
		/// wechselt zum nächsten Konflikten oder schließt das Fenster
		/// </summary>
		private void Proceed()
		{			
			// With three conflicts, indexes 0 and 1 advance, and index 2 closes the form with OK.
			if(this.selectedGuidID < this.conflictedArtikels.Count-1)
			{				
				SelectNext(true);
			}
			else
			{				
				ConfirmAndClose();
			}
		}

		private void buttonAlleÜbernehmen_Click(object sender, EventArgs e)
		{			
			// Closes with OK at once; conflicts not yet shown are left as they are in both tables.
			ConfirmAndClose();
		}

		private void buttonZurück_Click(object sender, EventArgs e)
		{
			// Back has no effect on the first conflict.
			if(this.selectedGuidID > 0)
			{
				SelectNext(false);
				this.UserControlAlt.Reset();
				this.UserControlNeu.Reset();
			}
		}

		private void buttonAbbruch_Click(object sender, EventArgs e)
		{
			// Cancel closes without walking the remaining conflicts, and the caller sees
			// DialogResult.Cancel.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
	}
}
