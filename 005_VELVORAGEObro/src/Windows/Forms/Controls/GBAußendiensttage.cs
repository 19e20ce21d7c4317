/*
 * Shows, for one calendar year, how many days each employee spent on service trips, as a pivot
 * grid with one row per employee and one column per month. SetSelect builds a SQL query from the
 * year picker, the trip-type combo, the hour threshold in the settings and the firm filter on the
 * main form. It fills a DataTable and hands it to the nested list, which pads the months and
 * pivots the counts. Year, trip-type and firm changes each go through Requery into SetSelect. The
 * firm handler is attached in the constructor and detached in Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;

using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.Core;
using VELVORA.Core.Collections;
using VELVORA.GEObüro.Reports;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using VELVORA.GEObüro.Windows.Forms.Components;
using DevExpress.XtraPivotGrid;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for GBAußendiensttage.
	/// </summary>
	public class GBAußendiensttage : GBControl
	{
		public class GBAußendiensttageListe : PivotTableListe
		{
			public GBAußendiensttageListe()
			{
				DataGrid.AllowNew=false;
				DataGrid.AllowDelete=false;
				ReadOnly=true;
            }

            /// <summary>
            /// Every column style comes back read-only. The employee column's style is used as a
            /// DataGridComboBoxColumn, and its HinterenTeilDrucken print option is set to
            /// HinterTab.
            /// </summary>
            protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
            {
                cs = base.CreateColumnStyle(c, cs);
                switch (c.ColumnName)
                {
                    case "#Mitarbeiter":
                        (cs as DataGridComboBoxColumn).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.HinterTab;
                        break;
                    
                }
                
                if (cs != null)
                    cs.ReadOnly = true;

                return cs;
            }

            
            
		    public override void setDataSource(DataTable t)
		    {
                // The method works on a copy, so the caller's table does not get the padding rows
                // and month names added below.
                DataTable copyOfT = t.Copy();
                string[] alleMonate = new string[] { "Jan", "Feb", "Mrz", "Apr", "Mai", "Jun", "Jul", "Aug", "Sep", "Okt", "Nov", "Dez" };

                // For a non-empty result, twelve filler rows (MonatNr 1 to 12, Anzahl 0) are
                // credited to the first row's employee, so that each month becomes a pivot column
                // even when no trip fell in it. Inserting them at positions 0 to 11 puts them
                // before the queried rows in month order. An empty result gets no padding.
                if (copyOfT.Rows.Count > 0)
                {

                    DataRow firstRow = copyOfT.Rows[0];
                    for (int i = 0; i < alleMonate.Length; i++)
                    {
                        DataRow newRow = copyOfT.NewRow();
                        newRow["MonatNr"] = i + 1;
                        newRow["Anzahl"] = 0;
                        newRow["#Mitarbeiter"] = firstRow["#Mitarbeiter"];
                        copyOfT.Rows.InsertAt(newRow, i);
                    }
                }

                foreach (DataRow r in copyOfT.Rows)
                {
                    // The month name is looked up from MonatNr, which the query fills with
                    // month(Datum) and which must lie in 1..12. For example, MonatNr 3 gives
                    // alleMonate[2], which is Mrz.
                    r["Monat"] = alleMonate[(int)r["MonatNr"] - 1];
                }


                sortingPivotColumn = false; // "kaputt" machen, damit automatisch nach den Mitarbeiternamen sortiert wird
                // The employee becomes the row key, the month name the column key, and Anzahl the
                // value.
                DataTable t_ = this.createPivotTable("Außendiensttage", copyOfT.Columns["#Mitarbeiter"], copyOfT.Columns["Monat"], new DataColumn[] { copyOfT.Columns["Anzahl"] },  true, true, true);
                this.ResetFilter();
                base.setDataSource(t_);
                // The sort uses the table style that base.setDataSource has just created, so it
                // has to follow that call.
                Grid.Sort(Grid.TableStyles[0].GridColumnStyles[0], System.Windows.Forms.SortOrder.Ascending);
            }
            
        }
		
		
		#region Controls
		private GBLabel label1;
		private VELVORA.Core.Forms.GBDateTimePicker pickerJahr;
		private GBGroupBox groupBox1;
		private GBAußendiensttageListe listeTage;
		private GBLabel gbLabel1;
		private TypComboBox cboReiseart;

        #endregion
		private Container components;
		
		public GBAußendiensttage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The picker defaults to the current date. It shows only yyyy, and SetSelect reads
            // only its Year.
            pickerJahr.Value = DateTime.Today;

            
            
            // Sonderitems einsetzen
            BaseComboBox.ComboItem reisenStart1 = new BaseComboBox.ComboItem("*   <alle>", -1);
            // The <alle> start item has value -1. SetSelect treats its index 0 as "no trip-type
            // filter", and getTitel does the same with the value -1.
            cboReiseart.SetStartItems(new BaseComboBox.ComboItem[] { reisenStart1 });
            
            cboReiseart.Requery();


            // If this changes the index, the SelectedIndexChanged handler wired in
            // InitializeComponent runs Requery.
            cboReiseart.SelectedIndex = 0;

            // The main form's firm filter may be absent. When it exists, a firm change reloads
            // this control. Dispose removes the handler with a new delegate, which works because
            // delegates compare equal by target and method.
            if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged += new EventHandler(FirmaFilterCombobox_SelectedValueChanged);

		}

        private void FirmaFilterCombobox_SelectedValueChanged(object sender, EventArgs e)
        {
            this.Requery();
        }
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                    GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged -= new EventHandler(FirmaFilterCombobox_SelectedValueChanged);
            
					if (components != null)
						components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAußendiensttage));
            this.pickerJahr = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.listeTage = new VELVORA.GEObüro.Windows.Forms.Controls.GBAußendiensttage.GBAußendiensttageListe();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.cboReiseart = new VELVORA.GEObüro.Windows.Forms.Controls.TypComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pickerJahr
            // 
            this.pickerJahr.CustomFormat = "yyyy";
            resources.ApplyResources(this.pickerJahr, "pickerJahr");
            this.pickerJahr.Name = "pickerJahr";
            this.pickerJahr.NoNullValue = true;
            this.pickerJahr.ValueChanged += new System.EventHandler(this.pickerJahr_ValueChanged);
            // 
            // label1
            // 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.listeTage);
            this.groupBox1.Name = "groupBox1";
            // 
            // listeTage
            // 
            resources.ApplyResources(this.listeTage, "listeTage");
            this.listeTage.EnableAnsichten = false;
            this.listeTage.Name = "listeTage";
            this.listeTage.ReadOnly = true;
            this.listeTage.TabStop = false;

            // 
            // gbLabel1
            // 
            this.gbLabel1.Appearance.Options.UseTextOptions = true;
            this.gbLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gbLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // cboReiseart
            // 
            resources.ApplyResources(this.cboReiseart, "cboReiseart");
            this.cboReiseart.Name = "cboReiseart";
            this.cboReiseart.Typ = "Reiseart";
            this.cboReiseart.SelectedIndexChanged += new System.EventHandler(this.cboReiseart_SelectedIndexChanged);
            // 
            // GBAußendiensttage
            // 
            this.Controls.Add(this.cboReiseart);
            this.Controls.Add(this.gbLabel1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pickerJahr);
            this.Controls.Add(this.label1);
            this.Name = "GBAußendiensttage";
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		protected override void Requery()
		{
			this.SetSelect(null);
		}
        
		public override void SetSelect(SelectEventArgs e)
		{
            // The method stops without querying when the year picker is empty.
            if (CheckNotEmpty(pickerJahr)) return;

            DateTime date = ((DateTime)pickerJahr.Value);
            // The range is half-open and covers the whole year. A picker value in year Y gives
            // Datum >= Y0101 and Datum < (Y+1)0101, formatted invariantly as yyyyMMdd.
            DateTime date1 = new DateTime(date.Year, 1, 1);
            DateTime date2 = new DateTime(date.Year + 1, 1, 1);


            // Each row carries a constant Anzahl of 1. The grouping by Datum and #Mitarbeiter
            // below collapses several trips of one employee on the same day into one row, so the
            // pivot counts days rather than trips.
            string sql = "select #Mitarbeiter, month(Datum) MonatNr, cast(null as varchar(10)) Monat, cast(1 as int) Anzahl from GBDienstreiseMitarbeiter " +
                "join GBDienstreise on GBDienstreise.ID=#Dienstreise " +
                "join GBMitarbeiter on GBMitarbeiter.ID=#Mitarbeiter " +
                string.Format("where Datum >= '{0}' and Datum < '{1}' ", date1.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), date2.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
            // Index 0 is the <alle> item, so only a real trip type adds a filter.
            if (cboReiseart.SelectedIndex > 0)
                sql += " and GBDienstreise.#Reiseart=" + cboReiseart.SelectedValue?.ToString();



            // A positive hour threshold keeps only trips whose Ende minus Beginn exceeds it. A
            // threshold of 0 or less adds no condition.
            if (GEObüroMain.GBEinstellungen.Stundengrenze > 0)
                sql += " and (GBDienstreise.Ende - GBDienstreise.Beginn) > " + GEObüroMain.GBEinstellungen.Stundengrenze.ToString();


            // The value -1 means no firm filter. A selected firm value of 0 or more restricts the
            // result to that firm.
            int q = -1;
            if(GEObüroMain.gbform.FirmaFilterCombobox != null)
                q = (int) GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;

         
            if (q >= 0)
            {
                sql += " and #Firma=" + q.ToString();
            }


            sql += " group by Datum, #Mitarbeiter ";
            sql += "order by MonatNr, #Mitarbeiter";


            DataTable t = new DataTable();
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(t);
            }

            listeTage.setDataSource(t);
		}
        public override bool WriteReport(ReportWriter rp)
        {
            listeTage.WriteReport(rp);
            return true;
        }
        public override string getTitel()
		{
			// The title is the picker's year, followed by the trip type unless <alle> (value -1)
			// is selected. Only the text after the last tab in the combo text is appended.
			string titel = "Außendiensttage " + ((DateTime)pickerJahr.Value).ToString("yyyy");
            if (!cboReiseart.SelectedValue.Equals(-1))
            {
                string[] aa = cboReiseart.Text.Split("\t".ToCharArray());
                titel += " " + aa[aa.Length - 1];
            }
			return titel;
		}

		
		#region Eventhandler
		private void pickerJahr_ValueChanged(object sender, EventArgs e)
		{
			this.Requery();
		}
		
		private void cboReiseart_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.Requery();
		}

		#endregion
	}
}
