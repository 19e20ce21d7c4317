/*
 * A pivot grid of recorded hours and costs over a date range, optionally grouped by order type or
 * by employee, in which public holidays count as worked hours. SetSelect builds the SQL. It fills
 * a session temp table with one row per holiday and eligible employee, full-outer-joins that table
 * with the time entries so holidays without a matching entry still appear, and passes the query to
 * the base class. The two date pickers, the grouping combobox and the main form's order filter
 * each call Requery when they change. The grouping index then decides in setFieldProperties which
 * fields sit in the row area, and Settings saves that index so a stored layout restores the
 * grouping.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// PivotGrid für Zeiterfassung.
    /// </summary>
    public class GBStundenübersicht : PivotGridControl
    {
        /// <summary>
        /// The selected index picks the row grouping read by setFieldProperties: 0 shows
        /// Auftragsart, 1 shows Mitarbeiter with Mitarbeitergruppe as a filter, and 2 shows
        /// neither, leaving only Tätigkeitsgruppe and Tätigkeitsart.
        /// </summary>
        private  VELVORA.Core.Forms.Controls.BaseComboBox detailAuswahl;
        private VELVORA.Core.Forms.GBDateTimePicker datumVon;
        private VELVORA.Core.Forms.GBDateTimePicker datumBis;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Gibt die Einstellungsdaten dieser Instanz an, bzw. sendet sie.
        /// Einstellungsdaten sind wiederherstellbare Eigenschaften, die das Verhalten und Aussehen der Instanz definieren.
        /// </summary>
        public override object Settings
        {
            get
            {
                // Packs the state as a two-element array of the grouping index and the base
                // settings, for example { 1, baseSettings }; the index falls back to 0 while the
                // combobox does not exist yet.
                object result = base.Settings;
                int auswahl = 0;
                if (detailAuswahl is not null)
                {
                    auswahl = detailAuswahl.SelectedIndex;
                }
                return new object[] { auswahl, result };
            }
            set
            {
                // A two-element array is unpacked into the grouping index and the base part; any
                // other value is handed to the base unchanged.
                if (value is object[] data && data.Length == 2)
                {
                    detailAuswahl.SelectedIndex = (int)data[0];
                    base.Settings = data[1];
                }
                else
                {
                    base.Settings = value;
                }
            }
        }

        public GBStundenübersicht()
        {
            InitializeComponent();

            // Setzen der Default Filterdaten
            datumVon.Value = new DateTime(DateTime.Today.Year, 1, 1);
            // The handlers are attached only after these defaults are assigned, so setting the
            // default range from 1 January of the current year to today does not trigger a
            // Requery.
            datumBis.Value = DateTime.Today;

            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedValueChanged;
            datumVon.ValueChanged += datumVon_ValueChanged;
            datumBis.ValueChanged += datumBis_ValueChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The main form outlives this control, so the subscription made in the constructor
                // must be removed here; otherwise the main form would keep the control reachable
                // and keep calling Requery on it.
                GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedValueChanged;

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grouping combobox sits at x 0 with width 320, Von at 320 and Bis at
        /// 530, each 210 wide, followed by a spacer. The pivot's data fields are placed in the
        /// column area at index 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBStundenübersicht));
            this.datumVon = new VELVORA.Core.Forms.GBDateTimePicker();
            this.detailAuswahl = new VELVORA.Core.Forms.Controls.BaseComboBox();
            this.datumBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // pivotGrid
            // 
            this.pivotGrid.Appearance.GrandTotalCell.BackColor = System.Drawing.SystemColors.Info;
            this.pivotGrid.Appearance.GrandTotalCell.Options.UseBackColor = true;
            this.pivotGrid.Appearance.TotalCell.BackColor = System.Drawing.SystemColors.Info;
            this.pivotGrid.Appearance.TotalCell.Options.UseBackColor = true;
            this.pivotGrid.AppearancePrint.GrandTotalCell.BackColor = System.Drawing.SystemColors.Info;
            this.pivotGrid.AppearancePrint.GrandTotalCell.Options.UseBackColor = true;
            this.pivotGrid.AppearancePrint.TotalCell.BackColor = System.Drawing.SystemColors.Info;
            this.pivotGrid.AppearancePrint.TotalCell.Options.UseBackColor = true;
            resources.ApplyResources(this.pivotGrid, "pivotGrid");
            this.pivotGrid.OptionsBehavior.CopyToClipboardWithFieldValues = true;
            this.pivotGrid.OptionsDataField.Area = DevExpress.XtraPivotGrid.PivotDataArea.ColumnArea;
            this.pivotGrid.OptionsDataField.AreaIndex = 2;
            this.pivotGrid.OptionsLayout.Columns.RemoveOldColumns = false;
            this.pivotGrid.OptionsLayout.StoreVisualOptions = false;
            this.pivotGrid.OptionsView.ShowCustomTotalsForSingleValues = true;
            this.pivotGrid.OptionsView.ShowGrandTotalsForSingleValues = true;
            this.pivotGrid.OptionsView.ShowTotalsForSingleValues = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.layoutControl1);
            // 
            // datumVon
            // 
            resources.ApplyResources(this.datumVon, "datumVon");
            this.datumVon.Name = "datumVon";
            this.datumVon.NoNullValue = true;
            this.datumVon.StyleController = this.layoutControl1;
            // 
            // detailAuswahl
            // 
            this.detailAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.detailAuswahl.Items.AddRange(new object[] {
            resources.GetString("detailAuswahl.Items"),
            resources.GetString("detailAuswahl.Items1"),
            resources.GetString("detailAuswahl.Items2")});
            resources.ApplyResources(this.detailAuswahl, "detailAuswahl");
            this.detailAuswahl.Name = "detailAuswahl";
            this.detailAuswahl.SelectedIndexChanged += new System.EventHandler(this.detailAuswahl_SelectedIndexChanged);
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
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Controls.Add(this.datumVon);
            this.layoutControl1.Controls.Add(this.datumBis);
            this.layoutControl1.Controls.Add(this.detailAuswahl);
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
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1411, 44);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.datumBis;
            this.layoutControlItem1.Location = new System.Drawing.Point(530, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(210, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(72, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(740, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(651, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.datumVon;
            this.layoutControlItem2.Location = new System.Drawing.Point(320, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(210, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(72, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.detailAuswahl;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(320, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(72, 13);
            // 
            // GBStundenübersicht
            // 
            this.Name = "GBStundenübersicht";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnEnter(EventArgs e)
        {
            // Selecting the first entry when nothing is selected matters because getTitel reads
            // SelectedItem and setFieldProperties reads SelectedIndex.
            if (detailAuswahl.SelectedIndex == -1)
            {
                detailAuswahl.SelectedIndex = 0;
            }

            base.OnEnter(e);
        }
        public override bool WriteReport(ReportWriter rp)
        {
            // The report states the order list only when an order filter value is set, and writes
            // it before the base report content.
            if (GEObüroMain.gbform.AuftragFilterCombobox.SelectedValue is not null)
            {
                rp.OpenTag("table");
                rp.WritePaar("Auftragsliste", GEObüroMain.gbform.AuftragFilterCombobox.Text);
                rp.CloseTag();
            }

            return base.WriteReport(rp);
        }

        public override string getTitel()
        {
            return string.Format(ml.ml_string(2468, "Stundenübersicht nach {0}"), detailAuswahl.SelectedItem.ToString());
        }

        public override string getElementName()
        {
            string result = string.Empty;

            // Each part is appended only when its picker holds a date, so with neither set the
            // result is an empty string.
            if (datumVon.Value is DateTime)
            {
                result += string.Format(ml.ml_string(1774, " vom {0}"),
                    ((DateTime)datumVon.Value).ToShortDateString());
            }

            if (datumBis.Value is DateTime)
            {
                result += string.Format(ml.ml_string(1775, " bis {0}"),
                    ((DateTime)datumBis.Value).ToShortDateString());
            }

            return result;
        }

        /// <summary>
        /// Drops any #ftstunden left on the session first, so repeated calls do not fail. It then
        /// creates the table with columns _datum, _mitarbeiter, std and stdsatz, typed like the
        /// GBTagezeile columns they are selected from.
        /// </summary>
        private void CreateTempTable() {
            //temporäre Tabelle mit der Struktur der Tabelle GBTagezeile erzeugen
            DbConnectorExtension.ExecuteNonQuery(GBDB.Instance,
                @"
if not (select OBJECT_ID('tempdb.dbo.#ftstunden')) is null drop table dbo.#ftstunden;
select datum _datum, #mitarbeiter _mitarbeiter, _ist#dauer std, _kosten stdsatz 
into #ftstunden 
from gbtagezeile 
where id=0");
        }

        public override void SetSelect(SelectEventArgs e)
        {
            // Text für Zeitraum:
            // (Fehlende Stunden für Mitarbeiter im Zeitraum)

            DateTime dateFrom = (DateTime)datumVon.Value;
            DateTime dateTo = (DateTime)datumBis.Value;
            // -1 means no firm filter, both in the holiday loop and in the SQL filter below.
            int FirmaFilter = -1;

            if (GEObüroMain.gbform.FirmaFilterCombobox is not null)
            {
                FirmaFilter = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
            }

            DataTable eintrittsdaten = new();
            // All employees are loaded into memory. The loop reads #Firma, Firmeneintritt,
            // gesperrt, ID, KostenProStd and one SollStd_ column per weekday.
            using (OleDbDataAdapter da = DbConnectorExtension.CreateDataAdapter(GBDB.Instance, "select * from GBMitarbeiter"))
            {
                da.Fill(eintrittsdaten);
            }

            // temporäre Tabelle mit der Struktur der Tabelle GBTagezeile erzeugen
            this.CreateTempTable();

            // Detaildatensätze für die fehlende Stunden füllen 
            // (hier die Daten im Sinne der Kostenbetrachtung wie in der Datenbank!!!) füllen
            // Danach vereinigen, gruppieren, usw. (siehe unten)

            // Die für die aktuelle FirmaFilter passende und in der Zeit (dateFrom..DateTo) liegenden Feiertage in 
            // die Tabelle #ftstunden einfügen

            // Datarow soll wie folgt belegt werden:
            // 'datum' -> aktuelles Datum des Feiertages
            // '#Mitarbeiter' -> aktueller Mitarbeiter für den der Feiertag gilt
            // 'std' -> Durchschnittliche SollArbeitszeit für den aktuellen Mitarbeiter an dem betreffenden Wochentag
            // '_kosten' -> das aktuelle Stundensatz für den aktuellen Mitarbeiter

            OleDbCommand insert = DbConnectorExtension.CreateCommand(GBDB.Instance, "insert into #ftstunden values (?,?,?,?)");
            // #ftstunden is a SQL Server local temp table, visible only on the connection that
            // created it. CreateTempTable, these inserts and the final query therefore rely on
            // sharing the connection of GBDB.Instance.
            IFeiertag[] feiertage = GEObüroMain.GBEinstellungen.Feiertage;
            DateTime[] feiertagsDaten = Feiertag.Feiertage(feiertage, dateFrom, dateTo);

            // One insert is executed per holiday and qualifying employee, so 3 holidays and 4
            // employees give up to 12 rows.
            foreach (DateTime FT in feiertagsDaten)
            {
                foreach (DataRow row in eintrittsdaten.Rows)
                {
                    // Nur Feiertage der passenden Firma mitberücksichtigen;
                    // Wenn Firman zugewiesen wurden und auch entsprechende Firma im Fitler ausgewählt ist, 
                    // dann Feiertag der Firma rechnen wenn dieser nach den Eintrittsdatum des Mitarbeiter ist
                    if (FirmaFilter == -1 || row["#Firma"].Equals(FirmaFilter))
                    {
                        if (FT >= (DateTime)row["Firmeneintritt"])
                        {
                            // An employee with no gesperrt date gets every holiday from the entry
                            // date on; otherwise holidays on or after that date are left out.
                            if ((row.IsNull("gesperrt") || FT < (DateTime)row["gesperrt"]))
                            {
                                // The command is reused. The positional placeholders require the
                                // parameters to be added in the table's column order: date,
                                // employee, target hours, hourly rate.
                                insert.Parameters.Clear();
                                insert.Parameters.Add(GBDB.Instance.CreateParameter(FT));
                                insert.Parameters.Add(GBDB.Instance.CreateParameter(row["ID"]));

                                // 0 - Sunday, 1 -Monday ...
                                String wochenTag = new CultureInfo("de-de").DateTimeFormat.AbbreviatedDayNames[(int)FT.DayOfWeek];
                                // Sollstunden für den jeweiligen Tag, an dem der Feiertag stattfindet
                                double soll_std_tag = (double)row["SollStd_" + wochenTag];

                                // The target hours come from the column named after the German
                                // weekday abbreviation. A Monday has DayOfWeek 1, which maps to
                                // "Mo", so the value is read from SollStd_Mo.
                                insert.Parameters.Add(GBDB.Instance.CreateParameter(soll_std_tag));
                                insert.Parameters.Add(GBDB.Instance.CreateParameter(row["KostenProStd"]));
                                insert.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }

            // Genaueren Filter für Stunden vorbereiten
            // Später auf *.Datum filtern, das vermeidet Mesh-Up zwischen GBTagezeile.Datum und der dummen Variable _datum
            string Filter = "(#tätigkeitsart is null or #tätigkeitsart<>5) and " +
                "(#Auftrag is null or " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false) + ")and " +
                "(datum is null or datum between '" + dateFrom.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' and '" + dateTo.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "') ";

            // With a firm selected, entries booked on an order still pass regardless of the
            // employee's firm; only entries without an order are restricted to that firm's
            // employees.
            if (FirmaFilter != -1)
            {
                Filter += "and (GBMitarbeiter.#Firma=" + FirmaFilter + " or #Auftrag is not null)";
            }

            // Abfrage zusammenbauen
            string TageZeile = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart") ? "Kurz" : string.Empty;
            // "Kurz" turns the selected column from name into Kurzname. For example,
            // gbtätigkeitsart.Kurzname is shown as Tätigkeitsart when short names are enabled for
            // GBTätigkeitsart.
            string Auftragsart = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAuftragsart") ? "Kurz" : string.Empty;
            string Mitarbeitergruppe = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBMitarbeitergruppe") ? "Kurz" : string.Empty;

            // In the inner select, isnull prefers the time entry and falls back to the holiday
            // row: 8 target hours at a rate of 50 give Stunden 8 and Kosten 400. Rows that exist
            // only as holidays get Tätigkeitsart 4 and _verw 1. The outer case assigns each row to
            // an administration, outside or inside group. The date filter uses the yyyyMMdd
            // invariant format, which SQL Server reads the same way under any language setting.
            // The temp table is dropped at the end of the same batch.
            string query =
                @"
select
	case
		when _verw=1 or auftragsbezogen=0 then '" + GEObüro.ML.ml.ml_string(12262, "Verwalt.") + @"'
		when aussen=1 then '" + GEObüro.ML.ml.ml_string(12263, "außen") + @"'
		else '" + GEObüro.ML.ml.ml_string(12264, "innen") + @"' end Tätigkeitsgruppe, 
	stunden.*,
	GBAbteilung.Name Abteilung, 
	gbtätigkeitsart." + TageZeile + @"name Tätigkeitsart 
from (

	select 
		gbtagezeile.#Auftrag,
		gbauftrag.Nummer Auftrag,
		gbauftrag.#Auftragsart,
		GBMitarbeiter.#Abteilung,
		case when gbtagezeile.#auftrag is null then '" + GEObüro.ML.ml.ml_string(12265, "<Verwaltung>") + @"' else GBAuftragsart." + Auftragsart + @"name end Auftragsart, 
		isnull(GBTagezeile.Datum, _datum) Tagebuch#Datum,
		gbtagezeile.ID _Tagebuch#Datum,
		month(isnull(GBTagezeile.Datum, _datum)) Monat, 
		datepart(q, isnull(GBTagezeile.Datum, _datum)) Quartal, 
		year(isnull(GBTagezeile.Datum, _datum)) Jahr, 
		gbmitarbeiter.name Mitarbeiter,
		gbtagezeile.#Mitarbeiter, 
		gbmitarbeitergruppe." + Mitarbeitergruppe + @"name Mitarbeitergruppe,
		GBMitarbeiter.#Mitarbeitergruppe, 
		isnull(gbtagezeile._ist#Dauer, std) Stunden,
		isnull(_Kosten, cast(std*stdsatz as money)) Kosten,
		isnull(gbtagezeile.#Tätigkeitsart,4) #Tätigkeitsart, 
		case when gbtagezeile.#auftrag is null then 1 else 0 end _verw 
	from gbtagezeile
	" + GEObüro.Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile") + @"
	full outer join #ftstunden on gbtagezeile.datum=_datum and gbtagezeile.#mitarbeiter=_mitarbeiter and gbtagezeile.#Tätigkeitsart=4 
	left join gbauftrag on gbauftrag.id=gbtagezeile.#auftrag 
	left join gbauftragsart on gbauftrag.#auftragsart=gbauftragsart.ID 
	join GBMitarbeiter on GBMitarbeiter.id=isnull(gbtagezeile.#Mitarbeiter,_Mitarbeiter) 
	join gbmitarbeitergruppe on GBMitarbeiter.#mitarbeitergruppe=gbmitarbeitergruppe.id 
	where " + Filter + @"

) stunden

join gbtätigkeitsart on gbtätigkeitsart.id=#tätigkeitsart 
left join gbabteilung on gbabteilung.id=stunden.#Abteilung;

if not (select OBJECT_ID('tempdb.dbo.#ftstunden')) is null drop table dbo.#ftstunden";

            base.SetSelect(new SelectEventArgs(query));
        }

        /// <summary>Hinzufügen von Prozentfeldern für Stunden und Kosten</summary>
        /// <param name="col">Das DataColumn für welches das PivotGridField angelegt werden soll</param>
        /// <param name="name">Der PivotGridFieldName</param>
        /// <returns>Das bereits hinzugefügte PivotGridField</returns>
        protected override PivotGridField addField(DataColumn col, string name)
        {
            // The returned field is the plain one. Stunden and Kosten each get a second field,
            // such as "Stunden %", that shows each cell as a percentage of its column total.
            PivotGridField result = base.addField(col, name);
            var columnName = col.ColumnName;
            if (columnName == "Stunden" || columnName == "Kosten")
            {
                PivotGridField field = base.addField(col, col.ColumnName + " %");
                field.SummaryDisplayType = DevExpress.Data.PivotGrid.PivotSummaryDisplayType.PercentOfColumn;
            }
            return result;
        }

        protected override void setFieldProperties(PivotGridField field)
        {
            base.setFieldProperties(field);

            // Fields whose name ends in "%" get " %" appended to their caption once, using
            // FieldName when the caption is empty. An empty caption with FieldName Stunden becomes
            // "Stunden %".
            if (field.Name.EndsWith("%") && !field.Caption.EndsWith("%"))
            {
                if (field.Caption.Length == 0)
                {
                    field.Caption = field.FieldName;
                }
                field.Caption += " %";
            }

            switch (field.FieldName)
            {
                case "Auftragsart":
                    if (detailAuswahl.SelectedIndex == 0)
                    {
                        field.SetAreaPosition(PivotArea.RowArea, 0);
                        field.SetAreaPosition(PivotArea.RowArea, 0);
                        field.Visible = true;
                    }
                    else
                    {
                        field.Visible = false;
                    }
                    break;
                case "Mitarbeiter":
                    if (detailAuswahl.SelectedIndex == 1)
                    {
                        field.SetAreaPosition(PivotArea.RowArea, 0);
                        field.SetAreaPosition(PivotArea.RowArea, 0);
                        field.Visible = true;
                    }
                    else
                    {
                        field.Visible = false;
                    }
                    break;
                case "Mitarbeitergruppe":
                    if (detailAuswahl.SelectedIndex == 1)
                    {
                        field.SetAreaPosition(PivotArea.FilterArea, 0);
                    }
                    // Mitarbeitergruppe is shown only for grouping 1, as a filter next to the
                    // Mitarbeiter rows.
                    field.Visible = detailAuswahl.SelectedIndex == 1 ? true : false;
                    break;
                case "Tätigkeitsgruppe":
                {
                    // Tätigkeitsgruppe and Tätigkeitsart always stay at row positions 1 and 2,
                    // below the optional grouping field at position 0.
                    field.SetAreaPosition(PivotArea.RowArea, 1);
                    field.Visible = true;
                    break;
                }
                case "Tätigkeitsart":
                {
                    field.SetAreaPosition(PivotArea.RowArea, 2);
                    field.Visible = true;
                    break;
                }
                default:
                    // Any other field in the row area is hidden, so only the fields chosen above
                    // form the row hierarchy.
                    if (field.Area == PivotArea.RowArea)
                        field.Visible = false;
                    break;
            }
        }

        protected override PivotGridField createField(DataColumn col, string name)
        {
            // Sets the initial areas: the two activity fields become rows, and hours and costs
            // become data.
            PivotGridField result = base.createField(col, name);
            switch (result.FieldName)
            {
                case "Tätigkeitsart": result.Area = PivotArea.RowArea; break;
                case "Tätigkeitsgruppe": result.Area = PivotArea.RowArea; break;
                case "Stunden": result.Area = PivotArea.DataArea; break;
                case "Kosten": result.Area = PivotArea.DataArea; break;
            }
            return result;
        }

        protected override GBBasisListe createDetailListe(GBBasisListe detailListe)
        {
            detailListe = base.createDetailListe(detailListe);
            // These columns are hidden in the drill-down list.
            detailListe.HiddenColumns = new string[] { "Jahr", "Auftragsart", "Tätigkeitsart", "Mitarbeiter", "Mitarbeitergruppe" };
            return detailListe;
        }

        private void detailAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            Requery();
        }
        private void datumVon_ValueChanged(object sender, EventArgs e)
        {
            DateTime dateFrom = (DateTime)datumVon.Value;
            DateTime dateTo = (DateTime)datumBis.Value;

            // Keeps Von no later than Bis by pulling Von back to Bis. The between filter and the
            // holiday range in SetSelect both expect this order.
            if (dateFrom > dateTo)
            {
                dateFrom = dateTo;
                datumVon.Value = dateFrom;
            }
            this.Requery();
        }
        private void datumBis_ValueChanged(object sender, EventArgs e)
        {
            DateTime dateTo = (DateTime)datumBis.Value;
            DateTime dateFrom = (DateTime)datumVon.Value;

            // Mirror of the Von handler: Bis is moved up to Von when it would fall before it.
            if (dateFrom > dateTo)
            {
                dateTo = dateFrom;
                datumBis.Value = dateTo;
            }
            this.Requery();
        }
        private void AuftragFilterCombobox_SelectedValueChanged(object sender, EventArgs e)
        {
            Requery();
        }
    }
}
