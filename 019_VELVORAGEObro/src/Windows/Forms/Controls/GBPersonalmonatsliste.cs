/*
 * Windows Forms control that evaluates employees' time records for a period and shows them in
 * three grids: hours and costs per employee, both bound to one shared DataTable, and running
 * balances of leave, sickness and overtime. The start point is the earliest evaluated-up-to date
 * among active employees. Either only that cutoff is evaluated, or a range up to an end date, and
 * each change of end date or mode runs SetSelect again. SetSelect fills the hours table through
 * PersonalKalkulator first, because the balance rows are then computed from it, matched by
 * employee ID. Moving the current row in any grid moves the other grids and the calendar of worked
 * days to the same employee. SaveChanges calls OnDrucken, writes the balances back and runs
 * LohnExport inside one database transaction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NJFLib.Controls;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.Forms.Components;

using SelectEventArgs = VELVORA.Core.Forms.Controls.SelectEventArgs;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zusammenfassung für GBPersonalmonatsliste.
	/// </summary>
	public class GBPersonalmonatsliste : VELVORA.GEObüro.Windows.Forms.Controls.GBControl
	{
      private VELVORA.Core.Forms.Controls.GBSplitter splitter2;
      private GBLabel gbLabel3;
      private VELVORA.Core.Forms.GBPanel panel2;
      private GBGroupBox groupBox2;
      private VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalSaldenListe listeSalden;
      private GBGroupBox groupBox1;
      private GBMonthCalendar monthCalendar1;
      private VELVORA.Core.Forms.GBPanel panel1;
      private VELVORA.Core.Forms.GBDateTimePicker dateStart;
      private VELVORA.Core.Forms.GBDateTimePicker dateEnde;
      private GBGroupBox groupBox3;
      private System.Windows.Forms.TabControl tabControl1;
      private GBTabPage tabStunden;
      private GBTabPage tabKosten;
      private VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalStundenListe listeStunden;
      private VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalKostenListe listeKosten;
      private VELVORA.Core.Forms.Controls.GBRadioButton radioButton1;
      private VELVORA.Core.Forms.Controls.GBRadioButton radioButton2;
      private GBGroupBox groupBox4;
      private VELVORA.Core.Forms.Controls.GBCheckBox checkBox3;
      private VELVORA.Core.Forms.Controls.GBRadioButton radioAlles;
      private VELVORA.Core.Forms.Controls.GBRadioButton radioPersonal;
      private VELVORA.Core.Forms.Controls.GBRadioButton radioSalden;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shared base of the three grids: read-only, no new rows, narrow columns, and colouring
		/// for total and balance columns.
		/// </summary>
		public class Monatsliste : GBBasisListe
		{
			public Monatsliste() : base()
			{
				// Rows come only from queries and calculations, so the grid does not offer an
				// empty row for new input.
				this.DataGrid.AllowNew = false;
			}

			/// <summary>
			/// The base may return null, and subclasses return null on purpose to leave a column
			/// out of the grid, so the style is only changed when one exists.
			/// </summary>
			protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
			{
				cs = base.CreateColumnStyle (c, cs);

				if (cs != null)
				{
					cs.Width = 50;
					cs.ReadOnly = true;
					// Each created column style gets the same paint hook, so colouring depends
					// only on the column's mapping name.
					cs.BeforePaint += new VELVORA.Core.Forms.Components.DataGridBeforePaintEventHandler(cs_BeforePaint);
				}

				return cs;
			}

			private void cs_BeforePaint(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridBeforePaintEventArgs e)
			{
				DataRowView drv = e.Row as DataRowView;

                // Columns named Gesamt… (for example Gesamtstunden, Gesamtzulagen) are set apart
                // with the tooltip background.
                if (sender.MappingName.StartsWith("Gesamt"))
                {
                    e.BackBrush = SystemBrushes.Info;
                }
                // Sign colouring: a value of -3.5 paints red, 0 or 2 paints green, and an empty
                // (DBNull) cell counts as not negative and also paints green.
                if (sender.MappingName == "+/-" || sender.MappingName == "Überstundensaldo")
                {
                    object o = drv.Row[sender.MappingName];
                    if (!(o is DBNull) && Convert.ToDouble(o) < 0)
                    {
                        e.ForeBrush = Brushes.Red;
                    }
                    else
                    {
                        e.ForeBrush = Brushes.Green;
                    }
                }
			}
		}

        /// <summary>
        /// Hours tab: shows the hour columns of the shared table and hides the cost columns.
        /// </summary>
        public class PersonalStundenListe : GBPersonalmonatsliste.Monatsliste
        {
            public PersonalStundenListe() : base()
            {
                // Header texts are looked up through the ml_string table; the German text is the
                // fallback passed along with each ID.
                MappingHeaderTextHash.Add("#MITARBEITER", VELVORA.GEObüro.ML.ml.ml_string(1118, "Name"));
                MappingHeaderTextHash.Add("PERSONALNR", VELVORA.GEObüro.ML.ml.ml_string(2826, "Pers. Nr."));
                MappingHeaderTextHash.Add("FEHLENDE_ZETTEL", VELVORA.GEObüro.ML.ml.ml_string(2827, "fehlt"));
                MappingHeaderTextHash.Add("ZUSÄTZLICHE_ZETTEL", VELVORA.GEObüro.ML.ml.ml_string(2828, "zus."));
                MappingHeaderTextHash.Add("VERWALTUNG", VELVORA.GEObüro.ML.ml.ml_string(2829, "Verw."));
                MappingHeaderTextHash.Add("URLAUBSTAGE", VELVORA.GEObüro.ML.ml.ml_string(2548, "Urlaub (Tage)"));
                MappingHeaderTextHash.Add("SONDERURLAUB", VELVORA.GEObüro.ML.ml.ml_string(2830, "Sond.- url."));
                MappingHeaderTextHash.Add("KRANKHEIT", VELVORA.GEObüro.ML.ml.ml_string(1592, "Krank"));
                MappingHeaderTextHash.Add("KURZARBEIT", VELVORA.GEObüro.ML.ml.ml_string(1685, "Kurz- arbeit"));
                MappingHeaderTextHash.Add("FEIERTAGE", VELVORA.GEObüro.ML.ml.ml_string(1686, "Feiert."));
                MappingHeaderTextHash.Add("GESAMTSTUNDEN", VELVORA.GEObüro.ML.ml.ml_string(2002, "Gesamt"));
                MappingHeaderTextHash.Add("SOLLSTUNDEN", VELVORA.GEObüro.ML.ml.ml_string(1687, "Soll"));
                MappingHeaderTextHash.Add("NACHTARBEIT", VELVORA.GEObüro.ML.ml.ml_string(1817, "Nacht-Stunden"));
                MappingHeaderTextHash.Add("SONN-/FEIERTAGSSTUNDEN", VELVORA.GEObüro.ML.ml.ml_string(1818, "Sonn-/Feiertags-Stunden"));
                MappingHeaderTextHash.Add("AUßEN", VELVORA.GEObüro.ML.ml.ml_string(1660, "Außen"));
                MappingHeaderTextHash.Add("INNEN", VELVORA.GEObüro.ML.ml.ml_string(1819, "Innen"));
                MappingHeaderTextHash.Add("URLAUB", VELVORA.GEObüro.ML.ml.ml_string(1820, "Urlaub"));
            }

            /// <summary>
            /// The "+/-" column keeps its name as header instead of going through translation.
            /// </summary>
            protected override bool ignoreTranslateMappingName(string mappingName)
            {
                if (mappingName.StartsWith("+"))
                {
                    return true;
                }
                return base.ignoreTranslateMappingName(mappingName);
            }

            protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
            {
                // Returning null here means these cost columns get no style and so do not appear
                // on the hours tab, although they exist in the same table.
                switch (c.ColumnName)
                {
                    case "Kilometer":
                    case "Zulage1":
                    case "Zulage2":
                    case "Zulage3":
                    case "Auslagen":
                    case "TGsteuerfrei":
                    case "TGsteuerpflichtig":
                    case "Gesamtzulagen":
                        return null;
                }
                return base.CreateColumnStyle(c, cs);
            }

            protected override void AfterSelect()
            {
                base.AfterSelect();
            }
        }

        /// <summary>
        /// Cost tab: bound to the same DataTable as the hours tab, showing the allowance and cost
        /// columns.
        /// </summary>
        public class PersonalKostenListe : GBPersonalmonatsliste.Monatsliste
        {
            public PersonalKostenListe() : base()
            {
                MappingHeaderTextHash.Add("#MITARBEITER", VELVORA.GEObüro.ML.ml.ml_string(1118, "Name"));
                MappingHeaderTextHash.Add("FEHLENDE_ZETTEL", VELVORA.GEObüro.ML.ml.ml_string(2827, "fehlt"));
                MappingHeaderTextHash.Add("ZUSÄTZLICHE_ZETTEL", VELVORA.GEObüro.ML.ml.ml_string(2828, "zus."));
                MappingHeaderTextHash.Add("PERSONALNR", VELVORA.GEObüro.ML.ml.ml_string(2826, "Pers. Nr."));
                MappingHeaderTextHash.Add("KILOMETER", VELVORA.GEObüro.ML.ml.ml_string(1821, "km"));
                MappingHeaderTextHash.Add("TGSTEUERFREI", VELVORA.GEObüro.ML.ml.ml_string(1688, "TG frei"));
                MappingHeaderTextHash.Add("TGSTEUERPFLICHTIG", VELVORA.GEObüro.ML.ml.ml_string(1689, "TG stpf"));
                MappingHeaderTextHash.Add("GESAMTZULAGEN", VELVORA.GEObüro.ML.ml.ml_string(1822, "Gesamtzulagen"));
                MappingHeaderTextHash.Add("AUSGEWERTET_BIS", VELVORA.GEObüro.ML.ml.ml_string(1594, "ausgewertet bis"));
            }

            protected override VELVORA.Core.Forms.Components.CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs)
            {
                // Hour and leave columns get no style, so the cost tab shows the same rows with
                // only the remaining columns.
                switch (c.ColumnName)
                {
                    case "Außen":
                    case "Innen":
                    case "Verwaltung":
                    case "Kurzarbeit":
                    case "Urlaub":
                    case "Urlaubstage":
                    case "Sollstunden":
                    case "Nachtarbeit":
                    case "Sonderurlaub":
                    case "Feiertage":
                    case "Krankheit":
                    case "Gesamtstunden":
                    case "Sonn-/Feiertagsstunden":
                    case "+/-":
                        return null;
                }
                return base.CreateColumnStyle(c, cs);
            }
        }

        /// <summary>
        /// Balance grid, filled by its own query on GBMitarbeiter and then updated from the hours
        /// table.
        /// </summary>
        public class PersonalSaldenListe : GBPersonalmonatsliste.Monatsliste
        {
            public PersonalSaldenListe() : base()
            {
                MappingHeaderTextHash.Add("#MITARBEITER", VELVORA.GEObüro.ML.ml.ml_string(1118, "Name"));
                MappingHeaderTextHash.Add("URLAUB_AKT", VELVORA.GEObüro.ML.ml.ml_string(1820, "Urlaub"));
                MappingHeaderTextHash.Add("URLAUB_ALT", VELVORA.GEObüro.ML.ml.ml_string(2416, "Urlaub Vorjahr"));
                MappingHeaderTextHash.Add("AUSGEWERTET_BIS", VELVORA.GEObüro.ML.ml.ml_string(1594, "ausgewertet bis"));
            }
        }

        /// <summary>
        /// Day after the last date already evaluated (dateStart plus one day), set in SetSelect.
        /// </summary>
        private DateTime startDatum;
        /// <summary>
        /// Exclusive end of the evaluated range: equal to startDatum in cutoff-only mode, otherwise
        /// the day after dateEnde.
        /// </summary>
        private DateTime endeDatum;
        /// <summary>
        /// Employee ID mapped to the DateTime[] of worked days, filled by FillMitarbeiterAuswertung
        /// and read for the calendar's bold dates.
        /// </summary>
        private System.Collections.Hashtable gearbeiteteTage = new System.Collections.Hashtable();
        /// <summary>
        /// One calculator instance serves both the SQL statement and the calculations on the hours
        /// table.
        /// </summary>
        private Data.PersonalKalkulator personalKalkulator = new VELVORA.GEObüro.Data.PersonalKalkulator();
	
        public GBPersonalmonatsliste()
        {
            // Dieser Aufruf ist für den Windows.Forms-Designer erforderlich.
            InitializeComponent();

            // Sets dateStart and selects cutoff-only mode before any handlers are attached, so
            // this does not trigger a query yet.
            setStartDatum();

            // Selection events of all three grids are forwarded through this control's OnSelected.
            this.listeStunden.Selected += new SelectEventHandler(OnSelected);
            this.listeKosten.Selected += new SelectEventHandler(OnSelected);
            this.listeSalden.Selected += new SelectEventHandler(OnSelected);

            // Cutoff-only mode is the starting state, so the end picker is disabled until
            // radioButton2 is chosen.
            this.dateEnde.Enabled = false;
            this.dateEnde.NoNullValue = true;
            // Widens the calendar's group box to the calendar plus its left margin on both sides
            // and 20 pixels.
            this.groupBox1.Width = this.monthCalendar1.Width + 2 * this.monthCalendar1.Left + 20;
            this.dateEnde.ValueChanged += new EventHandler(dateEnde_ValueChanged);
            // The first query runs once the control reports it is ready for loading, not in the
            // constructor.
            ReadyForLoadingChanged += new EventHandler(GBPersonalmonatsliste_Load);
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBPersonalmonatsliste));
            this.splitter2 = new VELVORA.Core.Forms.Controls.GBSplitter();
            this.panel2 = new VELVORA.Core.Forms.GBPanel();
            this.groupBox2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.listeSalden = new VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalSaldenListe();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.monthCalendar1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBMonthCalendar();
            this.groupBox4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.radioSalden = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.radioPersonal = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.radioAlles = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.checkBox3 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.groupBox3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabStunden = new VELVORA.Core.Forms.Controls.GBTabPage();
            this.listeStunden = new VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalStundenListe();
            this.tabKosten = new VELVORA.Core.Forms.Controls.GBTabPage();
            this.listeKosten = new VELVORA.GEObüro.Windows.Forms.Controls.GBPersonalmonatsliste.PersonalKostenListe();
            this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.dateStart = new VELVORA.Core.Forms.GBDateTimePicker();
            this.dateEnde = new VELVORA.Core.Forms.GBDateTimePicker();
            this.radioButton2 = new VELVORA.Core.Forms.Controls.GBRadioButton();
            this.radioButton1 = new VELVORA.Core.Forms.Controls.GBRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioSalden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioPersonal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAlles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabStunden.SuspendLayout();
            this.tabKosten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitter2
            // 
            this.splitter2.ControlToHide = this.panel2;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listeSalden);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            // 
            // listeSalden
            // 
            this.listeSalden.DockManager = null;
            this.listeSalden.ForceReadOnly = null;
            resources.ApplyResources(this.listeSalden, "listeSalden");
            this.listeSalden.Name = "listeSalden";
            this.listeSalden.SelectParameter = null;
            this.listeSalden.StandardQuer = false;
            this.listeSalden.TrimbleAnalyticsGroupName = null;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.monthCalendar1);
            this.groupBox1.Name = "groupBox1";
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.BackColor = System.Drawing.SystemColors.Control;
            this.monthCalendar1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.monthCalendar1, "monthCalendar1");
            this.monthCalendar1.ForeColor = System.Drawing.SystemColors.MenuText;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.ShowToday = false;
            this.monthCalendar1.ShowTodayCircle = false;
            this.monthCalendar1.TitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(165)))), ((int)(((byte)(145)))));
            this.monthCalendar1.TitleForeColor = System.Drawing.Color.White;
            this.monthCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioSalden);
            this.groupBox4.Controls.Add(this.radioPersonal);
            this.groupBox4.Controls.Add(this.radioAlles);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            // 
            // radioSalden
            // 
            resources.ApplyResources(this.radioSalden, "radioSalden");
            this.radioSalden.Name = "radioSalden";
            this.radioSalden.Properties.Caption = resources.GetString("radioSalden.Properties.Caption");
            this.radioSalden.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Optional)));
            // 
            // radioPersonal
            // 
            resources.ApplyResources(this.radioPersonal, "radioPersonal");
            this.radioPersonal.Name = "radioPersonal";
            this.radioPersonal.Properties.Caption = resources.GetString("radioPersonal.Properties.Caption");
            this.radioPersonal.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Optional)));
            // 
            // radioAlles
            // 
            resources.ApplyResources(this.radioAlles, "radioAlles");
            this.radioAlles.Name = "radioAlles";
            this.radioAlles.Properties.Caption = resources.GetString("radioAlles.Properties.Caption");
            this.radioAlles.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Optional)));
            // 
            // checkBox3
            // 
            this.checkBox3.Checked = false;
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Properties.ValueGrayed = false;
            this.checkBox3.ThreeState = false;
            this.checkBox3.UseVisualStyleBackColor = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabStunden);
            this.tabControl1.Controls.Add(this.tabKosten);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabStunden
            // 
            this.tabStunden.Controls.Add(this.listeStunden);
            resources.ApplyResources(this.tabStunden, "tabStunden");
            this.tabStunden.Name = "tabStunden";
            // 
            // listeStunden
            // 
            this.listeStunden.DockManager = null;
            this.listeStunden.ForceReadOnly = null;
            resources.ApplyResources(this.listeStunden, "listeStunden");
            this.listeStunden.Name = "listeStunden";
            this.listeStunden.SelectParameter = null;
            this.listeStunden.StandardQuer = false;
            this.listeStunden.TrimbleAnalyticsGroupName = null;
            // 
            // tabKosten
            // 
            this.tabKosten.Controls.Add(this.listeKosten);
            resources.ApplyResources(this.tabKosten, "tabKosten");
            this.tabKosten.Name = "tabKosten";
            // 
            // listeKosten
            // 
            this.listeKosten.DockManager = null;
            this.listeKosten.ForceReadOnly = null;
            resources.ApplyResources(this.listeKosten, "listeKosten");
            this.listeKosten.Name = "listeKosten";
            this.listeKosten.SelectParameter = null;
            this.listeKosten.StandardQuer = false;
            this.listeKosten.TrimbleAnalyticsGroupName = null;
            // 
            // gbLabel3
            // 
            this.gbLabel3.Appearance.Options.UseTextOptions = true;
            this.gbLabel3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbLabel3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel3, "gbLabel3");
            this.gbLabel3.Name = "gbLabel3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dateStart);
            this.panel1.Controls.Add(this.dateEnde);
            this.panel1.Controls.Add(this.radioButton2);
            this.panel1.Controls.Add(this.radioButton1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dateStart
            // 
            resources.ApplyResources(this.dateStart, "dateStart");
            this.dateStart.Name = "dateStart";
            // 
            // dateEnde
            // 
            resources.ApplyResources(this.dateEnde, "dateEnde");
            this.dateEnde.Name = "dateEnde";
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Properties.Caption = resources.GetString("radioButton2.Properties.Caption");
            this.radioButton2.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Optional)));
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Properties.Caption = resources.GetString("radioButton1.Properties.Caption");
            this.radioButton1.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Radio1 | DevExpress.XtraEditors.Controls.CheckStyles.Radio3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Optional)));
            // 
            // GBPersonalmonatsliste
            // 
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "GBPersonalmonatsliste";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioSalden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioPersonal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioAlles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabStunden.ResumeLayout(false);
            this.tabKosten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioButton2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButton1.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// When placed on a VELVORAForm, sets that form's help level.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// help
			VELVORAForm form = FindForm() as VELVORAForm;
			if (form != null)
				form.HelpLevel = FormHelpLevel.Gruen;
		}

        /// <summary>
        /// Keeps all three grids on the same employee: reads #Mitarbeiter from the row that just
        /// became current and moves each grid to that employee's row.
        /// </summary>
        private void liste_PositionChanged(object sender, EventArgs e)
        {
            CurrencyManager cmEvent = sender as CurrencyManager;
            // An empty grid has no current row, so nothing is synchronised.
            if (cmEvent != null && cmEvent.Count > 0)
            {
                DataRowView drv = cmEvent.Current as DataRowView;
                // Rows without an employee in #Mitarbeiter leave the other grids and the calendar
                // as they are.
                if (!(drv["#Mitarbeiter"] is DBNull))
                {
                    int mID = (int)drv["#Mitarbeiter"];
                    this.listeStunden.DataGrid.CurrencyManager.Position = this.getMitarbeiterPosition(this.listeStunden, mID);
                    this.listeKosten.DataGrid.CurrencyManager.Position = this.getMitarbeiterPosition(this.listeKosten, mID);
                    this.listeSalden.DataGrid.CurrencyManager.Position = this.getMitarbeiterPosition(this.listeSalden, mID);
                    // The calendar is always fed from the hours grid's current row, after it has
                    // been moved to the employee.
                    DataRow r = ((DataRowView)this.listeStunden.DataGrid.CurrencyManager.Current).Row;
                    this.showUserTagebücher((int)r["ID"]);
                }
            }
        }
        /// <summary>
        /// Linear search of the grid's DataView for the row whose #Mitarbeiter equals id; returns
        /// its index in view order.
        /// </summary>
        private int getMitarbeiterPosition(GBBasisListe liste, int id)
        {
            DataView v = liste.DataGrid.CurrencyManager.List as DataView;
            for (int i = 0; i < v.Count; i++)
            {
                DataRowView drv = v[i];
                if ((drv["#Mitarbeiter"] is int && ((int)drv["#Mitarbeiter"] == id)))
                {
                    return i;
                }
            }
            // -1 when the employee does not appear in this grid, for example when the balance
            // query filtered them out.
            return -1;
        }
        /// <summary>
        /// Repaints the form before the query so it is drawn while the long load runs.
        /// </summary>
        private void GBPersonalmonatsliste_Load(object sender, EventArgs e)
        {
            FindForm().Invalidate();
            FindForm().Update();
            Requery();
        }

        /// <summary>
        /// Enforces the year-end rule on the end date and queries again when the chosen end differs
        /// from the loaded one.
        /// </summary>
        private void dateEnde_ValueChanged(object sender, EventArgs e)
        {
            if (this.dateEnde.Enabled)
            {
                DateTime start = (DateTime)this.dateStart.Value;
                DateTime ende = (DateTime)this.dateEnde.Value;

                if(start.Year < ende.Year)
                {
                    // A range may cross into a new year only if it starts right after 31.12: start
                    // 31.12.2022 with end 31.01.2023 passes, start 30.11.2022 with end 15.01.2023
                    // is refused.
                    if (start.Day != 31 || start.Month != 12 || start.AddYears(1).Year != ende.Year)
                    {
                        ErrorMessage(this.dateEnde, string.Format(
                            VELVORA.GEObüro.ML.ml.ml_string(2409, "Jahreswechsel nicht möglich! Werten Sie zunächst bis zum 31.12.{0} aus!"), start.Year));
                        // Setting the value raises this handler again; the new end is then in the
                        // start's year, so the check passes and that nested call queries.
                        dateEnde.Value = new DateTime(start.Date.Year, 12, 31);
                        return;
                    }
                }
            }
            // endeDatum minus one day is the last loaded day; an unchanged date does not query
            // again, while a null value never equals it and always queries.
            if (!this.endeDatum.AddDays(-1).Equals(dateEnde.Value))
            {
                Requery();
            }
        }

        /// <summary>
        /// Switches between cutoff-only mode and range mode with an editable end date.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radioButton2.Checked)
            {
                // startDatum still holds default(DateTime) before the first query, so the query
                // runs first to derive it from dateStart.
                if (this.startDatum.Year < 1900)
                {
                    this.Requery();
                }
                this.dateEnde.Enabled = true;
                // Default end is one month after startDatum minus a day: startDatum 01.02.2023
                // gives 28.02.2023, capped to today when that lies in the future and the range has
                // already begun.
                DateTime ende = this.startDatum.AddMonths(1).AddDays(-1);
                if (ende > DateTime.Today && this.startDatum < DateTime.Today)
                {
                    ende = DateTime.Today;
                }
                this.dateEnde.Value = ende;
            }
            else
            {
                // Clearing the end date raises dateEnde_ValueChanged, which skips the year check
                // because the picker is disabled and queries for cutoff-only mode.
                this.dateEnde.Enabled = false;
                this.dateEnde.Value = null;
            }
        }

        /// <summary>
        /// Full reload; the argument is ignored by SetSelect apart from the null passed here.
        /// </summary>
        protected override void Requery()
        {
            SetSelect(null);
        }

        /// <summary>
        /// Reloads all three grids for the current dates; does nothing while dateStart holds no
        /// date.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            if (dateStart.Value is DateTime)
            {
                try
                {
                    WaitView.WaitController.Show("Personalmonatsliste","Datenabfrage...");

                    // Detaches the sync handler while the grids are refilled, so rebinding does
                    // not fire position changes for half-filled data.
                    if (this.listeStunden.Bm != null)
                    {
                        this.listeStunden.Bm.PositionChanged -= new EventHandler(this.liste_PositionChanged);
                        this.listeKosten.Bm.PositionChanged -= new EventHandler(this.liste_PositionChanged);
                        this.listeSalden.Bm.PositionChanged -= new EventHandler(this.liste_PositionChanged);
                    }
                    // Example: dateStart 31.01.2023 gives startDatum 01.02.2023; with dateEnde
                    // 28.02.2023 endeDatum becomes 01.03.2023, otherwise it stays 01.02.2023.
                    startDatum = dateStart.DateTime.Date.AddDays(1);
                    endeDatum = startDatum;
                    if (dateEnde.Enabled)
                        endeDatum = dateEnde.DateTime.Date.AddDays(1);
                    // The "Stand" date is the last day included, i.e. endeDatum minus one day.
                    string stand = string.Format(VELVORA.GEObüro.ML.ml.ml_string(1767, " Stand: {0}"),endeDatum.AddDays(-1).ToShortDateString());
                    this.groupBox3.Text = string.Format(VELVORA.GEObüro.ML.ml.ml_string(2410, "Personalmonatsliste {0}"), stand);
                    this.groupBox2.Text = string.Format(VELVORA.GEObüro.ML.ml.ml_string(2411, "Saldenliste{0}"), stand);
                    // Lets the new titles and the wait view paint before the blocking queries.
                    Application.DoEvents();
                    // Order matters: the balance calculation reads the hours table and its primary
                    // key set in fillPersonalListe.
                    this.fillPersonalListe();
                    this.fillSaldenliste();
                    this.listeStunden.Bm.PositionChanged += new EventHandler(this.liste_PositionChanged);
                    this.listeKosten.Bm.PositionChanged += new EventHandler(this.liste_PositionChanged);
                    this.listeSalden.Bm.PositionChanged += new EventHandler(this.liste_PositionChanged);
                    // Syncs once by hand so the grids and the calendar start on the hours grid's
                    // current employee.
                    liste_PositionChanged(this.listeStunden.Bm, EventArgs.Empty);
                    Cursor.Current = Cursors.Default;
                }
                finally
                {
                    WaitView.WaitController.Hide();
                }
            }
        }

        /// <summary>
        /// Reads the earliest evaluation point of active, unlocked employees, puts it into
        /// dateStart, selects cutoff-only mode and sets the end picker's minimum to the following
        /// day.
        /// </summary>
        private void setStartDatum()
        {
            // Per employee: ausgewertetBis when it is on or after the entry date, otherwise the
            // day before entry; a NULL ausgewertetBis fails the comparison and also takes the
            // entry-based value.
            string sqlExpression = "select min (case when ausgewertetBis >= Firmeneintritt then ausgewertetBis else dateadd(d,-1,Firmeneintritt) end)" +
                " from GBMitarbeiter where Firmenaustritt is null and gesperrt is null";
            if (GEObüroMain.gbform.FirmaFilterCombobox != null )
            {
                // The company filter applies only when a company is selected and the selection is
                // not -1.
                if (GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue != null && !(-1).Equals(GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue))
                {
                    sqlExpression += " and #Firma=" + GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue.ToString();
                }
            }
            object res = Data.OleDb.GBDB.Instance.CreateCommand
                (sqlExpression).ExecuteScalar();
            // With no matching employee the scalar is not a DateTime and all controls keep their
            // current values.
            if (res is DateTime)
            {
                DateTime date = (DateTime)res;
                this.dateStart.Value = date;
                date = ((DateTime)res).AddDays(1);
                this.radioButton1.Checked = true;
                // The end cannot be set to or before the last evaluated day.
                this.dateEnde.Properties.MinValue = date;
            }
        }

        /// <summary>
        /// Cutoff-only mode needs no end date, so nothing else is checked.
        /// </summary>
        public override bool CheckAll()
        {
            if (radioButton1.Checked) return true;

            // Range mode needs an end date; the message is attached to the end picker.
            if (!(this.dateEnde.Value is DateTime))
            {
                ErrorMessage(this.dateEnde, VELVORA.GEObüro.ML.ml.ml_string(2413, "Geben sie zunächst ein Datum an, bis zu dem ausgewertet werden soll!"));
                return true;
            }
            return base.CheckAll();
        }

        /// <summary>
        /// Final evaluation: confirms, then inside one transaction calls OnDrucken, writes the
        /// balance grid back and runs LohnExport on the hours table for startDatum through
        /// endeDatum minus one.
        /// </summary>
        public override void SaveChanges()
        {
            // A value still being typed into the end picker is applied first, so the year rule and
            // a requery run before saving.
            if(this.dateEnde.IsEditorActive)
            {
                dateEnde_ValueChanged(this, EventArgs.Empty);
            }
            if (!ConfirmMessage(VELVORA.GEObüro.ML.ml.ml_string(2414, "Endgültig auswerten?"))) return;

            // Clears grid selections so the following output is not limited to selected rows, as
            // WriteReport is when rows are selected.
            this.listeStunden.DataGrid.ResetSelection_();
            this.listeKosten.DataGrid.ResetSelection_();
            this.listeSalden.DataGrid.ResetSelection_();

            try
            {
                WaitView.WaitController.Show("Personalmonatsliste", "Wird gespeichert");
                // Saving the balances and the export either both commit or both roll back.
                Data.OleDb.GBDB.Instance.BeginTransaction();
                OnDrucken();
                this.listeSalden.SaveChanges();
                IO.LohnExport lohn = new VELVORA.GEObüro.IO.LohnExport();
                lohn.DoExport(this.getDataTable(this.listeStunden), this.startDatum, this.endeDatum.AddDays(-1));
                Data.OleDb.GBDB.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                // On any failure the transaction is rolled back, print jobs are processed and the
                // exception text is shown.
                Data.OleDb.GBDB.Instance.RollbackTransaction();
                GEObüroMain.gbform.DruckController.ProcessDruckJobs();
                ErrorMessage(string.Format(VELVORA.GEObüro.ML.ml.ml_string(3812, "Während des Auswertens ist ein Fehler aufgetreten:\n{0}"), ex.Message));
            }
            finally
            {
                WaitView.WaitController.Hide();
            }

            // Reloads the start point so dateStart moves past the period just saved.
            setStartDatum();
        }

		/// <summary>
		/// Loads the hours per employee, shares that table with the cost grid, fills worked days
		/// and totals, and hides night and Sunday columns when their totals are 0.
		/// </summary>
		private void fillPersonalListe()
		{
            // The calculator builds the employee query for startDatum up to the exclusive
            // endeDatum.
            string sqlExpr = personalKalkulator.GetMitarbeiterSqlStatement(string.Empty, startDatum, endeDatum);

            listeStunden.ReadOnly = true;
            listeStunden.SetSelect(new SelectEventArgs(sqlExpr));

            DataTable t = this.getDataTable(listeStunden);

            // Allowance values are calculated into the table before the cost grid is bound to it.
            personalKalkulator.CalcZuschussStunden(t, startDatum, endeDatum, false);
            this.listeKosten.ReadOnly = true;
			// Clearing the source first makes the cost grid rebind to the shared table and rebuild
			// its columns.
			this.listeKosten.DataGrid.DataSource = null;
			this.listeKosten.setDataSource(t);
			((DataGridTableStyle)this.listeKosten.DataGrid.TableStyles[0]).GridColumnStyles[0].NullText = VELVORA.GEObüro.ML.ml.ml_string(1679,"Summe");
			
			Cursor.Current = Cursors.WaitCursor;
			gearbeiteteTage.Clear();
            // Fills the per-employee hour values into t and the worked days into gearbeiteteTage
            // for the calendar.
            personalKalkulator.FillMitarbeiterAuswertung(t, startDatum, endeDatum, false, null, null, gearbeiteteTage, false);
                // The key on ID lets calcSaldenColumns find each employee's hours row with
                // Rows.Find.
                t.PrimaryKey = new DataColumn[]{t.Columns["ID"]};
                // Adds a total row over the listed columns; the returned row is null when no total
                // row was added.
                DataRow r = this.listeStunden.AddSumme
                    (new string[]{"fehlende_Zettel","zusätzliche_Zettel",
                                     "Außen","Innen","Verwaltung",
                                     "Urlaub","Sonderurlaub","Feiertage","Krankheit","Kurzarbeit",
                                     "Gesamtstunden","+/-","Urlaubstage",
                                     "Sollstunden",
                                     "Kilometer","Zulage1", "Zulage2", "Zulage3","Auslagen",
                                     "TGsteuerfrei","TGsteuerpflichtig",
                                     "Gesamtzulagen", "Nachtarbeit", "Sonn-/Feiertagsstunden"});

                if (r != null)
                {
                    // Night hours and Sunday/holiday hours lose their column only when the total
                    // is exactly the double 0.
                    if (r["Nachtarbeit"].Equals(0D))
                    {
                        this.listeStunden.DataGrid.RemoveColumnStyle("Nachtarbeit");
                    }
                    if (r["Sonn-/Feiertagsstunden"].Equals(0D))
                    {
                        this.listeStunden.DataGrid.RemoveColumnStyle("Sonn-/Feiertagsstunden");
                    }
                }
		}
        /// <summary>
        /// Returns the grid's table whether the grid is bound directly to a DataTable or to a
        /// DataView over one.
        /// </summary>
        private DataTable getDataTable(GBBasisListe liste)
        {
            DataTable t = liste.DataGrid.DataSource as DataTable;
            if (t == null) t = ((DataView)liste.DataGrid.DataSource).Table;
            return t;
        }

        /// <summary>
        /// Loads the balances of employees active in the period, updates them from the hours table
        /// and adds totals.
        /// </summary>
        private void fillSaldenliste()
        {
            // Employees count when not locked before startDatum, hired before endeDatum and not
            // left before startDatum, with dates in invariant yyyyMMdd form; with the
            // Eigene_Tagebücher right only the current user's employees are shown, and the company
            // filter applies for a value of 0 or above.
            string sqlExpr = "select ID, ID #Mitarbeiter, PersonalNr, Urlaub_Alt, Urlaub_Akt," +
                " Sonderurlaub, Krank, Überstundensaldo, ausgewertetBis ausgewertet_bis, " +
                " UrlaubsStdProTag _UrlaubsStdProTag, Urlaubstage _Urlaubstage, Firmeneintritt _Firmeneintritt" +
                " from GBMitarbeiter where (gesperrt is null or gesperrt>'" + startDatum.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "') " +
                "and Firmeneintritt<'" + endeDatum.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "' and (Firmenaustritt is null" + 
                               " or Firmenaustritt>'" + startDatum.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "') " + 
                            (GEObüroMain.meineRechte.Eigene_Tagebücher ? "and #Benutzer=" + GBForm.UserID.ToString() : string.Empty) +
                            (GEObüroMain.gbform.FirmaFilterCombobox != null && GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue != null && (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue >= 0 ? 
                            " and #Firma=" + ((int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue).ToString() : string.Empty) +
                            "order by GBMitarbeiter.Name";
            listeSalden.SetSelect(new SelectEventArgs(sqlExpr));

            DataTable t = this.getDataTable(this.listeSalden);
            // Balances are updated before the totals are added, so the totals sum the new values.
            this.calcSaldenColumns(t);
            foreach (DataColumn c in listeSalden.DataSet.Tables[0].Columns)
            {
                // Allows empty cells in every column of the balance table, including the total
                // row.
                c.AllowDBNull = true;
            }
            listeSalden.AddSumme(new string[]{"Urlaub_Alt","Urlaub_Akt",
                                                 "Sonderurlaub","Krank", "Überstundensaldo"});
        }

        /// <summary>
        /// Carries each employee's balances forward by this evaluation: year-end leave rollover,
        /// overtime minus included hours, sickness, special leave and leave taken.
        /// </summary>
        private void calcSaldenColumns(DataTable t)
        {
            DataTable tStunden = this.getDataTable(this.listeStunden);
            t.PrimaryKey = new DataColumn[]{t.Columns["ID"]};
            DataColumn _Urlaub_Alt = t.Columns["Urlaub_Alt"];
            DataColumn _Urlaub_Akt = t.Columns["Urlaub_Akt"];
            DataColumn _Sonderurlaub = t.Columns["Sonderurlaub"];
            // These columns are written below, so their read-only flag is cleared.
            _Urlaub_Alt.ReadOnly = _Urlaub_Akt.ReadOnly = _Sonderurlaub.ReadOnly =
                t.Columns["Krank"].ReadOnly = t.Columns["Überstundensaldo"].ReadOnly = false;
            foreach (DataRow r in t.Rows)
            {
                // Employees without an hours row keep their stored balances unchanged.
                DataRow tS = tStunden.Rows.Find(r["ID"]); ;
                if (tS != null)
                {
                    // Previous evaluation end, or the entry date for employees never evaluated.
                    DateTime vor = (DateTime)(r["ausgewertet_bis"] is DateTime ? r["ausgewertet_bis"] : r["_Firmeneintritt"]);
                    // _AusgewertetBis from the hours table is exclusive, so one day is taken off
                    // to get the new evaluated-up-to date.
                    DateTime bis = ((DateTime)tS["_AusgewertetBis"]).AddDays(-1);
                    System.Diagnostics.Debug.WriteLine(string.Format("AusgewertetBis: {0}", bis.ToShortDateString()));
                    // Crossing into a new year: yearly counters restart, remaining current leave
                    // moves to old leave and the current entitlement becomes _Urlaubstage.
                    if (vor.Year < bis.Year)
                    {
                        #region Urlaub alt saldieren
                        r["Krank"] = 0;
                        r["Sonderurlaub"] = 0;
                        r["Urlaub_Alt"] = ((double)r["Urlaub_Alt"]) + ((double)r["Urlaub_Akt"]);
                        r["Urlaub_Akt"] = r["_Urlaubstage"];
                        // Negative old leave is taken from the new entitlement: old -2 with 30 new
                        // days becomes old 0 and current 28.
                        if (((double)0) > (double)r["Urlaub_Alt"])
                        {
                            r["Urlaub_Akt"] = (double)r["Urlaub_Alt"] + (double)r["Urlaub_Akt"];
                            r["Urlaub_Alt"] = (double)0;
                        }
                        #endregion
                    }
                    // Covered months as a fraction, used to scale the monthly included overtime.
                    double n = getRelativeMonths(vor, bis);
                    double i = (tS["_Überstunden_inklusive"] is DBNull ? 0D : Convert.ToDouble(tS["_Überstunden_inklusive"]));
                    double s = Convert.ToDouble(tS["+/-"]);
                    // Included overtime only lowers a positive "+/-", never below 0: 2 h per month
                    // over 1.5 months gives 3, so +5 becomes +2 and +2 becomes 0; a negative "+/-"
                    // is kept as it is.
                    if (i > 0)
                    {
                        i = i * n;
                        if (s > 0)
                        {
                            if (i > s)
                            {
                                s = 0;
                            }
                            else
                                s -= i;
                        }
                    }
                    // The remaining "+/-" is added to the stored overtime balance.
                    r["Überstundensaldo"] = (double)r["Überstundensaldo"] + s;
                    r["Krank"] = Convert.ToDouble(r["Krank"]) + Convert.ToDouble(tS["Krankheit"]);
                    r["Sonderurlaub"] = Convert.ToDouble(r["Sonderurlaub"]) + Convert.ToDouble(tS["Sonderurlaub"]);
                    // Leave taken comes off old leave first; any excess is taken from current
                    // leave: old 2, taken 5 gives old 0 and current 20 minus 3.
                    r["Urlaub_Alt"] = Convert.ToDouble(r["Urlaub_Alt"]) - Convert.ToDouble(tS["Urlaubstage"]);
                    if ((double)r["Urlaub_Alt"] < 0)
                    {
                        r["Urlaub_Akt"] = ((double)r["Urlaub_Akt"]) + ((double)r["Urlaub_Alt"]);
                        r["Urlaub_Alt"] = 0;
                    }
                    // Records the new evaluated-up-to date, which SaveChanges writes back with the
                    // balance grid.
                    r["ausgewertet_bis"] = bis;
                }
            }
        }

        /// <summary>
        /// Counts months from von to bis as a fraction: whole months plus the share of the last
        /// started month.
        /// </summary>
        private double getRelativeMonths(DateTime von, DateTime bis)
        {
            double res = 0;
            int i = 0;
            // When both dates are the last days of their months, both move to the first of the
            // next month, so 31.01 to 28.02 becomes 01.02 to 01.03 and counts as exactly 1.
            if (von.Day == DateTime.DaysInMonth(von.Year, von.Month))
                if (bis.Day == DateTime.DaysInMonth(bis.Year, bis.Month))
                {
                    von = von.AddDays(1);
                    bis = bis.AddDays(1);
                }
            System.Diagnostics.Debug.WriteLine(string.Format("MonthCompare: {0} - {1}", von.ToString(), bis.ToString()));
            DateTime von1 = von;
            // Stops at the first month step past bis; i is then one more than the whole months
            // covered, and 0 when von is after bis.
            while (von1.CompareTo(bis) <= 0)
            {
                i++;
                von1 = von.AddMonths(i);
                System.Diagnostics.Debug.WriteLine(von1.ToShortDateString());
            }
            // Days into the last started month over that month's length: 15.01 to 31.01 gives i 1,
            // 16/31 and a result of about 0.52.
            double tage = bis.Subtract(von.AddMonths(i - 1)).TotalDays;
            double tageV = von1.Subtract(von.AddMonths(i - 1)).TotalDays;
            System.Diagnostics.Debug.WriteLine(string.Format("Monate: {0},{1}/{2}", i, tage, tageV));
            // With von after bis no months are counted and the result stays 0.
            if (i > 0)
            {
                res = i - 1 + (tage / tageV);
            }
            System.Diagnostics.Debug.WriteLine(string.Format("RMonate: {0}", res));
            return res;
        }

        /// <summary>
        /// Bolds the employee's worked days, starts the calendar in the month of startDatum and
        /// selects startDatum.
        /// </summary>
        private void showUserTagebücher(int mID)
        {
            this.monthCalendar1.BoldedDates = this.getGearbeiteteTage(mID);
            this.monthCalendar1.MinDate = new DateTime(startDatum.Year, startDatum.Month, 1);
            this.monthCalendar1.SetDate(startDatum);
        }
        /// <summary>
        /// Returns null for an employee with no entry in the table.
        /// </summary>
        private DateTime[] getGearbeiteteTage(int mID)
        {
            return (DateTime[])this.gearbeiteteTage[mID];
        }

        /// <summary>
        /// Choosing a day opens the diary for the current employee of the hours grid at that date.
        /// </summary>
        private void monthCalendar1_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
        {
            if (this.listeStunden.DataGrid.DataSource != null && 
                this.listeStunden.Bm.Count > 0)
            {
                DataRow r = ((DataRowView)this.listeStunden.DataGrid.CurrencyManager.Current).Row;
                // Raises the "Tagebuch" selection, then looks among the main form's MDI children
                // for the diary form to load.
                OnSelected(new VELVORA.Core.Forms.Controls.SelectEventArgs("Tagebuch"));
                // Only the first form named Tagebuch is loaded with the employee ID and the chosen
                // date.
                foreach (System.Windows.Forms.Form f in GEObüroMain.gbform.MdiChildren)
                {
                    if (VELVORA.Core.Forms.FormName.IsName(f, "Tagebuch"))
                    {
                        ((GBTagebuch)((VELVORA.GEObüro.Windows.Forms.FormDetail)f).ObjektControl).ViewModel.Load((int)r["ID"],this.monthCalendar1.SelectionStart);
                        return;
                    }
                }
                return;
            }
        }
		/// <summary>
		/// Writes the subtitle for the period and the grids picked by radioAlles, radioPersonal or
		/// radioSalden to the report.
		/// </summary>
		public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
		{
            try 
            {
                WaitView.WaitController.Show("Personalmonatsliste", "Generiere...");
                // Rows selected in the hours grid are also selected by the same index in the cost
                // and balance grids.
                int[] selectedIndicees = listeStunden.DataGrid.SelectedRowsIndices;
                if (selectedIndicees.Length > 0)
                {
                    foreach (int i in selectedIndicees)
                    {
                        listeKosten.DataGrid.Select(i);
                        listeSalden.DataGrid.Select(i);
                    }
                }
                // Cutoff-only mode shows dateStart as the reference date; range mode shows
                // startDatum to endeDatum minus one.
                if (this.radioButton1.Checked)
                {
                    rp.WriteSubTitel(string.Format(VELVORA.GEObüro.ML.ml.ml_string(2417, "Tagebuchauswertung mit Stand vom {0}"),
                        this.startDatum.AddDays(-1).ToShortDateString()));
                }
                else
                {
                    rp.WriteSubTitel(string.Format(VELVORA.GEObüro.ML.ml.ml_string(2418, "Tagebuchauswertung vom {0} bis zum {1}"),
                        this.startDatum.ToShortDateString(), this.endeDatum.AddDays(-1).ToShortDateString()));
                }

                // radioAlles writes both the hours and cost lists and the balance list;
                // radioPersonal and radioSalden write only their part.
                if (this.radioAlles.Checked || this.radioPersonal.Checked)
                {
                    rp.WriteSubTitel(VELVORA.GEObüro.ML.ml.ml_string(2419, "Stunden je Mitarbeiter"));
                    this.listeStunden.WriteReport(rp);
                    rp.WritePageBreak();
                    rp.WriteSubTitel(VELVORA.GEObüro.ML.ml.ml_string(2420, "Kosten je Mitarbeiter"));
                    this.listeKosten.WriteReport(rp);
                    rp.WritePageBreak();
                }
                if (this.radioAlles.Checked || this.radioSalden.Checked)
                {
                    rp.WriteSubTitel(VELVORA.GEObüro.ML.ml.ml_string(2421, "Saldenliste je Mitarbeiter"));
                    this.listeSalden.WriteReport(rp);
                }
            }
            finally
            {
                WaitView.WaitController.Hide();
            }
            return true;
		}
	}
}
