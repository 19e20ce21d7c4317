/*
 * Shows one employee's month as a read-only pivot grid, with one row per order or activity, one
 * column per day and a Summe column. Every change of employee or month calls Requery, which calls
 * SetSelect. SetSelect loads the employee's GBMitarbeiter row into the shared mitarbeiter table
 * and fills the session table #Stundennachweis with the month's days. It then queries booked hours
 * per day and label and pivots them into an orders block, an others block and an overall total.
 * addZusatzToTable appends derived rows: target hours, plus/minus, night and Sunday/holiday hours,
 * allowances, breaks and DIFF. The header boxes are read from that grid and from GetÜberstunden,
 * which computes the running overtime balance in one SQL batch; clicking a day cell opens the
 * diary for that date.
 */
using VELVORA.Core.Collections;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Dialogs;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.HTML;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.DS;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using static VELVORA.Core.Data.Feiertag;
using static VELVORA.GEObüro.Data.Queries.GBTagezeile;
using static VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Stundennachweis
	/// </summary>
	public partial class GBStundennachweis : PivotTableListe
	{
		/// <summary>
		/// Holds the single GBMitarbeiter row of the selected employee, with weekday target hours,
		/// balance, entry, exit and lock dates and ausgewertetBis. SetSelect refills it, and
		/// addZusatzToTable, AddFeiertage, getTitel and WriteReport read Rows[0], so they depend on
		/// SetSelect having loaded an employee first.
		/// </summary>
		private DataTable mitarbeiter = new DataTable();
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		public GBStundennachweis ()
		{
			// Maps the pivot's label column and total column names to localized header texts.
			MappingHeaderTextHash.Add("AUFTRAG/TÄTIGKEIT", ml.ml_string(1889, "Auftrag/Tätigkeit"));
			MappingHeaderTextHash.Add("SUMME", ml.ml_string(1679, "Summe"));

			InitializeComponent();

			if (!DesignMode) {
				Monat.Value = DateTime.Today;

				// Spalten: beim Click tagebucheintrag auf dieses Datum
				DataGrid.AllowNew = false;
				DataGrid.AllowDelete = false;
				// The grid is a computed view: adding, deleting and editing are all off, which
				// matches the empty Addnew and SaveChanges overrides.
				ReadOnly = true;

				// Datum gets the hand cursor here; the day columns get theirs one by one in
				// CreateColumnStyle.
				AddHandCursorColumn("Datum");

				// Preselects the logged-in employee when an ID above 0 is known; otherwise the
				// combo keeps its default selection.
				if (GEObüroMain.MitarbeiterID > 0) {
					Mitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
				}
				// With the Eigene_Tagebücher right the combo is read-only, which also stops
				// OnPrevNext from stepping to another employee.
				Mitarbeiter.ReadOnly = GEObüroMain.meineRechte.Eigene_Tagebücher;
				// DoPrint and Mitarbeiter_SelectedIndexChanged treat index 0 as this all-employees
				// item.
				Mitarbeiter.EnableAlleItem = true;
				// The label shows the date the balance refers to, since GetÜberstunden counts up
				// to today, or up to and including today once today has bookings.
				layoutControlItemÜberstundensaldo.Text = "Überstundensaldo(Stand: "+ DateTime.Now.Date.ToShortDateString() + "):";

				var tagestammQuery = new TagestammQuery();
				var tagestammRepository = new MitarbeiterRepository(GBDB.Instance, new AdressDataManager());
				// Repository that GetÜberstunden calls to complete GBTagestamm data before the
				// balance query runs; it is given GBDB.Instance, the same database object the
				// queries here use.
				this.tagestammRepository = new GBTagestammRepository(GBDB.Instance, tagestammQuery, tagestammRepository, GEObüroMain.GBEinstellungen);
			}
		}

		#region Dispose / Designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && components != null) {
				ParentForm.Shown -= OnShown;
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// Designer layout: the first row holds the employee combo and the month picker, and
			// the second row holds the read-only boxes for hours, target hours, plus/minus and
			// overtime balance, each with two decimals.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBStundennachweis));
			this.Monat = new GBDateTimePicker();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.gbDoubleTextBoxÜberstundensaldo = new GBDoubleTextBox();
			this.Sollstunden = new GBDoubleTextBox();
			this.MehrMinderStunden = new GBDoubleTextBox();
			this.Mitarbeiter = new GBComboBoxMitarbeiter();
			this.Stunden = new GBDoubleTextBox();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItemÜberstundensaldo = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemÜberstundensaldo)).BeginInit();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowMoveColumn = false;
			resources.ApplyResources(this.Grid, "Grid");
			// 
			// ansicht
			// 
			resources.ApplyResources(this.ansicht, "ansicht");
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
			this.layoutControlGroup1.Size = new System.Drawing.Size(995, 717);
			// 
			// layoutControlGroupAnsicht
			// 
			this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(975, 25);
			// 
			// Monat
			// 
			this.Monat.CustomFormat = "MMMM yyyy";
			// The picker shows only month and year; SetSelect and OnPrevNext reduce its value to
			// the first day of the month.
			resources.ApplyResources(this.Monat, "Monat");
			this.Monat.Name = "Monat";
			this.Monat.StyleController = this.layoutControl1;
			// Month and employee changes both end in Requery, so every change rebuilds the whole
			// grid from the database.
			this.Monat.ValueChanged += new System.EventHandler(this.Monat_ValueChanged);
			// 
			// layoutControl1
			// 
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Controls.Add(this.gbDoubleTextBoxÜberstundensaldo);
			this.layoutControl1.Controls.Add(this.Sollstunden);
			this.layoutControl1.Controls.Add(this.MehrMinderStunden);
			this.layoutControl1.Controls.Add(this.Mitarbeiter);
			this.layoutControl1.Controls.Add(this.Stunden);
			this.layoutControl1.Controls.Add(this.Monat);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup2;
			// 
			// gbDoubleTextBoxÜberstundensaldo
			// 
			this.gbDoubleTextBoxÜberstundensaldo.Format = "f2";
			resources.ApplyResources(this.gbDoubleTextBoxÜberstundensaldo, "gbDoubleTextBoxÜberstundensaldo");
			this.gbDoubleTextBoxÜberstundensaldo.Name = "gbDoubleTextBoxÜberstundensaldo";
			this.gbDoubleTextBoxÜberstundensaldo.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.gbDoubleTextBoxÜberstundensaldo.ReadOnly = true;
			// 
			// Sollstunden
			// 
			this.Sollstunden.Format = "f2";
			resources.ApplyResources(this.Sollstunden, "Sollstunden");
			this.Sollstunden.Name = "Sollstunden";
			this.Sollstunden.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.Sollstunden.ReadOnly = true;
			// 
			// MehrMinderStunden
			// 
			this.MehrMinderStunden.Format = "f2";
			resources.ApplyResources(this.MehrMinderStunden, "MehrMinderStunden");
			this.MehrMinderStunden.Name = "MehrMinderStunden";
			this.MehrMinderStunden.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.MehrMinderStunden.ReadOnly = true;
			// 
			// Mitarbeiter
			// 
			this.Mitarbeiter.FirmaFilterActive = false;
			resources.ApplyResources(this.Mitarbeiter, "Mitarbeiter");
			this.Mitarbeiter.Name = "Mitarbeiter";
			// Double-click hands the selected employee to OnSelected; see
			// comboMitarbeiter_DoubleClick.
			this.Mitarbeiter.DoubleClick += new System.EventHandler(this.comboMitarbeiter_DoubleClick);
			this.Mitarbeiter.SelectedIndexChanged += new System.EventHandler(this.Mitarbeiter_SelectedIndexChanged);
			// 
			// Stunden
			// 
			this.Stunden.Format = "f2";
			resources.ApplyResources(this.Stunden, "Stunden");
			this.Stunden.Name = "Stunden";
			this.Stunden.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.Stunden.ReadOnly = true;
			// 
			// layoutControlGroup2
			// 
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.emptySpaceItem1,
			this.layoutControlItem3,
			this.layoutControlItem4,
			this.layoutControlItem5,
			this.emptySpaceItem2,
			this.layoutControlItemÜberstundensaldo});
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(995, 68);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.Mitarbeiter;
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(438, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(56, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.Monat;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(438, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(213, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(56, 13);
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
			this.emptySpaceItem1.Location = new System.Drawing.Point(651, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(324, 24);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.Stunden;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(194, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(56, 13);
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.Sollstunden;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(194, 24);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(189, 24);
			this.layoutControlItem4.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(59, 13);
			this.layoutControlItem4.TextToControlDistance = 5;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.MehrMinderStunden;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(383, 24);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(186, 24);
			this.layoutControlItem5.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItem5.TextSize = new System.Drawing.Size(107, 13);
			this.layoutControlItem5.TextToControlDistance = 5;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
			this.emptySpaceItem2.Location = new System.Drawing.Point(838, 24);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(137, 24);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItemÜberstundensaldo
			// 
			this.layoutControlItemÜberstundensaldo.Control = this.gbDoubleTextBoxÜberstundensaldo;
			this.layoutControlItemÜberstundensaldo.Location = new System.Drawing.Point(569, 24);
			this.layoutControlItemÜberstundensaldo.Name = "layoutControlItemÜberstundensaldo";
			this.layoutControlItemÜberstundensaldo.Size = new System.Drawing.Size(269, 24);
			resources.ApplyResources(this.layoutControlItemÜberstundensaldo, "layoutControlItemÜberstundensaldo");
			this.layoutControlItemÜberstundensaldo.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.layoutControlItemÜberstundensaldo.TextSize = new System.Drawing.Size(190, 13);
			this.layoutControlItemÜberstundensaldo.TextToControlDistance = 5;
			// 
			// GBStundennachweis
			// 
			this.Controls.Add(this.layoutControl1);
			this.Name = "GBStundennachweis";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.layoutControl1, 0);
			this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemÜberstundensaldo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Controls
		private readonly System.ComponentModel.Container components = null;
		private GBComboBoxMitarbeiter Mitarbeiter;
		private GBDateTimePicker Monat;
		private GBDoubleTextBox Stunden;
		private GBDoubleTextBox Sollstunden;
		private GBDoubleTextBox MehrMinderStunden;
		// geerbt: Grid
		#endregion

		#endregion

		#region Felder

		private DateTime monat;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private GBTagestammRepository tagestammRepository;
		private GBDoubleTextBox gbDoubleTextBoxÜberstundensaldo;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemÜberstundensaldo;

		#endregion

		#region virtual-Implementierungen

		/// <summary>
		/// ignoreTranslateMappingName
		/// </summary>
		/// <param name="mappingName"></param>
		/// <returns></returns>
		protected override bool ignoreTranslateMappingName (string mappingName)
		{
			// Names of one or two characters include the day columns "1" to "31"; they are shown
			// untranslated.
			return mappingName.Length <= 2 || base.ignoreTranslateMappingName(mappingName);
		}

		/// <summary>
		/// InitializeForFirstUsage implementieren.
		/// <see cref="GBControl.InitializeForFirstUsage"/>
		/// </summary>
		public override void InitializeForFirstUsage ()
		{
			base.InitializeForFirstUsage();
			// Subscribes OnShown on the hosting form, so ParentForm must already be set when this
			// runs.
			ParentForm.Shown += OnShown;
		}

		/// <summary>
		/// Puts focus in the employee combo with its text selected, so typing replaces the current
		/// choice.
		/// </summary>
		private void OnShown (object sender, EventArgs e)
		{
			Mitarbeiter.Focus();
			Mitarbeiter.SelectAll();
		}

		/// <summary>
		/// abstract-Methode von GBList ersetzen
		/// </summary>
		protected override void Requery ()
		{
			// Rebuilds from the current employee and month; SetSelect does not use its argument.
			SetSelect(null);
		}

		/// <summary>
		/// abstract-Methode von GBList ersetzen
		/// </summary>
		protected override void Addnew ()
		{

		}

		/// <summary>
		/// SaveChanges überschreiben: der Stundennachweis ist schreibgeschützt, es wird nichts gespeichert.
		/// </summary>
		public override void SaveChanges ()
		{
		}

		/// <summary>
		/// CheckAll überschreiben, um zu prüfen, ob ein Monat angegeben ist.
		/// </summary>
		/// <returns>Ergebnis der Prüfung.</returns>
		public override bool CheckAll ()
		{
			// When Monat holds no DateTime, the error is shown at the picker and true is returned
			// without running the base checks.
			if (!(Monat.Value is DateTime)) {
				ErrorMessage(Monat, ml.ml_string(2461, "Bitte Monat angeben"));
				return true;
			}
			return base.CheckAll();
		}

		/// <summary>
		/// SetSelect implementieren.
		/// </summary>
		/// <param name="e">EventArgs.</param>
		public override void SetSelect (SelectEventArgs e)
		{
			// Unbinding first leaves the grid empty whenever the method returns early for a
			// missing or -1 employee.
			Grid.DataSource = null;
			if (Mitarbeiter.SelectedValue == null || (int)Mitarbeiter.SelectedValue == -1) {
				return;
			}

			// The balance is computed before the month check, so it is refreshed even when no
			// month is set.
			gbDoubleTextBoxÜberstundensaldo.Value = GetÜberstunden();

			mitarbeiter.Clear();
			// Loads the employee row that SetSelect and its helpers read; the ID is the int value
			// of the combo.
			string sql = $@"
select 
Personalnr,
SollStd_Mo,
SollStd_Di,
SollStd_Mi,
SollStd_Do,
SollStd_Fr,
SollStd_Sa,
SollStd_So,
Überstundensaldo,
Firmeneintritt,
Firmenaustritt,
gesperrt,
ausgewertetBis 
from GBMitarbeiter where id={Mitarbeiter.SelectedValue}";

			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql)) {
				adapter.Fill(mitarbeiter);
			}

			// A missing month stops here, after the employee row and the balance are refreshed but
			// before any grid data is built.
			if (!(Monat.Value is DateTime)) {
				MessageBox.Show(ml.ml_string(2024, "Bitte geben sie ein Datum ein"),
					ml.ml_string(2025, "Datum fehlt"));
				return;
			}

			monat = (DateTime)Monat.Value;
			// Normalises to the first of the month, so the 17th becomes the 1st and monat is also
			// the default start of the day loop.
			monat = new DateTime(monat.Date.Year, monat.Date.Month, 1);

			bool showKurzname = GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart");

			// #Stundennachweis lists this employee's relevant days of the month. Every query that
			// joins it, the two CreateTableTätigkeiten calls and sql22, must run before the drop
			// below. A # table lives only in the session that created it, so these statements must
			// share one connection.
			string sql1 = "create table #Stundennachweis (Datum1 smalldatetime, MitarbeiterID int)";
			GBDB.Instance.CreateCommand(sql1).ExecuteNonQuery();

			string sql2 = "insert into #Stundennachweis values(?,?);";
			// One insert command is reused for every day: only the date parameter changes, and the
			// employee parameter stays fixed.
			OleDbCommand oleDbCommand = GBDB.Instance.CreateCommand(sql2);
			OleDbParameter parDatum = GBDB.Instance.CreateParameter(monat);
			oleDbCommand.Parameters.Add(parDatum);
			oleDbCommand.Parameters.Add(GBDB.Instance.CreateParameter(Mitarbeiter.SelectedValue));

			DateTime endeTämmerung;
			// The first day is the entry date when it lies after the month's first, else the
			// first; entry on the 10th of this month starts the list at the 10th.
			if (mitarbeiter.Rows.Count > 0 && monat < (DateTime)mitarbeiter.Rows[0]["Firmeneintritt"]) {
				endeTämmerung = (DateTime)mitarbeiter.Rows[0]["Firmeneintritt"];
			} else {
				endeTämmerung = monat;
			}
			// The end is exclusive: the next month's first, or the gesperrt date when that is
			// earlier. A lock on the 20th inserts days up to the 19th.
			DateTime enddatum = monat.AddMonths(1);
			if (mitarbeiter.Rows.Count > 0 && mitarbeiter.Rows[0]["gesperrt"] is DateTime && enddatum > (DateTime)mitarbeiter.Rows[0]["gesperrt"]) {
				enddatum = (DateTime)mitarbeiter.Rows[0]["gesperrt"];
			}
			// The month test also ends the loop at the month's last day; a start in another month
			// number inserts nothing.
			for (DateTime datum = endeTämmerung; monat.Month == datum.Month && datum < enddatum; datum = datum.AddDays(1)) {
				parDatum.Value = datum.Date;
				oleDbCommand.ExecuteNonQuery();
			}

			// Builds an SQL condition for weekdays with target hours above zero; i follows .NET
			// day order, 0 Sunday to 6 Saturday, through getSollsdtName.
			StringBuilder sollstundenBuilder = new StringBuilder();
			for (int i = 0; i < 7; i++) {
				var sollstundenName = getSollsdtName(i);
				double vz = 0;
				if (mitarbeiter.Rows.Count > 0) {
					vz = (double)mitarbeiter.Rows[0][sollstundenName];
				}

				if (vz > 0) {
					if (sollstundenBuilder.Length > 0) {
						sollstundenBuilder.Append(" or ");
					}
					var d = i;
					// Sunday (0) becomes 7 while Monday to Saturday keep 1 to 6, which assumes
					// datepart(dw) counts Monday as 1. Monday to Friday with 8 hours each gives
					// (datepart(dw, Datum1)=1 or … or datepart(dw, Datum1)=5).
					if (d == 0) {
						d = 7;
					}
					sollstundenBuilder.Append("datepart(dw, Datum1)=" + d);
				}
			}
			if (sollstundenBuilder.Length > 0) {
				sollstundenBuilder.Insert(0, "(");
				sollstundenBuilder.Append(")");
			} else {
				// With no working weekday the condition is 0=1, so only days with booked hours or
				// a GBTagestamm target row remain.
				sollstundenBuilder.Append("0=1");
			}

			// Main data: hours and breaks per day and label, excluding activity type 5.
			var table = CreateTableTätigkeiten(showKurzname, sollstundenBuilder);

			// Per-day sums of allowances and expenses from GBTagestamm for the listed days,
			// ordered by date; addZusatzToTable walks these rows in step with the days and relies
			// on that order.
			string sql22 = @"
select Datum,
	sum( isnull(TGsteuerfrei,0)) as 'Tagegeld frei',
	sum(isnull(TGsteuerpflichtig,0)) as 'Tagegeld stpf', 
	sum(isnull(Zulage1,0)) as 'Zulage 1',
	sum(isnull(Zulage2,0)) as 'Zulage 2',
	sum(isnull(Zulage3,0)) as 'Zulage 3',
	sum(isnull(Auslagen,0)) as 'Auslagen'		
from GBTagestamm 
inner join #Stundennachweis on GBTagestamm.Datum = Datum1 and GBTagestamm.#Mitarbeiter=mitarbeiterID 
group by Datum
order by Datum
";
			var tagestammTable = new DataTable();
			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql22)) {
				adapter.Fill(tagestammTable);
			}

			// Second pass with only activity type 5; the total row of its pivot becomes the DIFF
			// line in addZusatzToTable.
			var table2 = CreateTableTätigkeiten(showKurzname, sollstundenBuilder, true);
			table2.PrimaryKey = Array.Empty<DataColumn>();

			table2 = createPivotTable("Stundennachweis", table2.Columns["Auftrag/Tätigkeit"], table2.Columns["Datum"], new[] { table2.Columns["Stunden"] }, true, true, false);
			// The last pivot row is the total row; it is relabelled here and later used as
			// gesamtDiffRow.
			table2.Rows[table2.Rows.Count - 1][0] = ml.ml_string(4796, "Summe - DIFF");

			string sql4 = "drop table #Stundennachweis;";
			// All temp-table queries are done at this point; AddFeiertage below works only on the
			// in-memory table.
			GBDB.Instance.CreateCommand(sql4).ExecuteNonQuery();

			// Holidays are added before pivoting so that their target hours count in the day and
			// total sums.
			AddFeiertage(table, endeTämmerung, enddatum);

			// table4 sums hours and table3 sums breaks over the same rows, so both have the same
			// day columns, and the last row of each is its total.
			DataTable table4 = createPivotTable("Stundennachweis", table.Columns["Auftrag/Tätigkeit"], table.Columns["Datum"], new DataColumn[] { table.Columns["Stunden"] }, true, true, false);
			DataTable table3 = createPivotTable("Stundennachweis", table.Columns["Auftrag/Tätigkeit"], table.Columns["Datum"], new DataColumn[] { table.Columns["Pause"] }, true, true, false);

			// The overall total row stays in table4: a copy goes into tableGesamt, and the
			// original feeds the plus/minus row and the Stunden box.
			DataRow gesamtsummeRow = table4.Rows[table4.Rows.Count - 1];
			gesamtsummeRow[0] = ml.ml_string(1831, "Summe - Gesamt");

			// Splits rows by _IsTätigkeit: 0 (an order number exists) goes to table5, anything
			// else to table6, so each block gets its own subtotal. Holiday rows added by
			// AddFeiertage land in table6.
			var table5 = table.Clone();
			var table6 = table.Clone();
			foreach (DataRow row in table.Rows) {
				if (row["_IsTätigkeit"].Equals(0)) {
					table5.ImportRow(row);
				} else {
					table6.ImportRow(row);
				}
			}
			table6 = createPivotTable("Stundennachweis", table6.Columns["Auftrag/Tätigkeit"], table6.Columns["Datum"], new DataColumn[] { table6.Columns["Stunden"] }, true, true, false);
			// Days without bookings produce rows with an empty label; once pivoted they form one
			// '' row, which is removed here. The last row, the total, is skipped.
			for (int i = 0; i < table6.Rows.Count - 1; i++) {
				var row = table6.Rows[i];
				if (string.Empty.Equals(row[0])) {
					row.Delete();
					break;
				}
			}
			// Commits the delete so the row is gone before the last row is relabelled and the rows
			// are imported.
			table6.AcceptChanges();

			table6.Rows[table6.Rows.Count - 1][0] = ml.ml_string(1832, "Summe - sonstige");

			table5 = createPivotTable("Stundennachweis", table5.Columns["Auftrag/Tätigkeit"], table5.Columns["Datum"], new DataColumn[] { table5.Columns["Stunden"] }, true, true, false);
			table5.Rows[table5.Rows.Count - 1][0] = ml.ml_string(4796, "Summe - Aufträge");

			// Drops the column styles of the previous result before the new table is bound.
			if (FSet != null) {
				FSet.ReleaseSpalten();
			}
			Grid.TableStyles.Clear();

			// tableGesamt takes table4's columns, which span every day present. Rows from table5
			// and table6 are copied by column name, days they lack stay empty, and no key
			// constraint applies to the imported rows.
			var tableGesamt = table4.Clone();
			tableGesamt.PrimaryKey = Array.Empty<DataColumn>();
			foreach (DataRow row in table5.Rows) {
				tableGesamt.ImportRow(row);
			}
			foreach (DataRow row in table6.Rows) {
				tableGesamt.ImportRow(row);
			}
			// Row order: the order rows and their total, the other rows and their total, then the
			// overall total; addZusatzToTable appends the derived rows after these.
			tableGesamt.ImportRow(gesamtsummeRow);
			summenSpaltenList.Clear();
			summenSpaltenList.Add(tableGesamt.Columns["Summe"]);
			ds = new DataSet();
			ds.Tables.Add(tableGesamt);
			// Binding happens before addZusatzToTable, so the derived rows are added to the table
			// already bound to the grid.
			setDataSource(tableGesamt);

			DataColumn summenSpalte = tableGesamt.Columns["Summe"];
			DataRow pausenGesamtRow = table3.Rows[table3.Rows.Count - 1];

			// Empty day columns are removed only after addZusatzToTable, so its per-day column
			// lookups still find every day.
			addZusatzToTable(tableGesamt, tagestammTable, table2, monat, gesamtsummeRow, summenSpalte, pausenGesamtRow);
			LeereSpaltenEntfernen(tableGesamt);

			Grid.AutoSizeColumns();
			// Sorts the grid view by the label column.
			Grid.Sort(Grid.TableStyles[0].GridColumnStyles[0], SortOrder.Ascending);
			// The header boxes read from the finished table; GetSumme gives 0 when a derived row
			// was left out for having no nonzero value.
			Stunden.Value = (double)gesamtsummeRow["Summe"]; // zeigt unter Summe die Summe an
			Sollstunden.Value = GetSumme(tableGesamt, ml.ml_string(1656, "Sollstunden"));
			MehrMinderStunden.Value = GetSumme(tableGesamt, ml.ml_string(1833, "+/- Stunden"));
		}

		/// <summary>
		/// Removes day columns whose cells are all empty or zero, such as a weekend without
		/// bookings; columns whose names are not numbers, such as Summe, are kept.
		/// </summary>
		private void LeereSpaltenEntfernen(DataTable table)
		{
			List<DataColumn> finalList = GetEmptyColumnList(table);

			RemoveColumnsFromTable(table, finalList);
		}

		private void RemoveColumnsFromTable(DataTable table, List<DataColumn> removeColumnList)
		{
			foreach (var cs in removeColumnList) {
				table.Columns.Remove(cs);
			}
		}

		private List<DataColumn> GetEmptyColumnList(DataTable table)
		{
			List<DataColumn> emptyColumnList = new List<DataColumn>();
			foreach (DataColumn col in table.Columns) {
				// Only columns named by a whole number, the day columns, can be removed.
				if (int.TryParse(col.ColumnName, out _) && IsEmptyColumn(table, col)) {
					emptyColumnList.Add(col);
				}
			}

			return emptyColumnList;
		}

		private bool IsEmptyColumn(DataTable table, DataColumn column)
		{
			var emptyColumn = true;
			foreach (var row in table.Rows) {
				if (!IsEmptyCell(((DataRow)row)[column])) {
					emptyColumn = false;
					break;
				}
			}
			return emptyColumn;
		}

		private bool IsEmptyCell(object cellValue)
		{
			// Empty means DBNull or a boxed float or double zero; a boxed integer zero or any
			// other value counts as filled.
			return cellValue is DBNull || cellValue.Equals(0f) || cellValue.Equals(0d);
		}

		/// <summary>
		/// Overtime balance: the stored Überstundensaldo plus the booked hours minus the target
		/// hours since the last evaluation. The two repository calls run first, so anything they
		/// write is already in the tables the query sums.
		/// </summary>
		private double GetÜberstunden()
		{
			int mitarbeiterId = (int)Mitarbeiter.SelectedValue;
			tagestammRepository.AddFehlendeTagestammVergangenheit(mitarbeiterId);
			tagestammRepository.AddFeiertage(mitarbeiterId, DateTime.Now);

			// @enddate is tomorrow when the employee has a counted booking today, else today, both
			// in Central European time, so today counts only once it is booked. @start_date is the
			// day after ausgewertetBis, or the entry date when ausgewertetBis is earlier or null.
			// Saldo 10, actual 160 and target 168 give 2.
			string sql = $@"
DECLARE @mitarbeiter_id int = {mitarbeiterId};
DECLARE @start_date Date;
DECLARE @soll float;
DECLARE @ist float;
DECLARE @rest_stunden float;
DECLARE @enddate DATE;

SELECT TOP 1 @enddate=Datum
FROM(
	Select
		cast(dateadd(d,1, GBTagezeile.Datum) as date) Datum
	FROM GBTagezeile
	{GetFilterForAbzurechnendeStunden("GBTagezeile")}
	where GBTagezeile.#Mitarbeiter=@mitarbeiter_id and cast(GBTagezeile.datum as date)=cast(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as date)

	union 

	SELECT cast(CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') as date)
) a
order by datum desc;

--select @enddate;

select

	@start_date=DATEADD(dd, 1,
		case when ausgewertetBis >= Firmeneintritt
			then ausgewertetBis
			else dateadd(d,-1,Firmeneintritt)
		end
	),

	@rest_stunden=GBMitarbeiter.Überstundensaldo

from GBMitarbeiter 
WHERE ID=@mitarbeiter_id;

SELECT @ist=sum(GBTagezeile._Ist#Dauer)
FROM GBTagezeile 
{GetFilterForAbzurechnendeStunden("GBTagezeile")}
WHERE GBTagezeile.#Mitarbeiter=@mitarbeiter_id and GBTagezeile.datum >= @start_date and GBTagezeile.datum < @enddate

SELECT @soll=sum(GBTagestamm.Sollstunden)
from GBTagestamm
where GBTagestamm.#Mitarbeiter=@mitarbeiter_id AND GBTagestamm.Datum >= @start_date AND GBTagestamm.Datum < @enddate;

--SELECT @soll Soll, @rest_stunden Rest, @ist Ist, @start_date Start, @enddate Ende

SELECT coalesce(@rest_stunden,0) + coalesce(@ist,0)-coalesce( @soll,0);

";

			// Returns the single value of the final SELECT, where coalesce turns missing sums into
			// 0.
			return GBDB.Instance.ExecuteScalar<double>(sql);
		}

		/// <summary>
		/// Returns one row per day, label and _IsTätigkeit with summed hours and breaks; Datum is
		/// the day of the month as an integer, which AddFeiertage compares with date.Day. The label
		/// is the order number, with '+' and Abschnitt when present, else the activity type's Name
		/// or Kurzname. onlyDIFF switches the type filter from excluding type 5 to keeping only
		/// type 5.
		/// </summary>
		private DataTable CreateTableTätigkeiten(bool showKurzname, StringBuilder sollstundenBuilder, bool onlyDIFF=false)
		{
			string sql = $@"
select isnull([Auftrag/Tätigkeit],'') [Auftrag/Tätigkeit]
	, Day(a.Datum1) as Datum
	, sum( isnull(_ist#Dauer,0) ) Stunden
	, sum( isnull(Pause,0)) Pause
	, _IsTätigkeit
from (
	select isnull(Nummer + ISNULL('+' + CAST(Abschnitt  AS NVARCHAR(256)),'')
		, GBTätigkeitsart.{(showKurzname ? "Kurzname" : "Name")}) [Auftrag/Tätigkeit]
		, Datum1
		, _ist#Dauer
		, Pause
		,	case when Nummer is null then 1 else 0 end as _IsTätigkeit
	from #Stundennachweis
	left outer join GBTagezeile on Datum1=GBTagezeile.Datum and GBTagezeile.#mitarbeiter=mitarbeiterID
		and #Tätigkeitsart {(onlyDIFF ? "=" : "<>")}5
		and #Tätigkeitsart in (select ID from GBTätigkeitsart
			where {FilterForNoInfo("GBTätigkeitsart")}
			OR
			{InfoColumn} is NULL)
	left {GetJoinForAbzurechnendeStunden("GBTagezeile")}
	left outer join GBTagestamm on Datum1=GBTagestamm.Datum and GBTagestamm.#mitarbeiter=mitarbeiterID 
	left outer join GBAuftrag on GBTagezeile.#Auftrag=GBAuftrag.ID
	left outer join GBTätigkeitsart on GBTätigkeitsart.ID=GBTagezeile.#Tätigkeitsart 
	where year(Datum1)={monat.Date.Year}
			and month(Datum1)={monat.Date.Month}
			and ({sollstundenBuilder.ToString()} or GBTagezeile._ist#Dauer >0 OR GBTagestamm.Sollstunden IS NOT NULL)
) a
group by _IsTätigkeit,a.Datum1, [Auftrag/Tätigkeit] 
order by a.Datum1,[Auftrag/Tätigkeit]
";
			var table = new DataTable();
			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql)) {
				adapter.Fill(table);
			}

			return table;
		}

		/// <summary>
		/// PrevNext überschreiben, um für Monat jeweils einen Monat vor oder zurück zu springen
		/// </summary>
		/// <param name="rückwärts"></param>
		protected override void OnPrevNext (bool rückwärts)
		{
			// Inside the month picker the arrows move by whole months. Reducing to the 1st first
			// keeps AddMonths from clamping, so the 31st steps cleanly to the neighbouring month.
			if (Monat.Focused) {
				DateTime neuDatum = (DateTime)Monat.Value;
				neuDatum = new DateTime(neuDatum.Date.Year, neuDatum.Date.Month, 1);
				
				neuDatum = neuDatum.AddMonths(rückwärts ? -1 : 1);
				Monat.Value = neuDatum;
			} else {
				// Outside the picker the arrows step to the previous or next employee, unless the
				// combo is read-only.
				if (!Mitarbeiter.ReadOnly) {
					Mitarbeiter.PrevNextItem(rückwärts);
				}
			}
		}


		/// <summary>
		/// Summenspalte und zusätzliche Zeilen für Nachtarbeit, Tagegeld und Auslagen, Pausenstunden und Überstunden hinzufügen
		/// </summary>
		/// <param name="stundennachweisTable"></param>
		/// <param name="stammdatenTable"></param>
		/// <param name="diffTable"></param>
		/// <param name="monat"></param>
		/// <param name="gesamtRow"></param>
		/// <param name="summenSpalte"></param>
		/// <param name="pausenRow"></param>
		private void addZusatzToTable(DataTable stundennachweisTable, DataTable stammdatenTable, DataTable diffTable, DateTime monat, DataRow gesamtRow, DataColumn summenSpalte, DataRow pausenRow)
		{

			// The derived rows are created detached; they join the table only through addRow2Table
			// at the end.
			DataRow sollstdRow = stundennachweisTable.NewRow();
			DataRow plusMinusRow = stundennachweisTable.NewRow();
			DataRow tgFreiRow = stundennachweisTable.NewRow();
			DataRow tgStpfRow = stundennachweisTable.NewRow();
			DataRow zulage1Row = stundennachweisTable.NewRow();
			DataRow zulage2Row = stundennachweisTable.NewRow();
			DataRow zulage3Row = stundennachweisTable.NewRow();
			DataRow auslagenRow = stundennachweisTable.NewRow();
			DataRow diffRow = stundennachweisTable.NewRow();
			DataRow pausenRow2 = stundennachweisTable.NewRow();
			// Running totals per derived row, keyed by the row object itself, since DataRow
			// compares by reference. They are filled while walking the days and written to the
			// Summe column at the end.
			var hashTable = new Hashtable();
			hashTable.Add(sollstdRow, 0.0);
			hashTable.Add(plusMinusRow, 0.0);
			hashTable.Add(tgFreiRow, 0.0);
			hashTable.Add(tgStpfRow, 0.0);
			hashTable.Add(zulage1Row, 0.0);
			hashTable.Add(zulage2Row, 0.0);
			hashTable.Add(zulage3Row, 0.0);
			hashTable.Add(auslagenRow, 0.0);
			hashTable.Add(diffRow, 0.0);
			hashTable.Add(pausenRow2, 0.0);


			int j = 0;
			// The DIFF total is the last row of diffTable, or null when that pivot has no rows.
			DataRow gesamtDiffRow = diffTable.Rows.Count > 0 ? diffTable.Rows[diffTable.Rows.Count - 1] : null;

			// Stored target hours per date for the whole month, from the first to the last day
			// inclusive; days without a row fall back to the weekday columns of the employee row.
			string sqlTagestamm = $@"
SELECT Sollstunden,Datum From gbtagestamm WHERE #mitarbeiter=? AND Datum BETWEEN ? AND ?;";

			DataTable tagestammTable = new DataTable();

			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sqlTagestamm)) {
				adapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(Mitarbeiter.SelectedValue));
				adapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(new DateTime(monat.Year, monat.Month, 1)));
				adapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(new DateTime(monat.Year, monat.Month, 1).AddMonths(1).AddDays(-1)));

				adapter.Fill(tagestammTable);
			}

			// Walks every day of the month; days without a column in stundennachweisTable are
			// skipped.
			for (DateTime tag = monat; tag.Month == monat.Month; tag = tag.AddDays(1)) {
				int spalte // wenn Tag in Tabelle dann
					= stundennachweisTable.Columns.IndexOf(tag.Day.ToString());
				// Target hours come from GBTagestamm when present, else from SollStd_<weekday>.
				// Plus/minus is the day's total minus that target, so 9.5 booked against 8 target
				// gives 1.5.
				if (spalte != -1) {
					int pausenSpalte = pausenRow.Table.Columns.IndexOf(tag.Day.ToString());
					var tableRows = tagestammTable.Select("Datum='" + tag.ToString() + "'");

					// Sollstunden
					if (tableRows.Length > 0) {
						sollstdRow[spalte] = tableRows[0]["Sollstunden"];
					} else {
						var sollstundenName = getSollsdtName((int)tag.DayOfWeek);
						sollstdRow[spalte] = mitarbeiter.Rows[0][sollstundenName];
					}

					// +/-
					plusMinusRow[spalte] = (double)gesamtRow[spalte] - (double)sollstdRow[spalte];

					// Pausenrow
					pausenRow2[spalte] = pausenRow[pausenSpalte];

					// DIFF
					var columnIndex = diffTable.Columns.IndexOf(tag.Day.ToString());
					// DIFF values are copied only when diffTable has that day and the cell holds a
					// double; other days stay empty.
					if (columnIndex > -1 && gesamtDiffRow != null && gesamtDiffRow[columnIndex] is double) {
						diffRow[spalte] = gesamtDiffRow[columnIndex];

						hashTable[diffRow] = (double)hashTable[diffRow] + (double)gesamtDiffRow[columnIndex];
					}

					// Summen für Zeilen in Hashtable
					hashTable[sollstdRow] = (double)hashTable[sollstdRow] + (double)sollstdRow[spalte];
					// The target, plus/minus and break totals grow on every day that has a column.
					hashTable[plusMinusRow] = (double)hashTable[plusMinusRow] + (double)plusMinusRow[spalte];
					hashTable[pausenRow2] = (double)hashTable[pausenRow2] + (double)pausenRow2[spalte];

					// j moves through stammdatenTable only when its row matches the day; because
					// both go in date order, each allowance row is used once.
					if (stammdatenTable.Rows.Count > 0 && stammdatenTable.Rows.Count > j) {
						DataRow row = stammdatenTable.Rows[j];
						if (((DateTime)row["Datum"]).Date == tag) {
							// Tagegeld frei
							tgFreiRow[spalte] = row["Tagegeld frei"];

							// Tagegeld stpfl
							tgStpfRow[spalte] = row["Tagegeld stpf"];

							zulage1Row[spalte] = row["Zulage 1"];
							zulage2Row[spalte] = row["Zulage 2"];
							zulage3Row[spalte] = row["Zulage 3"];

							// Auslagen
							auslagenRow[spalte] = row["Auslagen"];

							// Allowance and expense totals grow only on days that matched a
							// GBTagestamm row.
							hashTable[tgFreiRow] = (double)hashTable[tgFreiRow] + (double)tgFreiRow[spalte];
							hashTable[tgStpfRow] = (double)hashTable[tgStpfRow] + (double)tgStpfRow[spalte];
							hashTable[zulage1Row] = (double)hashTable[zulage1Row] + (double)zulage1Row[spalte];
							hashTable[zulage2Row] = (double)hashTable[zulage2Row] + (double)zulage2Row[spalte];
							hashTable[zulage3Row] = (double)hashTable[zulage3Row] + (double)zulage3Row[spalte];
							hashTable[auslagenRow] = (double)hashTable[auslagenRow] + (double)auslagenRow[spalte];

							j++;
						}
					}
				}
			}

			// One-row input for PersonalKalkulator, holding the employee's dates and two
			// zero-filled result columns, Nachtarbeit and Sonn-/Feiertagsstunden.
			DataTable turboTable = new DataTable();
			string sqlMonthYear = $@"
