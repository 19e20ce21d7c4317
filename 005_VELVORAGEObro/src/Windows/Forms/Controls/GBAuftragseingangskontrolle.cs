/*
 * Builds a read-only pivot of order intake per order type and month, covering the twelve months
 * before the chosen month plus the chosen month itself. The value shown is either an order count,
 * an estimated value or booked revenue, depending on which radio button is checked. Changing the
 * month picker, a radio button or the ready-for-loading state calls Requery, which rebuilds
 * everything through setDataSource. setDataSource queries three years of data, keeps the 13-month
 * window and fills missing months with zero rows. It then pivots the rows and appends a percentage
 * column and rows for 3-, 6- and 12-month averages.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Forms.Controls;
using System;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;
using DevExpress.Utils.Menu;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Windows;
using VELVORA.Core.Data;
using System.Drawing;
using DevExpress.XtraLayout;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraEditors;
using MultiLang;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragseingangskontrolle : PivotTableListe
    {

        /// <summary>
        /// Selects the evaluated month; its value is normalised to the first of that month before
        /// each query.
        /// </summary>
        private GBDateTimePicker dateTimePicker1;
        /// <summary>
        /// Month and year of the picker value, captured in setDataSource and read by the query, gap
        /// filling, average rows and title.
        /// </summary>
        int monat, jahr;

        #region RadioButton

        /// <summary>
        /// Mutually exclusive value modes that decide which SQL branch getAuftragsartMonatsTable
        /// builds; the default is Anzahl.
        /// </summary>
        GBRadioButton Schätzwert, Anzahl, Umsätze;

        #endregion

        #region CTOR

        /// <summary>
        /// Header mappings are registered before InitializeComponent and Init so they exist before
        /// any data is loaded.
        /// </summary>
        public GBAuftragseingangskontrolle()
        {
            MappingHeaderTextHash.Add("SUMME", ml.ml_string(93, "Summe"));
            MappingHeaderTextHash.Add("PROZENT", "%");
            MappingHeaderTextHash.Add("AUFTRAGSART", ml.ml_string(96, "Auftragsart"));
            InitializeComponent();
            Init();
            ReadOnly = true;
            DataGrid.ReadOnly = true;
            EnableAnsichten = false;
            // Loading is driven by events, so the first data appears only once the base control
            // reports it is ready to load.
            ReadyForLoadingChanged += (_, __) => Requery();
        }

        #endregion

        #region Init

        /// <summary>
        /// Creates the filter controls in code and places them through AddControlLinks, with the
        /// date picker first and the three value-mode buttons after it.
        /// </summary>
        void Init()
        {
            Schätzwert = new GBRadioButton();
            Schätzwert.Name = "Schätzwert";
            Schätzwert.Properties.Caption = MultiLang.ml.ml_string(137, "Schätzwert");
            Schätzwert.CheckedChanged += (_, __) => Requery();

            Anzahl = new GBRadioButton();
            // Anzahl starts checked, so a fresh control shows order counts.
            Anzahl.Checked = true;
            Anzahl.Name = "Anzahl";
            Anzahl.Properties.Caption = MultiLang.ml.ml_string(138, "Anzahl");
            Anzahl.StyleController = GBControlConvertedLayout;
            Anzahl.CheckedChanged += (_, __) => Requery();

            Umsätze = new GBRadioButton();
            Umsätze.Name = "Umsatz";
            Umsätze.Properties.Caption = MultiLang.ml.ml_string(139, "Umsatz");
            Umsätze.CheckedChanged += (_, __) => Requery();

            dateTimePicker1 = new GBDateTimePicker();
            dateTimePicker1.Name = "dateTimePicker1";
            // Months in the future cannot be picked, which keeps the 13-month window ending at or
            // before today.
            dateTimePicker1.Properties.MaxValue = DateTime.Today;
            dateTimePicker1.Properties.EditMask = "y";
            dateTimePicker1.NoNullValue = true;
            dateTimePicker1.Width = 200;
            // The default is the first day of the current month, matching the normalisation done
            // in setDataSource.
            dateTimePicker1.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dateTimePicker1.ValueChanged += (_, __) => Requery();
            // AddControlLinks returns the layout item, which is used to give the picker a caption
            // and a minimum width of 170.
            var item = AddControlLinks(dateTimePicker1);
            item.Text = MultiLang.ml.ml_string(140, "Auswertung für:");
            item.TextVisible = true;
            item.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            item.MinSize = new Size(170, 0);

            AddControlLinks(Anzahl);
            AddControlLinks(Schätzwert);
            AddControlLinks(Umsätze);
        }

        #endregion

        #region Componet Designer

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // GBControlConvertedLayout
            // 
            this.GBControlConvertedLayout.AllowCustomization = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // GBAuftragseingangskontrolle
            // 
            this.Name = "GBAuftragseingangskontrolle";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Requery

        /// <summary>
        /// Passes null on purpose, because setDataSource ignores its argument and always rebuilds
        /// from the database.
        /// </summary>
        protected override void Requery()
        {
            this.setDataSource(null);
        }

        #endregion

        #region SetSelect

        public override void SetSelect(SelectEventArgs e)
        {
        }

        #endregion

        #region ignoreTranslateMappingName

        /// <summary>
        /// Pivot month columns are named like "2024/05"; names containing a slash are not
        /// translated.
        /// </summary>
        protected override bool ignoreTranslateMappingName(string mappingName)
        {
            if (mappingName.IndexOf("/") > -1)
                return true;
            return base.ignoreTranslateMappingName(mappingName);
        }

        #endregion

        #region CreateColumnStyle

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            // Decimal values such as sums and averages are shown without decimal places.
            if (c.DataType == typeof(decimal))
                cs.Format = "f0";
            return cs;
        }

        #endregion

        #region getAuftragsartMonatsTable

        /// <summary>
        /// Returns one row per order type and date, with JahrMonat formatted as zero-padded
        /// "YYYY/MM" so that string order equals date order. Rows are sorted by JahrMonat and cover
        /// the years jahr-2 to jahr.
        /// </summary>
        DataTable getAuftragsartMonatsTable()
        {
            bool schätzwert = Schätzwert.Checked, anzahl = Anzahl.Checked;
            // A user setting chooses whether order types are labelled by short name or by full
            // name; the same column is used again in the GROUP BY.
            string auftragsartColumnName = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAuftragsart")
                                                ? "Kurzname"
                                                : "Name";
            // The month is padded by casting 100+month and keeping the last two characters; for
            // example, May gives 105 and then "05".
            string query = string.Format("select GBAuftragsart.{0} Auftragsart, cast(year(datum) as char(4))+'/'+right(cast(100+month(datum) as char(3)),2) JahrMonat, sum(Wert) Wert from gbauftrag ", auftragsartColumnName);
            // For count or estimate mode, sections are folded into their main order. Count mode
            // gives 1 per main order and 0 per section. Estimate mode uses the fixed price, or
            // else incidental costs plus the summed hourly rate times duration. The date is each
            // order's earliest process of type 1.
            if (schätzwert || anzahl)
                query += string.Format(@"
join (
	select #Auftragsart, case when Abschnitt is null then GBAuftrag.ID else #auftrag#hauptauftrag end #Auftrag
		, {0} Wert 
	from gbauftrag 
	left join (
			select #Auftrag, sum(isnull(s.Stundensatz,ISNULL(CASE WHEN s.AUSSEN=1 THEN StundensatzAussen ELSE StundensatzInnen END,0)) * Dauer) as Wert 
			from GBSchätzung s 
			join GBAuftrag on GBAuftrag.ID=s.#Auftrag
			left join GBMitarbeitergruppeStundensatz 
				on GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=s.#Mitarbeitergruppe 
				and GBAuftrag.#Stundensatz=GBMitarbeitergruppeStundensatz.#Stundensatz
			group by #Auftrag
	) t1 on gbauftrag.id=t1.#auftrag 
	where Abschnitt is null or (Abschnitt is not null and #Auftrag#Hauptauftrag is not null) 
) s on s.#Auftrag=gbauftrag.id 
join (
	select #auftrag, min(Datum) datum 
	from gbvorgang 
	where #vorgangsart=1 
	group by #auftrag 
	having year(min(Datum)) between {1} and {2}
) v on v.#auftrag=gbauftrag.id ",
        anzahl ? "case when Abschnitt is null then 1. else 0 end" : "isnull (Festpreis, isnull(Nebenkosten,0) + wert)", jahr - 2 /* erste hochzurechnenes Jahr */, jahr);
            else
                query = query + "join (select #Auftragsart, case when Abschnitt is null then GBAuftrag.ID else #auftrag#hauptauftrag end #Auftrag, Wert, Datum from gbauftrag left join (select #auftrag, gbrechnung.Datum, sum(betrag) wert from gbbuchung join gbrechnung on #rechnung=gbrechnung.id where #buchungsart%100 in (1,2,3) and year (gbrechnung.datum) between " +
                (jahr - 2) + " and " + jahr + " group by #auftrag, gbrechnung.datum) t1 on gbauftrag.id=t1.#auftrag where Abschnitt is null or (Abschnitt is not null and #Auftrag#Hauptauftrag is not null) ) s on s.#Auftrag=gbauftrag.id ";

            // Rows with a null value are dropped, and the global order filter from the main form's
            // filter combobox is applied to gbauftrag.ID.
            query = query + "join gbauftragsart on gbauftragsart.id=s.#Auftragsart and Wert is not null and " +
                GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("gbauftrag.ID", true, false) +
                "group by GBAuftragsart." + auftragsartColumnName + ", datum, month(datum), year(datum) order by JahrMonat, Auftragsart ";

            DataTable table = new DataTable();

            // The adapter field is replaced on every query, so the previous one is disposed first.
            if (da != null)
                da.Dispose();

            da = GBDB.Instance.CreateDataAdapter(query);
            da.Fill(table);

            return table;
        }

        #endregion

        #region addFehlendeMonatsSpalten

        /// <summary>
        /// Expects a non-empty table sorted by JahrMonat. Zero-valued rows are inserted so that
        /// every month from the window start through the selected month becomes a pivot column. The
        /// zeros leave the sums unchanged.
        /// </summary>
        void addFehlendeMonatsSpalten(DataTable t)
        {
            // Gap filling starts at the selected month of the previous year, which is the first
            // month of the 13-month window.
            int currentMonat = this.monat;
            int currentYear = jahr - 1;

            int monat, year;
            for (int i = 0; i < t.Rows.Count; i++)
            {
                string[] s = t.Rows[i]["JahrMonat"].ToString().Split('/');
                monat = Convert.ToInt32(s[1]);
                year = Convert.ToInt32(s[0]);
                // Inserts rows for the months before each row's month. For example, with the
                // window starting at 2023/11 and a first row of 2024/02, it inserts 2023/11,
                // 2023/12 and 2024/01. The year rolls over when the month reaches 13.
                for (; currentMonat < monat || currentYear < year; currentMonat++)
                {
                    if (currentMonat == 13)
                    {
                        currentMonat = 1;
                        currentYear += 1;
                    }
                    DataRow row = t.NewRow();
                    // Filler rows borrow the first row's order type so that they do not create an
                    // empty order-type row in the pivot.
                    row["Auftragsart"] = t.Rows[0]["Auftragsart"];
                    row["JahrMonat"] = currentYear.ToString() + "/" + currentMonat.ToString("00");
                    row["Wert"] = (decimal)0.0;
                    t.Rows.InsertAt(row, i);
                    // Insertion shifts the current row down, so the index is advanced to keep
                    // pointing at the same data row.
                    i += 1;
                }
            }

            // After the loop, months between the last data row and the selected month are appended
            // at the end, so trailing months also get columns.
            string[] lastItem = t.Rows[t.Rows.Count - 1]["JahrMonat"].ToString().Split('/');
            monat = Convert.ToInt32(lastItem[1]);
            year = Convert.ToInt32(lastItem[0]);
            if ((monat <= this.monat && year == jahr) || (year < jahr))
            {

                currentMonat = monat;
                var currentRow = currentMonat;
                for (; (currentMonat <= this.monat && currentYear == jahr) || (currentYear < jahr); currentMonat++)
                {
                    if (currentMonat == 13)
                    {
                        currentMonat = 1;
                        currentYear += 1;
                    }
                    DataRow row = t.NewRow();
                    row["Auftragsart"] = t.Rows[0]["Auftragsart"];
                    row["JahrMonat"] = currentYear.ToString() + "/" + currentMonat.ToString("00");
                    row["Wert"] = (decimal)0.0;
                    t.Rows.Add(row);
                    currentRow += 1;
                }

            }
        }

        #endregion

        #region addProzentSpalte

        void addProzentSpalte(DataTable t)
        {
            // The last pivot row is taken as the grand total, and each row's Summe is expressed as
            // a share of it. For example, 30 of 120 gives 25. When the total is 0 the column stays
            // empty.
            decimal max = (decimal)t.Rows[t.Rows.Count - 1][t.Columns["Summe"]];
            DataColumn column = t.Columns.Add("Prozent", typeof(double));
            foreach (DataRow row in t.Rows)
                if (max != 0)
                    row[column] = 100.0 * (double)((decimal)row["Summe"] / max);
            // The total row itself is always set to exactly 100.
            t.Rows[t.Rows.Count - 1][column] = 100.0;
        }

        #endregion

        #region addMittel

        /// <summary>
        /// Appends a summary row whose 13 month columns each hold the rolling average over the last
        /// `monate` months up to that column's month. It reads the unfiltered three-year table so
        /// that the early columns also have history.
        /// </summary>
        void addMittel(int monate, DataTable ergebnisTable, DataTable dataTable)
        {
            DataRow row = ergebnisTable.NewRow();
            // Flagging the row as a summary row lets the sort in setDataSource keep it below the
            // order-type rows.
            row[SummenSpaltenName] = true;
            row[0] = monate.ToString("d2") + ml.ml_string(95, " Monats-Mittel");
            int month = this.monat;
            int year = jahr - 1;
            // Columns 1 to 13 are the month columns, starting at the selected month of the
            // previous year. Column 0 holds the row label.
            for (int i = 1; i <= 13; i++)
            { if (month == 13) { month = 1; year += 1; }
                // For monate=3 and the column 2024/02, `from` is "2024/02" and `to` is "2023/11".
                // The rows counted are therefore those from 2023/12 through 2024/02, and their sum
                // is divided by 3.
                DateTime date = new DateTime(year, month, 1).AddMonths(-monate);
                decimal value = 0;
                string from = year.ToString() + "/" + month.ToString().PadLeft(2, '0');
                string to = date.Year.ToString() + "/" + date.Month.ToString().PadLeft(2, '0');
                foreach (DataRow r in dataTable.Rows)
                    if (
                         (r["jahrMonat"].ToString().CompareTo(from) <= 0)
                                 // Zeilen Datum <= den zu betrachteten Monat
                                 && (r["jahrMonat"].ToString().CompareTo(to) > 0))
                    // Zeilen Datum > den xMonate vorher
                    {
                        value += (decimal)r["Wert"];
                    }
                
                // The divisor is always the full month count, even when some of those months have
                // no rows.
                row[i] = value / monate;
                month++;
            }
            ergebnisTable.Rows.Add(row);
        }

        #endregion

        #region setDataSource

        /// <summary>
        /// Rebuilds the whole grid from the picker and radio buttons. The table argument is
        /// replaced by a new query result.
        /// </summary>
        public override void setDataSource(DataTable table)
        {
            var date = (System.DateTime)dateTimePicker1.Value;
            jahr = date.Date.Year;
            monat = date.Date.Month;
            // Snapping the value to the first of the month keeps the picker consistent with the
            // month-based window.
            dateTimePicker1.Value = new DateTime(jahr, monat, 1);

            table = getAuftragsartMonatsTable();

            // Keeps only the 13-month window. For example, May 2024 keeps 2023/05 through 2024/05.
            DataTable t2 = table.Clone();
            foreach (DataRow r in table.Rows)
            {
                string[] items = r["JahrMonat"].ToString().Split('/');
                int monat = Convert.ToInt32(items[1]);
                int year = Convert.ToInt32(items[0]);
                if (((year == jahr) && (monat <= this.monat)) || ((year == jahr - 1) && (monat >= this.monat)))
                    t2.Rows.Add(r.ItemArray);
            }
            // Wenn keine Daten zurückkommen die Pivottabelle auf null setzen, sonst schmiert VS ab.
            if (t2.Rows.Count == 0)
            {
                Grid.DataSource = null;
                return;
            }

            // The early return above ensures the table is not empty here, because gap filling
            // reads its first and last rows.
            addFehlendeMonatsSpalten(t2);
            t2.AcceptChanges();

            // The pivot has order types as rows, months as columns and summed values; the flags
            // request totals, which addProzentSpalte relies on as the last row.
            DataTable ergebnisTable = createPivotTable("Auftragseingang", t2.Columns["Auftragsart"], t2.Columns["JahrMonat"], new DataColumn[] { t2.Columns["Wert"] }, true, true, true);
            addProzentSpalte(ergebnisTable);
            // The averages are added after the percentage column so that their rows do not enter
            // the percentage total.
            addMittel(3, ergebnisTable, table);
            addMittel(6, ergebnisTable, table);
            addMittel(12, ergebnisTable, table);

            // Filters are reset before binding so that an earlier filter does not hide the new
            // rows.
            ResetFilter();
            base.setDataSource(ergebnisTable);
            // der Tabelle den DefaultView.Sort zw. die Werte übergeben
            ergebnisTable.DefaultView.Sort = "_Issumme, Auftragsart";
        }
        #endregion

        #region getTitel

        /// <summary>
        /// The evaluated year is appended to the title, because the table content depends on it.
        /// </summary>
        public override string getTitel()
        {
            return base.getTitel() + " " + jahr.ToString();
        }

        #endregion

    }
}
