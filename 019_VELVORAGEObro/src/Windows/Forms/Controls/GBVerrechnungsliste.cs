/*
 * Lists work hours that employees of one company booked on orders of another company, for a date
 * range. One batch of SQL returns three tables, and the combo box picks which one is shown: detail
 * rows with subtotals per employee company, sums per company pair, and a balance per company. The
 * balance is filled in on the client side. Each company adds the amounts of the pairs where it
 * supplies the employee and subtracts those where it owns the order. Changing either date runs the
 * query again. Changing the combo box keeps separate grid settings per entry. WriteReport prints
 * all three tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBVerrechnungsliste : GBControl
    {
        private ComboBox comboBox1;
        private GBDateTimePicker datumVon;
        private GBDateTimePicker datumBis;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private GBBasisListe liste;

        public GBVerrechnungsliste()
        {
            InitializeComponent();

            // Example: on 15 March, AddDays(1 - 15) gives 1 March and AddMonths(-1) gives 1
            // February. datumBis then becomes 1 March minus one day, so the default range is the
            // whole previous month.
            DateTime vonDateTime = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1);
            datumVon.Value = vonDateTime;
            datumBis.Value = vonDateTime.AddMonths(1).AddDays(-1);
            // The handlers are attached after the defaults are set, so setting the initial values
            // does not start a query.
            datumBis.ValueChanged += datumVonBis_ValueChanged;
            datumVon.ValueChanged += datumVonBis_ValueChanged;

            // Requery runs first, so ds holds the tables by the time the combo box handler shows
            // the table for entry 0.
            ReadyForLoadingChanged += (_, __) =>
                                          {
                                              Requery();
                                              comboBox1.SelectedIndex = 0;
                                          };
        }

        /// <summary>
        /// The combo box gets three entries from resources. Their order must match the three result
        /// tables, because SelectedIndex indexes ds.Tables directly.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBVerrechnungsliste));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.liste = new VELVORA.GEObüro.Windows.Forms.Controls.GBBasisListe();
            this.datumVon = new VELVORA.Core.Forms.GBDateTimePicker();
            this.datumBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1"),
            resources.GetString("comboBox1.Items2")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // liste
            // 
            resources.ApplyResources(this.liste, "liste");
            this.liste.Name = "liste";
            // 
            // datumVon
            // 
            resources.ApplyResources(this.datumVon, "datumVon");
            this.datumVon.Name = "datumVon";
            this.datumVon.NoNullValue = true;
            this.datumVon.StyleController = this.layoutControl1;
            // 
            // datumBis
            // 
            resources.ApplyResources(this.datumBis, "datumBis");
            this.datumBis.Name = "datumBis";
            this.datumBis.NoNullValue = true;
            this.datumBis.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.liste);
            this.layoutControl1.Controls.Add(this.datumBis);
            this.layoutControl1.Controls.Add(this.comboBox1);
            this.layoutControl1.Controls.Add(this.datumVon);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(537, 520);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.datumVon;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(170, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(42, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.datumBis;
            this.layoutControlItem2.Location = new System.Drawing.Point(170, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(347, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(42, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.comboBox1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(370, 26);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(370, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(517, 26);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(42, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.liste;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(517, 450);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // GBVerrechnungsliste
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBVerrechnungsliste";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Requery()
        {
			// The argument is null because SetSelect always builds its own query and never reads
			// it.
			SetSelect(null);
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // Fills a temp table with one row per diary line where the employee's company differs
            // from the order's company. The rate is the estimate's rate for that order, group and
            // inside/outside flag; if there is none, it is the outside or inside rate of the
            // activity type. Dates are written as invariant yyyyMMdd. The test Datum - 1 day < bis
            // makes bis inclusive. With bis on 28 Feb, a line on 28 Feb passes (27 Feb < 28 Feb),
            // and a line on 1 Mar fails.
            string sql = @"
select GBMitarbeiter.#Firma, GBAuftrag.#Firma as #Firma#für_Firma
	, #Mitarbeiter, Datum Tagebuch#Datum, GBTagezeile.ID _Tagebuch#Datum
	, GBTagezeile.#Auftrag, #Tätigkeitsart, _Ist#Dauer Stunden
	, isnull(GBSchätzung.Stundensatz, (CASE WHEN GBTätigkeitsart.Aussen=1 THEN StundensatzAussen ELSE StundensatzInnen END)) Stundensatz
	, _Kosten Kosten
	, GBTagezeile.Bemerkung AS Bemerkung 

into #verrechnungsliste 

from GBTagezeile
join GBTätigkeitsart ON GBTätigkeitsart.ID=GBTagezeile.#Tätigkeitsart AND " + GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + @"
join GBMitarbeiter on GBMitarbeiter.ID = #Mitarbeiter 
join GBAuftrag on GBAuftrag.ID = GBTagezeile.#Auftrag 
join GBAuftragsart on GBAuftragsart.ID = #Auftragsart 

join GBMitarbeitergruppeStundensatz 
	on GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe = GBMitarbeiter.#Mitarbeitergruppe 
	AND GBMitarbeitergruppeStundensatz.#Stundensatz = GBAuftrag.#Stundensatz

left join GBSchätzung 
	on GBSchätzung.#Auftrag=GBAuftrag.ID 
	and GBSchätzung.#Mitarbeitergruppe=GBMitarbeiter.#Mitarbeitergruppe 
	AND GBSchätzung.Aussen=GBTätigkeitsart.Aussen

where " + "GBMitarbeiter.#Firma != GBAuftrag.#Firma and Datum >= '" + ((DateTime)datumVon.Value).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "' and Dateadd(DAY,-1,Datum) < '" + ((DateTime)datumBis.Value).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + @"' 

order by GBMitarbeiter.#Firma, GBAuftrag.#Firma, GBMitarbeiter.Name
	, Datum;";

            // Three result sets follow and become ds.Tables[0..2]. The first is a rollup, where
            // HAVING keeps full detail rows (Bemerkung grouped) and subtotals per employee company
            // (für_Firma rolled up, Firma not), flagged by _isSumme. The second holds sums per
            // company pair. The third has one zero row per company in GBFirma, for the balance.
            sql += @"select #Firma, #Firma#für_Firma, #Mitarbeiter, Tagebuch#Datum
	, _Tagebuch#Datum, #Auftrag, #Tätigkeitsart, Stunden, Stundensatz
	, sum(cast (Stundensatz*Stunden as money)) Leistung
	, sum(Kosten) Kosten
	, cast (grouping(#Firma#für_Firma) as bit) _isSumme
	, Bemerkung from #verrechnungsliste 
group by #Firma, #Firma#für_Firma, #Mitarbeiter, Tagebuch#Datum, _Tagebuch#Datum
	, #Auftrag, #Tätigkeitsart, Stunden, Stundensatz
	, Bemerkung 
with rollup 
having grouping(#Firma#für_Firma)=1 and grouping(#Firma)=0 or grouping(Bemerkung)=0;

select #Firma, #Firma#für_Firma
	, sum(cast (Stundensatz*Stunden as money)) Leistung
	, sum(Kosten) Kosten 
from #verrechnungsliste 
group by #Firma,  #Firma#für_Firma ;

select ID #Firma
	, cast(0 as money) Verrechnung_Leistung
	, cast(0 as money) Verrechnung_Kosten 
from GBFirma;

drop table #verrechnungsliste;";

            base.SetSelect(new SelectEventArgs(sql));
            // The two zero columns of the balance table are made writable so the loop below can
            // store sums in them.
            ds.Tables[2].Columns[1].ReadOnly = false;
            ds.Tables[2].Columns[2].ReadOnly = false;
            // Example: the pair A to B with Leistung 100 and Kosten 10 gives A +100/+10 and B
            // -100/-10. Table 1 columns are Firma, für_Firma, Leistung and Kosten, and table 2
            // columns are Firma and the two balances.
            foreach (DataRow rowSum in ds.Tables[2].Rows)
            {
                foreach (DataRow rowHaben in ds.Tables[1].Rows)
                {
                    if (rowSum[0].Equals(rowHaben[0]))
                    {
                        rowSum[1] = (decimal)rowSum[1] + (decimal)rowHaben[2];
                        rowSum[2] = (decimal)rowSum[2] + (decimal)rowHaben[3];
                    }
                    if (rowSum[0].Equals(rowHaben[1]))
                    {
                        rowSum[1] = (decimal)rowSum[1] - (decimal)rowHaben[2];
                        rowSum[2] = (decimal)rowSum[2] - (decimal)rowHaben[3];
                    }
                }
            }
            liste.AddSummen(ds.Tables[2]);
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before the first query there are no tables to show.
            if (ds == null)
                return;
            // Each combo box entry keeps its own grid settings. The current settings are saved
            // under the list's present path, then the list is reset and renamed to the entry text,
            // and the settings stored under that new path are restored. This only happens on a
            // GBForm.
            GBForm form = FindForm() as GBForm;
            if (form != null)
            {
				string path = ControlPath.GetPath(liste);
                SettingsWrapperItem item = new SettingsWrapperItem(path, liste, liste);
                form.SettingsController.Save(path, item);
                liste.Reset();
                liste.Name= comboBox1.Text;
				path = ControlPath.GetPath(liste);
                form.SettingsController.Restore(path, item);
            }
            liste.ReadOnly = true;
            liste.DataGrid.AllowNew = false;
            DataTable table = ds.Tables[comboBox1.SelectedIndex];
            liste.setDataSource(table);
        }
        private void datumVonBis_ValueChanged(object sender, EventArgs e)
        {
            Requery();
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged, which loads that table into the list
        /// before it is written. The combo box ends on the last entry, and the method returns true
        /// whatever the base returns.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            base.WriteReport(rp);
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                comboBox1.SelectedIndex = i;
                rp.WriteSubTitel(comboBox1.Text);
                liste.WriteReport(rp);
            }
            return true;
        }
    }
}
