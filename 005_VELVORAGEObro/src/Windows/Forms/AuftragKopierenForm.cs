/*
 * Shows a dialog that copies an order row in GBAuftrag under a new number, and copies whichever
 * related data the user ticks. The constructor loads the source number and order type and presets
 * the date and the sub-number option. The type combo's Leave handler proposes a number, either a
 * sub-number derived from the source number or one from the type's number generator; the
 * sub-number checkbox and the next button call the same handler. OK checks the inputs, asks
 * whether the type should also apply to the sections, and calls createAuftrag. createAuftrag
 * clones the source and, optionally, each of its sections inside one database transaction and
 * exposes the first new ID through NeueID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class AuftragKopierenForm : GBForm
	{
		protected VELVORA.Core.Forms.Controls.GBButton buttonOk;
		protected VELVORA.Core.Forms.Controls.GBButton buttonCancel;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxInfo;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxArchivflag;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxNebenkosten;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxAbschnitte;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxVorgänge;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxBemerkungen;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxAdressen;
		protected VELVORA.Core.Forms.Controls.GBTextBox gbTextBoxAuftragsNummer;
		protected VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsart gbComboBoxUniversalAuftragsArt;
		protected VELVORA.Core.Forms.GBDateTimePicker gbDateTimePickerAnlegeDatum;
		private System.ComponentModel.IContainer components;
		protected VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxUnterAuftragsNummer;
		protected VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxAlsHauptauftrag;
		protected VELVORA.Core.Forms.Controls.GBButton btnNächste;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxBetreff;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxAuftragsdaten;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxSchätzungen;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxAuftragslisten;
		protected VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxVerantwortlicher;
		protected VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxNotizen;
		protected VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxAlsHauptauftragVonQuelle;
		protected DevExpress.XtraLayout.LayoutControl AuftragKopierenFormlayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlGroup groupBox3item;
		private DevExpress.XtraLayout.LayoutControlItem gbCheckBoxNotizenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxInfoitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxArchivflagitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxNebenkostenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxAbschnitteitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxVorgängeitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxBemerkungenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxAdressenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxSchätzungenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxAuftragslistenitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxBetreffitem;
		private DevExpress.XtraLayout.LayoutControlItem checkBoxAuftragsdatenitem;
		private DevExpress.XtraLayout.LayoutControlItem gbCheckBoxVerantwortlicheritem;
		protected DevExpress.XtraLayout.LayoutControlGroup groupBox2item;
		private DevExpress.XtraLayout.LayoutControlItem gbTextBoxAuftragsNummeritem;
		private DevExpress.XtraLayout.LayoutControlItem gbComboBoxUniversalAuftragsArtitem;
		protected DevExpress.XtraLayout.LayoutControlItem gbDateTimePickerAnlegeDatumitem;
		public DevExpress.XtraLayout.LayoutControlItem gbCheckBoxAlsHauptauftragVonQuelleitem;
		public DevExpress.XtraLayout.LayoutControlItem gbCheckBoxAlsHauptauftragitem;
		private DevExpress.XtraLayout.LayoutControlItem btnNächsteitem;
		public DevExpress.XtraLayout.LayoutControlItem gbCheckBoxUnterAuftragsNummeritem;
		private DevExpress.XtraLayout.LayoutControlItem buttonCancelitem;
		private DevExpress.XtraLayout.LayoutControlItem buttonOkitem;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
		public DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		public System.Windows.Forms.ComboBox comboBoxAbschnittName;
		public DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxFlurstücke;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

		/// <summary>
		/// ID of the first row createAuftrag inserts, which is the top-level copy; it stays -1
		/// before a copy and is reset to -1 after a rollback.
		/// </summary>
		public int NeueID => neueID;
		/// <summary>
		/// Created on first access and reused afterwards, so the number data fetched in the Leave
		/// handler and the counter increment in createAuftrag use the same instance.
		/// </summary>
		private Auftragsart Auftragsart
		{
			get
			{
				if (auftragsart == null)
				{
					auftragsart = GBAuftragsart.CreateAuftragsart();
				}
				return auftragsart;
			}
		}

		/// <summary>
		/// ID of the source order, and the start of the loop in createAuftrag; -1 until the
		/// parameterised constructor sets it.
		/// </summary>
		protected int auftragID = -1;
		/// <summary>
		/// Parent that copied rows are attached to when the copy is not made top-level; a value
		/// above 0 also pre-checks the sub-number option.
		/// </summary>
		protected int zielHauptAuftragID = -1;
		protected int neueID = -1;
		/// <summary>
		/// Source number read in the constructor; it is the base from which getUnterAuftragsNummer
		/// derives sub-numbers.
		/// </summary>
		private string auftragsNummer = "";
		private Auftragsart auftragsart;
		/// <summary>
		/// Result of GetAuftragsnummerDaten, with its members Nummer, AuftragsartId, Inkrement and
		/// NächsteNummer. The sub-number branch does not change it, so it keeps the last generator
		/// proposal; createAuftrag advances the counter only when the saved number equals its
		/// Nummer.
		/// </summary>
		private dynamic auftragsNummernHash;
		public AuftragKopierenForm()
		{
			InitializeComponent();
			Init();
			// Stops users from rearranging the layout control at run time.
			AuftragKopierenFormlayoutControl1ConvertedLayout.AllowCustomization = false;
		}

		public AuftragKopierenForm(int maxAuftragLength, int id, int zielHauptAuftragID)
			: this()
		{
			// Limits typed input; the sub-number branch of the Leave handler also clears any
			// proposal longer than this limit.
			gbTextBoxAuftragsNummer.MaxLength = maxAuftragLength;
			auftragID = id;
			this.zielHauptAuftragID = zielHauptAuftragID;

			// If no row has this ID, the reader returns nothing, so auftragsNummer stays empty and
			// the title and caption stay unchanged.
			using (OleDbDataReader reader = GBDB.Instance.CreateCommand("select Nummer, #Auftragsart from GBAuftrag where ID=" + id).ExecuteReader())
			{
				if (reader.Read())
				{
					gbComboBoxUniversalAuftragsArt.SelectedValue = reader["#Auftragsart"];
					auftragsNummer = reader["nummer"].ToString();
					Text += " " + auftragsNummer;
					gbCheckBoxAlsHauptauftragVonQuelle.Text = "von " + auftragsNummer;
				}
			}
			gbDateTimePickerAnlegeDatum.Value = DateTime.Now;
			// The sub-number option works only when the setting gives at least one digit; it
			// starts checked only if a target parent was passed and the option is enabled.
			gbCheckBoxUnterAuftragsNummer.Enabled = GEObüroMain.GBEinstellungen.UnterAuftragsNummerStellen > 0;
			gbCheckBoxUnterAuftragsNummer.Checked = (zielHauptAuftragID > 0 && gbCheckBoxUnterAuftragsNummer.Enabled);
			// Runs the number proposal once at once, so the number box is filled on opening
			// whether or not setting Checked raised the event.
			gbCheckBoxUnterAuftragsNummer_CheckedChanged(gbCheckBoxUnterAuftragsNummer, EventArgs.Empty);

			// in case that user changes the selection of gbCheckBoxAlsHauptauftrag also depending checkbox must be updated
			gbCheckBoxAlsHauptauftrag.CheckedChanged += (_, __) =>
			{
				// Checked is an object, so true.Equals counts only a boolean true as checked; the
				// "from source" option is enabled and kept only while the copy is top-level.
				gbCheckBoxAlsHauptauftragVonQuelle.Enabled = true.Equals(gbCheckBoxAlsHauptauftrag.Checked);

				if (!true.Equals(gbCheckBoxAlsHauptauftrag.Checked))
				{
					gbCheckBoxAlsHauptauftragVonQuelle.Checked = false;
				}
			};
		}

		private void Init()
		{
			// Built only for its effect on this form with resize mode None; the instance is not
			// kept.
			new FormSizeInitializer(this, AuftragKopierenFormlayoutControl1ConvertedLayout, VELVORA.Core.Forms.FormResizeMode.None);
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragKopierenForm));
			this.buttonOk = new VELVORA.Core.Forms.Controls.GBButton();
			this.AuftragKopierenFormlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.comboBoxAbschnittName = new System.Windows.Forms.ComboBox();
			this.gbCheckBoxNotizen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbCheckBoxVerantwortlicher = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAuftragslisten = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAuftragsdaten = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxBetreff = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxInfo = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxArchivflag = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxNebenkosten = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAbschnitte = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxVorgänge = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxBemerkungen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxAdressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxSchätzungen = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbTextBoxAuftragsNummer = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbComboBoxUniversalAuftragsArt = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxAuftragsart();
			this.gbDateTimePickerAnlegeDatum = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbCheckBoxAlsHauptauftragVonQuelle = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbCheckBoxAlsHauptauftrag = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.btnNächste = new VELVORA.Core.Forms.Controls.GBButton();
			this.gbCheckBoxUnterAuftragsNummer = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.buttonCancel = new VELVORA.Core.Forms.Controls.GBButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.groupBox3item = new DevExpress.XtraLayout.LayoutControlGroup();
			this.gbCheckBoxNotizenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxInfoitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxArchivflagitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxNebenkostenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxAbschnitteitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxVorgängeitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxBemerkungenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxAdressenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxSchätzungenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxAuftragslistenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxBetreffitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.checkBoxAuftragsdatenitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbCheckBoxVerantwortlicheritem = new DevExpress.XtraLayout.LayoutControlItem();
			this.groupBox2item = new DevExpress.XtraLayout.LayoutControlGroup();
			this.gbComboBoxUniversalAuftragsArtitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbDateTimePickerAnlegeDatumitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbCheckBoxAlsHauptauftragVonQuelleitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbCheckBoxAlsHauptauftragitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbCheckBoxUnterAuftragsNummeritem = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.btnNächsteitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.gbTextBoxAuftragsNummeritem = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.buttonCancelitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.buttonOkitem = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
			this.checkBoxFlurstücke = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.AuftragKopierenFormlayoutControl1ConvertedLayout)).BeginInit();
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxNotizen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxVerantwortlicher.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragslisten.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragsdaten.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBetreff.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxInfo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchivflag.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxNebenkosten.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitte.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxVorgänge.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBemerkungen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAdressen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxSchätzungen.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragVonQuelle.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftrag.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxUnterAuftragsNummer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3item)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxNotizenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxInfoitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchivflagitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxNebenkostenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitteitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxVorgängeitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBemerkungenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAdressenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxSchätzungenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragslistenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBetreffitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragsdatenitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxVerantwortlicheritem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2item)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbComboBoxUniversalAuftragsArtitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbDateTimePickerAnlegeDatumitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragVonQuelleitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxUnterAuftragsNummeritem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNächsteitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTextBoxAuftragsNummeritem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCancelitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOkitem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxFlurstücke.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Appearance.Options.UseTextOptions = true;
			this.buttonOk.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.buttonOk.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.buttonOk.UseVisualStyleBackColor = false;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// AuftragKopierenFormlayoutControl1ConvertedLayout
			// 
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxFlurstücke);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.comboBoxAbschnittName);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbCheckBoxNotizen);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbCheckBoxVerantwortlicher);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxAuftragslisten);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxAuftragsdaten);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxBetreff);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxInfo);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxArchivflag);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxNebenkosten);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxAbschnitte);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxVorgänge);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxBemerkungen);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxAdressen);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.checkBoxSchätzungen);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbTextBoxAuftragsNummer);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbComboBoxUniversalAuftragsArt);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbDateTimePickerAnlegeDatum);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbCheckBoxAlsHauptauftragVonQuelle);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbCheckBoxAlsHauptauftrag);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.btnNächste);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.gbCheckBoxUnterAuftragsNummer);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.buttonCancel);
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Controls.Add(this.buttonOk);
			resources.ApplyResources(this.AuftragKopierenFormlayoutControl1ConvertedLayout, "AuftragKopierenFormlayoutControl1ConvertedLayout");
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Name = "AuftragKopierenFormlayoutControl1ConvertedLayout";
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
			// 
			// comboBoxAbschnittName
			// 
			this.comboBoxAbschnittName.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxAbschnittName, "comboBoxAbschnittName");
			this.comboBoxAbschnittName.Name = "comboBoxAbschnittName";
			// 
			// gbCheckBoxNotizen
			// 
			this.gbCheckBoxNotizen.Checked = false;
			resources.ApplyResources(this.gbCheckBoxNotizen, "gbCheckBoxNotizen");
			this.gbCheckBoxNotizen.Name = "gbCheckBoxNotizen";
			this.gbCheckBoxNotizen.Properties.Caption = resources.GetString("gbCheckBoxNotizen.Properties.Caption");
			this.gbCheckBoxNotizen.Properties.ValueGrayed = false;
			this.gbCheckBoxNotizen.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.gbCheckBoxNotizen.ThreeState = false;
			this.gbCheckBoxNotizen.UseVisualStyleBackColor = false;
			// 
			// gbCheckBoxVerantwortlicher
			// 
			this.gbCheckBoxVerantwortlicher.Checked = false;
			resources.ApplyResources(this.gbCheckBoxVerantwortlicher, "gbCheckBoxVerantwortlicher");
			this.gbCheckBoxVerantwortlicher.Name = "gbCheckBoxVerantwortlicher";
			this.gbCheckBoxVerantwortlicher.Properties.Caption = resources.GetString("gbCheckBoxVerantwortlicher.Properties.Caption");
			this.gbCheckBoxVerantwortlicher.Properties.ValueGrayed = false;
			this.gbCheckBoxVerantwortlicher.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.gbCheckBoxVerantwortlicher.ThreeState = false;
			this.gbCheckBoxVerantwortlicher.UseVisualStyleBackColor = false;
			// 
			// checkBoxAuftragslisten
			// 
			this.checkBoxAuftragslisten.Checked = false;
			resources.ApplyResources(this.checkBoxAuftragslisten, "checkBoxAuftragslisten");
			this.checkBoxAuftragslisten.Name = "checkBoxAuftragslisten";
			this.checkBoxAuftragslisten.Properties.Caption = resources.GetString("checkBoxAuftragslisten.Properties.Caption");
			this.checkBoxAuftragslisten.Properties.ValueGrayed = false;
			this.checkBoxAuftragslisten.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxAuftragslisten.ThreeState = false;
			this.checkBoxAuftragslisten.UseVisualStyleBackColor = false;
			// 
			// checkBoxAuftragsdaten
			// 
			this.checkBoxAuftragsdaten.Checked = false;
			resources.ApplyResources(this.checkBoxAuftragsdaten, "checkBoxAuftragsdaten");
			this.checkBoxAuftragsdaten.Name = "checkBoxAuftragsdaten";
			this.checkBoxAuftragsdaten.Properties.Caption = resources.GetString("checkBoxAuftragsdaten.Properties.Caption");
			this.checkBoxAuftragsdaten.Properties.ValueGrayed = false;
			this.checkBoxAuftragsdaten.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxAuftragsdaten.ThreeState = false;
			this.checkBoxAuftragsdaten.UseVisualStyleBackColor = false;
			// 
			// checkBoxBetreff
			// 
			this.checkBoxBetreff.Checked = false;
			resources.ApplyResources(this.checkBoxBetreff, "checkBoxBetreff");
			this.checkBoxBetreff.Name = "checkBoxBetreff";
			this.checkBoxBetreff.Properties.Caption = resources.GetString("checkBoxBetreff.Properties.Caption");
			this.checkBoxBetreff.Properties.ValueGrayed = false;
			this.checkBoxBetreff.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxBetreff.ThreeState = false;
			this.checkBoxBetreff.UseVisualStyleBackColor = false;
			// 
			// checkBoxInfo
			// 
			this.checkBoxInfo.Checked = false;
			resources.ApplyResources(this.checkBoxInfo, "checkBoxInfo");
			this.checkBoxInfo.Name = "checkBoxInfo";
			this.checkBoxInfo.Properties.Caption = resources.GetString("checkBoxInfo.Properties.Caption");
			this.checkBoxInfo.Properties.ValueGrayed = false;
			this.checkBoxInfo.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxInfo.ThreeState = false;
			this.checkBoxInfo.UseVisualStyleBackColor = false;
			// 
			// checkBoxArchivflag
			// 
			this.checkBoxArchivflag.Checked = false;
			resources.ApplyResources(this.checkBoxArchivflag, "checkBoxArchivflag");
			this.checkBoxArchivflag.Name = "checkBoxArchivflag";
			this.checkBoxArchivflag.Properties.Caption = resources.GetString("checkBoxArchivflag.Properties.Caption");
			this.checkBoxArchivflag.Properties.ValueGrayed = false;
			this.checkBoxArchivflag.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxArchivflag.ThreeState = false;
			this.checkBoxArchivflag.UseVisualStyleBackColor = false;
			// 
			// checkBoxNebenkosten
			// 
			this.checkBoxNebenkosten.Checked = false;
			resources.ApplyResources(this.checkBoxNebenkosten, "checkBoxNebenkosten");
			this.checkBoxNebenkosten.Name = "checkBoxNebenkosten";
			this.checkBoxNebenkosten.Properties.Caption = resources.GetString("checkBoxNebenkosten.Properties.Caption");
			this.checkBoxNebenkosten.Properties.ValueGrayed = false;
			this.checkBoxNebenkosten.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxNebenkosten.ThreeState = false;
			this.checkBoxNebenkosten.UseVisualStyleBackColor = false;
			// 
			// checkBoxAbschnitte
			// 
			this.checkBoxAbschnitte.Checked = false;
			resources.ApplyResources(this.checkBoxAbschnitte, "checkBoxAbschnitte");
			this.checkBoxAbschnitte.Name = "checkBoxAbschnitte";
			this.checkBoxAbschnitte.Properties.Caption = resources.GetString("checkBoxAbschnitte.Properties.Caption");
			this.checkBoxAbschnitte.Properties.ValueGrayed = false;
			this.checkBoxAbschnitte.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxAbschnitte.ThreeState = false;
			this.checkBoxAbschnitte.UseVisualStyleBackColor = false;
			// 
			// checkBoxVorgänge
			// 
			this.checkBoxVorgänge.Checked = false;
			resources.ApplyResources(this.checkBoxVorgänge, "checkBoxVorgänge");
			this.checkBoxVorgänge.Name = "checkBoxVorgänge";
			this.checkBoxVorgänge.Properties.Caption = resources.GetString("checkBoxVorgänge.Properties.Caption");
			this.checkBoxVorgänge.Properties.ValueGrayed = false;
			this.checkBoxVorgänge.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxVorgänge.ThreeState = false;
			this.checkBoxVorgänge.UseVisualStyleBackColor = false;
			// 
			// checkBoxBemerkungen
			// 
			this.checkBoxBemerkungen.Checked = false;
			resources.ApplyResources(this.checkBoxBemerkungen, "checkBoxBemerkungen");
			this.checkBoxBemerkungen.Name = "checkBoxBemerkungen";
			this.checkBoxBemerkungen.Properties.Caption = resources.GetString("checkBoxBemerkungen.Properties.Caption");
			this.checkBoxBemerkungen.Properties.ValueGrayed = false;
			this.checkBoxBemerkungen.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxBemerkungen.ThreeState = false;
			this.checkBoxBemerkungen.UseVisualStyleBackColor = false;
			// 
			// checkBoxAdressen
			// 
			this.checkBoxAdressen.Checked = false;
			resources.ApplyResources(this.checkBoxAdressen, "checkBoxAdressen");
			this.checkBoxAdressen.Name = "checkBoxAdressen";
			this.checkBoxAdressen.Properties.Caption = resources.GetString("checkBoxAdressen.Properties.Caption");
			this.checkBoxAdressen.Properties.ValueGrayed = false;
			this.checkBoxAdressen.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxAdressen.ThreeState = false;
			this.checkBoxAdressen.UseVisualStyleBackColor = false;
			this.checkBoxAdressen.CheckedChanged += new System.EventHandler(this.checkBoxAdressen_CheckedChanged);
			// 
			// checkBoxSchätzungen
			// 
			this.checkBoxSchätzungen.Checked = false;
			resources.ApplyResources(this.checkBoxSchätzungen, "checkBoxSchätzungen");
			this.checkBoxSchätzungen.Name = "checkBoxSchätzungen";
			this.checkBoxSchätzungen.Properties.Caption = resources.GetString("checkBoxSchätzungen.Properties.Caption");
			this.checkBoxSchätzungen.Properties.ValueGrayed = false;
			this.checkBoxSchätzungen.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxSchätzungen.ThreeState = false;
			this.checkBoxSchätzungen.UseVisualStyleBackColor = false;
			// 
			// gbTextBoxAuftragsNummer
			// 
			resources.ApplyResources(this.gbTextBoxAuftragsNummer, "gbTextBoxAuftragsNummer");
			this.gbTextBoxAuftragsNummer.Name = "gbTextBoxAuftragsNummer";
			this.gbTextBoxAuftragsNummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbComboBoxUniversalAuftragsArt
			// 
			resources.ApplyResources(this.gbComboBoxUniversalAuftragsArt, "gbComboBoxUniversalAuftragsArt");
			this.gbComboBoxUniversalAuftragsArt.Name = "gbComboBoxUniversalAuftragsArt";
			this.gbComboBoxUniversalAuftragsArt.Typ = "Auftragsart";
			this.gbComboBoxUniversalAuftragsArt.Leave += new System.EventHandler(this.gbComboBoxUniversalAuftragsArt_Leave);
			// 
			// gbDateTimePickerAnlegeDatum
			// 
			resources.ApplyResources(this.gbDateTimePickerAnlegeDatum, "gbDateTimePickerAnlegeDatum");
			this.gbDateTimePickerAnlegeDatum.Name = "gbDateTimePickerAnlegeDatum";
			this.gbDateTimePickerAnlegeDatum.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			// 
			// gbCheckBoxAlsHauptauftragVonQuelle
			// 
			this.gbCheckBoxAlsHauptauftragVonQuelle.Checked = false;
			resources.ApplyResources(this.gbCheckBoxAlsHauptauftragVonQuelle, "gbCheckBoxAlsHauptauftragVonQuelle");
			this.gbCheckBoxAlsHauptauftragVonQuelle.Name = "gbCheckBoxAlsHauptauftragVonQuelle";
			this.gbCheckBoxAlsHauptauftragVonQuelle.Properties.Caption = resources.GetString("gbCheckBoxAlsHauptauftragVonQuelle.Properties.Caption");
			this.gbCheckBoxAlsHauptauftragVonQuelle.Properties.ValueGrayed = false;
			this.gbCheckBoxAlsHauptauftragVonQuelle.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.gbCheckBoxAlsHauptauftragVonQuelle.ThreeState = false;
			this.gbCheckBoxAlsHauptauftragVonQuelle.UseVisualStyleBackColor = false;
			// 
			// gbCheckBoxAlsHauptauftrag
			// 
			this.gbCheckBoxAlsHauptauftrag.Checked = false;
			resources.ApplyResources(this.gbCheckBoxAlsHauptauftrag, "gbCheckBoxAlsHauptauftrag");
			this.gbCheckBoxAlsHauptauftrag.Name = "gbCheckBoxAlsHauptauftrag";
			this.gbCheckBoxAlsHauptauftrag.Properties.Caption = resources.GetString("gbCheckBoxAlsHauptauftrag.Properties.Caption");
			this.gbCheckBoxAlsHauptauftrag.Properties.ValueGrayed = false;
			this.gbCheckBoxAlsHauptauftrag.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.gbCheckBoxAlsHauptauftrag.ThreeState = false;
			this.gbCheckBoxAlsHauptauftrag.UseVisualStyleBackColor = false;
			// 
			// btnNächste
			// 
			this.btnNächste.Appearance.Options.UseTextOptions = true;
			this.btnNächste.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.btnNächste.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.btnNächste.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnNächste.ImageOptions.Image")));
			this.btnNächste.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			resources.ApplyResources(this.btnNächste, "btnNächste");
			this.btnNächste.Name = "btnNächste";
			this.btnNächste.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.btnNächste.UseVisualStyleBackColor = false;
			this.btnNächste.Click += new System.EventHandler(this.btnNächste_Click);
			// 
			// gbCheckBoxUnterAuftragsNummer
			// 
			this.gbCheckBoxUnterAuftragsNummer.Checked = false;
			resources.ApplyResources(this.gbCheckBoxUnterAuftragsNummer, "gbCheckBoxUnterAuftragsNummer");
			this.gbCheckBoxUnterAuftragsNummer.Name = "gbCheckBoxUnterAuftragsNummer";
			this.gbCheckBoxUnterAuftragsNummer.Properties.Caption = resources.GetString("gbCheckBoxUnterAuftragsNummer.Properties.Caption");
			this.gbCheckBoxUnterAuftragsNummer.Properties.ValueGrayed = false;
			this.gbCheckBoxUnterAuftragsNummer.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.gbCheckBoxUnterAuftragsNummer.ThreeState = false;
			this.gbCheckBoxUnterAuftragsNummer.UseVisualStyleBackColor = false;
			this.gbCheckBoxUnterAuftragsNummer.CheckedChanged += new System.EventHandler(this.gbCheckBoxUnterAuftragsNummer_CheckedChanged);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Appearance.Options.UseTextOptions = true;
			this.buttonCancel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.buttonCancel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.buttonCancel.UseVisualStyleBackColor = false;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.groupBox3item,
			this.groupBox2item,
			this.buttonCancelitem,
			this.buttonOkitem,
			this.emptySpaceItem1,
			this.emptySpaceItem2});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Size = new System.Drawing.Size(404, 480);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// groupBox3item
			// 
			this.groupBox3item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.gbCheckBoxNotizenitem,
			this.checkBoxInfoitem,
			this.checkBoxArchivflagitem,
			this.checkBoxNebenkostenitem,
			this.checkBoxAbschnitteitem,
			this.checkBoxVorgängeitem,
			this.checkBoxBemerkungenitem,
			this.checkBoxAdressenitem,
			this.checkBoxSchätzungenitem,
			this.checkBoxAuftragslistenitem,
			this.checkBoxBetreffitem,
			this.checkBoxAuftragsdatenitem,
			this.gbCheckBoxVerantwortlicheritem,
			this.layoutControlItem2});
			this.groupBox3item.Location = new System.Drawing.Point(0, 217);
			this.groupBox3item.Name = "groupBox3item";
			this.groupBox3item.Size = new System.Drawing.Size(384, 213);
			resources.ApplyResources(this.groupBox3item, "groupBox3item");
			// 
			// gbCheckBoxNotizenitem
			// 
			this.gbCheckBoxNotizenitem.Control = this.gbCheckBoxNotizen;
			this.gbCheckBoxNotizenitem.Location = new System.Drawing.Point(0, 144);
			this.gbCheckBoxNotizenitem.Name = "gbCheckBoxNotizenitem";
			this.gbCheckBoxNotizenitem.Size = new System.Drawing.Size(160, 24);
			this.gbCheckBoxNotizenitem.TextVisible = false;
			// 
			// checkBoxInfoitem
			// 
			this.checkBoxInfoitem.Control = this.checkBoxInfo;
			this.checkBoxInfoitem.Location = new System.Drawing.Point(0, 48);
			this.checkBoxInfoitem.Name = "checkBoxInfoitem";
			this.checkBoxInfoitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxInfoitem.TextVisible = false;
			// 
			// checkBoxArchivflagitem
			// 
			this.checkBoxArchivflagitem.Control = this.checkBoxArchivflag;
			this.checkBoxArchivflagitem.Location = new System.Drawing.Point(160, 96);
			this.checkBoxArchivflagitem.Name = "checkBoxArchivflagitem";
			this.checkBoxArchivflagitem.Size = new System.Drawing.Size(200, 24);
			this.checkBoxArchivflagitem.TextVisible = false;
			// 
			// checkBoxNebenkostenitem
			// 
			this.checkBoxNebenkostenitem.Control = this.checkBoxNebenkosten;
			this.checkBoxNebenkostenitem.Location = new System.Drawing.Point(160, 48);
			this.checkBoxNebenkostenitem.Name = "checkBoxNebenkostenitem";
			this.checkBoxNebenkostenitem.Size = new System.Drawing.Size(200, 24);
			this.checkBoxNebenkostenitem.TextVisible = false;
			// 
			// checkBoxAbschnitteitem
			// 
			this.checkBoxAbschnitteitem.Control = this.checkBoxAbschnitte;
			this.checkBoxAbschnitteitem.Location = new System.Drawing.Point(160, 24);
			this.checkBoxAbschnitteitem.Name = "checkBoxAbschnitteitem";
			this.checkBoxAbschnitteitem.Size = new System.Drawing.Size(200, 24);
			this.checkBoxAbschnitteitem.TextVisible = false;
			// 
			// checkBoxVorgängeitem
			// 
			this.checkBoxVorgängeitem.Control = this.checkBoxVorgänge;
			this.checkBoxVorgängeitem.Location = new System.Drawing.Point(0, 0);
			this.checkBoxVorgängeitem.Name = "checkBoxVorgängeitem";
			this.checkBoxVorgängeitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxVorgängeitem.TextVisible = false;
			// 
			// checkBoxBemerkungenitem
			// 
			this.checkBoxBemerkungenitem.Control = this.checkBoxBemerkungen;
			this.checkBoxBemerkungenitem.Location = new System.Drawing.Point(0, 96);
			this.checkBoxBemerkungenitem.Name = "checkBoxBemerkungenitem";
			this.checkBoxBemerkungenitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxBemerkungenitem.TextVisible = false;
			// 
			// checkBoxAdressenitem
			// 
			this.checkBoxAdressenitem.Control = this.checkBoxAdressen;
			this.checkBoxAdressenitem.Location = new System.Drawing.Point(0, 24);
			this.checkBoxAdressenitem.Name = "checkBoxAdressenitem";
			this.checkBoxAdressenitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxAdressenitem.TextVisible = false;
			// 
			// checkBoxSchätzungenitem
			// 
			this.checkBoxSchätzungenitem.Control = this.checkBoxSchätzungen;
			this.checkBoxSchätzungenitem.Location = new System.Drawing.Point(160, 0);
			this.checkBoxSchätzungenitem.Name = "checkBoxSchätzungenitem";
			this.checkBoxSchätzungenitem.Size = new System.Drawing.Size(200, 24);
			this.checkBoxSchätzungenitem.TextVisible = false;
			// 
			// checkBoxAuftragslistenitem
			// 
			this.checkBoxAuftragslistenitem.Control = this.checkBoxAuftragslisten;
			this.checkBoxAuftragslistenitem.Location = new System.Drawing.Point(0, 72);
			this.checkBoxAuftragslistenitem.Name = "checkBoxAuftragslistenitem";
			this.checkBoxAuftragslistenitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxAuftragslistenitem.TextVisible = false;
			// 
			// checkBoxBetreffitem
			// 
			this.checkBoxBetreffitem.Control = this.checkBoxBetreff;
			this.checkBoxBetreffitem.Location = new System.Drawing.Point(160, 72);
			this.checkBoxBetreffitem.Name = "checkBoxBetreffitem";
			this.checkBoxBetreffitem.Size = new System.Drawing.Size(200, 24);
			this.checkBoxBetreffitem.TextVisible = false;
			// 
			// checkBoxAuftragsdatenitem
			// 
			this.checkBoxAuftragsdatenitem.Control = this.checkBoxAuftragsdaten;
			this.checkBoxAuftragsdatenitem.Location = new System.Drawing.Point(0, 120);
			this.checkBoxAuftragsdatenitem.Name = "checkBoxAuftragsdatenitem";
			this.checkBoxAuftragsdatenitem.Size = new System.Drawing.Size(160, 24);
			this.checkBoxAuftragsdatenitem.TextVisible = false;
			// 
			// gbCheckBoxVerantwortlicheritem
			// 
			this.gbCheckBoxVerantwortlicheritem.Control = this.gbCheckBoxVerantwortlicher;
			this.gbCheckBoxVerantwortlicheritem.Location = new System.Drawing.Point(160, 120);
			this.gbCheckBoxVerantwortlicheritem.Name = "gbCheckBoxVerantwortlicheritem";
			this.gbCheckBoxVerantwortlicheritem.Size = new System.Drawing.Size(200, 24);
			this.gbCheckBoxVerantwortlicheritem.TextVisible = false;
			// 
			// groupBox2item
			// 
			this.groupBox2item.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.gbComboBoxUniversalAuftragsArtitem,
			this.gbDateTimePickerAnlegeDatumitem,
			this.gbCheckBoxAlsHauptauftragVonQuelleitem,
			this.gbCheckBoxAlsHauptauftragitem,
			this.gbCheckBoxUnterAuftragsNummeritem,
			this.layoutControlGroup2,
			this.layoutControlItem1});
			this.groupBox2item.Location = new System.Drawing.Point(0, 0);
			this.groupBox2item.Name = "groupBox2item";
			this.groupBox2item.Size = new System.Drawing.Size(384, 217);
			resources.ApplyResources(this.groupBox2item, "groupBox2item");
			// 
			// gbComboBoxUniversalAuftragsArtitem
			// 
			this.gbComboBoxUniversalAuftragsArtitem.Control = this.gbComboBoxUniversalAuftragsArt;
			this.gbComboBoxUniversalAuftragsArtitem.Location = new System.Drawing.Point(0, 24);
			this.gbComboBoxUniversalAuftragsArtitem.Name = "gbComboBoxUniversalAuftragsArtitem";
			this.gbComboBoxUniversalAuftragsArtitem.Size = new System.Drawing.Size(360, 25);
			resources.ApplyResources(this.gbComboBoxUniversalAuftragsArtitem, "gbComboBoxUniversalAuftragsArtitem");
			this.gbComboBoxUniversalAuftragsArtitem.TextLocation = DevExpress.Utils.Locations.Left;
			this.gbComboBoxUniversalAuftragsArtitem.TextSize = new System.Drawing.Size(67, 13);
			// 
			// gbDateTimePickerAnlegeDatumitem
			// 
			this.gbDateTimePickerAnlegeDatumitem.Control = this.gbDateTimePickerAnlegeDatum;
			this.gbDateTimePickerAnlegeDatumitem.Location = new System.Drawing.Point(0, 0);
			this.gbDateTimePickerAnlegeDatumitem.Name = "gbDateTimePickerAnlegeDatumitem";
			this.gbDateTimePickerAnlegeDatumitem.Size = new System.Drawing.Size(360, 24);
			resources.ApplyResources(this.gbDateTimePickerAnlegeDatumitem, "gbDateTimePickerAnlegeDatumitem");
			this.gbDateTimePickerAnlegeDatumitem.TextLocation = DevExpress.Utils.Locations.Left;
			this.gbDateTimePickerAnlegeDatumitem.TextSize = new System.Drawing.Size(67, 13);
			// 
			// gbCheckBoxAlsHauptauftragVonQuelleitem
			// 
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.Control = this.gbCheckBoxAlsHauptauftragVonQuelle;
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.Location = new System.Drawing.Point(0, 123);
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.Name = "gbCheckBoxAlsHauptauftragVonQuelleitem";
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.Size = new System.Drawing.Size(360, 24);
			this.gbCheckBoxAlsHauptauftragVonQuelleitem.TextVisible = false;
			// 
			// gbCheckBoxAlsHauptauftragitem
			// 
			this.gbCheckBoxAlsHauptauftragitem.Control = this.gbCheckBoxAlsHauptauftrag;
			this.gbCheckBoxAlsHauptauftragitem.Location = new System.Drawing.Point(0, 99);
			this.gbCheckBoxAlsHauptauftragitem.Name = "gbCheckBoxAlsHauptauftragitem";
			this.gbCheckBoxAlsHauptauftragitem.Size = new System.Drawing.Size(360, 24);
			this.gbCheckBoxAlsHauptauftragitem.TextVisible = false;
			// 
			// gbCheckBoxUnterAuftragsNummeritem
			// 
			this.gbCheckBoxUnterAuftragsNummeritem.Control = this.gbCheckBoxUnterAuftragsNummer;
			this.gbCheckBoxUnterAuftragsNummeritem.Location = new System.Drawing.Point(0, 75);
			this.gbCheckBoxUnterAuftragsNummeritem.Name = "gbCheckBoxUnterAuftragsNummeritem";
			this.gbCheckBoxUnterAuftragsNummeritem.Size = new System.Drawing.Size(360, 24);
			this.gbCheckBoxUnterAuftragsNummeritem.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.btnNächsteitem,
			this.gbTextBoxAuftragsNummeritem});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 49);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(360, 26);
			// 
			// btnNächsteitem
			// 
			this.btnNächsteitem.Control = this.btnNächste;
			this.btnNächsteitem.Location = new System.Drawing.Point(327, 0);
			this.btnNächsteitem.Name = "btnNächsteitem";
			this.btnNächsteitem.Size = new System.Drawing.Size(33, 26);
			this.btnNächsteitem.TextVisible = false;
			// 
			// gbTextBoxAuftragsNummeritem
			// 
			this.gbTextBoxAuftragsNummeritem.Control = this.gbTextBoxAuftragsNummer;
			this.gbTextBoxAuftragsNummeritem.Location = new System.Drawing.Point(0, 0);
			this.gbTextBoxAuftragsNummeritem.Name = "gbTextBoxAuftragsNummeritem";
			this.gbTextBoxAuftragsNummeritem.Size = new System.Drawing.Size(327, 26);
			resources.ApplyResources(this.gbTextBoxAuftragsNummeritem, "gbTextBoxAuftragsNummeritem");
			this.gbTextBoxAuftragsNummeritem.TextLocation = DevExpress.Utils.Locations.Left;
			this.gbTextBoxAuftragsNummeritem.TextSize = new System.Drawing.Size(67, 13);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.comboBoxAbschnittName;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 147);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(360, 25);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(67, 13);
			this.layoutControlItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// buttonCancelitem
			// 
			this.buttonCancelitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.buttonCancelitem.Control = this.buttonCancel;
			this.buttonCancelitem.Location = new System.Drawing.Point(196, 430);
			this.buttonCancelitem.Name = "buttonCancelitem";
			this.buttonCancelitem.Size = new System.Drawing.Size(104, 30);
			this.buttonCancelitem.TextVisible = false;
			// 
			// buttonOkitem
			// 
			this.buttonOkitem.ContentVertAlignment = DevExpress.Utils.VertAlignment.Bottom;
			this.buttonOkitem.Control = this.buttonOk;
			this.buttonOkitem.Location = new System.Drawing.Point(92, 430);
			this.buttonOkitem.Name = "buttonOkitem";
			this.buttonOkitem.Size = new System.Drawing.Size(104, 30);
			this.buttonOkitem.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 430);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(92, 30);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.Location = new System.Drawing.Point(300, 430);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(84, 30);
			// 
			// checkBoxFlurstücke
			// 
			this.checkBoxFlurstücke.Checked = false;
			resources.ApplyResources(this.checkBoxFlurstücke, "checkBoxFlurstücke");
			this.checkBoxFlurstücke.Name = "checkBoxFlurstücke";
			this.checkBoxFlurstücke.Properties.Caption = resources.GetString("gbCheckBox1.Properties.Caption");
			this.checkBoxFlurstücke.Properties.ValueGrayed = false;
			this.checkBoxFlurstücke.StyleController = this.AuftragKopierenFormlayoutControl1ConvertedLayout;
			this.checkBoxFlurstücke.ThreeState = false;
			this.checkBoxFlurstücke.UseVisualStyleBackColor = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.checkBoxFlurstücke;
			this.layoutControlItem2.Location = new System.Drawing.Point(160, 144);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(200, 24);
			this.layoutControlItem2.TextVisible = false;
			// 
			// AuftragKopierenForm
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.AuftragKopierenFormlayoutControl1ConvertedLayout);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("AuftragKopierenForm.IconOptions.Icon")));
			this.IsShown = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AuftragKopierenForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.AuftragKopierenFormlayoutControl1ConvertedLayout)).EndInit();
			this.AuftragKopierenFormlayoutControl1ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxNotizen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxVerantwortlicher.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragslisten.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragsdaten.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBetreff.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxInfo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchivflag.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxNebenkosten.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitte.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxVorgänge.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBemerkungen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAdressen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxSchätzungen.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragVonQuelle.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftrag.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxUnterAuftragsNummer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3item)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxNotizenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxInfoitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxArchivflagitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxNebenkostenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAbschnitteitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxVorgängeitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBemerkungenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAdressenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxSchätzungenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragslistenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxBetreffitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAuftragsdatenitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxVerantwortlicheritem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2item)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbComboBoxUniversalAuftragsArtitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbDateTimePickerAnlegeDatumitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragVonQuelleitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAlsHauptauftragitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxUnterAuftragsNummeritem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNächsteitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTextBoxAuftragsNummeritem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonCancelitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonOkitem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxFlurstücke.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Bemerkung is copied with the addresses only while checkBoxInfo is checked, so that
		/// option is usable only while addresses are copied. Disabling it does not clear its value,
		/// but createAuftrag reads it only inside the address branch.
		/// </summary>
		private void checkBoxAdressen_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is VELVORA.Core.Forms.Controls.GBCheckBox checkBox)
			{
				checkBoxInfo.Enabled = (checkBox.CheckState == CheckState.Checked);
			}
		}

		/// <summary>
		/// Acts only when the combo holds an int type ID. With the sub-number option on, it derives
		/// a sub-number and turns off "as main order", because a sub-number sits below a parent.
		/// Otherwise it loads the generator data for the type and shows its next number.
		/// </summary>
		private void gbComboBoxUniversalAuftragsArt_Leave(object sender, EventArgs e)
		{
			object currentSelection = (sender as GBComboBox).SelectedValue;
			if (currentSelection is int)
			{
				object checkBoxChecked = gbCheckBoxUnterAuftragsNummer.Checked;
				if (checkBoxChecked is bool && ((bool)checkBoxChecked))
				{
					gbTextBoxAuftragsNummer.Text = getUnterAuftragsNummer(auftragsNummer);
					// A sub-number longer than the allowed length is cleared instead of cut, so
					// the user must enter a number, which OK then requires.
					if (gbTextBoxAuftragsNummer.TextLength > gbTextBoxAuftragsNummer.MaxLength)
					{
						gbTextBoxAuftragsNummer.Text = string.Empty;
					}
					gbCheckBoxAlsHauptauftrag.CheckState = CheckState.Unchecked;
					gbCheckBoxAlsHauptauftrag.Enabled = false;
					return;
				}
				else
				{
					auftragsNummernHash = Auftragsart.GetAuftragsnummerDaten((int)currentSelection);
					if (auftragsNummernHash != null)
					{
						gbTextBoxAuftragsNummer.Text = auftragsNummernHash.Nummer;
					}
				}
				gbCheckBoxAlsHauptauftrag.Enabled = true;
			}
		}

		/// <summary>
		/// Builds the stem the sub-number goes after. With 2 digits and "A100-01": index = 7-2-1 =
		/// 4, and '-' is a separator, so the stem is "A100-". With "A100": index = 1, and '1' is
		/// not a separator, so the stem is "A100-" with a new dash. If the number is too short,
		/// index is negative and a dash is appended too.
		/// </summary>
		private string getUnterAuftragsNummer(string auftragsNummer)
		{
			char[] validSeparator = ".,;:/-_".ToCharArray();
			// Prüfe die zu beschneidende Zeichenzahl des Auftrags auf Auftrags-Separatoren
			int index = auftragsNummer.Length - GEObüroMain.GBEinstellungen.UnterAuftragsNummerStellen - 1;
			string stammnummer;
			if (index >= 0 && index < auftragsNummer.Length)
			{
				bool containtValidSeperator = false;
				foreach (char c in validSeparator)
				{
					if (c == auftragsNummer[index])
					{
						containtValidSeperator = true;
						break;
					}
				}
				if (!containtValidSeperator)
				{
					stammnummer = auftragsNummer + "-"; // append separator
				}
				else
				{
					stammnummer = auftragsNummer.Substring(0, index + 1);
				}
			}
			else
			{
				stammnummer = auftragsNummer + "-"; // append separator
			}
			// The highest counter in use plus one, zero-padded to the digit count: existing
			// A100-01 and A100-02 with 2 digits give "{0:00}" of 3, so "A100-03". A counter of 100
			// would give three digits, which may exceed MaxLength.
			var lastUnternummer = GetLastUnterauftragszähler(stammnummer) + 1;
			var nulls = new string('0', GEObüroMain.GBEinstellungen.UnterAuftragsNummerStellen);
			return stammnummer + string.Format("{0:" + nulls + "}", lastUnternummer);
		}

		/// <summary>
		/// Scans every number that starts with the stem and returns the largest counter found, or 0
		/// if there is none.
		/// </summary>
		private int GetLastUnterauftragszähler(string stammnummer)
		{
			var lastnummer = 0;
			using (OleDbCommand command = GBDB.CreateCommand("select Nummer from GBAuftrag where (Nummer like ?)"))
			{
				command.Parameters.Add(GBDB.Instance.CreateParameter(stammnummer + "%"));
				using (OleDbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// ermittle letzte Nr. des Zählers
						var unterauftragszähler = GetUnterauftragszählerNummer(reader[0].ToString(), stammnummer);
						if (unterauftragszähler > lastnummer)
						{
							lastnummer = unterauftragszähler;
						}
					}
					return lastnummer;
				}
			}
		}

		/// <summary>
		/// Removes the stem, then keeps only the digits: "A100-03" with stem "A100-" becomes "03",
		/// so 3. A remainder with no digits counts as 0.
		/// </summary>
		private int GetUnterauftragszählerNummer(string auftragsnummer, string stammnummer)
		{
			var tmpZählerNummer = auftragsnummer.Replace(stammnummer, "");
			var unterauftragszählerNummer = Regex.Replace(tmpZählerNummer, "[^0-9]", "");
			if (string.IsNullOrEmpty(unterauftragszählerNummer))
			{
				return 0;
			}
			return Convert.ToInt32(unterauftragszählerNummer);
		}

		private bool isChecked(GBCheckBox checkBox)
		{
			// Checked is an object, so only a boxed true counts; null or any other value is false.
			return (checkBox.Checked is bool && (bool)checkBox.Checked);
		}

		protected virtual void buttonOk_Click(object sender, EventArgs e)
		{
			// Moving focus to the button first lets the previously focused control raise Leave, so
			// a type change just made refreshes the proposed number before it is read.
			buttonOk.Focus();
			var datum = gbDateTimePickerAnlegeDatum.Value;
			var nummer = gbTextBoxAuftragsNummer.Text;
			if (!(datum is DateTime))
			{
				CoreFactory.CreateUserCommunicator(this).Error("Fehler", ml.ml_string(2204, "Bitte wählen Sie ein Datum."));
				gbDateTimePickerAnlegeDatum.Focus();
				// The button's DialogResult is OK; resetting it to None keeps the dialog open
				// after a validation error.
				DialogResult = DialogResult.None;
				return;
			}
			if (gbComboBoxUniversalAuftragsArt.SelectedValue == null)
			{
				CoreFactory.CreateUserCommunicator(this).Error("Fehler", ml.ml_string(2221, "Bitte wählen Sie eine Auftragsart."));
				gbComboBoxUniversalAuftragsArt.Focus();
				DialogResult = DialogResult.None;
				return;
			}
			// The text box gives null for an empty text, so an empty number is rejected here.
			if (nummer == null)
			{
				CoreFactory.CreateUserCommunicator(this).Error("Fehler", ml.ml_string(2232, "Bitte geben Sie eine Auftragsnummer an."));
				gbTextBoxAuftragsNummer.Focus();
				DialogResult = DialogResult.None;
				return;
			}

			var user = CoreFactory.CreateUserCommunicator(this);
			// Asked only when sections are copied; otherwise the type is not carried past the
			// first row.
			var übernehmeAuftragsart = SollAuftragsartÜbernommenWerden(user);

			// Passes copyAuftrag true and no section name; errors are handled inside
			// createAuftrag, which also keeps the dialog open.
			createAuftrag(
				true,
				nummer.ToString(),
				null,
				(DateTime)datum,
				übernehmeAuftragsart);
		}

		private bool SollAuftragsartÜbernommenWerden(IUserCommunicator user)
		{
			return IsAbschnitteMitKopierenAktiv() && ShowAuftragsartÜbernommenQuestion(user);
		}

		private bool ShowAuftragsartÜbernommenQuestion(IUserCommunicator user)
		{
			return user.Question(
				"Auftragsart übernehmen bestätigen",
				"Soll die im Dialog gewählte Auftragsart auch in die Abschnitte übernommen werden?",
				true);
		}

		/// <summary>
		/// Copies the source and, if sections are chosen, each section in turn. When copyAuftrag is
		/// false, the source is added as a new section below zielHauptAuftragID, taking that
		/// parent's project and number.
		/// </summary>
		protected void createAuftrag(bool copyAuftrag, string nummer, string abschnittName, DateTime datum, bool übernehmeAuftragsartInAbschnitte)
		{
			try
			{
				// Only the first pass counts as the copy itself; later passes are sections and are
				// attached to the new copy.
				var copying = copyAuftrag;
				var auftragId = auftragID;
				var hauptauftragId = zielHauptAuftragID;
				var unterauftragsAuftragsart = gbComboBoxUniversalAuftragsArt.SelectedValue;
				// Fixed for all passes: if a type was chosen, #Firma is re-read from each row's
				// own type on every pass.
				var genaueAuftragsart = (unterauftragsAuftragsart is int);

				var dataTable = GetAuftragDataTable();
				// Picks the source row from the ID list; if the source is missing, [0] throws and
				// the catch block reports the error. This list is read before the transaction
				// starts.
				var dataRow = dataTable.Select(string.Format("ID={0}", auftragId))[0];
				if (nummer != null)
				{
					// A given number is run through Build before use; a null number keeps the
					// source's number.
					nummer = new AuftragsNummernPrüfziffer().Build(nummer, null);
				}
				else
				{
					nummer = dataRow["Nummer"].ToString();
				}
				// Everything up to the commit belongs to this transaction; the catch block rolls
				// it all back.
				GBDB.Instance.BeginTransaction();

				using (OleDbCommand command = GBDB.Instance.CreateCommand(""))
				{
					// Each pass clones one GBAuftrag row; the end of the pass sets auftragId to
					// the next section, or to -1 to stop.
					while (auftragId != -1)
					{
						string sql = string.Format("select * from GBAuftrag where ID={0}", auftragId);
						var repository = new DataTableRepository(GBDB.Instance, sql);
						repository.Load();
						var dt = repository.DataTable;
						// Re-adds the loaded row's values as a new row; Save writes it, and the
						// cast to newAuftragNr relies on Save having set the new row's ID.
						object[] auftragArray = dt.Rows[0].ItemArray;
						var row = dt.Rows.Add(auftragArray);
						row["Nummer"] = nummer;
						row["gesperrt_seit"] = DBNull.Value;
						if (false.Equals(gbCheckBoxVerantwortlicher.Checked)) // kein nullable check state
						{
							row["#Mitarbeiter#verantwortlich"] = DBNull.Value;
						}
						// In the first copy pass, "as main order" leaves the parent empty;
						// otherwise the row gets hauptauftragId, which is the target parent at
						// first and the new copy after the first pass.
						if (copying && CheckState.Checked.Equals(gbCheckBoxAlsHauptauftrag.CheckState)) // kein nullable check state
						{
							row["#Auftrag#Hauptauftrag"] = DBNull.Value;
						}
						else
						{
							row["#Auftrag#Hauptauftrag"] = hauptauftragId;
							if (!copyAuftrag)
							{
								row["#Projekt"] = GBDB.Instance.ExecuteScalar<object>(string.Format("select #Projekt from GBAuftrag where ID={0}", hauptauftragId)) ?? DBNull.Value;
								row["Nummer"] = GBDB.Instance.ExecuteScalar<object>(string.Format("select nummer from GBAuftrag where ID={0}", hauptauftragId));
								// The next free section index below the parent: sections 1 and 2
								// give 3. With no sections, max returns NULL, which becomes 1.
								row["Abschnitt"] = GBDB.Instance.ExecuteScalar<object>(string.Format(
									"select max(Abschnitt)+1 from GBAuftrag where #Auftrag#Hauptauftrag={0}",
									hauptauftragId));
								if (row["Abschnitt"] == DBNull.Value)
								{
									row["Abschnitt"] = 1;
								}
								if (abschnittName != null)
								{
									row["AbschnittName"] = abschnittName;
								}
							}
						}

						// Each option left unticked clears the matching field in the copy, while
						// ticked options keep the source value.
						if (false.Equals(checkBoxVorgänge.Checked)) // kein nullable check state
						{
							row["Korrespondenznr"] = 0;
						}
						if (false.Equals(checkBoxArchivflag.Checked)) // kein nullable check state
						{
							row["archiviert"] = false;
						}
						if (false.Equals(checkBoxSchätzungen.Checked)) // kein nullable check state
						{
							row["Festpreis"] = DBNull.Value;
						}
						if (false.Equals(gbCheckBoxNotizen.Checked)) // kein nullable check state
						{
							row["Notizen"] = DBNull.Value;
						}

						if (unterauftragsAuftragsart is int)
						{
							row["#Auftragsart"] = (int)unterauftragsAuftragsart;
						}

						if (genaueAuftragsart)
						{
							row["#Firma"] = GBDB.Instance.ExecuteScalar<object>(string.Format("select #Firma from GBAuftragsart where ID={0}", row["#Auftragsart"]));
						}

						// Unless the user agreed, the chosen type is dropped after this pass, so
						// sections keep their own type.
						if (!übernehmeAuftragsartInAbschnitte)
						{
							unterauftragsAuftragsart = null;
						}
						if (false.Equals(checkBoxBetreff.Checked)) // kein nullable check state
						{
							// Without the subject option, the subject becomes the name of the
							// row's type.
							row["Betreff"] = GBDB.Instance.ExecuteScalar<object>(string.Format("select Name from GBAuftragsart where ID={0}", row["#Auftragsart"]));
						}
						repository.Save();


						var newAuftragNr = (int)row["ID"];
						// Only the first pass sets this, so NeueID names the top-level copy and
						// not a section.
						if (neueID == -1)
						{
							neueID = newAuftragNr;
						}

						// Each INSERT ... SELECT below takes the new ID as its first parameter and
						// the source ID as its second, in that order.
						command.Parameters.Clear();
						command.Parameters.Add(GBDB.Instance.CreateParameter(newAuftragNr));
						command.Parameters.Add(GBDB.Instance.CreateParameter(auftragId));

						if (true.Equals(checkBoxFlurstücke.Checked)) // kein nullable check state
						{
							command.CommandText = @"
insert into GBAuftragGemarkung
(#Adresse, Flurstück, Flur, #Gemarkung, #Flurstücksinfo , #Auftrag
, Buchfläche, Flurstückslage, Buchungsblattkennzeichen, Rechtswert, Hochwert, BaulastNr, Nutzungsart, Grundbuchblatt, Buchungsnr)
select  #Adresse, Flurstück, Flur, #Gemarkung, #Flurstücksinfo,?
, Buchfläche, Flurstückslage, Buchungsblattkennzeichen, Rechtswert, Hochwert, BaulastNr, Nutzungsart, Grundbuchblatt, Buchungsnr
from GBAuftragGemarkung where #Auftrag=?";
							command.ExecuteNonQuery();
						}

						var d = new DataTable();
						using (OleDbDataAdapter userdataAdapter = GBDB.Instance.CreateDataAdapter(string.Format("select * from GBAuftragUserdaten where _#Auftrag={0}", auftragId), adapter => { new CommandBuilder(adapter, true); }))
						{
							userdataAdapter.Fill(d);
							// Only a source with exactly one user-data row gets one: either a full
							// copy or a blank row for the new ID. With no row or several rows,
							// nothing is written.
							if (d.Rows.Count == 1)
							{
								if (true.Equals(checkBoxAuftragsdaten.Checked)) // kein nullable check state
								{
									d.Rows.Add(d.Rows[0].ItemArray)["_#Auftrag"] = newAuftragNr;
								}
								else
								{
									DataRow nRow = d.NewRow();
									nRow["_#Auftrag"] = newAuftragNr;
									d.Rows.Add(nRow);
								}
								userdataAdapter.Update(d);
							}
						}

						if (copying && true.Equals(gbCheckBoxAlsHauptauftragVonQuelle.Checked)) // kein nullable check state
						{
							// Uses this.auftragID, the original source, not the current loop ID,
							// so in the first pass the source order is pointed at the newly created
							// order.
							command.CommandText = $"update GBAuftrag SET #Auftrag#Hauptauftrag = {newAuftragNr} where ID = {this.auftragID}";
							command.ExecuteNonQuery();
						}

						if (true.Equals(checkBoxAdressen.Checked)) // kein nullable check state
						{
							// The Bemerkung column is added to both column lists only when the
							// info option is set, and GBAuftragAdresseInfo is then copied too.
							bool showInfo = true.Equals(checkBoxInfo.Checked);
							string info = showInfo ? ",Bemerkung" : "";
							command.CommandText = @"
							insert into GBAuftragAdresse (#Adresstyp,#Auftrag,#Adresse " + info + @")
							select #Adresstyp,?, #Adresse " + info + @"
							from GBAuftragadresse where #Auftrag=?";
							command.ExecuteNonQuery();
							if (showInfo)
							{
								command.CommandText = @"
								insert into GBAuftragAdresseInfo (#Auftrag,#Adresse,Bemerkung)
								select ?,#Adresse, Bemerkung from GBAuftragAdresseInfo where #Auftrag=?";
								command.ExecuteNonQuery();
							}
						}
						if (true.Equals(checkBoxBemerkungen.Checked)) // kein nullable check state
						{
							command.CommandText = "insert into GBBemerkung (#Auftrag,#Bemerkungsart,Datum,#Benutzer#Bearbeiter, Bemerkung) select ?,#Bemerkungsart,Datum,#Benutzer#Bearbeiter, Bemerkung from GBBemerkung where #Auftrag=?";
							command.ExecuteNonQuery();
						}
						if (true.Equals(checkBoxAuftragslisten.Checked)) // kein nullable check state
						{
							command.CommandText = "insert into GBAuftragAuftragsliste (#Auftragsliste,#Auftrag) select #Auftragsliste,? from GBAuftragAuftragsliste where #Auftrag=?";
							command.ExecuteNonQuery();
						}
						if (true.Equals(checkBoxVorgänge.Checked)) // kein nullable check state
						{
							// Copies processes whose type is above 10, storing each source process
							// ID in #Vorgang#übergeordnet of its copy.
							var insertAuftragVorgange = @"
insert into GBVorgang (#Auftrag,#Vorgangsart,Geplant,Datum,Frist,Ende,Korrespondenznr,#Adresse,#Dokument,_erzeugt,#Benutzer#Bearbeiter,Bemerkung,#Vorgang#übergeordnet)
select ?,#Vorgangsart,Geplant,Datum,Frist,Ende,Korrespondenznr,#Adresse,#Dokument,_erzeugt,#Benutzer#Bearbeiter,Bemerkung,ID
from GBVorgang
where #Auftrag=? and #Vorgangsart>10";
							// Vorgangsart->Abschnitt angelegt soll nicht kopiert werden
							if (!copying && GEObüroMain.GBEinstellungen.ExistVorgangsartForAbschnittAngelegt() )
							{
								insertAuftragVorgange += String.Format(" AND #Vorgangsart<>{0}", GEObüroMain.GBEinstellungen.VorgangsartAbschnittAngelegt.ID);
							}

							command.CommandText = insertAuftragVorgange;
							command.ExecuteNonQuery();

							// Runs over processes of both the new and the source order. It
							// replaces each non-null #Vorgang#übergeordnet with an ID found
							// through the LEFT join, and sets it to NULL where that join finds no
							// row.
							var updateSubRowCommand =
@"
UPDATE GBVorgang
SET #Vorgang#übergeordnet=v2.ID
FROM GBVorgang
join GBVorgang v on v.ID=GBVorgang.#Vorgang#übergeordnet
LEFT join GBVorgang v2 on v.#Vorgang#übergeordnet=v2.#Vorgang#übergeordnet
WHERE GBVorgang.#Auftrag=? OR GBVorgang.#Auftrag=?
";
							command.CommandText = updateSubRowCommand;
							command.ExecuteNonQuery();
						}

						if (true.Equals(checkBoxNebenkosten.Checked)) // kein nullable check state
						{
							command.CommandText = "insert into gbnebenkosten (Datum,abgerechnet, #Nebenkostenart, #Abrechnungsart, #Auftrag, Anzahl, Betrag, Text) select Datum,abgerechnet, #Nebenkostenart, #Abrechnungsart, ?, Anzahl, Betrag, Text from gbnebenkosten where #auftrag=?";
							command.ExecuteNonQuery();
						}
						if (true.Equals(checkBoxSchätzungen.Checked)) // kein nullable check state
						{
							command.CommandText = @"
insert into gbschätzung (#Auftrag, #Mitarbeitergruppe, Stundensatz,Dauer,Aussen) 
select ?, #Mitarbeitergruppe, Stundensatz,Dauer,Aussen 
from gbschätzung 
where #auftrag=?";
							command.ExecuteNonQuery();
						}
						// The copy pass records a type-1 process for the new order, using the
						// chosen date for Datum and _erzeugt and the source number as Bemerkung.
						// Section passes record the "Abschnitt angelegt" type instead, if that
						// type exists.
						if (copying)
						{
							command.CommandText =
								"insert into GBVorgang (#Auftrag,#Vorgangsart,Datum,_erzeugt,#Benutzer#Bearbeiter,Bemerkung) values(?,1,?,?,?,?)";
							// This insert uses a different parameter list, so the new ID and
							// source ID pair is replaced.
							command.Parameters.Clear();
							command.Parameters.Add(GBDB.Instance.CreateParameter(newAuftragNr));
							command.Parameters.Add(GBDB.Instance.CreateParameter(datum));
							command.Parameters.Add(GBDB.Instance.CreateParameter(datum));
							command.Parameters.Add(GBDB.Instance.CreateParameter(UserID));
							command.Parameters.Add(GBDB.Instance.CreateParameter(dataRow["nummer"]));
							command.ExecuteNonQuery();
						}
						else if(GEObüroMain.GBEinstellungen.ExistVorgangsartForAbschnittAngelegt())
						{
							command.CommandText =
								"insert into GBVorgang (#Auftrag,#Vorgangsart,Datum,_erzeugt,#Benutzer#Bearbeiter,Bemerkung) values(?,?,?,?,?,?)";
							command.Parameters.Clear();
							command.Parameters.Add(GBDB.Instance.CreateParameter(newAuftragNr));
							command.Parameters.Add(GBDB.Instance.CreateParameter(GEObüroMain.GBEinstellungen.VorgangsartAbschnittAngelegt.ID));
							command.Parameters.Add(GBDB.Instance.CreateParameter(datum));
							command.Parameters.Add(GBDB.Instance.CreateParameter(datum));
							command.Parameters.Add(GBDB.Instance.CreateParameter(UserID));
							command.Parameters.Add(GBDB.Instance.CreateParameter(dataRow["nummer"]));
							command.ExecuteNonQuery();
						}

						// Ends the loop unless sections are copied. In that case the processed row
						// is removed, and AcceptChanges drops it, so Rows[0] is the next remaining
						// section.
						auftragId = -1;
						if (IsAbschnitteMitKopierenAktiv())
						{
							if (copying)
							{
								hauptauftragId = newAuftragNr;
								copying = false;
							}
							dataRow.Delete();
							dataTable.AcceptChanges();
							if (dataTable.Rows.Count > 0)
							{
								dataRow = dataTable.Rows[0];
								auftragId = (int)dataRow["ID"];
							}
						}
					}

					if (copyAuftrag)
					{
						// Records the copy on the source order together with the new number.
						GEObüroMain.GBEinstellungen.VorgangsartKopie.SetVorgang(auftragID, nummer);
					}

					// Compares the number after Build with the generator's proposal; only an
					// unchanged proposal advances the counter.
					if (auftragsNummernHash != null && nummer.Equals(auftragsNummernHash.Nummer))
					{
						Auftragsart.IncrementAuftragsnummer((int)auftragsNummernHash.AuftragsartId, auftragsNummernHash.Inkrement, auftragsNummernHash.NächsteNummer);
					}
					GBDB.Instance.CommitTransaction();
				}
			}
			catch (Exception ex)
			{
				// Undoes every insert made so far, clears NeueID and keeps the dialog open with
				// the error shown.
				GBDB.Instance.RollbackTransaction();
				neueID = -1;
				DialogResult = DialogResult.None;
				CoreFactory.CreateUserCommunicator(this).Error(ml.ml_string(2237, "Fehler beim Kopieren"), ex);
			}
		}

		/// <summary>
		/// Returns the source's ID and number. With sections chosen, it also returns the rows whose
		/// parent is the source and that have an Abschnitt, sorted by Abschnitt; for example,
		/// source 10 plus sections 11 and 12.
		/// </summary>
		private DataTable GetAuftragDataTable()
		{
			var dataTable = new DataTable();
			string sql =
					$@"
select ID, Nummer
from GBAuftrag
where ID={auftragID}";

			if (IsAbschnitteMitKopierenAktiv())
			{
				sql +=
$@"
OR (
	#auftrag#hauptauftrag={auftragID}
	and Abschnitt is not null
)
order by Abschnitt";
			}

			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
			{
				adapter.Fill(dataTable);
				return dataTable;
			}
		}

		private bool IsAbschnitteMitKopierenAktiv()
		{
			// Read again at each call, so the OK question, the ID list and the loop all use the
			// checkbox state at that moment.
			return true.Equals(checkBoxAbschnitte.Checked);
		}

		private void gbCheckBoxUnterAuftragsNummer_CheckedChanged(object sender, EventArgs e)
		{
			// Changing the sub-number option switches between a derived sub-number and the
			// generator number right away.
			gbComboBoxUniversalAuftragsArt_Leave(gbComboBoxUniversalAuftragsArt, EventArgs.Empty);
		}

		private void btnNächste_Click(object sender, EventArgs e)
		{
			// Fetches a fresh proposal for the current type without leaving the combo.
			gbComboBoxUniversalAuftragsArt_Leave(gbComboBoxUniversalAuftragsArt, EventArgs.Empty);
		}
	}
}
