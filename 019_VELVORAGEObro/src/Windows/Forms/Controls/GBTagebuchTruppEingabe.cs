/*
 * A Windows Forms control for entering diary data for a whole crew at once. Choosing a crew adds
 * one header row per member to tagestammListe, and the activity lines are entered once in
 * tagezeileListe. SaveChanges copies the header fields and every line to each member for each
 * working day from the start date to the end date, all inside one database transaction. The date
 * pickers and the departure and return boxes push dates and default times into the two lists, and
 * CheckAll checks the members against the database. Layout and settings go through Settings and
 * the generator created in OnLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBTagebuchTruppEingabe : GBControl, ISettingItemGenerator
	{
		
		/// <summary>
		/// The getter returns a two-element array: the base settings, then the layout as XML. The
		/// setter accepts that same shape and passes any other value to the base unchanged.
		/// </summary>
		public override object Settings {
			get {
				return new object [] { base.Settings, serializationHelper.GetXMLFromLayout(layoutControl1) };
			}
			set {
				object[] buffer = value as object[];
				if (buffer != null && buffer.Length == 2)
				{
					base.Settings = buffer[0];
					serializationHelper.RestoreLayout(layoutControl1, buffer[1].ToString());
				}
				else
				{
					base.Settings = value;
				}
			}
		}

		/// <summary>
		/// Stays null until OnLoad, so ExceptControls, GetSettingsItem and Generate can only be
		/// used after the control has loaded.
		/// </summary>
		private ControlSettingItemGenerator generator = null;
		private GBGrid gbGridTageZeile;

		private DataTable mitarbeiter = new DataTable();
		/// <summary>
		/// Filled from GBTätigkeitsart and GBTagegeldtarif in SetSelect.
		/// </summary>
		private DataTable tätigkeitsarten = new DataTable();
		private DataTable tagegeldtarife = new DataTable();

		private TagestammListe tagestammListe;
		private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerVon;
		private VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerBis;
		private GBComboBoxTrupp gbComboBoxTrupp1;
		private TagezeileListe tagezeileListe;
		private VELVORA.Core.Forms.Settings.XtraSerializationHelper serializationHelper = new XtraSerializationHelper();
		private VELVORA.Core.Forms.Controls.GBTimeTextBox gbFloatTextBoxAbfahrt;
		private VELVORA.Core.Forms.Controls.GBTimeTextBox gbFloatTextBoxRückkehr;
		private VELVORA.GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public GBTagebuchTruppEingabe()
		{
			InitializeComponent();
			// These columns are filled from the header row or by SaveChanges for each member and
			// day, so they are hidden from entry.
			tagezeileListe.HiddenColumns = new string[] {"#Mitarbeitergruppe#abrechnen_als","Privat KFZ", "#Mitarbeiter","abgerechnet", "Datum"};
			tagezeileListe.NurAussenTätigkeitsarten = true;
			// Leaving the combo box pulls the crew's members into the header list, and a
			// double-click opens the crew form.
			gbComboBoxTrupp1.Leave+=new EventHandler(gbComboBoxTrupp1_Leave);
			gbComboBoxTrupp1.DoubleClick+=new EventHandler(gbComboBoxTrupp1_DoubleClick);
			// gbDateTimePicker_ValueChanged is wired to this picker in InitializeComponent, so a
			// change here is forwarded to both lists.
			gbDateTimePickerVon.Value=DateTime.Today;
			layoutControl1.LayoutVersion = "2";
			new LayoutAutoResetInitializer(layoutControl1);
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebuchTruppEingabe));
			this.gbDateTimePickerVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.tagezeileListe = new VELVORA.GEObüro.Windows.Forms.Controls.TagezeileListe();
			this.tagestammListe = new VELVORA.GEObüro.Windows.Forms.Controls.TagestammListe();
			this.gbComboBoxTrupp1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxTrupp();
			this.gbFloatTextBoxAbfahrt = new VELVORA.Core.Forms.Controls.GBTimeTextBox();
			this.gbFloatTextBoxRückkehr = new VELVORA.Core.Forms.Controls.GBTimeTextBox();
			this.gbDateTimePickerBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			this.gbGridTageZeile = new VELVORA.GEObüro.Windows.Forms.GBGrid();
			this.controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGridTageZeile)).BeginInit();
			this.SuspendLayout();
			// 
			// gbDateTimePickerVon
			// 
			resources.ApplyResources(this.gbDateTimePickerVon, "gbDateTimePickerVon");
			this.gbDateTimePickerVon.Name = "gbDateTimePickerVon";
			this.gbDateTimePickerVon.StyleController = this.layoutControl1;
			this.gbDateTimePickerVon.ValueChanged += new System.EventHandler(this.gbDateTimePicker_ValueChanged);
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.tagezeileListe);
			this.layoutControl1.Controls.Add(this.tagestammListe);
			this.layoutControl1.Controls.Add(this.gbComboBoxTrupp1);
			this.layoutControl1.Controls.Add(this.gbFloatTextBoxAbfahrt);
			this.layoutControl1.Controls.Add(this.gbFloatTextBoxRückkehr);
			this.layoutControl1.Controls.Add(this.gbDateTimePickerBis);
			this.layoutControl1.Controls.Add(this.gbDateTimePickerVon);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1645, 39, 250, 350);
			this.layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
			this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
			this.layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
			this.layoutControl1.Root = this.layoutControlGroup1;
			// 
			// tagezeileListe
			// 
			this.tagezeileListe.DockManager = null;
			this.tagezeileListe.EnableFeiertagAutomatik = false;
			this.tagezeileListe.ForceReadOnly = null;
			resources.ApplyResources(this.tagezeileListe, "tagezeileListe");
			this.tagezeileListe.Name = "tagezeileListe";
			this.tagezeileListe.SaveAllowed = false;
			this.tagezeileListe.SelectParameter = null;
			this.tagezeileListe.ShowÜberstunden = false;
			this.tagezeileListe.StandardQuer = false;
			this.tagezeileListe.TagestammSollStunden = null;
			this.tagezeileListe.TrimbleAnalyticsGroupName = null;
			// 
			// tagestammListe
			// 
			resources.ApplyResources(this.tagestammListe, "tagestammListe");
			this.tagestammListe.bisDatum = new System.DateTime(0L);
			this.tagestammListe.DockManager = null;
			this.tagestammListe.ForceReadOnly = null;
			this.tagestammListe.Name = "tagestammListe";
			this.tagestammListe.SelectParameter = null;
			this.tagestammListe.StandardQuer = false;
			this.tagestammListe.TrimbleAnalyticsGroupName = null;
			this.tagestammListe.vonDatum = new System.DateTime(0L);
			// 
			// gbComboBoxTrupp1
			// 
			resources.ApplyResources(this.gbComboBoxTrupp1, "gbComboBoxTrupp1");
			this.gbComboBoxTrupp1.Name = "gbComboBoxTrupp1";
			// 
			// gbFloatTextBoxAbfahrt
			// 
			resources.ApplyResources(this.gbFloatTextBoxAbfahrt, "gbFloatTextBoxAbfahrt");
			this.gbFloatTextBoxAbfahrt.Name = "gbFloatTextBoxAbfahrt";
			this.gbFloatTextBoxAbfahrt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.gbFloatTextBoxAbfahrt.TextChanged += new System.EventHandler(this.gbFloatTextBoxAbfahrt_TextChanged);
			// 
			// gbFloatTextBoxRückkehr
			// 
			resources.ApplyResources(this.gbFloatTextBoxRückkehr, "gbFloatTextBoxRückkehr");
			this.gbFloatTextBoxRückkehr.Name = "gbFloatTextBoxRückkehr";
			this.gbFloatTextBoxRückkehr.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.gbFloatTextBoxRückkehr.TextChanged += new System.EventHandler(this.gbFloatTextBoxRückkehr_TextChanged);
			// 
			// gbDateTimePickerBis
			// 
			resources.ApplyResources(this.gbDateTimePickerBis, "gbDateTimePickerBis");
			this.gbDateTimePickerBis.Name = "gbDateTimePickerBis";
			this.gbDateTimePickerBis.StyleController = this.layoutControl1;
			this.gbDateTimePickerBis.ValueChanged += new System.EventHandler(this.gbDateTimePicker_ValueChanged);
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem2,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.splitterItem1});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(1058, 1050);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gbDateTimePickerVon;
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(200, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.gbDateTimePickerBis;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(200, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(194, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.gbFloatTextBoxAbfahrt;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(394, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(120, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.gbFloatTextBoxRückkehr;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(514, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(120, 24);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(66, 13);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
			this.emptySpaceItem2.Location = new System.Drawing.Point(634, 0);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(404, 24);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup2
			// 
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem3});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 24);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(1038, 644);
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.gbComboBoxTrupp1;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(334, 25);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(66, 13);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.tagestammListe;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 25);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(1014, 577);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
			this.emptySpaceItem3.Location = new System.Drawing.Point(334, 0);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(680, 25);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroup3
			// 
			resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 673);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Size = new System.Drawing.Size(1038, 357);
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.tagezeileListe;
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(1014, 315);
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			resources.ApplyResources(this.splitterItem1, "splitterItem1");
			this.splitterItem1.Location = new System.Drawing.Point(0, 668);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(1038, 5);
			// 
			// gbGridTageZeile
			// 
			this.gbGridTageZeile.DataMember = "";
			this.gbGridTageZeile.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.gbGridTageZeile, "gbGridTageZeile");
			this.gbGridTageZeile.Name = "gbGridTageZeile";
			// 
			// controlPathProvider1
			// 
			this.controlPathProvider1.PrefixName = "TagebuchTruppEingabe";
			// 
			// GBTagebuchTruppEingabe
			// 
			this.Controls.Add(this.layoutControl1);
			this.Name = "GBTagebuchTruppEingabe";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbGridTageZeile)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(System.EventArgs e)
		{
			// Created only once, so a second load reuses the same generator.
			if (generator==null) generator = new ControlSettingItemGenerator((Control)this);
			base.OnLoad(e);
		}

		public override void SetSelect(SelectEventArgs e)
		{
			// Whatever selection the caller passes is replaced by (null, -1) before both lists are
			// set up.
			e = new SelectEventArgs(null, -1);
			tagestammListe.SetSelect(e);
			tagezeileListe.SetSelect(e);

			// One adapter serves both lookup tables; only its command text is swapped between the
			// two Fill calls.
			using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("Select * from GBTätigkeitsart"))
			{
				da.Fill(tätigkeitsarten);

				da.SelectCommand.CommandText = "Select * from GBTagegeldtarif";
				da.Fill(tagegeldtarife);
			}
		}

		public override bool CheckAll()
		{
			// Each check returns true on error, and || stops at the first failure: base, then a
			// non-empty start date, then the header list.
			bool bError = base.CheckAll() || CheckNotEmpty(gbDateTimePickerVon) || tagestammListe.CheckAll();
			if (!bError)
			{
				// Builds an IN clause from the header rows. Members 4 and 7 give " in (4,7)", and
				// an empty list gives " in (null)", which keeps the SQL valid and matches no row.
				StringBuilder sb = new StringBuilder();
				sb.Append(" in (");
				foreach (DataRow dr in tagestammListe.DataSet.Tables[0].Rows)
				{
					sb.Append(dr["#Mitarbeiter"]);
					sb.Append(",");
				}

				if (tagestammListe.DataSet.Tables[0].Rows.Count > 0)
					sb.Length--;//den letzten comma löschen
				else
					sb.Append("null");

				sb.Append(")");

				ArrayList list = new ArrayList();
				// First check: members whose ausgewertetBis is on or after the start date, passed
				// as a positional parameter.
				string query = "select ID from GBMitarbeiter where ausgewertetBis>=? and ID"+ sb.ToString();
				string message = ml.ml_string(2535, "Mitarbeiter ist bereits ausgewertet");
				addMitarbeiter2List(query, list, this.gbDateTimePickerVon.Value);
				// The zero-cost check runs only when no member is already evaluated. If the user
				// confirms, the list is cleared and saving goes on.
				if (list.Count == 0)
				{
					query = "select ID from GBMitarbeiter where isnull(KostenProStd,0)<=0 and ID" + sb.ToString();
					message = ml.ml_string(2536, "Mitarbeiter mit 0 € installiert");
					addMitarbeiter2List(query, list);
					if (list.Count>0 && ConfirmMessage(message+ml.ml_string(3448, "\ntrotzdem weiter ?")))
						list.Clear();
				}
				// Every flagged ID sets the message as RowError on its matching header rows and
				// marks the whole check as failed.
				foreach (int id in list)
				{
					foreach (DataRow dr in tagestammListe.DataSet.Tables[0].Rows)
					{
						if (dr["#Mitarbeiter"].Equals(id))
						{
							dr.RowError = message;
						}
					}
					bError = true;
				}
			}
			if (!bError)
			{
				bError = tagezeileListe.CheckAll();
			}
			// When the lines hold no field hours, departure, return and both per-diem values are
			// cleared in every header row, and the user is told once.
			if (!bError && !tagezeileListe.HasAussenStunden)
			{
				bool hasAussenstunden=false;
				foreach (DataRow dr in tagestammListe.DataSet.Tables[0].Rows)
				{
					if (!(dr["Abfahrt"] is System.DBNull) || !(dr["Rückkehr"] is System.DBNull) ||
						!(dr["TGsteuerfrei"] is System.DBNull) || !(dr["TGsteuerpflichtig"] is System.DBNull))
					{
						hasAussenstunden = true;
						dr["Abfahrt"] = System.DBNull.Value;
						dr["Rückkehr"] = System.DBNull.Value;
						dr["TGsteuerfrei"] = System.DBNull.Value;
						dr["TGsteuerpflichtig"] = System.DBNull.Value;
					}
				}
				if (hasAussenstunden)
					InfoMessage(ml.ml_string(3447,"Keine Außendienststunden eingetragen.\n Abfahrt, Rückkehr und Tagegelder werden ignoriert!"));
			}
			return bError;
		}

		/// <summary>
		/// Adds the parameters positionally in the order given and appends the first column of each
		/// result row to list. Returns true if any row was read.
		/// </summary>
		private bool addMitarbeiter2List(string query, System.Collections.ArrayList list, params object[] parameters)
		{
			bool result = false;
			OleDbCommand command = GBDB.Instance.CreateCommand(query);
			foreach (object parameter in parameters)
				command.Parameters.Add(GBDB.Instance.CreateParameter(parameter));
			using (OleDbDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					result = true;
					list.Add(dr[0]);
				}
			}
			return result;
		}

		public override bool HasChanges()
		{
			// Stops at the first part reporting changes: base, then header list, then lines.
			bool bChanges = base.HasChanges();
			if (!bChanges)
			{
				bChanges = tagestammListe.HasChanges();
				if (!bChanges)
					bChanges = tagezeileListe.HasChanges();
			}
			return bChanges;
		}

		/// <summary>
		/// Nothing is saved unless the start picker holds a DateTime. Any exception rolls back
		/// every day written so far and shows the message with the stack trace.
		/// </summary>
		public override void SaveChanges()
		{
			object start = this.gbDateTimePickerVon.Value;
			object end = this.gbDateTimePickerBis.Value;
			if (start is System.DateTime)
			{
				GBDB.Instance.BeginTransaction();
				try
				{
					OleDbCommand insertCommand = GBDB.Instance.CreateCommand("");
					DateTime today = (DateTime)start;
					bool done = true;
					int count = 0;
					// Runs at least once, for the start day, and count tracks how many days were
					// written.
					do
					{
						bool hasAussenstunden = false;
						bool isFirstBVstunden = false;
						foreach (System.Data.DataRow dr in this.tagestammListe.DataSet.Tables[0].Rows)
						{
							// Only the first member who is not a Messgehilfe and whose
							// abrechnen_als is not 1 gets km and SaveVorgang. In a crew of a
							// Messgehilfe A, then B and C, only B does.
							bool useAussenStunden = !isFirstBVstunden && !tagezeileListe.IsMessgehilfe((int)dr["#Mitarbeiter"]) &&
								!1.Equals(dr["#Mitarbeitergruppe#abrechnen_als"]);
							if (useAussenStunden)
							{
								isFirstBVstunden = true;
							}
							// The one command object is reused for every statement, so its
							// positional parameters must be cleared each time.
							insertCommand.Parameters.Clear();
							// Rows with a positive ID are updated. New rows are inserted with date
							// and member as the first two parameters, so the nine shared
							// parameters after them line up for both statements.
							if (!(dr["ID"] is System.DBNull) && (int)dr["ID"] > 0)
							{
								insertCommand.CommandText = "update gbtagestamm set TGsteuerfrei=?,TGsteuerpflichtig=?,Zulage1=?,Zulage2=?,Zulage3=?,Auslagen=?,Abfahrt=?,Rückkehr=?,Sollstunden=? where ID=" + dr["ID"];
							}
							else
							{
								insertCommand.CommandText = "insert into gbtagestamm (Datum,#Mitarbeiter,TGsteuerfrei,TGsteuerpflichtig,Zulage1,Zulage2,Zulage3,Auslagen,Abfahrt,Rückkehr,Sollstunden) values (?,?,?,?,?,?,?,?,?,?,?)";
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(today.Date));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(dr["#Mitarbeiter"]));
							}
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["TGsteuerfrei"]));
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["TGsteuerpflichtig"]));
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["Zulage1"]));
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["Zulage2"]));
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["Zulage3"]));
							insertCommand.Parameters.Add(CreateDecimalParameter(dr["Auslagen"]));

							hasAussenstunden |= dr["TGsteuerfrei"] is decimal;

							// Only the hour and minute of the time are kept, placed on the day
							// being written, so 07:30:45 becomes 07:30:00 on that day.
							if (dr["Abfahrt"] is System.DateTime)
							{
								DateTime time = (DateTime)dr["Abfahrt"];
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(new DateTime(today.Year, today.Month, today.Day, time.Hour, time.Minute, 0)));
							}
							else
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(null));

							if (dr["Rückkehr"] is System.DateTime)
							{
								DateTime time = (DateTime)dr["Rückkehr"];
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(new DateTime(today.Year, today.Month, today.Day, time.Hour, time.Minute, 0)));
							}
							else
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(null));

							// Target hours are looked up for this member on this day.
							insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(this.tagezeileListe.TagebuchDetails.GetSollStunden(today, (int)dr["#Mitarbeiter"], true)));

							insertCommand.ExecuteNonQuery();

							int pos = 1;
							foreach (System.Data.DataRow tz in this.tagezeileListe.DataSet.Tables[0].Rows)
							{
								// The trailing SELECT returns the new row's ID, falling back to
								// @@IDENTITY when Scope_Identity is null.
								insertCommand.CommandText = "insert into gbtagezeile (datum, start_uhrzeit, abgerechnet, #auftrag, _sortierung, #mitarbeiter, #tätigkeitsart, #Mitarbeitergruppe#abrechnen_als, _ist#dauer, soll#dauer, _km, _kosten, bemerkung, privat, _master, pause) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?);SELECT coalesce(Scope_Identity(),@@IDENTITY);";
								// The shared line row is rewritten with this day and member before
								// each insert.
								tz["Datum"] = today.Date;
								tz["#Mitarbeiter"] = dr["#Mitarbeiter"];
								tz["Privat KFZ"] = dr["Privat KFZ"];

								insertCommand.Parameters.Clear();
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Datum"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Von"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(0));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["#Auftrag"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(pos++));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["#Mitarbeiter"]));
								int ta = (int)tz["#Tätigkeitsart"];
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(ta));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(dr["#Mitarbeitergruppe#abrechnen_als"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Stunden"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Auftragstunden"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(useAussenStunden ? tz["km"] : null));
								// Cost is the member's rate for the activity times the hours, so a
								// rate of 40 and 2.5 hours gives 100. Null hours make Convert
								// throw, which leads to a rollback.
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(this.tagezeileListe.GetKosten((int)dr["#Mitarbeiter"], ta) * System.Convert.ToDecimal(tz["Stunden"])));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Bemerkung"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Privat KFZ"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["_master"]));
								insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(tz["Pause"]));

								object masterId = insertCommand.ExecuteScalar();
								// The first insert of a line on a given day becomes its own
								// master: its ID is stored in the row and written back to the
								// database. The same line for later members then carries that ID.
								if (tz.IsNull("_master"))
								{
									tz["_master"] = masterId;
									GBDB.Instance.CreateCommand("update gbtagezeile set _master=" + masterId + " where ID=" + masterId).ExecuteNonQuery();
								}
								if (useAussenStunden)
								{
									this.tagezeileListe.SaveVorgang(tz);
								}
							}
							this.tagezeileListe.SaveChanges();
						}
						this.tagezeileListe.SaveNebenkosten(today);
						// _master is cleared after each day, so the next day's first insert starts
						// a new master.
						foreach (DataRow tz in this.tagezeileListe.DataSet.Tables[0].Rows)
						{
							tz["_master"] = System.DBNull.Value;
						}
						count++;
						// Steps forward to the next day with nonzero target hours for the first
						// header row's member, up to the end date. With start Friday, end Monday
						// and a weekend of zero hours, Friday and then Monday are written. Without
						// an end date, done stays true and only one day is written.
						if (end is System.DateTime)
						{
							DateTime e = ((DateTime)end).Date;
							done = true;
							while (today.Date < e.Date)
							{
								today = today.AddDays(1);
								if (this.tagezeileListe.TagebuchDetails.GetSollStunden(today, (int)this.tagestammListe.DataSet.Tables[0].Rows[0]["#Mitarbeiter"], true) != 0)
								{
									done = false;
									break;
								}
							}
						}
					} while (!done);
					// The count message appears only when more than one day was written.
					if (count > 1)
						InfoMessage(String.Format(ml.ml_string(2538, "{0} Tageszettel je Truppmitglied erzeugt"), count));
					GBDB.Instance.CommitTransaction();
					tagezeileListe.Reset();
					tagestammListe.Reset();
				}
				catch (Exception error)
				{
					GBDB.Instance.RollbackTransaction();
					ErrorMessage(ml.ml_string(3445, "Während des Speicherns der Daten ist ein Fehler aufgetreten. Bitte prüfen sie die Eingabe.\n") + error.Message + "\n" + error.StackTrace);
				}
			}
		}

		/// <summary>
		/// Clears the control and reloads it. SetSelect replaces the arguments passed here with its
		/// own fixed selection.
		/// </summary>
		protected override void Addnew()
		{
			this.Reset();
			this.SetSelect(new SelectEventArgs(this.FindForm().Name, "-1"));
		}

		/// <summary>
		/// The Currency type is set explicitly, so the parameter keeps its type even when the value
		/// is DBNull.
		/// </summary>
		private OleDbParameter CreateDecimalParameter(object o)
		{
			return new OleDbParameter()
			{
				OleDbType = OleDbType.Currency,
				Value = o
			};
		}

		private void gbFloatTextBoxAbfahrt_TextChanged(object sender, System.EventArgs e)
		{
			// This only sets the default for header rows added later; existing rows keep their
			// departure time.
			tagestammListe.DataSet.Tables[0].Columns["Abfahrt"].DefaultValue = gbFloatTextBoxAbfahrt.DateTime;
		}

		private void gbFloatTextBoxRückkehr_TextChanged(object sender, System.EventArgs e)
		{
			tagestammListe.DataSet.Tables[0].Columns["Rückkehr"].DefaultValue = gbFloatTextBoxRückkehr.DateTime;
		}

		private void gbComboBoxTrupp1_DoubleClick(object sender, EventArgs e)
		{
			// Opens the crew form with the selected ID, or with null when nothing is selected.
			object id = this.gbComboBoxTrupp1.SelectedValue;
			string idstring = null;
			if (id != null)
				idstring = id.ToString();
			GEObüroMain.gbform.ShowMdiForm("Trupp", idstring);
		}

		private void gbComboBoxTrupp1_Leave(object sender, System.EventArgs e)
		{
			// Does nothing without a selection. Members already in the header list are skipped, so
			// leaving the box again adds no duplicates.
			if (this.gbComboBoxTrupp1.SelectedIndex > -1)
			{
				foreach (int id in this.gbComboBoxTrupp1.GetMitarbeiterIDs())
				{
					bool found = false;
					foreach (System.Data.DataRow dr in this.tagestammListe.DataSet.Tables[0].Rows)
					{
						if (dr["#Mitarbeiter"].Equals(id))
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						DataRow newRow = this.tagestammListe.DataSet.Tables[0].NewRow();
						newRow["#Mitarbeiter"] = id;
						this.tagestammListe.AddRow(newRow);
					}
				}
			}
		}

		/// <summary>
		/// The three ISettingItemGenerator members pass straight through to the generator.
		/// </summary>
		public ArrayList ExceptControls
		{
			get {
				return generator.ExceptControls;
			}
		}
		public ISettingsItem GetSettingsItem(string name)
		{
			return generator.GetSettingsItem(name);
		}
		public IDictionary<string, ISettingsItem> Generate()
		{
			return generator.Generate();
		}

		private void gbDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (this.gbDateTimePickerBis.Value is DateTime)
				this.tagestammListe.bisDatum = (DateTime)this.gbDateTimePickerBis.Value;
			if (gbDateTimePickerVon.Value is DateTime)
			{
				this.tagezeileListe.Datum = (DateTime)this.gbDateTimePickerVon.Value;
				this.tagestammListe.vonDatum = (DateTime)this.gbDateTimePickerVon.Value;
				// Changing a date clears any existing header rows and rebuilds them from the
				// selected crew, which discards values entered in those rows.
				if (this.tagestammListe.DataSet != null && this.tagestammListe.DataSet.Tables[0].Rows.Count>0)
				{
					this.tagestammListe.DataSet.Clear();
					this.gbComboBoxTrupp1_Leave(sender, e);
				}
			}
		}
	}
}