select ID #Mitarbeiter, Firmeneintritt _Firmeneintritt, Firmenaustritt _Firmenaustritt, gesperrt _gesperrt, AusgewertetBis _AusgewertetBis, 0e1 Nachtarbeit, 0e1 [Sonn-/Feiertagsstunden]
from GBMitarbeiter
where ID={Mitarbeiter.SelectedValue}";
			using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sqlMonthYear)) {
				adapter.Fill(turboTable);
			}

			// ReadOnly is cleared so that the two result columns can be written.
			turboTable.Columns["Nachtarbeit"].ReadOnly = false;
			turboTable.Columns["Sonn-/Feiertagsstunden"].ReadOnly = false;
			PersonalKalkulator pk = new PersonalKalkulator();
			// The result has Datum, Nachtarbeit and Sonn-/Feiertagsstunden per row for the month;
			// several rows for one day are added together below.
			var zuschussStundenTable = pk.CalcZuschussStunden(turboTable, monat, monat.AddMonths(1), true);

			DataRow nachtarbeitRow = stundennachweisTable.NewRow();
			DataRow sonnFeiertagArbeitRow = stundennachweisTable.NewRow();
			double nachtStundenSumme = 0;
			double sonnFeiertagStundenSumme = 0;
			foreach (DataRow row in zuschussStundenTable.Rows) {
				DateTime datum = (DateTime)row["Datum"];
				int spalte
					= stundennachweisTable.Columns.IndexOf(datum.Day.ToString());
				// spalte > 0 skips column 0, the label column, and days missing from the grid, for
				// which spalte is -1.
				if (spalte > 0) {
					if (nachtarbeitRow[spalte] is DBNull) {
						nachtarbeitRow[spalte] = 0;
					}
					if (sonnFeiertagArbeitRow[spalte] is DBNull) {
						sonnFeiertagArbeitRow[spalte] = 0;
					}
					nachtarbeitRow[spalte] = (double)nachtarbeitRow[spalte] + (double)row["Nachtarbeit"];
					sonnFeiertagArbeitRow[spalte] = (double)sonnFeiertagArbeitRow[spalte] + (double)row["Sonn-/Feiertagsstunden"];
					nachtStundenSumme += (double)row["Nachtarbeit"];
					sonnFeiertagStundenSumme += (double)row["Sonn-/Feiertagsstunden"];
				}
			}

			// Sondernamen einfügen
			sollstdRow[0] = ml.ml_string(1656, "Sollstunden");
			// Labels go in column 0; GetSumme later finds the Sollstunden and +/- rows by these
			// same localized texts.
			plusMinusRow[0] = ml.ml_string(1833, "+/- Stunden");
			nachtarbeitRow[0] = ml.ml_string(1678, "Nachtarbeit");
			sonnFeiertagArbeitRow[0] = ml.ml_string(1834, "Sonn-/Feiertagsarbeit");
			tgFreiRow[0] = ml.ml_string(1835, "Tagegeld frei");
			tgStpfRow[0] = ml.ml_string(1836, "Tagegeld stpf");
			zulage1Row[0] = ml.ml_string(4797, "Zulage 1");
			zulage2Row[0] = ml.ml_string(4798, "Zulage 2");
			zulage3Row[0] = ml.ml_string(4799, "Zulage 3");
			auslagenRow[0] = ml.ml_string(1553, "Auslagen");
			pausenRow2[0] = "Pausenstunden";

			// The DIFF row takes its label from the relabelled total row of diffTable.
			diffRow[0] = gesamtDiffRow[0];

			// Rows are appended in this fixed order below the pivot rows, each only if one of its
			// cells holds a nonzero double; at this point only the day cells are filled.
			addRow2Table(sollstdRow, stundennachweisTable);
			addRow2Table(plusMinusRow, stundennachweisTable);
			addRow2Table(nachtarbeitRow, stundennachweisTable);
			addRow2Table(sonnFeiertagArbeitRow, stundennachweisTable);
			addRow2Table(tgFreiRow, stundennachweisTable);
			addRow2Table(tgStpfRow, stundennachweisTable);
			addRow2Table(zulage1Row, stundennachweisTable);
			addRow2Table(zulage2Row, stundennachweisTable);
			addRow2Table(zulage3Row, stundennachweisTable);
			addRow2Table(auslagenRow, stundennachweisTable);
			addRow2Table(pausenRow2, stundennachweisTable);
			addRow2Table(diffRow, stundennachweisTable);

			// Sets the SummenSpaltenName flag on each derived row after adding; rows that
			// addRow2Table skipped are still changed, but they stay detached.
			nachtarbeitRow[SummenSpaltenName] = true;
			sonnFeiertagArbeitRow[SummenSpaltenName] = true;
			sollstdRow[SummenSpaltenName] = true;
			plusMinusRow[SummenSpaltenName] = true;
			tgFreiRow[SummenSpaltenName] = true;
			tgStpfRow[SummenSpaltenName] = true;
			zulage1Row[SummenSpaltenName] = true;
			zulage2Row[SummenSpaltenName] = true;
			zulage3Row[SummenSpaltenName] = true;
			auslagenRow[SummenSpaltenName] = true;
			pausenRow2[SummenSpaltenName] = true;
			diffRow[SummenSpaltenName] = true;

			// Night and Sunday/holiday totals come from the local sums, the other rows from the
			// hashtable, and DIFF from the Summe cell of the DIFF total row.
			nachtarbeitRow[summenSpalte] = nachtStundenSumme;
			sonnFeiertagArbeitRow[summenSpalte] = sonnFeiertagStundenSumme;
			sollstdRow[summenSpalte] = hashTable[sollstdRow];
			plusMinusRow[summenSpalte] = hashTable[plusMinusRow];
			tgFreiRow[summenSpalte] = hashTable[tgFreiRow];
			tgStpfRow[summenSpalte] = hashTable[tgStpfRow];
			zulage1Row[summenSpalte] = hashTable[zulage1Row];
			zulage2Row[summenSpalte] = hashTable[zulage2Row];
			zulage3Row[summenSpalte] = hashTable[zulage3Row];
			auslagenRow[summenSpalte] = hashTable[auslagenRow];
			pausenRow2[summenSpalte] = hashTable[pausenRow2];
			diffRow[summenSpalte] = gesamtDiffRow[summenSpalte.ColumnName];


		}

		/// <summary>
		/// Appends the row only when at least one cell is a nonzero double, and leererWert is true
		/// in that case. A Zulage 1 row whose days are all empty or 0 is dropped.
		/// </summary>
		private void addRow2Table(DataRow row, DataTable table)
		{
			var leererWert = false;
			for (int i = 0; i < table.Columns.Count; i++) {
				var val = row[i];
				if (val is double && (double)val != 0) {
					leererWert = true;
					break;
				}
			}
			if (leererWert) {
				table.Rows.Add(row);
			}
		}

		/// <summary>
		/// Namen der jeweiligen Sollstunden-Spalte holen
		/// </summary>
		/// <param name="dayOfWeek"></param>
		/// <returns></returns>
		private string getSollsdtName(int dayOfWeek)
		{
			// Uses the fixed German abbreviated day names, where index 0 is Sunday, so 0 gives
			// SollStd_So and 1 gives SollStd_Mo whatever the user's culture.
			string tag = new CultureInfo("de-de").DateTimeFormat.AbbreviatedDayNames[dayOfWeek];
			var sollstundenName = "SollStd_" + tag;
			return sollstundenName;
		}

		/// <summary>
		/// Inserts a holiday row for each holiday in [von, bis) within the month whose weekday has
		/// target hours and which has no row yet. The row gets those hours as Stunden and the name
		/// of activity type 4 as its label.
		/// </summary>
		private void AddFeiertage(DataTable table, DateTime von, DateTime bis)
		{
			var sap2014BezeichnerFilter = true;
			var showKurzname = GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart");
			string sql = "select " + (showKurzname ? "Kurzname" : "Name") + " from GBTätigkeitsart where ID=?"; //id=4 ist Feiertag
			// The label is looked up once, as Name or Kurzname depending on the setting.
			string tagName = GBDB.Instance.ExecuteScalar<string>(sql, 4);

			for (DateTime date = von; date.Month == monat.Date.Month && date < bis; date = date.AddDays(1)) {
				var feiertage = GEObüroMain.GBEinstellungen.Feiertage;
				if (IsDatumFeiertag(feiertage, date)) {
					var sollstundenName = getSollsdtName((int)date.DayOfWeek);
					var sollstunden = 0d;
					if (mitarbeiter.Rows.Count > 0) {
						sollstunden = (double)mitarbeiter.Rows[0][sollstundenName];
					}

					// Holidays on days without target hours add nothing, for example a Sunday with
					// SollStd_So 0.
					if (sollstunden != 0) {
						var vorhanden = false;
						int i;
						// The table is ordered by day, so the scan stops at the first later day
						// and i ends as the insert position; any row on the same day sets
						// vorhanden. With rows for days 2 and 5, a holiday on day 3 is inserted at
						// index 1.
						for (i = 0; i < table.Rows.Count; i++) {
							var tableDate = (int)table.Rows[i]["Datum"];
							if (tableDate >= date.Day) {
								if (tableDate > date.Day) {
									break;
								}
								vorhanden |= sap2014BezeichnerFilter;
							}
						}

						if (!vorhanden) {
							var row = table.NewRow();
							row["Datum"] = date.Day;
							row["Auftrag/Tätigkeit"] = tagName;
							row["Stunden"] = sollstunden;
							// A nonzero _IsTätigkeit sends the row to the others block in
							// SetSelect, and Pause 0 leaves the break sums unchanged.
							row["_IsTätigkeit"] = true;
							row["Pause"] = 0;
							table.Rows.InsertAt(row, i);
						}
					}
				}
			}
			// Commits the inserts before the table is pivoted.
			table.AcceptChanges();
		}

		/// <summary>
		/// CreateColumnStyle überschreiben, um Click-Eventprocessing für Tagebuch aufzurufen
		/// </summary>
		/// <param name="c">DataColumn.</param>
		/// <param name="cs">CustomDataGridColumnStyle.</param>
		/// <returns>CustomDataGridColumnStyle.</returns>
		protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
		{
			// Day columns get the diary click handler and the hand cursor, and the label column
			// gets BeforePaint colouring; Summe and columns starting with _ get neither.
			cs = base.CreateColumnStyle(c, cs);

			if (c.ColumnName != "Auftrag/Tätigkeit" &&
				c.ColumnName != "Summe" &&
				!c.ColumnName.StartsWith("_"))
			{
				cs.Control.Click += new EventHandler(tagebuchAufrufen_Click);
				AddHandCursorColumn(c.ColumnName);
			}

			if (c.ColumnName == "Auftrag/Tätigkeit") {
				cs.BeforePaint += Stundennachweis_BeforePaint;
			}

			return cs;
		}

		/// <summary>
		/// Handler für Click-Event in Datagrid: öffnet das Tagebuch für den angeklickten Tag
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">EventArgs.</param>
		protected void tagebuchAufrufen_Click(object sender, EventArgs e)
		{
			// Finds the clicked column by its control and builds the date from Monat's year and
			// month and the header text, which holds the plain day number outside WriteReport, so
			// header 14 gives the 14th. It then asks OnSelected for the diary view and loads it
			// for the employee and that date.
			var ctrl = sender as Control;
			CustomDataGridColumnStyle columnStyle = null;
			foreach (CustomDataGridColumnStyle ccs in Grid.TableStyles[0].GridColumnStyles) {
				if (ccs.Control == ctrl) {
					columnStyle = ccs;
					break;
				}
			}
			// Acts only when the grid's current item is a data row.
			if (DataGrid.CurrencyManager.Current is DataRowView) {
				DateTime m = (DateTime)Monat.Value;
				var c = new DateTime(m.Year, m.Month, Convert.ToInt32(columnStyle.HeaderText));
				var gBTagebuch = OnSelected(new SelectEventArgs("Tagebuch", null));
				if (gBTagebuch != null) {
					((GBTagebuch)gBTagebuch.ObjektControl).ViewModel.Load(Mitarbeiter.SelectedValue as int?, c);
				}
			}
		}


		private void Mitarbeiter_SelectedIndexChanged (object sender, EventArgs e)
		{
			// SetSelect does not reset the header boxes when it returns early, so they are cleared
			// here for index 0.
			if (Mitarbeiter.SelectedIndex == 0) {
				Stunden.Text = string.Empty;
				Sollstunden.Text = string.Empty;
				MehrMinderStunden.Text = string.Empty;
			}
			Requery();
		}

		private void Monat_ValueChanged (object sender, EventArgs e)
		{
			Requery();
		}

		private void Stundennachweis_BeforePaint (CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
		{
			// Labels with '+' hold an order number and a section. When the part after the last '+'
			// has no letter, the row label is painted red: 100+3 is red, 100+A is not.
			string value = (e.Row as DataRowView).Row["Auftrag/Tätigkeit"].ToString();
			if (value.Contains("+")) {
				var splits = value.Split('+');
				value = splits[splits.Length - 1];
				bool buchstaben = true;
				foreach (char c in value) {
					if (char.IsLetter(c)) {
						buchstaben = false;
					}
				}
				if (buchstaben) {
					e.ForeBrush = Brushes.Red;
				}
			}
		}

		/// <summary>
		/// Wenn im Monat gedruckt wird, jeden Mitarbeiter drucken.
		/// Print überschreiben, um Druck von allen Einträgen zu ermöglichen
		/// </summary>
		/// <param name="voransicht">Schalter, ob Begrenzung auf ein Element.</param>
		protected override void DoPrint (bool voransicht)
		{
			// With index 0, each employee from index 1 on is selected in turn. The selection
			// change runs Requery, and the recursive call then takes the single-employee branch;
			// index 0 is restored at the end.
			if (Mitarbeiter.SelectedIndex != 0) { // ein Mitarbeiter -> normal drucken
				base.DoPrint(voransicht);
			} else {  // Alle -> jeden Mitarbeiter einzeln drucken
				for (int i = 1; i < Mitarbeiter.Items.Count; i++) {
					Mitarbeiter.SelectedIndex = i;
					DoPrint(voransicht);
				}
				Mitarbeiter.SelectedIndex = 0; // wieder alle anzeigen.
			}
		}


		/// <summary>
		/// Titel für den Report
		/// </summary>
		public override String getTitel ()
		{
			// Keeps the combo text after the first tab, then formats it with Personalnr from the
			// loaded employee row and Monat's text.
			string mn = Mitarbeiter.Text;
			string personalNr = mitarbeiter.Rows[0]["Personalnr"].ToString();
			int i = mn.IndexOf('\t');
			if (i >= 0) {
				mn = mn.Substring(i + 1);
			}

			return string.Format(ml.ml_string(2462, "Stundennachweis für {0} (Pers.-Nr. {1}), Monat {2}"), mn, personalNr, Monat.Text);
		}

		/// <summary>
		/// Report schreiben: Tagesspalten mit Wochentag, danach Summen und Unterschriftsfelder
		/// </summary>
		public override bool WriteReport (ReportWriter rp)
		{
			// For the report, day headers become weekday plus day, such as Mo<BR>3, and afterwards
			// they go back to the mapping name, because tagebuchAufrufen_Click reads the header as
			// a day number.
			DateTime m = (DateTime)Monat.Value;
			m = new DateTime(m.Year, m.Month, 1);
			foreach (DataGridColumnStyle ccs in Grid.TableStyles[0].GridColumnStyles) {
				if (IsHandCursorColumn(ccs.MappingName)) {
					int colNumber = Convert.ToInt32(ccs.MappingName);
					var d = new DateTime(m.Year, m.Month, colNumber);
					// The day names follow the application's current culture, cut to two
					// characters.
					string tag = Application.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)d.DayOfWeek];
					tag = tag.Substring(0, 2);
					ccs.HeaderText = tag + "<BR>" + colNumber;
				}
			}

			bool ok = base.WriteReport(rp);

			foreach (DataGridColumnStyle ccs in Grid.TableStyles[0].GridColumnStyles) {
				if (IsHandCursorColumn(ccs.MappingName)) {
					ccs.HeaderText = ccs.MappingName;
				}
			}

			// After the grid, a two-cell table holds the list of totals and the signature box.
			if (ok) {
				rp.Write("\n");
				// Spalten: Anzahl und Ausrichtung
				rp.OpenTag("table");
				rp.OpenTag("tr");
				rp.OpenTag("td");
				rp.OpenTag("table");
				rp.WriteColGroup(new[] { "align=\"left\"", "align=\"right\"" });
				rp.WritePaar(ml.ml_string(2463, "Gesamtstunden/Monat"), Stunden.Value);
				rp.WritePaar(ml.ml_string(2464, "Sollstunden/Monat"), Sollstunden.Value);
				rp.WritePaar(ml.ml_string(2465, "Mehr/Minderstunden"), MehrMinderStunden.Value);
				rp.WritePaar(ml.ml_string(2465, "Überstundensaldo"), gbDoubleTextBoxÜberstundensaldo.Value);
				// The previous-month lines appear only when ausgewertetBis is the day before this
				// month's first. They print the stored balance and the cumulative sum, rounded to
				// two places away from zero, so 1.125 gives 1.13.
				if (mitarbeiter.Rows[0]["ausgewertetBis"].Equals(m.Date.AddDays(-1))) {
					var value = (double)mitarbeiter.Rows[0]["Überstundensaldo"];
					rp.WritePaar(ml.ml_string(2466, "Mehr/Minderstunden Vormonat"), (Math.Round(value, 2, MidpointRounding.AwayFromZero)));
					rp.WritePaar(ml.ml_string(2467, "Mehr/Minderstunden kum."), (Math.Round(MehrMinderStunden.Value + value, 2, MidpointRounding.AwayFromZero)));
				}
				rp.CloseTag();
				rp.CloseTag();
				rp.OpenTag("td");
				rp.OpenTag("table");
				// The signature table markup comes from the localized strings.
				rp.Writer.Write(ml.ml_string(4800, "<tr><th>f. d. Richtigkeit</th><th width=\"150\">Mitarbeiter</th><th width=\"150\">Geschäftsführer</th></tr>"));
				rp.Writer.Write(ml.ml_string(4801, "<tr><th class=\"zeile\" height=\"65\">Unterschrift</th><td></td><td></td>"));
				rp.CloseTag();
				rp.CloseTag();
				rp.CloseTag();
				rp.CloseTag();
				rp.CloseTag();
			}

			return ok;
		}

		/// <summary>
		/// Finds the first row whose column 0 text equals the label and returns its Summe. It
		/// returns 0 when there is no such row, for example a plus/minus row dropped by
		/// addRow2Table.
		/// </summary>
		private double GetSumme(DataTable table, string columnName)
		{
			DataRow row = null;
			foreach (var item in table.Rows) {
				var r = (DataRow)item;
				if (r[0].ToString() == columnName) {
					row = r;
					break;
				}
			}
			if (row == null) {
				return 0;
			}
			return row.Field<double>("Summe");
		}

		private void comboMitarbeiter_DoubleClick(object sender, EventArgs e)
		{
			// -1 is passed when no employee is selected.
			string value = "-1";
			if (Mitarbeiter.SelectedValue != null) {
				value = Mitarbeiter.SelectedValue.ToString();
			}
			OnSelected(new SelectEventArgs(Mitarbeiter.Typ, value));
		}

		#endregion  // virtual-Implementierungen
	}
}
