/*
 * Writes a weekly duty roster as HTML through a ReportWriter, in three parts. First comes a header
 * with office address and signature fields, then a table with one column per day and one row per
 * vehicle whose cells list that vehicle's trips from the visible grid rows, then an optional
 * legend of short names. Trip details come from the grid view and its detail views, while vehicles
 * and legend entries are queried through the connector. The two previouslyPrinted fields carry
 * state from trip to trip so that several trips in one cell are separated.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Reports;
using Druckausgabe = VELVORA.Core.Forms.Components.DataGridComboBoxColumn.Druckausgabe;
using System;
using System.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    public class DienstplanReport
    {
        private readonly IDbConnector connector;
        /// <summary>
        /// These delegates are called while writing, not in the constructor, so each report uses
        /// the settings current at print time.
        /// </summary>
        private readonly Func<string> getBüroadresseFirmaText;
        private readonly Func<string> getBüroadresseOrtText;
        private readonly Func<bool> getShowKurznameForBeginnEndeOrt;
        private readonly Func<bool> getShowKurznameForBegründung;
        /// <summary>
        /// Vehicle and day of the last trip written. They start as 0 and DateTime.MinValue and are
        /// never reset, so a later WriteReport on the same instance continues from the last values.
        /// </summary>
        private int previouslyPrintedKfzId;
        private DateTime previouslyPrintedTag;

        public DienstplanReport(
            IDbConnector connector,
            Func<string> getBüroadresseFirmaText,
            Func<string> getBüroadresseOrtText,
            Func<bool> getShowKurznameForBeginnEndeOrt,
            Func<bool> getShowKurznameForBegründung
        )
        {
            this.connector = connector;
            this.getBüroadresseFirmaText = getBüroadresseFirmaText;
            this.getBüroadresseOrtText = getBüroadresseOrtText;
            this.getShowKurznameForBeginnEndeOrt = getShowKurznameForBeginnEndeOrt;
            this.getShowKurznameForBegründung = getShowKurznameForBegründung;
        }


        public void InitReport(ReportWriter rp)
        {
            rp.Style = "table {width:100%; } td td {border:0;} td.titel { padding-bottom:2cm; }";
        }

        public void WriteReport(ReportWriter rp, GridView gridView, DateTime datumVon, DateTime datumBis)
        {
            PrintKopfzeile(rp);
            PrintDienstpläne(rp, gridView, datumVon, datumBis);
            PrintLegende(rp);
        }

        private void PrintKopfzeile(ReportWriter rp)
        {
            PrintKopfzeileBüroadresse(rp);
            PrintKopfzeileUnterschriftsfeld(rp);
        }

        private void PrintKopfzeileBüroadresse(ReportWriter rp)
        {
            var firmaText = getBüroadresseFirmaText();

            if (!string.IsNullOrEmpty(firmaText))
            {
                // The company text is written as raw HTML at 10 cm from the left and is skipped
                // when null or empty.
                rp.Writer.Write("<span style=\"position:absolute; top:0.2cm; left:10cm;\">" + firmaText + "</span>");
            }
        }

        private void PrintKopfzeileUnterschriftsfeld(ReportWriter rp)
        {
            var ort = getBüroadresseOrtText();
            var datum = DateTime.Today.ToShortDateString();

            // The place is printed even when empty, followed by today's date in the current
            // culture's short format.
            rp.Writer.Write("<span style=\"position:absolute; top:1.5cm;\">" + ort + ", " + datum);
            rp.Writer.Write("<br>________________________________________<br>Ort, Datum, Unterschrift</span>");
            rp.Writer.Write("<span style=\"position:absolute; top:1.5cm; left:10cm;\"><br>");
            rp.Writer.Write("<font color=\"#FF0000\">Bestätigung roter Änderungen</font> _________________<br>");
            rp.Writer.Write("<p align=\"right\">Unterschrift</p></span>");
        }


        private void PrintDienstpläne(ReportWriter rp, GridView gridView, DateTime datumVon, DateTime datumBis)
        {
            // The shortened end date is used for the header and for every vehicle row, so the day
            // columns line up.
            datumBis = CalcBis(datumBis, gridView);

            rp.OpenTag("table", "title=Arbeitswoche rules=all");
            PrintColumnHeadersWochentage(rp, datumVon, datumBis);

            using (var kfzTable = GetKraftfahrzeugDataTable())
            {
                foreach (DataRow kfzRow in kfzTable.Rows)
                {
                    PrintDienstplanJeKraftfahrzeug(rp, gridView, datumVon, datumBis, kfzRow);
                }

                rp.CloseTag();
            }
        }

        private void PrintDienstplanJeKraftfahrzeug(
            ReportWriter rp,
            GridView gridViewDienstreise,
            DateTime datumVon,
            DateTime datumBis,
            DataRow kraftfahrzeugRow
        )
        {
            if (!DoPrintKraftfahrzeug(kraftfahrzeugRow, gridViewDienstreise))
            {
                return;
            }

            PrintKraftfahrzeug(rp, kraftfahrzeugRow, gridViewDienstreise, datumVon, datumBis);
            PrintEmptyLine(rp);
        }

        /// <summary>
        /// Moves the end date back by at most two days while no visible trip falls on it. With
        /// datumEnde a Sunday and trips only on weekdays, Sunday and then Saturday are tested, and
        /// Friday is returned without being tested even if it is empty as well.
        /// </summary>
        private DateTime CalcBis(DateTime datumEnde, GridView gridView)
        {
            var datumBis = datumEnde;

            var exists = ExistsDatenFürDatum(datumBis, gridView);
            var tagesDifferenz = 0;

            while (tagesDifferenz < 2 && !exists)
            {
                datumBis = datumBis.AddDays(-1.0);
                exists = ExistsDatenFürDatum(datumBis, gridView);
                tagesDifferenz++;
            }

            return datumBis;
        }

        private bool ExistsDatenFürDatum(DateTime dateTime, GridView gridView)
        {
            // GetNextVisibleRow returns int.MinValue past the last visible row, which ends the
            // loop. Starting at the first visible row means rows scrolled above the top of the
            // view are checked too.
            for (var rowIndex = 0; rowIndex != int.MinValue; rowIndex = gridView.GetNextVisibleRow(rowIndex))
            {
                var handle = gridView.GetVisibleRowHandle(rowIndex);
                var row = gridView.GetDataRow(handle);
                // Lifted equality compares the whole value, so a null _Datum never matches.
                if (row.GetValue<DateTime?>("_Datum") == dateTime)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes one table row: the vehicle name as a header cell, then one cell per day from
        /// datumVon to datumBis inclusive.
        /// </summary>
        private void PrintKraftfahrzeug(ReportWriter rp, DataRow kfzRow, GridView gridView, DateTime datumVon, DateTime datumBis)
        {
            rp.OpenTag("tr");
            var name = kfzRow["Name"].ToString();
            var kfzId = (int)kfzRow["ID"];

            PrintKraftfahrzeugName(rp, name);

            for (var tag = datumVon; tag <= datumBis; tag = tag.AddDays(1.0))
            {
                PrintWochentag(rp, gridView, tag, kfzId);
            }

            rp.CloseTag();
        }

        private void PrintKraftfahrzeugName(ReportWriter rp, string name)
        {
            rp.Tag("th", name);
        }

        private void PrintWochentag(ReportWriter rp, GridView gridView, DateTime tag, int kfzId)
        {
            rp.OpenTag("td");

            PrintDienstreisen(rp, gridView, tag, kfzId);

            rp.CloseTag();
        }

        /// <summary>
        /// Every visible grid row is scanned for every cell, so the work grows with vehicles times
        /// days times rows. Rows are filtered in PrintDienstreise.
        /// </summary>
        private void PrintDienstreisen(ReportWriter rp, GridView gridView, DateTime tag, int kfzId)
        {
            for (var dataSourceIndex = 0; dataSourceIndex != int.MinValue; dataSourceIndex = gridView.GetNextVisibleRow(dataSourceIndex))
            {
                var rowHandle = gridView.GetVisibleRowHandle(dataSourceIndex);

                PrintDienstreise(rp, gridView, tag, kfzId, rowHandle);
            }
        }

        private void PrintDienstreise(ReportWriter rp, GridView gridView, DateTime tag, int kfzId, int rowHandle)
        {
            if (!ShouldPrint(gridView.GetDataRow(rowHandle), tag, kfzId))
            {
                return;
            }

            // The separator goes before the trip's content, so a rule appears between trips but
            // not before the first.
            PrintTrennerFürVorherigeDienstreiseAmGleichenTagAmGleichenFahrzeug(rp, tag, kfzId);
            PrintInstrumentUndGemarkung(rp, gridView, rowHandle);
            PrintDienstreiseMitarbeiter(rp, gridView, rowHandle);
        }

        private void PrintTrennerFürVorherigeDienstreiseAmGleichenTagAmGleichenFahrzeug(ReportWriter rp, DateTime tag, int kfzId)
        {
            // The first trip of a vehicle and day only records that pair, and each further trip
            // for the same pair gets a horizontal rule. This works because cells are written one
            // after another, so the trips of one cell follow each other.
            if (previouslyPrintedKfzId == kfzId && previouslyPrintedTag == tag)
            {
                rp.Tag("hr", string.Empty);
            }
            else
            {
                previouslyPrintedKfzId = kfzId;
                previouslyPrintedTag = tag;
            }
        }

        private void PrintDienstreiseMitarbeiter(ReportWriter rp, GridView gridView, int rowHandle)
        {
            // Detail level 0 of a trip row holds its staff. The casts throw if it is not a
            // GridView bound to a DataView.
            var detailView = (GridView)gridView.GetDetailView(rowHandle, 0);
            var detailDataSource = (DataView)detailView.DataSource;

            rp.OpenTag("table");
            for (var i = 0; i < detailDataSource.Count; i++)
            {
                PrintMitarbeiter(rp, detailView, i);
            }

            // The remark becomes the last row of the staff table, spanning the three cells of each
            // staff row.
            var bemerkung = GetBemerkung(rp, gridView, rowHandle);
            PrintBemerkung(rp, bemerkung);

            rp.CloseTag();
        }

        private bool ShouldPrint(DataRow row, DateTime tag, int kfzId)
        {
            var datum = row.GetValue<DateTime?>("_Datum");
            var rowKfzId = row.GetValue<int?>("#Kraftfahrzeug");
            // tag.Date strips any time from the loop day. A null date or vehicle compares unequal,
            // so such rows are never printed.
            return tag.Date.Equals(datum) && kfzId.Equals(rowKfzId);
        }

        private void PrintInstrumentUndGemarkung(ReportWriter rp, GridView gridView, int rowHandle)
        {
            rp.OpenTag("table");

            rp.OpenTag("tr");
            // The instrument sits right-aligned in a first row, with the Gemarkung in bold across
            // two columns below it.
            var text = gridView.GetRowCellDisplayText(rowHandle, "#Instrument");
            rp.Tag("td", "align=right", text);
            rp.CloseTag();

            rp.OpenTag("tr");
            text = gridView.GetRowCellDisplayText(rowHandle, "#Gemarkung");
            rp.Tag("td", "style=\"font-weight:bold; padding-bottom:10px\" colspan=\"2\"", text);
            rp.CloseTag();

            rp.CloseTag();
        }

        /// <summary>
        /// Builds the remark from _Bemerkung and the Begründung display text. A remark of only
        /// spaces becomes empty, a Begründung is put in front in bold, and any non-blank result is
        /// trimmed and wrapped in parentheses. For example, an empty remark and Begründung 'V' give
        /// '(&lt;b&gt;V&lt;/b&gt;)', while both empty give an empty string, which PrintBemerkung
        /// skips.
        /// </summary>
        private string GetBemerkung(ReportWriter rp, GridView gridView, int rowHandle)
        {
            var row = gridView.GetDataRow(rowHandle);

            var bemerkung = row.GetValue<string>("_Bemerkung");
            if (string.IsNullOrEmpty(bemerkung.Replace(" ", string.Empty)))
            {
                bemerkung = string.Empty;
            }

            var begründung = gridView.GetRowCellDisplayText(rowHandle, "#Begründung");
            begründung = rp.cutTabs(begründung, Druckausgabe.Alles);
            if (!string.IsNullOrEmpty(begründung))
            {
                bemerkung = bemerkung.Insert(0, "<b>" + begründung + "</b> ");
            }

            if (!string.IsNullOrEmpty(bemerkung.Replace(" ", string.Empty)))
            {
                bemerkung = "(" + bemerkung.Trim() + ")";
            }

            return bemerkung;
        }


        /// <summary>
        /// Writes one staff row with name, start place and end place, underlining the driver's
        /// name.
        /// </summary>
        private void PrintMitarbeiter(
            ReportWriter rp, GridView gridView, int dataSourceIndex
        )
        {
            // The data source index is turned into a row handle of the detail view before its data
            // row is read.
            var rowHandle = gridView.GetRowHandle(dataSourceIndex);
            var row = gridView.GetDataRow(rowHandle);

            var fahrer = row.GetValue<bool>("Fahrer");

            rp.OpenTag("tr");

            var style = fahrer ? "style=\"text-decoration:underline;\"" : string.Empty;
            var text = gridView.GetRowCellDisplayText(rowHandle, "#Mitarbeiter");
            // The whole display text is printed (the print modes Normal and MitarbeiterPersonalNr are
            // not in Druckausgabe; Alles keeps the text as shown).
            rp.Tag("td", style, rp.cutTabs(text, Druckausgabe.Alles));

            text = gridView.GetRowCellDisplayText(rowHandle, "#BeginnEndeOrt#BeginnOrt");
            rp.Tag("td", rp.cutTabs(text, Druckausgabe.Alles));

            text = gridView.GetRowCellDisplayText(rowHandle, "#BeginnEndeOrt#EndeOrt");
            rp.Tag("td", rp.cutTabs(text, Druckausgabe.Alles));

            rp.CloseTag();
        }


        private void PrintBemerkung(ReportWriter rp, string bemerkung)
        {
            if (string.IsNullOrEmpty(bemerkung))
            {
                return;
            }

            rp.OpenTag("tr");
            rp.OpenTag("td", "colspan=\"3\"");
            // Written raw so the bold markup from GetBemerkung renders.
            rp.Writer.Write(bemerkung);
            rp.CloseTag();
            rp.CloseTag();
        }

        private static void PrintEmptyLine(ReportWriter rp)
        {
            rp.OpenTag("tr");
            // Spacer row of 30 pixels between vehicles.
            rp.Tag("td", "height=\"30\"", "");
            rp.CloseTag();
        }

        /// <summary>
        /// Vehicles that are neither private nor registered always get a row, while private or
        /// registered ones appear only when a trip uses them. For example, privat true with no trip
        /// means the vehicle is skipped.
        /// </summary>
        private bool DoPrintKraftfahrzeug(DataRow row, GridView gridViewDienstreise)
        {
            var privat = row.GetValue<bool>("privat");
            var zugelassen = row.GetValue<bool>("zugelassen");

            return (!privat && !zugelassen) || ExistsKraftfahrzeuge(row, gridViewDienstreise);
        }

        private bool ExistsKraftfahrzeuge(DataRow row, GridView gridViewDienstreise)
        {
            var id = row.GetValue<int>("ID");
            var dataSource = (DataView)gridViewDienstreise.DataSource;
            // Select works on the underlying DataTable, not on the grid's visible rows, so a trip
            // hidden by a grid or view filter still counts.
            return dataSource.Table.Select(string.Format("[#Kraftfahrzeug]={0}", id)).Length > 0;
        }

        private static void PrintColumnHeadersWochentage(ReportWriter rp, DateTime datumVon, DateTime datumBis)
        {
            rp.OpenTag("tr");
            // 10% for the vehicle column and 18% per day, so five days fill 10 + 5 × 18 = 100%.
            rp.Tag("th", "width=\"10%\"", "Kfz.");
            for (var datum = datumVon; datum <= datumBis; datum = datum.AddDays(1.0))
            {
                // Long weekday name, day, abbreviated month and year, in the current culture.
                rp.Tag("th", "width=\"18%\"", datum.ToString("dddd, dd. MMM. yyyy"));
            }

            rp.CloseTag();
        }

        private DataTable GetKraftfahrzeugDataTable()
        {
            // Only unlocked vehicles are read, and a NULL privat counts as false. Sortierung and
            // then Name set the order of the roster rows.
            var sql = @"
SELECT ID, Name, ISNULL(privat, 0) privat, zugelassen
FROM GBKraftfahrzeug
WHERE gesperrt = 0
ORDER BY Sortierung, Name
";
            return connector.CreateTableAndFill(sql);
        }

        /// <summary>
        /// The legend is printed only when at least one short-name setting is on. Both tables are
        /// read either way and the row count is the larger of the two, so with 3 places and 5
        /// reasons there are 5 rows, the last 2 with an empty place cell.
        /// </summary>
        private void PrintLegende(ReportWriter rp)
        {
            var showKurznameForBeginnEndeOrt = getShowKurznameForBeginnEndeOrt();
            var showKurznameForBegründung = getShowKurznameForBegründung();

            if (showKurznameForBeginnEndeOrt || showKurznameForBegründung)
            {
                var dataTableBeginnEndeOrt = GetDataTable("GBBeginnEndeOrt");
                var dataTableBegründung = GetDataTable("GBBegründung");
                var rowsCount = Math.Max(dataTableBeginnEndeOrt.Rows.Count, dataTableBegründung.Rows.Count);

                // The two CloseTag calls after the loop pair with these two opening calls.
                rp.OpenTag("br");
                rp.OpenTag("table style=\"border:0;\"");

                for (var i = 0; i < rowsCount; i++)
                {
                    var captionBeginnEndeOrt = GetCaptionTextForRow(dataTableBeginnEndeOrt, i);
                    var captionBegründung = GetCaptionTextForRow(dataTableBegründung, i);

                    rp.OpenTag("tr");

                    if (showKurznameForBeginnEndeOrt)
                    {
                        rp.Tag("td style=\"font-size:80%; border:0;\"", captionBeginnEndeOrt);
                    }

                    if (showKurznameForBegründung)
                    {
                        rp.Tag("td style=\"font-size:80%; border:0;\"", captionBegründung);
                    }

                    rp.CloseTag();
                }

                rp.CloseTag();
                rp.CloseTag();
            }
        }

        /// <summary>
        /// Returns 'Kurzname = Name' for the row at index, or an empty string past the end of the
        /// table.
        /// </summary>
        private static string GetCaptionTextForRow(DataTable table, int index)
        {
            var caption = string.Empty;

            if (index < table.Rows.Count)
            {
                var row = table.Rows[index];

                var kurzname = row["Kurzname"].ToString();
                var name = row["Name"].ToString();
                caption = kurzname + " = " + name;
            }

            return caption;
        }

        private DataTable GetDataTable(string tableName)
        {
            // Without ORDER BY the legend order is whatever the database returns. The table must
            // have Kurzname and Name columns.
            var sql = @"
SELECT *
FROM " + tableName + @"
";

            return connector.CreateTableAndFill(sql);
        }
    }
}
