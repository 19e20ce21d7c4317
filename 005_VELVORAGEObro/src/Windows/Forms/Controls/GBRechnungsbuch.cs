/*
 * Lists invoice bookings, either up to a cutoff date or within a date range, and merges them into
 * one row per invoice, rate and booking range, with amount columns, row totals and a column-total
 * row. SetSelect fills a SQL batch with the date and company conditions and hands it to the base
 * list. AfterSelect then reshapes the first result table and collects gaps in the invoice numbers,
 * which SetSelect shows once afterwards. The further result tables feed the summary grid, chosen
 * through the combobox. SaveChanges prints the list, then exports or resets the booking flags
 * inside a transaction, which it commits only when the user confirms a final run.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using NLog;
using static VELVORA.Core.Forms.CoreFactory;
using static VELVORA.GEObüro.Parameter;
using static VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Ausdruck für nicht abgeschlossene Rechnungen
	/// </summary>
	public class GBRechnungsbuch : GBBasisListe
	{
		/// <summary>
		/// Holds the summary combobox, its label and the summary grid; splitter2 can hide it.
		/// </summary>
		private VELVORA.Core.Forms.GBPanel panel1;
		/// <summary>
		/// Entry i shows result table i + 1, so the entry order must match the order of the summary
		/// SELECTs in SetSelect.
		/// </summary>
		private VELVORA.Core.Forms.Controls.BaseComboBox summenAuswahl;
		private GBLabel gbLabel2;
		/// <summary>
		/// Read-only grid for the summary tables; its Name is changed on every selection so that
		/// each table keeps its own stored settings.
		/// </summary>
		private GBBasisListe summen;
		private VELVORA.Core.Forms.Controls.GBSplitter splitter2;
		/// <summary>
		/// Cutoff date used in Stichtag mode; it is also the export date in SaveChanges and appears
		/// in the report title.
		/// </summary>
		private VELVORA.Core.Forms.GBDateTimePicker Datum;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set from the user's answer in SaveChanges; it picks commit or rollback and the report
		/// subtitle.
		/// </summary>
		private bool endgültig;
		private VELVORA.Core.Forms.GBDateTimePicker dateTimePickerVon;
		private GBLabel label2;
		private VELVORA.Core.Forms.GBDateTimePicker dateTimePickerBis;
		private VELVORA.Core.Forms.Controls.GBRadioButton radioButtonZeitbereich;
		private VELVORA.Core.Forms.Controls.GBRadioButton radioButtonStichtag;
		private VELVORA.Core.Forms.Controls.GBButton buttonRefresh;
		/// <summary>
		/// True when any invoice row has a Buchungszeichen; CreateColumnStyle hides that column
		/// otherwise.
		/// </summary>
		private bool needBuchungszeichen;
		private LayoutControl layoutControl1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private EmptySpaceItem emptySpaceItem2;
		private LayoutControlGroup layoutControlGroup2;
		private LayoutControlGroup layoutControlGroup3;
		/// <summary>
		/// Holds the from and to pickers; it is enabled only while the range radio button is
		/// checked.
		/// </summary>
		private LayoutControlGroup layoutControlGroupZeitbereich;


		/// <summary>
		/// Konstruktor für GBRechnungsbuch.
		/// </summary>
		public GBRechnungsbuch()
		{
			// Header texts for the main grid; the keys are the upper-case column names returned by
			// the query and added in AfterSelect.
			MappingHeaderTextHash.Add("ART", ml.ml_string(2167, "Art"));
			MappingHeaderTextHash.Add("RECHNUNG", ml.ml_string(69, "Rechnung"));
			MappingHeaderTextHash.Add("AUFTRAG", ml.ml_string(958, "Auftrag"));
			MappingHeaderTextHash.Add("ADRESSE", ml.ml_string(967, "Adresse"));
			MappingHeaderTextHash.Add("ABSCHLAG/ VORSCHUß", ml.ml_string(2430, "Abschlag/ Vorschuß"));
			MappingHeaderTextHash.Add("ERLÖS", ml.ml_string(1823, "Erlös"));
			MappingHeaderTextHash.Add("NETTO", ml.ml_string(1824, "netto"));
			MappingHeaderTextHash.Add("UST", ml.ml_string(1825, "USt"));
			MappingHeaderTextHash.Add("UST-FREI", ml.ml_string(1826, "USt-frei"));
			MappingHeaderTextHash.Add("ENDSUMME", ml.ml_string(1827, "Endsumme"));

			InitializeComponent();

			// Registered after InitializeComponent because summen is only created there.
			summen.MappingHeaderTextHash.Add("RECHNUNGSART", ml.ml_string(898, "Rechnungsart"));
			summen.MappingHeaderTextHash.Add("DURCHSCHNITT", ml.ml_string(1886, "Durchschnitt"));
			summen.MappingHeaderTextHash.Add("SUMME OHNE UST", ml.ml_string(1887, "Summe ohne USt"));

			Datum.Value = DateTime.Today;
			// The fifth entry makes the per-company summary, the last result set, selectable.
			if (LizenzManager.Module.BSMULTIN) this.summenAuswahl.Items.Add(ml.ml_string(1151, "Firma"));	// Auswertung je Firma?
			// This fires the selection handler, which does nothing while ds is still null.
			this.summenAuswahl.SelectedIndex = 0;
			StandardQuer = true;
			// Bereits beim Start wird der SelectedIndex auf die Firmengruppe gesetzt
			// Dieser Event wird daher gebraucht, falls man den Selector nachträglich betätigt (kann passieren, da man beim Reter "Rechnungsbuch" nicht die Firma wechseln kann
			if (GEObüroMain.gbform.FirmaFilterCombobox != null)
			{
				// The main form holds this subscription, so Dispose must remove it again or the
				// handler keeps this control referenced.
				GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged += FirmaFilterCombobox_SelectedIndexChanged;
			}
			// Stichtag mode is the starting state, so the range pickers start disabled.
			layoutControlGroupZeitbereich.Enabled = false;
		}


		/// <summary>
		/// Veranlasst das Freigeben alle Ressourcen, welche vom GBRechnungsbuch verwendet werden.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (GEObüroMain.gbform.FirmaFilterCombobox != null)
				{
					GEObüroMain.gbform.FirmaFilterCombobox.BarEditItem.EditValueChanged -= FirmaFilterCombobox_SelectedIndexChanged;
				}
				components?.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(GBRechnungsbuch));
			this.panel1 = new VELVORA.Core.Forms.GBPanel();
			this.summenAuswahl = new VELVORA.Core.Forms.Controls.BaseComboBox();
			this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.summen = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
			this.splitter2 = new VELVORA.Core.Forms.Controls.GBSplitter();
			this.buttonRefresh = new VELVORA.Core.Forms.Controls.GBButton();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.dateTimePickerBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.dateTimePickerVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.radioButtonZeitbereich = new VELVORA.Core.Forms.Controls.GBRadioButton();
			this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
			this.radioButtonStichtag = new VELVORA.Core.Forms.Controls.GBRadioButton();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlGroupZeitbereich = new DevExpress.XtraLayout.LayoutControlGroup();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonZeitbereich.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonStichtag.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupZeitbereich)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			resources.ApplyResources(this.Grid, "Grid");
			// 
			// GBControlConvertedLayout
			// 
			resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
			this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
			this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
			this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.Size = new System.Drawing.Size(944, 351);
			// 
			// layoutControlGroupAnsicht
			// 
			this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(924, 25);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.summenAuswahl);
			this.panel1.Controls.Add(this.gbLabel2);
			this.panel1.Controls.Add(this.summen);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// summenAuswahl
			// 
			this.summenAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.summenAuswahl.Items.AddRange(new object[] {
            resources.GetString("summenAuswahl.Items"),
            resources.GetString("summenAuswahl.Items1"),
            resources.GetString("summenAuswahl.Items2"),
            resources.GetString("summenAuswahl.Items3")});
			resources.ApplyResources(this.summenAuswahl, "summenAuswahl");
			this.summenAuswahl.Name = "summenAuswahl";
			this.summenAuswahl.SelectedIndexChanged += new System.EventHandler(this.summenAuswahl_SelectedIndexChanged);
			// 
			// gbLabel2
			// 
			this.gbLabel2.Appearance.Options.UseTextOptions = true;
			this.gbLabel2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.gbLabel2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// summen
			// 
			resources.ApplyResources(this.summen, "summen");
			this.summen.DockManager = null;
			this.summen.EnableAnsichten = false;
			this.summen.ForceReadOnly = null;
			this.summen.Name = "summen";
			this.summen.ReadOnly = true;
			this.summen.SelectParameter = null;
			this.summen.StandardQuer = false;
			this.summen.TabStop = false;
			this.summen.TrimbleAnalyticsGroupName = null;
			// 
			// splitter2
			// 
			this.splitter2.ControlToHide = this.panel1;
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.AutoShortCut = false;
			resources.ApplyResources(this.buttonRefresh, "buttonRefresh");
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.StyleController = this.layoutControl1;
			this.buttonRefresh.UseVisualStyleBackColor = false;
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// layoutControl1
			// 
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Controls.Add(this.buttonRefresh);
			this.layoutControl1.Controls.Add(this.dateTimePickerBis);
			this.layoutControl1.Controls.Add(this.label2);
			this.layoutControl1.Controls.Add(this.dateTimePickerVon);
			this.layoutControl1.Controls.Add(this.radioButtonZeitbereich);
			this.layoutControl1.Controls.Add(this.Datum);
			this.layoutControl1.Controls.Add(this.radioButtonStichtag);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1319, 0, 650, 400);
			this.layoutControl1.Root = this.layoutControlGroup2;
			// 
			// dateTimePickerBis
			// 
			resources.ApplyResources(this.dateTimePickerBis, "dateTimePickerBis");
			this.dateTimePickerBis.Name = "dateTimePickerBis";
			this.dateTimePickerBis.StyleController = this.layoutControl1;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.label2.StyleController = this.layoutControl1;
			// 
			// dateTimePickerVon
			// 
			resources.ApplyResources(this.dateTimePickerVon, "dateTimePickerVon");
			this.dateTimePickerVon.Name = "dateTimePickerVon";
			this.dateTimePickerVon.StyleController = this.layoutControl1;
			// 
			// radioButtonZeitbereich
			// 
			resources.ApplyResources(this.radioButtonZeitbereich, "radioButtonZeitbereich");
			this.radioButtonZeitbereich.Name = "radioButtonZeitbereich";
			this.radioButtonZeitbereich.Properties.Caption = resources.GetString("radioButtonZeitbereich.Properties.Caption");
			this.radioButtonZeitbereich.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
			this.radioButtonZeitbereich.StyleController = this.layoutControl1;
			this.radioButtonZeitbereich.CheckedChanged += new System.EventHandler(this.radioButtonZeitbereich_CheckedChanged);
			// 
			// Datum
			// 
			resources.ApplyResources(this.Datum, "Datum");
			this.Datum.Name = "Datum";
			this.Datum.NoNullValue = true;
			this.Datum.StyleController = this.layoutControl1;
			this.Datum.ValueChanged += new System.EventHandler(this.Datum_ValueChanged);
			// 
			// radioButtonStichtag
			// 
			resources.ApplyResources(this.radioButtonStichtag, "radioButtonStichtag");
			this.radioButtonStichtag.Name = "radioButtonStichtag";
			this.radioButtonStichtag.Properties.Caption = resources.GetString("radioButtonStichtag.Properties.Caption");
			this.radioButtonStichtag.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
			this.radioButtonStichtag.StyleController = this.layoutControl1;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3});
			this.layoutControlGroup2.Name = "Root";
			this.layoutControlGroup2.Size = new System.Drawing.Size(944, 91);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem7,
            this.emptySpaceItem2,
            this.layoutControlGroupZeitbereich});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Size = new System.Drawing.Size(924, 71);
			resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.radioButtonStichtag;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(104, 26);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.Datum;
			this.layoutControlItem2.Location = new System.Drawing.Point(104, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(144, 26);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.radioButtonZeitbereich;
			this.layoutControlItem3.Location = new System.Drawing.Point(248, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(104, 26);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.dateTimePickerVon;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(144, 26);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.label2;
			this.layoutControlItem5.Location = new System.Drawing.Point(144, 0);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(8, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.dateTimePickerBis;
			this.layoutControlItem6.Location = new System.Drawing.Point(152, 0);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(144, 26);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.buttonRefresh;
			this.layoutControlItem7.Location = new System.Drawing.Point(648, 0);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(702, 0);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(198, 26);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlGroupZeitbereich
			// 
			this.layoutControlGroupZeitbereich.GroupBordersVisible = false;
			this.layoutControlGroupZeitbereich.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem6,
            this.layoutControlItem5});
			this.layoutControlGroupZeitbereich.Location = new System.Drawing.Point(352, 0);
			this.layoutControlGroupZeitbereich.Name = "layoutControlGroupZeitbereich";
			this.layoutControlGroupZeitbereich.Size = new System.Drawing.Size(296, 26);
			this.layoutControlGroupZeitbereich.TextVisible = false;
			// 
			// GBRechnungsbuch
			// 
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel1);
			this.Name = "GBRechnungsbuch";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.splitter2, 0);
			this.Controls.SetChildIndex(this.layoutControl1, 0);
			this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioButtonZeitbereich.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonStichtag.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupZeitbereich)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Logging
		/// <summary>
		/// Used by SaveChanges to log whether a run was final.
		/// </summary>
		private static Logger NlogLogger = LogManager.GetCurrentClassLogger();
		#endregion Logging

		/// <summary>
		/// Zeichen, die bei der Suche nach Felder, die übersetzt werden
		/// sollen, ignoriert werden sollen.
		/// </summary>
		/// <param name="mappingName">Spaltenname; bei "%" wird true zurückgegeben</param>
		protected override bool ignoreTranslateMappingName(string mappingName)
		{
			// "%" is the rate column that AfterSelect adds; it has no translation entry.
			if (mappingName == "%")
			{
				return true;
			}

			return base.ignoreTranslateMappingName(mappingName);
		}


		/// <summary>
		/// Funktion zum setzen der Datensätze, für die ein DataSet
		/// abgefragt werden soll.
		/// </summary>
		/// <param name="ea">in ea.Param die bisherigen select-Parameter (where)</param>
		public override void SetSelect(SelectEventArgs ea)
		{
			ReadOnly = true;
			Grid.AllowNew = false;

			// *** wenn eine Selektion auf Firmen überhaupt erlaubt ist, hier reduziert:
			int iFirma = -1;
			// -1 means no company filter; any value of 0 or more adds a condition on
			// gbrechnung.#firma.
			if (GEObüroMain.gbform.FirmaFilterCombobox != null)
			{
				iFirma = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
			}

			// {0} filters the bookings inside the derived table, which sums them per invoice,
			// booking type and rate and keeps the earliest date. {1} is the optional company
			// condition. Types in the 200s show as 'Ausbuchung' with Art '-'. After the main list,
			// five summary sets follow (Rechnungsart, Auftragsart, Abteilung, rate, company). Each
			// set first sums per invoice, then uses ROLLUP, with _IsSumme marking the grand-total
			// row. Literal braces in this text would need doubling because of string.Format.
			string sQuery = @"
select gbrechnung.#Firma
    , t.Datum
    , gbvorgang.Frist Fällig_am
    , rechart.id _rechnungsartid
    , case when #Buchungsart/100=2 then 'Ausbuchung' else rechart.name end _rechnungsart
    , left(case when #Buchungsart/100=2 then '-' else rechart.name end,1) Art
    , gbrechnung.nummer as Rechnung
    , gbrechnung.ID as _Rechnung
    , #Abteilung
    , gbauftrag.nummer Auftrag
    , gbauftrag.id _Auftrag
    , gbauftrag.#auftragsart _auftragsart
    , #Adresse
    , t.#Buchungsart
    , t.USTSatz _ustsatz
    , gbvorgang.id _vorgang
    , t.Summe _summe
    , gbrechnung.Buchungszeichen
    , gbauftragsart.#Abgabeart
    , gbkostenstelle.nummer as Kostenstelle 
into #rechnungsbuch 
from gbrechnung 
left join gbkostenstelle on gbkostenstelle.id = gbrechnung.#kostenstelle 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
join gbvorgang on gbrechnung.#vorgang=gbvorgang.id 
join gbvorgangsart rechart on gbvorgang.#vorgangsart=rechart.id 
join (
    select min(Datum) Datum, #rechnung, #Buchungsart, sum(betrag) Summe, USTSatz 
    from gbbuchung 
    where {0} and #Buchungsart>0 
    group by #rechnung, #Buchungsart, USTSatz
) t on gbrechnung.id=t.#rechnung 
where gbrechnung.nummer<>-1{1}; select * from #rechnungsbuch order by abs(Rechnung), Rechnung desc, #Buchungsart, Datum;
select _rechnungsart Rechnungsart, count(*) Anzahl, avg(_summe) [Durchschnitt], sum(_summe) [Summe ohne USt] 
  , convert(bit, grouping(_rechnungsart)) _IsSumme 
from (
select _rechnungsart, sum(case when #Buchungsart%100=3 then 0 else _summe end) _summe 
from #rechnungsbuch group by _rechnung, _rechnungsart
) t group by _rechnungsart with rollup;
select _auftragsart #Auftragsart, count(*) Anzahl, avg(_summe) [Durchschnitt], sum(_summeo) [Summe ohne USt], sum(_summe) [Summe gesamt]
  , convert(bit, grouping(_auftragsart)) _IsSumme 
from (
select _auftragsart, sum(case when #Buchungsart%100=3 then 0 else _summe end) _summeo, sum(_summe) _summe 
from #rechnungsbuch group by _rechnung, _auftragsart
) t group by _auftragsart with rollup;
select #Abteilung, count(*) Anzahl, avg(_summe) [Durchschnitt], sum(_summe) [Summe ohne USt]
  , convert(bit, grouping(#Abteilung)) _IsSumme 
from (
select #Abteilung, sum(case when #Buchungsart%100=3 then 0 else _summe end) _summe 
from #rechnungsbuch group by _rechnung, #Abteilung
) t group by #Abteilung with rollup;
select _ustsatz [Steuersatz %], count(*) Buchungen, sum(case when #Buchungsart%100=3 then 0 else _summe end) Umsatz, sum(case when #Buchungsart%100=3 then _summe else 0 end) Ust, sum(_summe) Brutto
   , convert(bit, grouping(_ustsatz)) _IsSumme 
from #rechnungsbuch group by _ustsatz with rollup;
select #Firma, count(*) Anzahl, avg(_summe) [Durchschnitt], sum(_summe) [Summe ohne USt]
  , convert(bit, grouping(#Firma)) _IsSumme 
from (
select #Firma, sum(case when #Buchungsart%100=3 then 0 else _summe end) _summe 
from #rechnungsbuch group by _rechnung, #Firma
) t group by #Firma with rollup;
drop table #rechnungsbuch";

			string sParam = null;
			if (radioButtonStichtag.Checked)
			{
				// Stichtag mode takes only bookings still flagged buchen=1 and dated before the
				// day after Datum. The whole cutoff day is included even when datum carries a
				// time. The invariant yyyyMMdd format keeps the literal independent of the locale.
				sParam = "datum<'{0}' and buchen=1";
				sParam = string.Format(sParam, ((DateTime)Datum.Value).Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
			}
			else
			{
				// Range mode ignores buchen, and each bound is optional; the upper bound is again
				// exclusive of the day after.
				sParam = "";
				if (dateTimePickerVon.Value is DateTime)
				{
					string s = "datum>='{0}'";
					sParam = string.Format(s, dateTimePickerVon.DateTime.Date.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
				}
				if (dateTimePickerBis.Value is DateTime)
				{
					if (sParam.Length > 0)
					{
						sParam += " AND ";
					}
					string s = "datum<'{0}'";
					sParam += string.Format(s, dateTimePickerBis.DateTime.Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
				}
				// With neither bound set, the condition "(1=0)" keeps the SQL valid and returns no
				// bookings.
				if (sParam.Length == 0)
				{
					sParam += "(1=0)";
				}
			}

			sQuery = string.Format(sQuery, sParam, iFirma >= 0 ? " and gbrechnung.#firma=" + iFirma : "");
			base.SetSelect(new SelectEventArgs(sQuery));
			// Points the summary grid at the new result table for the current selection.
			summenAuswahl_SelectedIndexChanged(null, null);
			// The gap message built in AfterSelect is shown once and then cleared.
			if (message != null) InfoMessage(message);
			message = null;
		}

		private string message;
		/// <summary>
		/// Überprüfungsroutine, die nach dem Select durchgeführt wird.
		/// Die Summen werden hier berechnet und fehlende
		/// Rechnungsnummern ermittelt.
		/// </summary>
		protected override void AfterSelect()
		{
			// The first number used for gap detection; 0 disables the gap check.
			long lastrechnung = 0;

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			// Reset on every query so the column is hidden again when the new data has no
			// Buchungszeichen.
			needBuchungszeichen = false;
			foreach (DataRow r in ds.Tables[0].Rows)
			{
				if (r["Buchungszeichen"] != DBNull.Value)
				{
					needBuchungszeichen = true;
					break;
				}
			}

			// The amount columns start right after Kostenstelle. They are added only while
			// Kostenstelle is still the last column, so a repeated pass does not duplicate them.
			// Offsets 0 to 7 are Abschlag/Vorschuß, Erlös, Auslagen, netto, %, USt, USt-frei and
			// Endsumme.
			int iFirst = ds.Tables[0].Columns.IndexOf("Kostenstelle") + 1;
			if (ds.Tables[0].Columns.Count == iFirst)
			{
				ds.Tables[0].Columns.Add("Abschlag/ Vorschuß", typeof(decimal));
				ds.Tables[0].Columns.Add("Erlös", typeof(decimal));
				ds.Tables[0].Columns.Add("Auslagen", typeof(decimal));
				ds.Tables[0].Columns.Add("netto", typeof(decimal));
				ds.Tables[0].Columns.Add("%", typeof(float)).DefaultValue = 0f;
				ds.Tables[0].Columns.Add("USt", typeof(decimal));
				ds.Tables[0].Columns.Add("USt-frei", typeof(decimal));
				ds.Tables[0].Columns.Add("Endsumme", typeof(decimal));
			}

			// k is the index of the row that collects the current group; the query's ordering
			// keeps the bookings of one invoice next to each other.
			int k = 0;
			DataRowCollection rows = ds.Tables[0].Rows;
			ArrayList unvollständige = new ArrayList();
			for (int i = 0; i < rows.Count; i++)
			{
				BuchungsArt baType = (BuchungsArt)((int)(rows[i]["#Buchungsart"]) % 100);
				float ust = GetUstsatz(rows, i);
				// Wechsel der Buchung?
				if (!(rows[k]["_rechnung"].Equals(rows[i]["_rechnung"])) ||
					((int)((BuchungsArt)rows[i]["#Buchungsart"]) > 200
					&& (int)((BuchungsArt)rows[k]["#Buchungsart"]) < 200) ||
					baType == BuchungsArt.Erlös &&
					baType == (BuchungsArt)rows[k]["#Buchungsart"] &&
					ust != GetUstsatz(rows, k)
					)
				{
					k = i;
				}

				decimal d = (decimal)rows[i]["_summe"];
				DataRow r = rows[k];
				int iRechnungsart = (int)rows[k]["_rechnungsartid"];
				switch (baType)
				{
					case BuchungsArt.Erlös:
						// Only the first matching row seeds the gap check: rechnungsart id 3 or 4
						// with #Buchungsart exactly 1.
						if (lastrechnung == 0)
						{
							if (iRechnungsart == 3 || iRechnungsart == 4)
							{
								if ((int)rows[i]["#Buchungsart"] == 1)
								{
									lastrechnung = (long)rows[i]["Rechnung"];
								}
							}
						}
						r["%"] = ust;
						// Rechnungsart ids 2 and 3, and types 100 to 199, go to offset 0; all
						// other revenue goes to offset 1.
						if (iRechnungsart == 2 || iRechnungsart == 3 || (int)rows[i]["#Buchungsart"] / 100 == 1)
						{
							add(r, iFirst, d);
						}
						else
						{
							add(r, iFirst + 1, d);
						}
						break;
					case BuchungsArt.Auslage:
						// Auslagen go to "Auslagen"; with a rate of zero they are booked as
						// "USt-frei" instead.
						add(r, iFirst + (ust != 0 ? 2 : 6), d);
						break;
					case BuchungsArt.Umsatzsteuer:
						// Tax goes to offset 5 (USt).
						add(r, iFirst + 5, d);
						break;
					case BuchungsArt.Mahngebühr:
						// Mahngebühr is added to offset 6 (USt-frei).
						add(r, iFirst + 6, d);
						break;
					default:
						// Any other booking type stops the whole evaluation.
						throw new Exception(String.Format("unerwarteter Buchungstyp {0}", Enum.GetName(baType.GetType(), baType)));
				}

				// aktuelle Zeile löschen?
				if (k != i)
				{
					// The merged row is removed and i is stepped back, so the row that moves into
					// this index is not skipped. Rows 0, 1 and 2 of one invoice all end up in row
					// 0.
					rows.RemoveAt(i--);
				}
			}

			bool hasAbteilung = false;
			foreach (DataRow r in rows)
			{
				// netto is offsets 0 to 2 and Endsumme adds offsets 5 and 6. For example, Erlös
				// 100, Auslagen 20 and USt 22.80 give netto 120 and Endsumme 142.80.
				decimal summe = 0;
				if (r[iFirst] is decimal)
				{
					summe += (decimal)r[iFirst];
				} // veränderte Summe der Spalte ermitteln:
				if (r[iFirst + 1] is decimal)
				{
					summe += (decimal)r[iFirst + 1];
				}

				if (r[iFirst + 2] is decimal)
				{
					summe += (decimal)r[iFirst + 2];
				}

				r[iFirst + 3] = summe;
				if (r[iFirst + 5] is decimal)
				{
					summe += (decimal)r[iFirst + 5];
				}

				if (r[iFirst + 6] is decimal)
				{
					summe += (decimal)r[iFirst + 6];
				}

				r[iFirst + 7] = summe;
				if (!r.IsNull("#Abteilung"))
				{
					hasAbteilung = true;
				}

				// Rows come in ascending order, and a skipped range is recorded only above the
				// seed number. After 1001, the number 1004 records "1002 bis 1003" and 1003
				// records just "1002". A repeated number (a second rate row) changes nothing.
				long l = (long)r["rechnung"];
				if (lastrechnung != 0 && l > lastrechnung)
				{
					if (l != lastrechnung + 1)
					{
						long rechFirst = lastrechnung + 1;
						long rechLast = l - 1;
						unvollständige.Add("\t" + rechFirst + (rechFirst == rechLast ? "" : " bis " + rechLast) + "\n");
					}

					lastrechnung = l;
				}
			}

			// Collects seven column names for the total row: offsets 0, 1, 2, 3, 5, 6 and 7. At i
			// = 4, k3 jumps from 4 to 5, so the rate column is not summed.
			string[] sum = new string[7];
			for (int i = 0, k3 = 0; i < sum.Length; i++, k3++)
			{
				if (i == 4) // Prozentspalte auslassen
				{
					k3++;
				}

				sum[i] = ds.Tables[0].Columns[iFirst + k3].ColumnName;
			}

			AddSumme(ds.Tables[0], sum);
			// Marks the computed values and the total row as unchanged, so they are not treated as
			// pending edits.
			ds.AcceptChanges();
			if (!hasAbteilung)
			{
				// The Abteilung column is dropped when no row has a value.
				ds.Tables[0].Columns.Remove("#Abteilung");
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;
			// The gap list is prepared only outside a database transaction; SetSelect displays it.
			if (VELVORA.Core.Data.DataBase.Transaction == null && unvollständige.Count != 0)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);
				sb.Append(ml.ml_string(3766, "Folgende Rechnungsnummern fehlen komplett oder im aktuellen Auswertebereich:\n"));
				foreach (string s in unvollständige)
				{
					sb.Append(s);
				}

				message = sb.ToString();
			}
		}

		/// <summary>
		/// Rückgabe des Ustsatzes einer Rechnungszeile
		/// </summary>
		/// <param name="rc">Rows</param>
		/// <param name="i">Datarow</param>
		private float GetUstsatz(DataRowCollection rc, int i)
		{
			object o = rc[i]["_ustsatz"];
			// A missing rate counts as 0, which sends an Auslage to USt-frei. A stored rate must
			// be a float to unbox here.
			if (!(o is DBNull)) return (float)o;
			return 0;
		}


		/// <summary>
		/// Überprüfung, das Datum aktualisieren.
		/// </summary>
		private void Datum_ValueChanged(object sender, EventArgs e)
		{
			// Every date change runs the query again, including the reset at the end of
			// SaveChanges.
			Requery();
		}


		/// <summary>
		/// Neuabfrage nach Wechsel der Firma.
		/// </summary>
		private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs the query again after a change of the main form's company filter.
			Requery();
		}


		/// <summary>
		/// Routine einmalig beim beenden des Formulars aufrufen.
		/// Hier wird das komplette Formular geprüft.
		/// </summary>
		/// <returns></returns>
		public override bool CheckAll()
		{
			// Here true goes together with an error message, so true marks a blocking condition.
			// Range mode is refused because SaveChanges evaluates up to Datum.
			bool @return = base.CheckAll();

			if (!@return)
			{
				if (!radioButtonStichtag.Checked)
				{
					ErrorMessage(ml.ml_string(2433, "Bitte wählen Sie einen Stichtag!"));
					@return = true;
				}
			}

			// *** Auswertung bei BS-Multi und Auswahl "Gesamt" nicht möglich, sofern mehrere Firmen vorhanden sind
			if (!@return)
			{
				if (IsBSMULTINOhneFirmenauswahl(true))
				{
					@return = true;
				}
			}

			return @return;
		}


		/// <summary>
		/// Speicherung (Auswertung)
		/// </summary>
		public override void SaveChanges()
		{
			// A null answer means cancel, and nothing is printed or changed.
			bool? qsave = CreateUserCommunicator(this).QuestionCancel("Auswertung", "Endgültig auswerten?", true);
			if (qsave != null)
			{
				endgültig = qsave.Value;
			}
			else
			{
				return;
			}
			LogWriter.Info(NlogLogger, this, "Auswertung endgültig: " + endgültig, null, "SaveChanges");

			// The ISFibu export is optional and is used only when the modules register it.
			ContainerBuilder builder = new ContainerBuilder();
			builder.RegisterModule(new DataExportModule(true));
			builder.RegisterModule(new SFibuExportModule(LizenzManager, GBEinstellungen.SFibuFormat));
			builder.Register(c => GBEinstellungen).As<IGEObüroEinstellungen>().ExternallyOwned();
			using (IContainer iocContainer = builder.Build())
			{
				ISFibu sfibu = iocContainer.IsRegistered<ISFibu>() ? iocContainer.Resolve<ISFibu>() : null;
				IDbConnector conn = iocContainer.Resolve<IDbConnector>();
				// The list is reloaded and printed before the transaction starts, so the printout
				// shows the state before the reset.
				Requery();
				OnDrucken();
				conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
				try
				{
					if (sfibu != null)
					{
						sfibu.Export((DateTime)Datum.Value, endgültig);
					}

					// With BS_FIBU the booking export receives !endgültig instead of running the
					// update below.
					if (LizenzManager.Module.BS_FIBU)
					{
						ContainerBuilder sfibuBuilder = new ContainerBuilder();
						sfibuBuilder.RegisterModule(new DataExportModule(true));
						sfibuBuilder.RegisterModule(new BuchungsExportModule(!endgültig, ExportArt.Rechnungen, (DateTime)Datum.Value));
						using (IContainer scannerIocContainer = sfibuBuilder.Build())
						{
							scannerIocContainer.Resolve<BuchungExport>().Export(!endgültig);
						}
					}
					else
					{
						// Clears buchen for the same bookings that the Stichtag filter selects:
						// those dated up to Datum with buchen=1. The company filter matches on
						// either the invoice or the booking.
						string s = @"
update gbbuchung 
set buchen=0 
from gbbuchung
left join GBRechnung on #Rechnung=GBRechnung.ID 
join GBAuftrag on #Auftrag=GBAuftrag.ID 
left join GBAuftragUserdaten ON GBAuftragUserdaten._#Auftrag = GBAuftrag.ID
where gbbuchung.datum<'{0}' and buchen=1 and #Buchungsart>0";
						s = string.Format(s, ((DateTime)Datum.Value).Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
						if (GEObüroMain.gbform.FirmaFilterCombobox != null)
						{
							int iFirma = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
							if (iFirma >= 0) s += " and (gbrechnung.#Firma=" + iFirma + " or GBBuchung.#Firma=" + iFirma + ")";
						}

						if (GBEinstellungen.SFibuFormat == SFIBUFormat.SAP_BS || GBEinstellungen.SFibuFormat == SFIBUFormat.SAP_BS_CO)
						{
							// SAP_BS marks the bookings of external orders (Extern = 1),
							// SAP_BS_CO only those with Extern = 0.
							int i_extern = GBEinstellungen.SFibuFormat == SFIBUFormat.SAP_BS_CO ? 0 : 1;
							s += string.Format(" AND ISNULL(GBAuftragUserdaten.Extern, 0) = {0}", i_extern);
						}

						conn.ExecuteNonQuery(s);
					}

					if (endgültig)
					{
						// ggf Rechnung schließen
						if (sfibu != null && GBEinstellungen.VorgängeSchliessen)
						{
							object last = null;
							foreach (DataRow r in ds.Tables[0].Rows)
							{
								if (r["_Rechnung"] is int && !r["_Rechnung"].Equals(last))
								{
									last = r["_Rechnung"];
									// Rechnung zahlungsseingegangen
									GBKontoauszüge.CloseRechnung((int)r["_Rechnung"], DateTime.Now, false);
									// Vorgang geschlossen
									Vorgang v = new Vorgang((int)r["_vorgang"], null);
									v.HasBeenClosedExternally = true;
									v.CheckEnde = false;
									v.Ende = Vorgang.DateTimeNotSet;
									// The end date is never earlier than the Vorgang's own date.
									v.Ende = v.Datum > DateTime.Now ? v.Datum : DateTime.Now;
									v.Save();
								}
							}
						}

						conn.CommitTransaction();
					}
					else
					{
						// A non-final run rolls back, so this run's database changes are
						// discarded.
						conn.RollbackTransaction();
					}
				}
				catch (Exception)
				{
					// Any failure rolls back and the exception is passed on.
					conn.RollbackTransaction();
					throw;
				}

				if (sfibu != null)
				{
					// Called after the transaction has finished, whichever way it ended.
					sfibu.WriteReport();
				}

				// Resetting the date fires Datum_ValueChanged and reloads the list.
				Datum.Value = DateTime.Today;
			}
		}


		/// <summary>
		/// Hilfsfunktion, die die Zahl in b zur Zahl in der Zelle r hinzufügt oder die Zahl r setzt, sofern die Zelle leer ist
		/// </summary>
		private void add(DataRow r, int i, decimal b)
		{
			// An empty (DBNull) cell takes b directly; otherwise b is added to it.
			if (r[i] is decimal)
			{
				r[i] = (decimal)r[i] + b;
			}
			else
			{
				r[i] = b;
			}
		}

		/// <summary>
		/// Erzeugung eines ColumnStyle für eine Spalte c
		/// </summary>
		/// <param name="c">Spalte</param>
		/// <param name="cs">möglicherweise passender vorhandener Style</param>
		/// <returns></returns>
		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			// Returning null leaves the column out of the grid.
			c.AllowDBNull = true;

			// *** Firmen werden nur bei konsolidierten Bereichen angezeigt
			if (!LizenzManager.Module.BSMULTIN && c.ColumnName == "#Firma")
			{
				return null;
			}

			// *** Buchungszeichen nur anzeigen wenn es Daten gibt
			if (!needBuchungszeichen && c.ColumnName == "Buchungszeichen")
			{
				return null;
			}

			// *** Spalte "#Buchungsart" nicht anzeigen
			if (c.ColumnName == "#Buchungsart")
			{
				return null;
			}

			cs = base.CreateColumnStyle(c, cs);
			if (c.ColumnName == "#Adresse")
			{
				// Die GBComboBoxSuchen
				(cs.Control as GBComboBoxAdresse).ShowAnschrift = false;
			}
			return cs;
		}


		/// <summary>
		/// Rückgabe der Überschrift in der ReportsListe .rep.
		/// </summary>
		public override string getElementName()
		{
			// Combines the base title with the cutoff date as it is displayed.
			return string.Format(ml.ml_string(1737, "{0} zum {1}"), base.getElementName(), Datum.Text);
		}


		/// <summary>
		/// Event-Füller der Summenauswahl.
		/// </summary>
		private void summenAuswahl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Nothing to show before the first query.
			if (ds == null) return;

			// Einstellungen der alten Tabelle speichern
			VELVORAForm f = FindForm() as VELVORAForm;
			if (f != null)
			{
				// Stores the column settings under the current path, renames the grid after the
				// chosen entry, then restores settings for the new path. Each summary table
				// therefore keeps its own layout.
				string path = ControlPath.GetPath(summen);
				var s = new SettingsWrapperItem(path, summen, summen);
				f.SettingsController.Save(path, s);
				summen.Reset();
				summen.Name = "summen" + summenAuswahl.Text;
				path = ControlPath.GetPath(summen);
				f.SettingsController.Restore(path, s);
			}

			summen.ReadOnly = true;
			summen.DataGrid.AllowNew = false;
			// Neue Tabelle anzeigen
			DataTable dt = ds.Tables[this.summenAuswahl.SelectedIndex + 1];
			summen.setDataSource(dt);
		}


		/// <summary>
		/// Reportschreibung, einsprungspunkt für einen Report
		/// </summary>
		/// <param name="rp">Reportwriter des Reportvorlage.rep</param>
		/// <returns>true wenn der Report angezeigt werden soll</returns>
		public override bool WriteReport(ReportWriter rp)
		{
			Grid.Focus();
			if (endgültig)
			{
				rp.WriteSubTitel(ml.ml_string(2434, "Liste der Rechnungen"));
			}
			else
			{
				rp.WriteSubTitel(ml.ml_string(2435, "Liste der Rechnungen - vorläufiger Ausdruck"));
			}

			base.WriteReport(rp);
			// Setting SelectedIndex fires the selection handler, which swaps the table before each
			// one is printed; afterwards the last entry stays selected.
			if (summen.Visible)
			{
				for (int i = 0; i < this.summenAuswahl.Items.Count; i++)
				{
					this.summenAuswahl.SelectedIndex = i;
					rp.WriteSubTitel(string.Format(ml.ml_string(2330, "Summen nach {0}"), this.summenAuswahl.Text));
					summen.WriteReport(rp);
				}
			}

			return true;
		}

		private void radioButtonZeitbereich_CheckedChanged(object sender, EventArgs e)
		{
			bool zb = radioButtonZeitbereich.Checked;
			// Range and Stichtag inputs are mutually exclusive on screen.
			layoutControlGroupZeitbereich.Enabled = zb;
			Datum.Enabled = !zb;
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			// Runs the query again with the current range or date.
			Requery();
		}
	}
}
