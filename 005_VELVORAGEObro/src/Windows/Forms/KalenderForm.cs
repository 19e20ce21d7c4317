/*
 * Edits a calendar-entry setting kept as an XML string. The string constructor deserializes it
 * into a KalenderData object, and SetData copies its fields into the controls, or sets defaults
 * when there is none. GetXML runs the input checks, builds a fresh KalenderData from the controls
 * and serializes it back to text. It returns null if the delete button was used or a check fails.
 * Persons and e-mail addresses share one space-separated field, split into two text boxes on load
 * and joined again on save.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler.UI;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Terminkalender.Controls;
using VELVORA.Terminkalender.Contracts;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class KalenderForm : OkCancelFormOld
	{
		#region lazy
		protected GBLabel gbLabel1;
		protected GBLabel gbLabel2;
		protected GBLabel gbLabel3;
		protected GBLabel gbLabel4;
		protected GBLabel gbLabel5;
		protected GBTextBox gbTextBoxOrt;
		protected GBTimeTextBox gbTimeTextBoxUhrzeit;
		protected GBCheckBox checkBoxKalendereintrag;
		protected GBCheckBox checkBoxEMail;
		protected GBTextBox gbTextBoxPersonen;
		protected GBMultiLineTextBox gbMultiLineTextBoxText;
		protected GBGroupBox groupBox1;
		protected GBGroupBox groupBox2;
		protected ComboBox comboBoxDatum;
		protected GBFloatTextBox gbFloatTextBoxDauer;
		protected GBLabel gbLabel6;
		protected GBButton btnSelect;
		protected GBLabel gbLabel77;
		protected GBButton gbButtonLöschen;
		protected GBTextBox gbTextBoxEmails;
		protected GBLabel gbLabel8;
		protected GBLabel gbLabel10;
		#endregion

		#region Variablen

		private System.ComponentModel.Container components = null;

		protected KalenderData kalenderData;
		private GBGroupBox groupBox3;
		private GBGroupBox groupBox4;
		protected VELVORA.Core.Forms.Controls.GBCheckBox checkBoxGBKalendereintrag;
		private RessourceSelector ressourceSelector;
		private VELVORA.Core.Forms.GBPanel panel1;
		private Splitter splitter1;
		protected GBCheckBox checkBoxAktuellerUser;
        private GBComboBoxUniversal gbComboBoxTerminart;
        protected GBLabel gbLabel7;
		private CheckEdit checkEditReminder;
		private DurationEdit durationEditReminder;
		#endregion Variablen

		/// <summary>
		/// Set only by the delete button; it makes GetXML return null even though the dialog closes
		/// with OK.
		/// </summary>
		bool gelöscht;

		public TimeSpan Duration { get; set; }

		#region Konstruktor

		public KalenderForm() : base()
		{
			InitializeComponent();

			// The caption loaded from resources serves as a format string whose placeholder
			// receives the product name.
			groupBox3.Text = String.Format(groupBox3.Text, Application.ProductName);

			// The resource selector exists only when this module flag is set, so every later use
			// of ressourceSelector checks for null.
			if (GEObüroMain.LizenzManager.Module.BSTERMIN)
				AddRessourceSelector();
			else
			{
				groupBox3.Visible = false;
				splitter1.Visible = false;
			}

            gbComboBoxTerminart.Filter = "#Terminarttyp = 0";

			// The initializer object is not stored in any field; only its effect on the two
			// reminder controls matters.
			new DurationEditInitializer(durationEditReminder, checkEditReminder);
		}

		/// <summary>
		/// Reads durationEditReminder and groupBox3 sizes, so it must run after
		/// InitializeComponent. Example: group height 200 and reminder bottom 60 give Top 64 and
		/// height 200 - 64 - 4 = 132. Bottom docking then keeps that height.
		/// </summary>
		void AddRessourceSelector()
		{
			ressourceSelector = new RessourceSelector
			{
				Top = durationEditReminder.Bottom + 4
			};
			ressourceSelector.Height = groupBox3.Height - ressourceSelector.Top - 4;
			ressourceSelector.Dock = DockStyle.Bottom;
			groupBox3.Controls.Add(ressourceSelector);
		}

		/// <summary>
		/// Chaining to the default constructor first builds the controls and the optional selector,
		/// which SetData then fills. A null string leaves kalenderData null, so SetData sets
		/// defaults.
		/// </summary>
		public KalenderForm(String xmlData) : this()
		{
			kalenderData = getKalenderDataObject(xmlData);
			SetData();
		}

		#endregion Konstruktor

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		#region Initialisierung der Controls

		/// <summary>
		/// Captions, positions and sizes come from the form's resources through ApplyResources. The
		/// OK, delete and select click handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalenderForm));
			this.gbButtonLöschen = new VELVORA.Core.Forms.Controls.GBButton();
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.groupBox4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.gbTextBoxEmails = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.checkBoxKalendereintrag = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbLabel5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.checkBoxEMail = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.gbTextBoxPersonen = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbLabel8 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel10 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.btnSelect = new VELVORA.Core.Forms.Controls.GBButton();
			this.gbLabel6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBox3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.durationEditReminder = new DevExpress.XtraScheduler.UI.DurationEdit();
			this.checkEditReminder = new DevExpress.XtraEditors.CheckEdit();
			this.gbComboBoxTerminart = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxUniversal();
			this.gbLabel7 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.checkBoxAktuellerUser = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.checkBoxGBKalendereintrag = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.groupBox2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.gbFloatTextBoxDauer = new VELVORA.Core.Forms.Controls.GBFloatTextBox();
			this.comboBoxDatum = new System.Windows.Forms.ComboBox();
			this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbTextBoxOrt = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbTimeTextBoxUhrzeit = new VELVORA.Core.Forms.Controls.GBTimeTextBox();
			this.gbLabel4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbLabel77 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.gbMultiLineTextBoxText = new VELVORA.GEObüro.Windows.Forms.Controls.GBMultiLineTextBox();
			this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxKalendereintrag.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxEMail.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.durationEditReminder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditReminder.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAktuellerUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxGBKalendereintrag.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			// 
			// gbButtonLöschen
			// 
			resources.ApplyResources(this.gbButtonLöschen, "gbButtonLöschen");
			this.gbButtonLöschen.Appearance.Options.UseTextOptions = true;
			this.gbButtonLöschen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gbButtonLöschen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.gbButtonLöschen.Name = "gbButtonLöschen";
			this.gbButtonLöschen.UseVisualStyleBackColor = false;
			this.gbButtonLöschen.Click += new System.EventHandler(this.gbButtonLöschen_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox4);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.groupBox3);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.gbTextBoxEmails);
			this.groupBox4.Controls.Add(this.checkBoxKalendereintrag);
			this.groupBox4.Controls.Add(this.gbLabel5);
			this.groupBox4.Controls.Add(this.checkBoxEMail);
			this.groupBox4.Controls.Add(this.gbTextBoxPersonen);
			this.groupBox4.Controls.Add(this.gbLabel8);
			this.groupBox4.Controls.Add(this.gbLabel10);
			this.groupBox4.Controls.Add(this.btnSelect);
			this.groupBox4.Controls.Add(this.gbLabel6);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			// 
			// gbTextBoxEmails
			// 
			resources.ApplyResources(this.gbTextBoxEmails, "gbTextBoxEmails");
			this.gbTextBoxEmails.Name = "gbTextBoxEmails";
			this.gbTextBoxEmails.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// checkBoxKalendereintrag
			// 
			this.checkBoxKalendereintrag.Checked = false;
			resources.ApplyResources(this.checkBoxKalendereintrag, "checkBoxKalendereintrag");
			this.checkBoxKalendereintrag.Name = "checkBoxKalendereintrag";
			this.checkBoxKalendereintrag.Properties.Caption = resources.GetString("checkBoxKalendereintrag.Properties.Caption");
			this.checkBoxKalendereintrag.Properties.ValueGrayed = false;
			this.checkBoxKalendereintrag.ThreeState = false;
			this.checkBoxKalendereintrag.UseVisualStyleBackColor = false;
			// 
			// gbLabel5
			// 
			this.gbLabel5.Appearance.Options.UseTextOptions = true;
			this.gbLabel5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel5, "gbLabel5");
			this.gbLabel5.Name = "gbLabel5";
			// 
			// checkBoxEMail
			// 
			this.checkBoxEMail.Checked = false;
			resources.ApplyResources(this.checkBoxEMail, "checkBoxEMail");
			this.checkBoxEMail.Name = "checkBoxEMail";
			this.checkBoxEMail.Properties.Caption = resources.GetString("checkBoxEMail.Properties.Caption");
			this.checkBoxEMail.Properties.ValueGrayed = false;
			this.checkBoxEMail.ThreeState = false;
			this.checkBoxEMail.UseVisualStyleBackColor = false;
			// 
			// gbTextBoxPersonen
			// 
			resources.ApplyResources(this.gbTextBoxPersonen, "gbTextBoxPersonen");
			this.gbTextBoxPersonen.Name = "gbTextBoxPersonen";
			this.gbTextBoxPersonen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel8
			// 
			this.gbLabel8.Appearance.Options.UseTextOptions = true;
			this.gbLabel8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel8, "gbLabel8");
			this.gbLabel8.Name = "gbLabel8";
			// 
			// gbLabel10
			// 
			this.gbLabel10.Appearance.Options.UseTextOptions = true;
			this.gbLabel10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel10, "gbLabel10");
			this.gbLabel10.Name = "gbLabel10";
			// 
			// btnSelect
			// 
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.Appearance.Options.UseTextOptions = true;
			this.btnSelect.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.btnSelect.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.btnSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.ImageOptions.Image")));
			this.btnSelect.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.UseVisualStyleBackColor = false;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// gbLabel6
			// 
			this.gbLabel6.Appearance.Options.UseTextOptions = true;
			this.gbLabel6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel6, "gbLabel6");
			this.gbLabel6.Name = "gbLabel6";
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.durationEditReminder);
			this.groupBox3.Controls.Add(this.checkEditReminder);
			this.groupBox3.Controls.Add(this.gbComboBoxTerminart);
			this.groupBox3.Controls.Add(this.gbLabel7);
			this.groupBox3.Controls.Add(this.checkBoxAktuellerUser);
			this.groupBox3.Controls.Add(this.checkBoxGBKalendereintrag);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			// 
			// durationEditReminder
			// 
			resources.ApplyResources(this.durationEditReminder, "durationEditReminder");
			this.durationEditReminder.Name = "durationEditReminder";
			this.durationEditReminder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("durationEditReminder.Properties.Buttons"))))});
			this.durationEditReminder.Properties.DisabledStateText = null;
			this.durationEditReminder.Properties.ShowEmptyItem = false;
			// 
			// checkEditReminder
			// 
			resources.ApplyResources(this.checkEditReminder, "checkEditReminder");
			this.checkEditReminder.Name = "checkEditReminder";
			this.checkEditReminder.Properties.Caption = resources.GetString("checkEditReminder.Properties.Caption");
			// 
			// gbComboBoxTerminart
			// 
			resources.ApplyResources(this.gbComboBoxTerminart, "gbComboBoxTerminart");
			this.gbComboBoxTerminart.Name = "gbComboBoxTerminart";
			this.gbComboBoxTerminart.Typ = "Terminart";
			// 
			// gbLabel7
			// 
			this.gbLabel7.Appearance.Options.UseTextOptions = true;
			this.gbLabel7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel7, "gbLabel7");
			this.gbLabel7.Name = "gbLabel7";
			// 
			// checkBoxAktuellerUser
			// 
			this.checkBoxAktuellerUser.Checked = false;
			resources.ApplyResources(this.checkBoxAktuellerUser, "checkBoxAktuellerUser");
			this.checkBoxAktuellerUser.Name = "checkBoxAktuellerUser";
			this.checkBoxAktuellerUser.Properties.Caption = resources.GetString("checkBoxAktuellerUser.Properties.Caption");
			this.checkBoxAktuellerUser.Properties.ValueGrayed = false;
			this.checkBoxAktuellerUser.ThreeState = false;
			this.checkBoxAktuellerUser.UseVisualStyleBackColor = false;
			// 
			// checkBoxGBKalendereintrag
			// 
			this.checkBoxGBKalendereintrag.Checked = false;
			resources.ApplyResources(this.checkBoxGBKalendereintrag, "checkBoxGBKalendereintrag");
			this.checkBoxGBKalendereintrag.Name = "checkBoxGBKalendereintrag";
			this.checkBoxGBKalendereintrag.Properties.Caption = resources.GetString("checkBoxGBKalendereintrag.Properties.Caption");
			this.checkBoxGBKalendereintrag.Properties.ValueGrayed = false;
			this.checkBoxGBKalendereintrag.ThreeState = false;
			this.checkBoxGBKalendereintrag.UseVisualStyleBackColor = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.gbFloatTextBoxDauer);
			this.groupBox2.Controls.Add(this.comboBoxDatum);
			this.groupBox2.Controls.Add(this.gbLabel1);
			this.groupBox2.Controls.Add(this.gbTextBoxOrt);
			this.groupBox2.Controls.Add(this.gbLabel2);
			this.groupBox2.Controls.Add(this.gbLabel3);
			this.groupBox2.Controls.Add(this.gbTimeTextBoxUhrzeit);
			this.groupBox2.Controls.Add(this.gbLabel4);
			this.groupBox2.Controls.Add(this.gbLabel77);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			// 
			// gbFloatTextBoxDauer
			// 
			this.gbFloatTextBoxDauer.Dezimalstellen = -1;
			this.gbFloatTextBoxDauer.Format = "g";
			resources.ApplyResources(this.gbFloatTextBoxDauer, "gbFloatTextBoxDauer");
			this.gbFloatTextBoxDauer.Name = "gbFloatTextBoxDauer";
			this.gbFloatTextBoxDauer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// comboBoxDatum
			// 
			this.comboBoxDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDatum.Items.AddRange(new object[] {
            resources.GetString("comboBoxDatum.Items"),
            resources.GetString("comboBoxDatum.Items1"),
            resources.GetString("comboBoxDatum.Items2")});
			resources.ApplyResources(this.comboBoxDatum, "comboBoxDatum");
			this.comboBoxDatum.Name = "comboBoxDatum";
			// 
			// gbLabel1
			// 
			this.gbLabel1.Appearance.Options.UseTextOptions = true;
			this.gbLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// gbTextBoxOrt
			// 
			resources.ApplyResources(this.gbTextBoxOrt, "gbTextBoxOrt");
			this.gbTextBoxOrt.Name = "gbTextBoxOrt";
			this.gbTextBoxOrt.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel2
			// 
			this.gbLabel2.Appearance.Options.UseTextOptions = true;
			this.gbLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// gbLabel3
			// 
			this.gbLabel3.Appearance.Options.UseTextOptions = true;
			this.gbLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel3, "gbLabel3");
			this.gbLabel3.Name = "gbLabel3";
			// 
			// gbTimeTextBoxUhrzeit
			// 
			resources.ApplyResources(this.gbTimeTextBoxUhrzeit, "gbTimeTextBoxUhrzeit");
			this.gbTimeTextBoxUhrzeit.Name = "gbTimeTextBoxUhrzeit";
			this.gbTimeTextBoxUhrzeit.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel4
			// 
			this.gbLabel4.Appearance.Options.UseTextOptions = true;
			this.gbLabel4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel4, "gbLabel4");
			this.gbLabel4.Name = "gbLabel4";
			// 
			// gbLabel77
			// 
			this.gbLabel77.Appearance.Options.UseTextOptions = true;
			this.gbLabel77.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gbLabel77.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.gbLabel77, "gbLabel77");
			this.gbLabel77.Name = "gbLabel77";
			// 
			// gbMultiLineTextBoxText
			// 
			resources.ApplyResources(this.gbMultiLineTextBoxText, "gbMultiLineTextBoxText");
			this.gbMultiLineTextBoxText.Name = "gbMultiLineTextBoxText";
			this.gbMultiLineTextBoxText.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.gbMultiLineTextBoxText);
			this.groupBox1.Name = "groupBox1";
			// 
			// KalenderForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.gbButtonLöschen);
			this.Controls.Add(this.groupBox1);
			this.Name = "KalenderForm";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buttonOk, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.gbButtonLöschen, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxKalendereintrag.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxEMail.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.durationEditReminder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditReminder.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAktuellerUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxGBKalendereintrag.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        #region Konvertierung

		/// <summary>
		/// XmlSerializer fills these public fields; an element missing from the XML keeps the
		/// field's initializer value.
		/// </summary>
		[Serializable]
		public class KalenderData
		{
			/// <summary>
			/// Both directions convert between this enum and comboBoxDatum's index by cast, so the
			/// member order must match the three combo items.
			/// </summary>
			[TypeConverter(typeof(GenericEnumConverter))]
			public enum VorgangDatum
			{
				[ml_Description(309, "Start")]
				Start,
				[ml_Description(1675, "Frist")]
				Frist,
				[ml_Description(1546, "Ende")]
				Ende
			}

			public VorgangDatum datum;
			public string ort = "";
			public float uhrzeit = 1;
			public double dauer = 1;
			public string text = "";
			/// <summary>
			/// Space-separated tokens; a token containing '@' is shown in the e-mail box, any other
			/// in the persons box.
			/// </summary>
			public string personen = "";
			public bool kalendereintrag;
			public bool email;

			public bool BearbeitenNachSpeichern = true;
			public bool AktuellerUser = true;
		    public int Terminart;

			/// <summary>
			/// Starts as an empty array, so a new instance never holds null here.
			/// </summary>
			public int[] Ressourcen = new int[0];

			public bool Reminding;
			/// <summary>
			/// Stored as TimeSpan ticks; 15 minutes is 15 * 60 * 10,000,000 = 9,000,000,000.
			/// </summary>
			public long ReminderTimeSpan;
		}

		/// <summary>
		/// Null input gives null. The string itself is parsed as the document; a DTD in it is
		/// rejected, and malformed XML makes Deserialize throw to the caller.
		/// </summary>
		public static KalenderData getKalenderDataObject(string xmlString)
		{
			KalenderData kalenderData = null;
			if (xmlString != null)
			{
				XmlReader rd = new XmlTextReader(xmlString, XmlNodeType.Document, null) { DtdProcessing = DtdProcessing.Prohibit };
				kalenderData = (KalenderData) (Serializer.CreateXmlSerializer<KalenderData>()).Deserialize(rd);
				return kalenderData;
			}
			return kalenderData;
		}

		public static string getKalenderDataString(KalenderData data)
		{
			MemoryStream ms = new MemoryStream();
			// If serializing throws before the length is read, count stays 0 and an empty string
			// is returned after the error is shown.
			long count = 0;
			try
			{
				var s = Serializer.CreateXmlSerializer<KalenderData>();
				TextWriter w = new StreamWriter(ms, Encoding.Default);
				s.Serialize(w, data);
				count = ms.Length;
				w.Close();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.ToString());
			}
			// GetBuffer returns the whole internal array, which can be longer than the written
			// data, so only count bytes are decoded.
			byte[] buf = ms.GetBuffer();
			// The bytes are decoded with the same encoding the writer used; a byte order mark that
			// the writer put first (Mono's default encoding) is no part of the text.
			return Encoding.Default.GetString(buf, 0, (int)count).TrimStart('\uFEFF');
		}

		#endregion Konvertierung

		#region Daten in Controls schreiben

		public void SetData()
		{
			if (kalenderData != null)
			{
				gbTextBoxOrt.Text = kalenderData.ort;
				// The saved enum value becomes the combo index; a value outside the three items
				// makes the ComboBox throw.
				comboBoxDatum.SelectedIndex = (int) kalenderData.datum;
				gbFloatTextBoxDauer.Text = kalenderData.dauer.ToString();
				gbTimeTextBoxUhrzeit.Value = kalenderData.uhrzeit;
				checkBoxEMail.Checked = kalenderData.email;
				checkBoxKalendereintrag.Checked = kalenderData.kalendereintrag;
				gbMultiLineTextBoxText.Text = kalenderData.text;

				
				string[] personen = kalenderData.personen.Split(" ".ToCharArray());

				for (int n = 0; n < personen.Length; n++)
				{
					if (personen[n].Trim() != string.Empty)
					{
						if (personen[n].IndexOf("@") == -1)
						{
							// Text is appended, so both boxes are expected to be empty when this
							// runs.
							gbTextBoxPersonen.Text += personen[n] + " ";
						}
						else
						{
							gbTextBoxEmails.Text += personen[n] + " ";
						}
					}
				}
       
				checkBoxAktuellerUser.Checked = kalenderData.AktuellerUser;
				checkBoxGBKalendereintrag.Checked = kalenderData.BearbeitenNachSpeichern;
                gbComboBoxTerminart.SelectedValue = kalenderData.Terminart;

				checkEditReminder.Checked = kalenderData.Reminding;
				// Rebuilds the duration from the stored ticks.
				durationEditReminder.Duration = new TimeSpan(kalenderData.ReminderTimeSpan);

				if (ressourceSelector != null)
					ressourceSelector.SelectedRessourceIDs = kalenderData.Ressourcen;
			}
			else
			{
				// Defaults without data: time value 7, duration 1 and the first date choice.
				gbTimeTextBoxUhrzeit.Value = 7;
				gbFloatTextBoxDauer.Text = "1";
				comboBoxDatum.SelectedIndex = 0;

			}
		}

		#endregion

		public string GetXML()
		{
			if (gelöscht)
			{
				return null;
			}
			if (checkEingaben() == false)
			{
				return null;
			}

			// Replaces kalenderData with a new object, so any field not read from the controls
			// falls back to its KalenderData initializer.
			ReadControlValuesIntoKalenderDataItem();
			return getKalenderDataString(kalenderData);
		}

		private void ReadControlValuesIntoKalenderDataItem()
		{
			// The duration text is parsed with the current culture. The checks only ensure it
			// isn't empty, so text that is not a number throws FormatException here.
			kalenderData = new KalenderData
			{
				datum = (KalenderData.VorgangDatum)comboBoxDatum.SelectedIndex,
				uhrzeit = gbTimeTextBoxUhrzeit.Value,
				personen = gbTextBoxPersonen.Text as string,
				dauer = Convert.ToDouble(gbFloatTextBoxDauer.Text),
				email = true.Equals(checkBoxEMail.Checked),
				kalendereintrag = true.Equals(checkBoxKalendereintrag.Checked),
				ort = gbTextBoxOrt.Text as string,
				text = gbMultiLineTextBoxText.Text as string,
				Reminding = checkEditReminder.Checked,
				ReminderTimeSpan = durationEditReminder.Duration.Ticks,
				AktuellerUser = true.Equals(checkBoxAktuellerUser.Checked),
				BearbeitenNachSpeichern = true.Equals(checkBoxGBKalendereintrag.Checked)
			};

			// The e-mail text is appended after a space separator, so it stays splittable.
			kalenderData.personen += " " + (gbTextBoxEmails.Text as string);

            // With no entry type selected, Terminart keeps its default 0.
            if (gbComboBoxTerminart.SelectedValue != null)
                kalenderData.Terminart = (int)gbComboBoxTerminart.SelectedValue;

            if (ressourceSelector != null)
				kalenderData.Ressourcen = ressourceSelector.SelectedRessourceIDs;
		}

		#region Eingabe-Prüfung

		/// <summary>
		/// The &amp;&amp; short-circuits, so at most one message is shown, for the first missing
		/// value.
		/// </summary>
		protected Boolean checkEingaben(Boolean mitMeldung)
		{
			return
				check(gbTimeTextBoxUhrzeit.Value, ml.ml_string(2650,"Bitte geben Sie die Uhrzeit an."), mitMeldung) &&
				check(gbFloatTextBoxDauer.Text, ml.ml_string(2651, "Bitte geben Sie die Dauer an."), mitMeldung);
		}

		protected Boolean checkEingaben()
		{
			return checkEingaben(true);
		}

		protected Boolean check(object o, String errorMessage, Boolean mitMeldung)
		{
			if (mitMeldung)
				return check(o, errorMessage);
			else
				return check(o);
		}

		protected Boolean check(object o, String errorMessage)
		{
			Boolean ret = check(o);
			if (ret == false)
			{
				MessageBox.Show(FindForm(), errorMessage, ml.ml_string(2652, "Eingabefehler..."), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return ret;
		}

		/// <summary>
		/// A value counts as given when it isn't null and its string form isn't empty; an empty
		/// duration text fails.
		/// </summary>
		protected Boolean check(object o)
		{
			if (o == null || o.ToString().Length == 0)
				return false;
			return true;
		}

		#endregion Eingabe-Prüfung

		#region GUI-Events

		/// <summary>
		/// Setting DialogResult to None keeps the dialog open when a check fails, so the user can
		/// correct the input.
		/// </summary>
		protected virtual void buttonOk_Click(object sender, System.EventArgs e)
		{
			if (checkEingaben() == false)
			{
				DialogResult = DialogResult.None;
			}
		}

		private void gbButtonLöschen_Click(object sender, EventArgs e)
		{
			gelöscht = true;
			// Closes with OK so the caller goes on to GetXML, which then returns null because of
			// the flag.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The current persons text, split on ';' and space, is handed to the selection form as its
		/// preselection; two extra choices are added for the current user and the addressee.
		/// </summary>
		void btnSelect_Click(object sender, EventArgs e)
		{
			string[] ids = null;
			if (gbTextBoxPersonen.Text != null)
				ids = gbTextBoxPersonen.Text.ToString().Split("; ".ToCharArray());

			var frm = new FormObjektAuswahl("Mitarbeiter", "Name", "Name", ids);
			frm.addObject("aktueller Benutzer ($USR)", "$USR");
			frm.addObject("Adressat ($ADR)", "$ADR");

			// The handler runs on every close of the selection form, whichever way it is closed.
			frm.Closing += new CancelEventHandler(f_Closing);
			frm.ShowDialog();
		}

		void f_Closing(object sender, CancelEventArgs e)
		{
			// Replaces the persons text with the selection form's string form; the e-mail box is
			// left unchanged.
			gbTextBoxPersonen.Text = sender.ToString();
		}

		#endregion GUI-Events
	}
}
