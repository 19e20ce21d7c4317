/*
 * Builds a printable daily-allowance certificate for one employee or for all employees over a
 * range of whole months. Requery and the public SetSelect do nothing, so data is fetched only when
 * WriteReport runs. WriteReport first sets the start and end fields from the date pickers.
 * loadData then builds one SQL select, runs it through the base SetSelect and reads ds.Tables[0],
 * and zusammenfassen folds the rows of one employee and day into a single row. WriteReport walks
 * the ordered rows, opening a header and a day list per employee, and writeAuswertungsEnde closes
 * each block with column sums, the hour bands and rates parsed from the tariff formula, and the
 * money totals.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class GBTagegeldbescheinigung : GBControl {
        private GBGroupBox groupBox1;
        private GBLabel gbLabel1;
        private GBLabel gbLabel2;
        private GBComboBoxMitarbeiter gbComboBoxMitarbeiter;
        private GBDateTimePicker datumVon;
        /// <summary>
        /// Start of the report period, always the first day of the month picked in datumVon; set in
        /// WriteReport and used by loadData as the inclusive lower date bound.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// Exclusive end of the period: the first day of the month after the one picked in
        /// datumBis, so the whole last month is included; loadData also uses it as the cut-off for
        /// the active-employee filter.
        /// </summary>
        private DateTime end;
        private GBLabel gbLabel3;
        private GBDateTimePicker datumBis;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public GBTagegeldbescheinigung() {
            // Dieser Aufruf ist f√ºr den Windows Form-Designer erforderlich.
            InitializeComponent();

            if (!GEObüroMain.DesignTime) {
                gbComboBoxMitarbeiter.EnableAlleItem = true;
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode f√ºr die Designerunterst√ºtzung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor ge√§ndert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagegeldbescheinigung));
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.gbComboBoxMitarbeiter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxMitarbeiter();
            this.datumVon = new VELVORA.Core.Forms.GBDateTimePicker();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.datumBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.gbLabel3);
      this.groupBox1.Controls.Add(this.datumBis);
      this.groupBox1.Controls.Add(this.gbComboBoxMitarbeiter);
      this.groupBox1.Controls.Add(this.datumVon);
      this.groupBox1.Controls.Add(this.gbLabel2);
      this.groupBox1.Controls.Add(this.gbLabel1);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // gbComboBoxMitarbeiter
      // 
      resources.ApplyResources(this.gbComboBoxMitarbeiter, "gbComboBoxMitarbeiter");
      this.gbComboBoxMitarbeiter.Name = "gbComboBoxMitarbeiter";
      this.gbComboBoxMitarbeiter.DoubleClick += new System.EventHandler(this.gbComboBoxMitarbeiter_DoubleClick);
      // 
      // datumVon
      // 
      resources.ApplyResources(this.datumVon, "datumVon");
      this.datumVon.Name = "datumVon";
      // 
      // gbLabel2
      // 
      resources.ApplyResources(this.gbLabel2, "gbLabel2");
      this.gbLabel2.Name = "gbLabel2";
      // 
      // gbLabel1
      // 
      resources.ApplyResources(this.gbLabel1, "gbLabel1");
      this.gbLabel1.Name = "gbLabel1";
      // 
      // datumBis
      // 
      resources.ApplyResources(this.datumBis, "datumBis");
      this.datumBis.Name = "datumBis";
      // 
      // gbLabel3
      // 
      resources.ApplyResources(this.gbLabel3, "gbLabel3");
      this.gbLabel3.Name = "gbLabel3";
      // 
      // GBTagegeldbescheinigung
      // 
      this.Controls.Add(this.groupBox1);
      this.Name = "GBTagegeldbescheinigung";
      resources.ApplyResources(this, "$this");
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

        /// <summary>
        /// Nothing is queried when the base asks for a refresh; the report data comes only from
        /// loadData, called from WriteReport.
        /// </summary>
        protected override void Requery() {
            //
            // keine Queries durchführen, sonder Select() in write Methode
            //
        }

        public override void InitializeForFirstUsage() {
            base.InitializeForFirstUsage();
            // Preselects the current employee ID from GEObüroMain when one above 0 is set;
            // otherwise the combo keeps its default selection.
            if (GEObüroMain.MitarbeiterID > 0) {
                gbComboBoxMitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
            }
            // With the Eigene_Tagebücher right the combo is locked, so the report can only be
            // printed for the preselected employee.
            if (GEObüroMain.meineRechte.Eigene_Tagebücher) {
                gbComboBoxMitarbeiter.ReadOnly = true;
            }
            setStartDatum();
        }

        /// <summary>
        /// Select requests from outside are ignored; loadData calls base.SetSelect directly, which
        /// bypasses this override.
        /// </summary>
        public override void SetSelect(SelectEventArgs e) {
            // nicht verwenden
        }

        /// <summary>
        /// Defaults the pickers to the whole previous month: one month is taken from today and the
        /// day is set to 1, and the end is that date plus one month minus one day, e.g. the 1st to
        /// the 30th when that month has 30 days.
        /// </summary>
        private void setStartDatum() {
            DateTime now = DateTime.Now.AddMonths(-1);
            now = new DateTime(now.Year, now.Month, 1);
            datumVon.Value = now;
      datumBis.Value = now.AddMonths(1).AddDays(-1);
    }

        private void loadData() {
            //Erstelung der Selectstring
            object mitarbeiter = gbComboBoxMitarbeiter.SelectedValue;

            AdressDataManager adDataManager = new AdressDataManager();
            // Name as "Nachname, Vorname"; the Vorname part drops out when Vorname is null, and
            // the company-name expression from AdressDataManager is used when Nachname is null.
            string name = "isnull (Nachname + isnull(', ' + Vorname, ''), " + adDataManager.FirmaOhneLF + ")";


            // Hours are the minutes from Abfahrt to Rückkehr1 divided by 60, e.g. 07:30 to 16:15
            // gives 8.75; Rückkehr1 turns a 23:59 return into the next minute, so a day from 00:00
            // counts 24 hours. km and Beifahrerkm count only on Privat lines, Entfernung is -1
            // unless the district is aussen, and tariff row 1 supplies formel on every row.
            // District joins can repeat a day line. Rows are sorted by employee name, date and
            // line ID, and zusammenfassen and WriteReport compare each row only with the previous
            // one, so they rely on this order.
            string select = "\r\nselect GBMitarbeiter.ID #Mitarbeiter, GBMitarbeiter.Name Mitarbeiter, PersonalNr, " +
              "#Adresse#Niederlassung, \r\n" + name + "\r\nName, \r\n" + adDataManager.Strasse + "\r\nStrasse, GBAdresse.PLZ, GBAdresse.Ort,\r\n" +
          "GBTagezeile.Datum, " +
                "Abfahrt von, Rückkehr bis, case when Abfahrt is not null and Rückkehr1 is not null then cast(datediff(minute,Abfahrt,Rückkehr1) as float)/60E " +
                "else null end Stunden, TGsteuerfrei, TGsteuerpflichtig, Zulage1, Zulage2, Zulage3, Auslagen,\r\nGBTagezeile.ID,\r\n" +
                "case when GBTagezeile.Privat = 1 then " + 
                "isnull(GBTagezeile._km,0) else 0 end  km, Beifahrer,\r\n" +
                "CAST((case when GBTagezeile.Privat = 1 then " +
                "isnull(GBTagezeile._km * Beifahrer,0) else 0 end) as int) Beifahrerkm,\r\n" +
                "gbgemarkung.Name gemarkung, " +
                "case when aussen=1 then isnull(Entfernung,0) else -1 end Entfernung, \r\ngbtagegeldtarif.formel " +
             (GEObüroMain.GBEinstellungen.IngModus ? ", GBAuftrag.Lage " : "") 
             + "\r\nfrom GBMitarbeiter \r\njoin gbtagezeile on GBMitarbeiter.ID=gbtagezeile.#Mitarbeiter \r\n" +
             "join gbtätigkeitsart on #Tätigkeitsart=gbtätigkeitsart.id AND " + Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + "\r\n" +
                 "left join (select *,case when datepart(hh,Rückkehr)=23 and datepart(mi,Rückkehr)=59 then dateadd(mi,1,Rückkehr) else Rückkehr end Rückkehr1 from GBTagestamm) GBTagestamm on GBMitarbeiter.ID=GBTagestamm.#Mitarbeiter and GBTagestamm.Datum=GBTagezeile.Datum \r\n" +
                "join GBtagegeldtarif on gbtagegeldtarif.id=1 \r\njoin GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID " +
                "\r\nleft join GBAuftrag on GBTagezeile.#Auftrag=GBAuftrag.ID " +
                "\r\nleft join GBAuftragGemarkung on GBAuftragGemarkung.#Auftrag=GBAuftrag.ID " +
                "\r\nleft join GBGemarkung on GBGemarkung.id=GBAuftragGemarkung.#Gemarkung " +
                "\r\nwhere (" +
        "Rückkehr1 is not null and datediff(Minute,Abfahrt,Rückkehr1)>0 " +
        "or GBTagezeile.Privat=1 or Zulage1>0 or Zulage2>0 or Zulage3>0 or Auslagen>0 or TGsteuerfrei>0 or TGsteuerpflichtig>0) " +
        "and ";

      // One employee is filtered by ID, and the cast needs SelectedValue to be a boxed int. A null
      // or -1 selection takes every employee not locked or gone before end, narrowed to the main
      // form's company filter when that value is 0 or more.
      if ((mitarbeiter != null) && ((int)mitarbeiter != -1)) {
        select += "GBMitarbeiter.ID=" + mitarbeiter;
      } else {
        select += string.Format("(GBMitarbeiter.gesperrt is null or GBMitarbeiter.gesperrt>'{0}') and (Firmenaustritt is null or Firmenaustritt>'{0}') ", end.ToString("yyyyMMdd", CultureInfo.InvariantCulture)); // Es sollen nur aktive Mitarbeiter ausgelesen werden
        if (GEObüroMain.gbform.FirmaFilterCombobox != null) {
          if ((int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue >= 0) {
            select += " and GBMitarbeiter.#Firma=" + ((int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue).ToString();
          }
        }
      }
      select += "\r\nand GBTagezeile.Datum>='" + start.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' " +
            "\r\nand GBTagezeile.Datum<'" + end.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'" +
            "\r\norder by GBMitarbeiter.Name, GBTagezeile.Datum, GBTagezeile.ID";

      ReadOnly = true;

      // Runs the select through the base implementation; the code below and WriteReport then read
      // the result from ds.Tables[0].
      base.SetSelect(new SelectEventArgs(select));

      /* Reihen mit gleichem Datum Zusammenfassen */
      DataTable dataTable = ds.Tables[0];
      zusammenfassen(dataTable);
    }
    
    /**
     * sucht alle Nodes raus, die das selbe Datum haben,
     * und entfernt beim Folgenden Gemarkungen deren Kilometer kleiner ist
     */
    private void zusammenfassen(DataTable t) {
      // Made writable because the loop below overwrites these columns on the row kept for each
      // day.
      t.Columns["km"].ReadOnly = false;
      t.Columns["gemarkung"].ReadOnly = false;
      t.Columns["Entfernung"].ReadOnly = false;

      // Group state: the day and employee of the kept row, the row itself, and the ID of the last
      // day line whose km were added, so a repeat of that ID is recognised as just another
      // district row.
      DateTime lastDate = DateTime.MinValue;
      DataRow lastRow = null;
      int lastMAid = -1;
      object last_ID = null;

      foreach (DataRow row in t.Rows) {
        // -1 steht im Select wenn die Gemarkung nicht außerhalb des Sitz des Mitarbeiters ist!
        // die Entfernung ist immer eine einfache Strecke, die gezahlte Fahrleistung jedoch hin und zurück
        // daher hier Entfernung verdoppeln:
        if (!row["km"].Equals(0) && (2 * (double)row["Entfernung"]) < (int)row["km"]) {
          // With km 45 and Entfernung 20, 40 < 45, so Entfernung becomes 45 / 2 = 22 by integer
          // division; the -1 of a district that is not aussen always loses to a positive km.
          row["Entfernung"] = (int)row["km"] / 2;
        }
        // A new group starts whenever the day or the employee differs from the previous row; the
        // first row of a group is kept and absorbs the rest.
        if ((lastDate != (DateTime)row["Datum"]) || (lastMAid != (int)row["#Mitarbeiter"])) {   // neues Datum
          lastDate = (DateTime)row["Datum"];
          lastRow = row;
          lastMAid = (int)row["#Mitarbeiter"];
          last_ID = row["ID"];
        } else {    // falls Gleich: Kilometer im merken und Zeile löschen
          if (!row.IsNull("gemarkung")) {
            // The kept row takes over the district with the larger Entfernung, so the day shows
            // its farthest district.
            if (((double)lastRow["Entfernung"]) < ((double)row["Entfernung"])) {
              lastRow["Entfernung"] = row["Entfernung"];
              lastRow["gemarkung"] = row["gemarkung"];
            }
          }
          // Several district rows of the same day line carry the same km and passenger km, so
          // they are added only when the line ID changes; otherwise they would be counted once
          // per district.
          if (!row["ID"].Equals(last_ID)) {   // Entfernung wird nicht aufsummiert, falls ein GEOgrafauftrag mit Gemarkung und GBTagezeile jeweiligem Zeitraum zuordbar wäre
            lastRow["km"] = (int)lastRow["km"] + (int)row["km"];
            last_ID = row["ID"];
            if (!row.IsNull("Beifahrerkm")) {
              lastRow["Beifahrerkm"] = (int)lastRow["Beifahrerkm"] + (int)row["Beifahrerkm"];
            }
          }
          // Rows marked here are removed from the table by AcceptChanges below, which leaves one
          // row per employee and day.
          row.Delete();
        }
      }
      t.AcceptChanges();
    }

    public override bool WriteReport(ReportWriter rp) {
      // Widens the picked dates to whole months, e.g. von on the 17th and bis on the 3rd two
      // months later give start on the 1st of the first month and end on the 1st after the third
      // month, covering three full months.
      start = (DateTime)datumVon.Value;
            start = new DateTime(start.Year, start.Month, 1);
      end = (DateTime)datumBis.Value;
            end = end.AddMonths(1);
            end = new DateTime(end.Year, end.Month, 1);

      loadData();

      if (ds == null || ds.Tables.Count == 0) {
        return false;   /* Falls Fehler beim Laden der Tabelle aufgetreten ist */
      }

      DataTable auswertungsTable = ds.Tables[0];
      if (auswertungsTable.Rows.Count == 0) {
        InfoMessage(ml.ml_string(2555, "keine Daten gefunden"));
        return false;
      }

      // Clone copies only the schema; this table collects the raw rows of the current employee for
      // the day sums in writeAuswertungsEnde, while anzeigeTable holds the formatted rows bound to
      // liste.
      DataTable datumGroupTable = auswertungsTable.Clone();   // Anzeigetabelle für Datum gruppierung erstellen
      DataTable anzeigeTable = new DataTable(); // Anzeigetabelle für GBBasisListe erstellen
      // ID of the employee whose block is open; -1 means no block has been opened yet.
      int firstMA = -1;
      GBBasisListe liste = new GBBasisListe();

      anzeigeTable.Columns.Add("Datum", typeof(string));
      anzeigeTable.Columns.Add("von", typeof(string));
      anzeigeTable.Columns.Add("bis", typeof(string));
      anzeigeTable.Columns.Add("Stunden", typeof(float));
      anzeigeTable.Columns.Add("Ort", typeof(string));
      anzeigeTable.Columns.Add("steuerfrei", typeof(decimal));
      anzeigeTable.Columns.Add("steuerpflichtig", typeof(decimal));
      anzeigeTable.Columns.Add("Privat Kfz(km)", typeof(int));
      anzeigeTable.Columns.Add("Zulage1", typeof(decimal));
      anzeigeTable.Columns.Add("Zulage2", typeof(decimal));
      anzeigeTable.Columns.Add("Zulage3", typeof(decimal));
      anzeigeTable.Columns.Add("Auslagen", typeof(decimal));
      // liste stays bound to anzeigeTable for the whole run, so clearing and refilling its rows
      // per employee reuses the same list.
      liste.setDataSource(anzeigeTable);

      // Datensätze durchlaufen
      DataRow newRow = null;
      DataRow row     = null;
      for (int i = 0; i < auswertungsTable.Rows.Count; i++) {
        row = auswertungsTable.Rows[i];

        // pro Mitarbeiter eine Auswertung drucken
        if (firstMA != (int)row["#Mitarbeiter"]) {
          // The previous block is finished before the new header and is followed by a page break.
          // row already belongs to the new employee, but writeAuswertungsEnde reads only formel
          // from it, and that comes from tariff row 1 on every row.
          if (firstMA != -1) {  // nicht das erstemal
            writeAuswertungsEnde(rp, liste, datumGroupTable, row);
            WriteOnPageBreak(rp, true);
          }

          anzeigeTable.Rows.Clear();
          datumGroupTable.Rows.Clear();
          firstMA = (int)row["#Mitarbeiter"];

          rp.OpenTag("table");
          // The period is shown by month names from start to the day before end, which is in the
          // last included month.
          rp.WritePaar(ml.ml_string(1782, "Monat"), start.ToString("MMMM yyyy") + " - " + end.AddDays(-1).ToString("MMMM yyyy"));
          rp.WritePaar(ml.ml_string(12356, "für:"), row["name"]?.ToString() + "\n" + row["Strasse"]?.ToString() + "\n" + row["plz"]?.ToString() + " " + row["ort"]?.ToString());
          rp.WritePaar(ml.ml_string(2556, "Personalnummer:"), row["Personalnr"].ToString());

          GBComboBoxAdresse comboBoxAdressen = new GBComboBoxAdresse();
          object adressID =
            GEObüroMain.GBEinstellungen.Büroadresse;

          // The employee address's branch reference wins over the office address from the
          // settings; when neither is set, the address line is left out.
          if (!row.IsNull("#Adresse#Niederlassung")) {
            adressID = row["#Adresse#Niederlassung"];
          }
          if (adressID != null) {
            comboBoxAdressen.LoadComboList(adressID);
            comboBoxAdressen.SelectedValue = adressID;

            rp.WritePaar(ml.ml_string(2348, "Büroadresse:"), comboBoxAdressen);
          }

          rp.CloseTag();
          rp.Write("\n");
        }

        // Die Zeile in die Datums-Auswertungs-Tabelle schreiben
        newRow = datumGroupTable.NewRow();
        // ItemArray copies the values, because the source row belongs to auswertungsTable and a
        // DataRow cannot be added to a second table.
        newRow.ItemArray = row.ItemArray;
        datumGroupTable.Rows.Add(newRow);

        // Die Zeile in die Anzeige-Tabelle schreiben
        newRow = getLeerRow(anzeigeTable, (DateTime)row["Datum"]);
        // Times, hours and place are filled only for rows that have hours, and other rows keep the
        // zeros from getLeerRow; in IngModus the order's Lage is shown instead of the district.
        if (!row.IsNull("stunden")) {
          newRow["von"] = ((DateTime)row["von"]).ToShortTimeString();
          newRow["bis"] = ((DateTime)row["bis"]).ToShortTimeString();
          newRow["stunden"] = row["stunden"];
          newRow["Ort"] = GEObüroMain.GBEinstellungen.IngModus ? row["Lage"] : row["gemarkung"];
        }

        newRow["steuerfrei"] = row["TGsteuerfrei"];
        newRow["steuerpflichtig"] = row["TGsteuerpflichtig"];
        newRow["Privat Kfz(km)"] = row["km"];
        newRow["Zulage1"] = row["Zulage1"];
        newRow["Zulage2"] = row["Zulage2"];
        newRow["Zulage3"] = row["Zulage3"];
        newRow["Auslagen"] = row["Auslagen"];
                
        anzeigeTable.Rows.Add(newRow);
      }

      // The loop closes a block only on a change of employee, so the last employee's block is
      // finished here.
      if (firstMA != -1) {  // zulmindesten eine Ma-Tabelle gedruckt 
        writeAuswertungsEnde(rp, liste, datumGroupTable, row);
      }

      return true;  /* Falls erfolreich zu Ende geführt */
    }

    private void writeAuswertungsEnde(ReportWriter rp, GBBasisListe liste,
      DataTable dataTable, DataRow row) {
      // Gets a sum row for the listed columns from liste; its values decide below which optional
      // columns are printed.
      DataRow sumrow = liste.AddSumme(((DataGrid)liste.DataGrid).DataSource as DataTable, 
        ["Stunden", "steuerfrei", "steuerpflichtig", "Privat Kfz(km)",
        "Zulage1", "Zulage2", "Zulage3", "Auslagen"]);

      // summe ist bei Zulagen 0 dann nicht drucken.
      SetPrintColumn(liste, sumrow, "Zulage1");
      SetPrintColumn(liste, sumrow, "Zulage2");
      SetPrintColumn(liste, sumrow, "Zulage3");
      SetPrintColumn(liste, sumrow, "Auslagen");

      liste.WriteReport(rp);

      rp.Write("\n");
      // Commas in the formula become dots; an empty formula skips the whole evaluation, so the
      // block then ends after the list.
      string formel = ((string)row["formel"]).Replace(",", ".").Trim();

      if (formel.Length > 0) {
        rp.OpenTag("table");     // addAuswertung für Tagegeldtarifstaffel
        rp.WriteColGroup(["align=left", "align=right",
                             "align=center", "align=right",
                             "align=center", "align=right"]);

        int okTage = 0;
        string bedingung = "";
        // Parts are separated by spaces or semicolons and read as "hours:rate", the hours
        // optionally prefixed with '>', e.g. "8:6;14:12;24:24".
        string[] drows = formel.Split(" ;".ToCharArray());
        string[] teile;
        string aussenBedingung, nextAussenBedingung;
        DataSetHelper dsHelper = new DataSetHelper();
        // Sums per day, so each hour band below is tested against a day's total hours, and
        // DataTable.Select on this table counts the days in a band.
        DataTable stundenSumTable = dsHelper.SelectGroupByInto("Summen", dataTable,
          "Datum,Sum(Stunden) Stunden,Sum(TGsteuerfrei) steuerfrei, Sum(TGsteuerpflichtig) steuerpflichtig, Sum(km) km,Formel," +
                                " Sum(Zulage1) Zulage1, Sum(Zulage2) Zulage2, Sum(Zulage3) Zulage3, Sum(Auslagen) Auslagen", "", "Datum");
        ArrayList formelRows = new ArrayList(drows);
        double lohn, tagesbetrag, gesamtTagesbetrag;

        // Trims each part and drops the empty ones that arise between consecutive separators such
        // as "; ".
        for (int i = 0; i < formelRows.Count; i++) {
          formelRows[i] = ((string)formelRows[i]).Trim();
          if (formelRows[i].Equals("")) {
            formelRows.RemoveAt(i);
            i--;
          }
        }

        gesamtTagesbetrag = 0;
        tagesbetrag = 0;
        lohn = 0;
        for (int i = 0; i < formelRows.Count; i++) {
          string s = (string)formelRows[i];
          if (s == "")
            continue;
          string[] formelTeile = getFormelStundenLohn(s);

          // The first part only counts the days below its threshold and applies no rate: "8" gives
          // Stunden<8, and ">8" gives Stunden<=8.
          if (i == 0) {
            nextAussenBedingung = getMaxStundenBedingung(formelTeile[0]);

            okTage = stundenSumTable.Select("Stunden" + nextAussenBedingung).Length;
            teile = [ml.ml_string(1844, "Außendienst ") + nextAussenBedingung + ml.ml_string(4837, " Stunden:"),
                okTage.ToString() + ml.ml_string(4838, " Tage"), ""];
            rp.WriteRow("TD", teile);
          } else {    // i ist <> 0
            // Each later part closes the band opened by the previous part, which supplies the
            // rate: for "8:6" followed by "14:12" the band is Stunden>=8 AND Stunden<14 at 6 per
            // day, so 3 such days give 18.
            nextAussenBedingung = getMaxStundenBedingung(formelTeile[0]);
            string[] thisFormel = getFormelStundenLohn(((string)formelRows[i - 1]).Trim());
            aussenBedingung = getMinStundenBedingung(thisFormel[0]);

            // StundenBedingung erstellen
            bedingung = "Stunden" + aussenBedingung + " AND Stunden" + nextAussenBedingung;
            okTage = stundenSumTable.Select(bedingung).Length;
            lohn = getLohn(thisFormel[1]);
            tagesbetrag = okTage * lohn;
            gesamtTagesbetrag += tagesbetrag;
            teile = [ml.ml_string(1844, "Außendienst ") + aussenBedingung + ml.ml_string(4748, " bis ") + nextAussenBedingung + ml.ml_string(4837, " Stunden:"),
                okTage.ToString() + ml.ml_string(4838, " Tage"), "*",
                lohn.ToString("C"), "=", tagesbetrag.ToString("C")];
            rp.WriteRow("TD", teile);
          }
        }

        // The last part opens an open-ended band at its own rate, e.g. "24:24" gives Stunden>=24
        // at 24; a last part without ':' would make lastFormel[1] throw.
        string[] lastFormel = ((string)formelRows[formelRows.Count - 1]).Trim().Split(new char[] { ':' });
        lohn = getLohn(lastFormel[1]);
        aussenBedingung = getMinStundenBedingung(lastFormel[0]);
        // StundenBedingung erstellen
        bedingung = "Stunden" + aussenBedingung;
        okTage = stundenSumTable.Select(bedingung).Length;
        tagesbetrag = okTage * lohn;
        gesamtTagesbetrag += tagesbetrag;
        teile = [ml.ml_string(1844, "Außendienst ") + aussenBedingung + ml.ml_string(4837, " Stunden:"),
                okTage.ToString() + ml.ml_string(4838, " Tage"), "*", 
                lohn.ToString("C"), "=", tagesbetrag.ToString("C")];
        rp.WriteRow("TD", teile);

        // The sum of all band amounts is printed as the maximum tax-free allowance; it does not
        // enter the final Summe.
        teile = [ml.ml_string(1845, "max. steuerfreier Tagegeldbetrag:"), "", "", "", "",
          gesamtTagesbetrag.ToString("C")];
        rp.WriteSumRow(teile);
        rp.CloseTag();
        rp.Write("\n");

        rp.OpenTag("table");     // addAuswertung
        rp.WriteColGroup(["align=left", "align=right", "align=center"]);

        // Steuerfrei
        DataTable sumsteuerfreiTable = dsHelper.SelectGroupByInto("sumsteuerfrei", stundenSumTable,
          "sum(steuerfrei) steuerfrei", "", "");
        decimal steuerfrei = getDecimal(sumsteuerfreiTable);
        teile = [ml.ml_string(1847, "ohne Lohnsteuerabzug gezahltes Tagegeld:"), steuerfrei.ToString("C")];
        rp.WriteRow("TD", teile);

        // Privat Kfz(Kilometer)
        DataTable sumTable = dsHelper.SelectGroupByInto("sumTable", stundenSumTable,
          "sum(km)", "", "");
        decimal sumKm = getDecimal(sumTable);
        // Private driving is the km sum times the Priv_Km rate, e.g. 120 km at 0.30 gives 36.00.
        decimal privat = sumKm * GEObüroMain.GBEinstellungen.Priv_Km;
        teile = [ml.ml_string(1848, "Dienstreise mit Privatwagen (") + sumKm + ml.ml_string(4839, " km, je  ") + GEObüroMain.GBEinstellungen.Priv_Km.ToString("C") + "):",
                  privat.ToString("C")];
        rp.WriteRow("TD", teile);

        // Zulagen aufsummiern und schreiben
        DataTable zulage1sumTable = dsHelper.SelectGroupByInto("zulage1", stundenSumTable,
          "sum(zulage1) zulage1", "", "");
        decimal z1sum = getDecimal(zulage1sumTable);
        teile = [ml.ml_string(1776, "Zulage1:"), z1sum.ToString("C")];
        rp.WriteRow("TD", teile);

        DataTable zulage2sumTable = dsHelper.SelectGroupByInto("zulage2", stundenSumTable,
          "sum(zulage2) zulage2", "", "");
        decimal z2sum = getDecimal(zulage2sumTable);
        teile = [ml.ml_string(1777, "Zulage2:"), z2sum.ToString("C")];
        rp.WriteRow("TD", teile);

        DataTable zulage3sumTable = dsHelper.SelectGroupByInto("zulage3", stundenSumTable,
          "sum(zulage3) zulage3", "", "");
        decimal z3sum = getDecimal(zulage3sumTable);
        teile = [ml.ml_string(1778, "Zulage3:"), z3sum.ToString("C")];
        rp.WriteRow("TD", teile);

        DataTable auslagenSumTable = dsHelper.SelectGroupByInto("auslagen", stundenSumTable,
          "sum(auslagen) auslagen", "", "");
        decimal auslagensumm = getDecimal(auslagenSumTable);
        teile = [ml.ml_string(1553, "Auslagen:"), auslagensumm.ToString("C")];
        rp.WriteRow("TD", teile);

        // Begleitpersonen (Person x km) schreiben (sofern gesetzt)
        decimal beifahrerBetrag = 0;
        // Passenger km are summed over the employee's raw rows, counting null or non-int values as
        // 0, and multiplied by the rate; the select already made them km times passengers, e.g.
        // 100 km with 2 passengers give 200.
        if (GEObüroMain.GBEinstellungen.KilometersatzJeBeifahrer != null) {  // wenn Kilometersatz für Begleitperson gesetzt ist
          int beifahrerKM = dataTable.AsEnumerable().Sum(rowBeifahrer => rowBeifahrer["Beifahrerkm"] as int? ?? 0);
          beifahrerBetrag = (decimal)GEObüroMain.GBEinstellungen.KilometersatzJeBeifahrer * beifahrerKM;
          teile = ["Begleitpersonen (Person x km, je  " + GEObüroMain.GBEinstellungen.KilometersatzJeBeifahrer?.ToString("C") + "):",
                    beifahrerBetrag.ToString("C")];
          rp.WriteRow("TD", teile);
        }

        // Summe schreiben
        decimal sum = privat + steuerfrei + beifahrerBetrag + z1sum + z2sum + z3sum + auslagensumm;
        // The total adds private driving, tax-free allowance, passenger money, the three Zulagen
        // and Auslagen, but not the taxable allowance; the row goes straight to the underlying
        // writer together with a nested signature table.
        rp.Writer.Write("<tr class=\"summe\"><td>Summe:</td><td>" +
          sum.ToString("C") +
          "</td><TD><TABLE><TBODY><TR><TH>f. d. Richtigkeit</TH><TH width=\"300\">Mitarbeiter</TH><TR><TH height=\"65\" class=\"zeile\">Unterschrift</TH><TD></TD><TD></TD></TR></TBODY></TABLE></TD></tr>");

        rp.CloseTag();  // Ende addAuswertung
        rp.Write("\n");
      }   // ende wenn Formel <> ""
    }

    /// <summary>
    /// Hides a column from printing when its sum equals decimal zero; the comparison holds only for
    /// a boxed decimal, which these columns hold by their anzeigeTable types.
    /// </summary>
    private void SetPrintColumn(GBBasisListe liste, DataRow sumrow, string columnName) {
      ((CustomDataGridColumnStyle)((DataGrid)liste.DataGrid).TableStyles[0].GridColumnStyles[columnName]).PrintColumn = !sumrow[columnName].Equals(decimal.Zero);
    }

    /// <summary>
    /// Erstellt eine leere Zeile.
    /// </summary>
    /// <param name="anzeigeTable">die Tabelle, für die die Zeile erstellt werden soll</param>
    /// <param name="rowDate">Datum der Zeile</param>
    /// <returns>die leere Zeile</returns>
    private DataRow getLeerRow(DataTable anzeigeTable, DateTime rowDate) {
      DataRow ret = anzeigeTable.NewRow();
      ret["Datum"] = rowDate.ToShortDateString();
      ret["Stunden"] = 0;
      ret["steuerfrei"] = 0;
      ret["steuerpflichtig"] = 0;
      ret["Privat Kfz(km)"] = 0;
      return ret;
    }

    /// <summary>
    /// Ermittelt die Summe der Steuerfreien mit Hilfe des übergebenen, Datum-Gruppierten Arrays
    /// </summary>
    /// <param name="dsHelper">DataSetHelper</param>
    /// <param name="datumGroupTable">Tabelle mit Datums-gruppierten Einträge</param>
    /// <param name="bedingung">SQL Bedingung, nach der die Datensätze gefilter werden sollen</param>
    /// <returns>die Summe der Steuerfreien, die mit der Bedingung und durch dsHelper.SelectGroupByInto ermittelt wurde</returns>
    private decimal getSteuerfrei(DataSetHelper dsHelper, DataTable datumGroupTable, string bedingung) {
      DataTable sumsteuerfreiTable = dsHelper.SelectGroupByInto("SteuerfreiSumme", datumGroupTable,
        "Sum(steuerfrei) steuerfrei", bedingung, "");
      return getDecimal(sumsteuerfreiTable);
    }

    /**
     * Nimmt die erste Spalte der Table und erstellt auf die erste Zelle der ersten Zeile einen Sum Konverter,
     * um einen decimal Wert zurückzugeben
     */
    private decimal getDecimal(DataTable table) {
      decimal sum = 0;
      // Reads only the first cell: with no row or a DBNull sum the result is 0, otherwise
      // Convert.ToDecimal turns e.g. a double 12.5 into 12.5m.
      if (table.Rows.Count > 0 && !(table.Rows[0][0] is DBNull)) {
        sum = Convert.ToDecimal(table.Rows[0][0]);
      }

      return sum;
    }

    /// <summary>
    /// Trennt den Formelteil am ':' in Stunden und Lohn
    /// </summary>
    /// <param name="formelPart">Teil des Formelarrays</param>
    /// <returns><code>formelPart</code> Stunden und Lohn\Beträge stehen an stelle 1 und 2 eines Arrays</returns>
    private string[] getFormelStundenLohn(string formelPart) {
      formelPart = formelPart.Trim();
      // "14:12" gives ["14", "12"], the hours at index 0 and the rate at index 1.
      return formelPart.Split(new char[] { ':' });
    }

    /// <summary>
    /// Ermittelt den Minumumwert der Außendienststunden, anhand der Zeichen am Anfang des <code>formelStunden</code>
    /// </summary>
    /// <param name="formelStunden">Stunden Außendienst</param>
    /// <returns>Minimum der Au0endienststunden in Zahlenform</returns>
    private string getMinStundenBedingung(string formelStunden) {
      string ret = string.Empty;

      // A leading '>' keeps a strict lower bound and a bare number means at least that many hours:
      // ">8" gives ">8", and "8" gives ">=8".
      if (formelStunden[0] == '>') {
        ret = ">" + formelStunden.Substring(1);
      } else {
        ret = ">=" + formelStunden;
      }
      return ret;
    }

    /// <summary>
    /// Ermittelt den Maximalwert der Außendienststunden, anhand der Zeichen am Anfang des <code>formelStunden</code>
    /// </summary>
    /// <param name="formelStunden">Stunden Außendienst</param>
    /// <returns>Maximum der Außendienststunden in Zahlenform</returns>
    private string getMaxStundenBedingung(string formelStunden) {
      string ret = string.Empty;

      // The exact complement of getMinStundenBedingung for the same text, ">8" giving "<=8" and
      // "8" giving "<8", so adjacent bands neither overlap nor leave a gap.
      if (formelStunden[0] == '>') {
        ret = "<=" + formelStunden.Substring(1);
      } else {
        ret = "<" + formelStunden;
      }
      return ret;
    }

    /// <summary>
    /// Normalisiert die Lohneingabe 
    /// </summary>
    /// <param name="formelLohn">Eingabestring</param>
    /// <returns>das <code>formelLohn</code> beinhaltenden Zahlwert</returns>
    private double getLohn(string formelLohn) {
      formelLohn = formelLohn.Replace(',', '.');
      if (formelLohn[0] == '*') {
        formelLohn = formelLohn.Substring(1);
      }
      System.Text.StringBuilder builder = new System.Text.StringBuilder();
      foreach (char c in formelLohn) {
        if (!Char.IsDigit(c) && c != '.') {
          break;
        }
        builder.Append(c);
      }
      return System.Convert.ToDouble(builder.ToString(), System.Globalization.CultureInfo.InvariantCulture);
    }

    private void gbComboBoxMitarbeiter_DoubleClick(object sender, EventArgs e) {
      OnSelected(new SelectEventArgs("Mitarbeiter", gbComboBoxMitarbeiter.SelectedValue.ToString()));
    }
  }
}
