/*
 * Fills an Excel report template with counts and sums from the GEObüro database for a date range
 * and leaves it open in Excel. The public WriteToExcel checks the range and stores von and bis,
 * which the date clauses read. The private overload then writes each cell from a helper that
 * assembles SQL text from fragment methods and runs it as a scalar query through wert. Duration
 * statistics come from anzahlAMitZeit, which walks process rows per order in memory and traces
 * them into an HTML log. That log starts with the first traced call, and EndLog writes it to the
 * temp folder.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using DataTable = System.Data.DataTable;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// GEObüro Amtsauswertung Writer
    /// </summary>
    public class AmtsauswertungWriter
    {
        /// <summary>
        /// Creates the OleDb command for every query run by wert and anzahlAMitZeit.
        /// </summary>
        private readonly IDbConnector dbConnector;
        /// <summary>
        /// ID of the GBAdresse row whose Firma is written into the header cell of each sheet.
        /// </summary>
        private readonly int büroAdresseId;
        /// <summary>
        /// Path of the workbook opened by Workbooks.Open; it must contain all six sheets looked up
        /// by name in WriteToExcel, or that lookup throws.
        /// </summary>
        private readonly string auswertungXltFilePath;
        /// <summary>
        /// Lower bound of the reporting range, set only by the public WriteToExcel; every date
        /// clause reads it, so it must be set before any query helper runs.
        /// </summary>
        private DateTime von;
        /// <summary>
        /// Upper bound of the reporting range, set together with von and used by whereVArt as the
        /// inclusive limit for process dates.
        /// </summary>
        private DateTime bis;
        /// <summary>
        /// Path of the HTML log; it is null between runs, and WriteInFrontOfLogTable treats null as
        /// the signal to start a new log.
        /// </summary>
        private string logPath;
        /// <summary>
        /// Collects the HTML log text from BeginLog until EndLog writes it out and sets it back to
        /// null.
        /// </summary>
        private StringBuilder builder;
        /// <summary>
        /// Trace rows and columns of a single anzahlAMitZeit call; BeginLogTable replaces it at the
        /// start of each call.
        /// </summary>
        private DataTable logTable;
        /// <summary>
        /// Supplies TempVerzeichnis, the folder that receives the log file.
        /// </summary>
        private readonly IGEObüroParameter geobüroParameter;
        /// <summary>
        /// When true, EndLog opens the log file once it has been written.
        /// </summary>
        private readonly bool openLogFile;

        #region ctors

        /// <summary>
        /// Only stores the arguments; no database or Excel access happens until WriteToExcel is
        /// called.
        /// </summary>
        public AmtsauswertungWriter(IDbConnector dbConnector, string auswertungXltFilePath, int büroAdresseId, IGEObüroParameter geobüroParameter, bool openLogFile)
        {
            this.geobüroParameter = geobüroParameter;
            this.dbConnector = dbConnector;
            this.auswertungXltFilePath = auswertungXltFilePath;
            this.büroAdresseId = büroAdresseId;
            this.openLogFile = openLogFile;
        }

        #endregion ctors

        #region Public methods

        /// <summary>
        /// Schreibt den angegeben Datenbereich in das XLS
        /// </summary>
        /// <param name="von">Von-Datum</param>
        /// <param name="bis">Bis-Datum (muss später sein, als das Von-Datum)</param>
        public void WriteToExcel(DateTime von, DateTime bis)
        {
            // Equal dates are rejected as well, so the range spans a positive interval.
            if (von >= bis)
            {
                throw new Exception("Das Von-Datum muss vor dem Bis-Datum liegen.");
            }

            // The bounds go into fields because the SQL fragment methods take no date parameters.
            // Their time of day is kept, so a bis at midnight leaves out later processes on that
            // same day.
            this.von = von;
            this.bis = bis;
            WriteToExcel();
        }

        #endregion Public methods

        #region Private methods

        private void WriteToExcel()
        {
            // The office name is read once and reused on every sheet. If no row has this ID,
            // ExecuteScalar yields null and the ToString call throws before Excel is started.
            var büro = wert(@"select Firma from GBAdresse where ID = " + büroAdresseId.ToString()).ToString();
            // Starts a new Excel instance, which stays hidden while the cells are filled and
            // becomes visible only at the end.
            Microsoft.Office.Interop.Excel._Application app = new ApplicationClass();
            // No code here saves or closes the workbook; it is left open in Excel for the user.
            Workbook workBook = app.Workbooks.Open(auswertungXltFilePath);

            // Each cell below runs its own query. For summe, the first argument is a column of the
            // joined tables, the second a process short name and the last the order type list. For
            // example, anzahl("FE", "A-KV") counts distinct A-KV orders that have an FE process
            // dated from von to bis.
            _Worksheet xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["Geschäftsbericht"];
            xls.Range["R5"].Value = von.ToShortDateString() + " - " + bis.ToString();
            xls.Range["F5"].Value = büro;
            //A
            xls.Range["B19"].Value = anzahl("AA", "A-KV");
            xls.Range["C19"].Value = anzahl("FE", "A-KV");
            xls.Range["D19"].Value = summe("Flst", "FE", "A-KV");
            xls.Range["E19"].Value = anzahl("FE", "A-FV");
            xls.Range["F19"].Value = summe("Flst", "FE", "A-FV");
            xls.Range["G19"].Value = anzahl("FE", "B-KV");
            xls.Range["H19"].Value = summe("Flst", "FE", "B-KV");
            // With false, neither the userdata join nor the vAwg filter is added, so orders with
            // vAwg set are counted too.
            xls.Range["I19"].Value = anzahlNichtErl("FE", "A-KV", false);
            xls.Range["J19"].Value = anzahlOhneVAwg("AA", "A-GF");
            xls.Range["K19"].Value = anzahlOhneVAwg("FE", "A-GF");
            // A list of order types is passed as one string with its inner quotes already in
            // place; andAArt wraps it in (' and ') so it becomes a valid IN list.
            xls.Range["L19"].Value = summeOhneVAwg("Grz", "FE", "A-GF', 'A-KV', 'A-GA', 'A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE', 'A-VE', 'A-NA");
            xls.Range["M19"].Value = anzahlOhneVAwg("FE", "B-GF");
            xls.Range["N19"].Value = summeOhneVAwg("Grz", "FE", "B-GF', 'B-KV', 'B-GA', 'B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE', 'B-VE");
            // Passing true adds the userdata join and the vAwg filter, so orders whose vAwg is set
            // are left out of this count.
            xls.Range["O19"].Value = anzahlNichtErl("FE", "A-GF", true);
            xls.Range["P19"].Value = summe("Geb", "FE", "A-GF', 'A-KV', 'A-GA', 'A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE', 'A-VE', 'A-NA");
            xls.Range["Q19"].Value = summe("Geb", "FE", "A-FG");
            xls.Range["R19"].Value = summe("Geb", "FE", "B-GF', 'B-KV', 'B-GA', 'B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE', 'B-VE', 'B-NA");

            //U
            xls.Range["B32"].Value = anzahl("AA", "A-UB");
            xls.Range["C32"].Value = summe("ha", "AA", "A-UB");
            xls.Range["D32"].Value = anzahl("ÜU", "A-UB");
            xls.Range["E32"].Value = summe("Flst", "ÜU", "A-UB");
            xls.Range["F32"].Value = Convert.ToDouble(summe("ha", "ÜU", "A-UB"));
            xls.Range["G32"].Value = anzahl("ÜB", "B-UB");
            xls.Range["H32"].Value = summe("Flst", "ÜB", "B-UB");
            xls.Range["I32"].Value = summe("ha", "ÜB", "B-UB");
            xls.Range["J32"].Value = anzahlNichtErl("ÜU", "A-UB", false);
            xls.Range["K32"].Value = summeNichtErl("ha", "ÜU", "A-UB");
            xls.Range["L32"].Value = anzahl("AA", "A-UF");
            xls.Range["M32"].Value = summe("ha", "AA", "A-UF");
            xls.Range["N32"].Value = anzahl("FE", "A-UF");
            xls.Range["O32"].Value = summe("Flst", "FE", "A-UF");
            xls.Range["P32"].Value = summe("ha", "FE", "A-UF");
            xls.Range["Q32"].Value = anzahl("FE", "B-UF");
            xls.Range["R32"].Value = summe("Flst", "FE", "B-UF");
            xls.Range["S32"].Value = summe("ha", "FE", "B-UF");
            xls.Range["T32"].Value = anzahlNichtErl("FE", "A-UF", false);
            xls.Range["U32"].Value = summeNichtErl("ha", "FE", "A-UF");

            //L
            xls.Range["B48"].Value = summe("km", "AA", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");
            xls.Range["C48"].Value = summe("km", "FE", "A-SB");
            xls.Range["D48"].Value = summe("km", "FE", "A-SL', 'A-BA");
            xls.Range["E48"].Value = summe("km", "FE", "A-SK");
            xls.Range["F48"].Value = summe("km", "FE", "A-SG");
            xls.Range["G48"].Value = summe("km", "FE", "A-WE', 'A-DA");
            xls.Range["H48"].Value = summe("km", "FE", "A-GW");
            xls.Range["I48"].Value = summe("Flst", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");
            xls.Range["J48"].Value = summe("km", "FE", "B-SB");
            xls.Range["K48"].Value = summe("km", "FE", "B-SL', 'B-BA");
            xls.Range["L48"].Value = summe("km", "FE", "B-SK");
            xls.Range["M48"].Value = summe("km", "FE", "B-SG");
            xls.Range["N48"].Value = summe("km", "FE", "B-WE', 'B-DA");
            xls.Range["O48"].Value = summe("km", "FE", "B-GW");
            xls.Range["P48"].Value = summe("Flst", "FE", "B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE");
            xls.Range["Q48"].Value = summeNichtErl("km", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");

            //S
            xls.Range["B60"].Value = anzahl("AF", "A-AE");
            xls.Range["C60"].Value = anzahl("ÜB", "A-ÜF");
            xls.Range["D60"].Value = summe("ha", "ÜB", "A-ÜF");
            xls.Range["E60"].Value = anzahlNichtErl("ÜB", "A-ÜF", false);
            xls.Range["F60"].Value = summeNichtErl("ha", "ÜB", "A-ÜF");
            xls.Range["G60"].Value = anzahl("FE", "A-ÜB");
            xls.Range["H60"].Value = summe("ha", "FE", "A-ÜB");

            xls.Range["K60"].Value = anzahl("AF", "S-LP");
            xls.Range["L60"].Value = anzahl("AF", "S-IE', 'S-II', 'S-IG");
            xls.Range["M60"].Value = anzahl("AF", "S-B");
            xls.Range["N60"].Value = summe("ha", "AF", "S-B");

            xls.Range["P60"].Value = anzahl("AA", "A-VN");
            xls.Range["Q60"].Value = anzahl("FE", "A-VN");
            xls.Range["R60"].Value = summe("Flst", "FE", "A-VN");
            xls.Range["S60"].Value = anzahl("FE", "B-VN");
            xls.Range["T60"].Value = summe("Flst", "FE", "B-VN");
            xls.Range["U60"].Value = anzahlNichtErl("FE", "A-VN", false);

            // uVB
            xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["uVB Geschäftsbericht"];
            // The uVB sheet receives the same cells and queries as the first sheet, except that
            // its S block leaves K60 to N60 empty.
            xls.Range["R5"].Value = von.ToShortDateString() + " - " + bis.ToShortDateString();
            xls.Range["F5"].Value = büro;
            //A
            xls.Range["B19"].Value = anzahl("AA", "A-KV");
            xls.Range["C19"].Value = anzahl("FE", "A-KV");
            xls.Range["D19"].Value = summe("Flst", "FE", "A-KV");
            xls.Range["E19"].Value = anzahl("FE", "A-FV");
            xls.Range["F19"].Value = summe("Flst", "FE", "A-FV");
            xls.Range["G19"].Value = anzahl("FE", "B-KV");
            xls.Range["H19"].Value = summe("Flst", "FE", "B-KV");
            xls.Range["I19"].Value = anzahlNichtErl("FE", "A-KV", false);
            xls.Range["J19"].Value = anzahlOhneVAwg("AA", "A-GF");
            xls.Range["K19"].Value = anzahlOhneVAwg("FE", "A-GF");
            xls.Range["L19"].Value = summeOhneVAwg("Grz", "FE", "A-GF', 'A-KV', 'A-GA', 'A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE', 'A-VE', 'A-NA");
            xls.Range["M19"].Value = anzahlOhneVAwg("FE", "B-GF");
            xls.Range["N19"].Value = summeOhneVAwg("Grz", "FE", "B-GF', 'B-KV', 'B-GA', 'B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE', 'B-VE");
            xls.Range["O19"].Value = anzahlNichtErl("FE", "A-GF", true);
            xls.Range["P19"].Value = summe("Geb", "FE", "A-GF', 'A-KV', 'A-GA', 'A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE', 'A-VE', 'A-NA");
            xls.Range["Q19"].Value = summe("Geb", "FE", "A-FG");
            xls.Range["R19"].Value = summe("Geb", "FE", "B-GF', 'B-KV', 'B-GA', 'B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE', 'B-VE', 'B-NA");

            //U
            xls.Range["B32"].Value = anzahl("AA", "A-UB");
            xls.Range["C32"].Value = summe("ha", "AA", "A-UB");
            xls.Range["D32"].Value = anzahl("ÜU", "A-UB");
            xls.Range["E32"].Value = summe("Flst", "ÜU", "A-UB");
            xls.Range["F32"].Value = summe("ha", "ÜU", "A-UB");
            xls.Range["G32"].Value = anzahl("ÜB", "B-UB");
            xls.Range["H32"].Value = summe("Flst", "ÜB", "B-UB");
            xls.Range["I32"].Value = summe("ha", "ÜB", "B-UB");
            xls.Range["J32"].Value = anzahlNichtErl("ÜU", "A-UB", false);
            xls.Range["K32"].Value = summeNichtErl("ha", "ÜU", "A-UB");
            xls.Range["L32"].Value = anzahl("AA", "A-UF");
            xls.Range["M32"].Value = summe("ha", "AA", "A-UF");
            xls.Range["N32"].Value = anzahl("FE", "A-UF");
            xls.Range["O32"].Value = summe("Flst", "FE", "A-UF");
            xls.Range["P32"].Value = summe("ha", "FE", "A-UF");
            xls.Range["Q32"].Value = anzahl("FE", "B-UF");
            xls.Range["R32"].Value = summe("Flst", "FE", "B-UF");
            xls.Range["S32"].Value = summe("ha", "FE", "B-UF");
            xls.Range["T32"].Value = anzahlNichtErl("FE", "A-UF", false);
            xls.Range["U32"].Value = summeNichtErl("ha", "FE", "A-UF");

            //L
            xls.Range["B48"].Value = summe("km", "AA", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");
            xls.Range["C48"].Value = summe("km", "FE", "A-SB");
            xls.Range["D48"].Value = summe("km", "FE", "A-SL', 'A-BA");
            xls.Range["E48"].Value = summe("km", "FE", "A-SK");
            xls.Range["F48"].Value = summe("km", "FE", "A-SG");
            xls.Range["G48"].Value = summe("km", "FE", "A-WE', 'A-DA");
            xls.Range["H48"].Value = summe("km", "FE", "A-GW");
            xls.Range["I48"].Value = summe("Flst", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");
            xls.Range["J48"].Value = summe("km", "FE", "B-SB");
            xls.Range["K48"].Value = summe("km", "FE", "B-SL', 'B-BA");
            xls.Range["L48"].Value = summe("km", "FE", "B-SK");
            xls.Range["M48"].Value = summe("km", "FE", "B-SG");
            xls.Range["N48"].Value = summe("km", "FE", "B-WE', 'B-DA");
            xls.Range["O48"].Value = summe("km", "FE", "B-GW");
            xls.Range["P48"].Value = summe("Flst", "FE", "B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE");
            xls.Range["Q48"].Value = summeNichtErl("km", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");

            //S
            xls.Range["B60"].Value = anzahl("AF", "A-AE");
            xls.Range["C60"].Value = anzahl("ÜB", "A-ÜF");
            xls.Range["D60"].Value = summe("ha", "ÜB", "A-ÜF");
            xls.Range["E60"].Value = anzahlNichtErl("ÜB", "A-ÜF", false);
            xls.Range["F60"].Value = summeNichtErl("ha", "ÜB", "A-ÜF");
            xls.Range["G60"].Value = anzahl("FE", "A-ÜB");
            xls.Range["H60"].Value = summe("ha", "FE", "A-ÜB");
            xls.Range["P60"].Value = anzahl("AA", "A-VN");
            xls.Range["Q60"].Value = anzahl("FE", "A-VN");
            xls.Range["R60"].Value = summe("Flst", "FE", "A-VN");
            xls.Range["S60"].Value = anzahl("FE", "B-VN");
            xls.Range["T60"].Value = summe("Flst", "FE", "B-VN");
            xls.Range["U60"].Value = anzahlNichtErl("FE", "A-VN", false);

            // weitere Berichte
            xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["weitere Berichte"];
            // This sheet and the following ones place the period and the office name in other
            // cells than the two report sheets do.
            xls.Range["E7"].Value = von.ToShortDateString() + " - " + bis.ToShortDateString();
            xls.Range["E5"].Value = büro;
            //Statistik Zeiten
            xls.Range["G16"].Value = anzahlAMitZeit("AA", "B-KV", "G16", false, -1, 42);
            // G20 and J20 use B-GF with ohne_vAwg true, so orders whose vAwg is set are skipped,
            // and their split point is 92 days instead of 42.
            xls.Range["G20"].Value = anzahlAMitZeit("AA", "B-GF", "G20", true, -1, 92);
            // Paired with G16. The bounds are exclusive below and inclusive above, so G16 (-1, 42)
            // takes orders of 0 to 42 days and J16 (42, 10000) those of 43 to 10000 days,
            // splitting one set without overlap.
            xls.Range["J16"].Value = anzahlAMitZeit("AA", "B-KV", "J16", false, 42, 10000);
            xls.Range["J20"].Value = anzahlAMitZeit("AA", "B-GF", "J20", true, 92, 10000);

            // Übernahmezeiten
            xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["Übernahmezeiten"];
            xls.Range["F7"].Value = von.ToShortDateString() + " - " + bis.ToShortDateString();
            xls.Range["F5"].Value = büro;
            //Flurbereinigung (Zeilen 12, 14) und freiwilliger Landtausch RFlurb (Zeilen 20, 22)
            xls.Range["F12"].Value = anzahlAMitZeit("FA", "A-KV", "F12", false, -1, 14);
            // The rows 12 and 14 measure from the first FA process, while rows 20 and 22 measure
            // from the first AA process.
            xls.Range["F14"].Value = anzahlAMitZeit("FA", "A-GF", "F14", true, -1, 14);
            xls.Range["F20"].Value = anzahlAMitZeit("AA", "B-KV", "F20", false, -1, 14);
            xls.Range["F22"].Value = anzahlAMitZeit("AA", "B-GF", "F22", true, -1, 14);
            // Each row has three day bands, (-1, 14], (14, 28] and (28, 10000], so an order of 14
            // days counts in column F and one of 15 days in column I.
            xls.Range["I12"].Value = anzahlAMitZeit("FA", "A-KV", "I12", false, 14, 28);
            xls.Range["I14"].Value = anzahlAMitZeit("FA", "A-GF", "I14", true, 14, 28);
            xls.Range["I20"].Value = anzahlAMitZeit("AA", "B-KV", "I20", false, 14, 28);
            xls.Range["I22"].Value = anzahlAMitZeit("AA", "B-GF", "I22", true, 14, 28);
            xls.Range["L12"].Value = anzahlAMitZeit("FA", "A-KV", "L12", false, 28, 10000);
            xls.Range["L14"].Value = anzahlAMitZeit("FA", "A-GF", "L14", true, 28, 10000);
            xls.Range["L20"].Value = anzahlAMitZeit("AA", "B-KV", "L20", false, 28, 10000);
            xls.Range["L22"].Value = anzahlAMitZeit("AA", "B-GF", "L22", true, 28, 10000);

            //Auftragslage
            xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["Auftragslage"];
            xls.Range["F7"].Value = von.ToShortDateString() + " - " + bis.ToShortDateString();
            xls.Range["F5"].Value = büro;

            xls.Range["I13"].Value = anzahlNichtErlImJahr("FE", "A-KV", false);
            xls.Range["I18"].Value = anzahlNichtErlImJahr("FE", "A-GF", true);
            // The hectares of two order type and process combinations are added as decimals before
            // the cell is written.
            xls.Range["I23"].Value = summeNichtErlImJahr("ha", "ÜU", "A-UB") + summeNichtErlImJahr("ha", "FE", "A-UF");
            xls.Range["I28"].Value = summeNichtErlImJahr("km", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");

            xls.Range["L13"].Value = anzahlNichtErlVorJahr("FE", "A-KV", false);
            xls.Range["L18"].Value = anzahlNichtErlVorJahr("FE", "A-GF", true);
            xls.Range["L23"].Value = summeNichtErlVorJahr("ha", "ÜU", "A-UB") + summeNichtErlVorJahr("ha", "FE", "A-UF");
            xls.Range["L28"].Value = summeNichtErlVorJahr("km", "FE", "A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE");

            xls.Range["F13"].Value = Convert.ToInt32(xls.Range["I13"].Value) + Convert.ToInt32(xls.Range["L13"].Value);
            xls.Range["F18"].Value = Convert.ToInt32(xls.Range["I18"].Value) + Convert.ToInt32(xls.Range["L18"].Value);
            xls.Range["F23"].Value = Convert.ToDouble(xls.Range["I23"].Value) + Convert.ToDouble(xls.Range["L23"].Value);
            xls.Range["F28"].Value = Convert.ToDouble(xls.Range["I28"].Value) + Convert.ToDouble(xls.Range["L28"].Value);

            //Umsatzerlöse
            xls = (Microsoft.Office.Interop.Excel._Worksheet)workBook.Sheets["Umsatzerlöse"];
            xls.Range["F5"].Value = von.ToShortDateString() + " - " + bis.ToShortDateString();
            xls.Range["F3"].Value = büro;

            // Each cell adds a sum over accounts for all order types (a null type) to a sum over
            // other accounts limited to certain types. For example, F13 is all bookings on 8700
            // plus the bookings on 8707 for A-VN and A-KV orders.
            xls.Range["F13"].Value = summeErlöse(null, "8700") + summeErlöse("A-VN', 'A-KV", "8707");
            xls.Range["F15"].Value = summeErlöseOhneVAwg(null, "8701") + summeErlöseOhneVAwg("A-GF", "8707");
            xls.Range["F17"].Value = summeErlöse(null, "8702") + summeErlöse("A-GA", "8707");
            xls.Range["F19"].Value = summeErlöse(null, "8751") + summeErlöse("A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE", "8707");
            xls.Range["F21"].Value = summeErlöse("A-UB", "8706") + summeErlöse("A-UF", "8700");
            // The account list uses the same embedded-quote form as the order type lists, which
            // gives IN ('8801', ..., '8711').
            xls.Range["F27"].Value = summeErlöse(null, "8801', '8802', '8803', '8804', '8805', '8806', '8703', '8711") + summeErlöse("A-AE", "8900");

            // The first piece ends with the closing quote of A-TV and the second starts with a
            // comma and the opening quote of A-UB, so the joined text is still one valid IN list.
            xls.Range["F37"].Value = summeErlöse("A-KV', 'A-GA', 'A-BA', 'A-DA', 'A-GW', 'A-SB', 'A-SG', 'A-SK', 'A-SL', 'A-WE', 'A-TV'" +
                                                    ",'A-UB', 'A-UF', 'A-FV', 'A-FG', 'A-VN', 'A-GF', 'A-NA', 'A-VE", "1310', '8900");
            xls.Range["F39"].Value = summeErlöse("B-KV', 'B-GA', 'B-BA', 'B-DA', 'B-GW', 'B-SB', 'B-SG', 'B-SK', 'B-SL', 'B-WE', 'B-TV'" +
                                                 ",'B-VE', 'B-UB', 'B-UF', 'B-VN', 'B-GF', 'B-NA", "1310', '8900");

            // Made visible only after every cell is filled, so the user sees the finished
            // workbook.
            app.Visible = true;
            // Writes the log collected by the anzahlAMitZeit calls above. EndLog needs logPath and
            // builder, which are set only once WriteInFrontOfLogTable has run.
            EndLog();
        } //WriteToExcel()

        /// <summary>
        /// distinct is needed because from() yields one row per process, so an order with several
        /// matching processes would otherwise be counted more than once.
        /// </summary>
        private string count()
        {
            return "select count(distinct GBAuftrag.ID) ";
        }

        /// <summary>
        /// Joins every order to its type, its processes and their types, plus the statistic short
        /// name lookups aliased b and c that the where fragments rely on.
        /// </summary>
        private string from()
        {
            return "from GBAuftrag join GBAuftragsart on GBAuftrag.#Auftragsart = GBAuftragsart.ID " +
                "join GBVorgang on GBVorgang.#Auftrag = GBAuftrag.ID " +
                "join GBVorgangsart on GBVorgang.#Vorgangsart = GBVorgangsart.ID " +
                joinStatAArt() +
                joinStatVArt();
        }

        /// <summary>
        /// Same as from() but without the process tables, so each order appears once. Only
        /// whereNichtErl, whose process conditions sit in a subquery, can follow it.
        /// </summary>
        private string from1()
        {
            return "from GBAuftrag join GBAuftragsart on GBAuftrag.#Auftragsart = GBAuftragsart.ID " +
                joinStatAArt();
        }

        /// <summary>
        /// This is an inner join, so any query using it drops orders that have no userdata row,
        /// even where no vAwg condition is applied, as in summe.
        /// </summary>
        private string joinUserdaten()
        {
            return "join GBAuftragUserdaten on GBAuftragUserdaten._#Auftrag = GBAuftrag.ID ";
        }

        /// <summary>
        /// Inner joins from a process through its invoices and bookings to the account. A process
        /// with several bookings yields one row per booking, and the Betrag sums add those rows up.
        /// </summary>
        private string joinBuchung()
        {
            return "join GBRechnung on GBRechnung.#Vorgang = GBVorgang.ID " +
                "join GBBuchung on GBRechnung.ID = GBBuchung.#Rechnung " +
                "join GBKonto on GBBuchung.#Konto = GBKonto.ID ";
        }

        /// <summary>
        /// Left join to the statistic short names for accounts, aliased a; where an account has
        /// one, it replaces the account number in the summeErlöse filters.
        /// </summary>
        private string joinStatKonto()
        {
            return "left join (select * from GBStatistikKurzname where Tabelle = 'GBKonto')a on GBKonto.ID = a.ID ";
        }

        /// <summary>
        /// Alias b: a statistic short name for an order type replaces its Kurzname in andAArt.
        /// Because it is a left join, types without one keep their own name.
        /// </summary>
        private string joinStatAArt()
        {
            return "left join (select * from GBStatistikKurzname where Tabelle = 'GBAuftragsart')b on GBAuftragsart.ID = b.ID ";
        }

        /// <summary>
        /// Alias c, used the same way for process types in the whereVArt family and in
        /// anzahlAMitZeit.
        /// </summary>
        private string joinStatVArt()
        {
            return "left join (select * from GBStatistikKurzname where Tabelle = 'GBVorgangsart')c on GBVorgangsart.ID = c.ID ";
        }

        /// <summary>
        /// Starts with and, so it must follow a where fragment, and it needs joinUserdaten in the
        /// same query; a null vAwg counts as not set, just like 0.
        /// </summary>
        private string where_vAwg()
        {
            return "and (GBAuftragUserdaten.vAwg is NULL or GBAuftragUserdaten.vAwg = 0) ";
        }

        /// <summary>
        /// Returns the where keyword itself, so callers append every further condition with and.
        /// </summary>
        private string whereVArt(string VArt)
        {
            // Builds the WHERE clause. VArt uses the same embedded-quote convention as andAArt,
            // and a statistic short name overrides the process type's short name. The upper bound
            // is inclusive, and the date goes into the SQL as yyyyMMdd HH:mm:ss text, which the
            // database reads the same whatever the client's date format.
            return "where isnull(c.StatistikKurzname, GBVorgangsart.Kurzname) in ('" + VArt + "') and (GBVorgang.Datum <= '" + bis.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "') ";
        }

        /// <summary>
        /// Adds the inclusive lower bound, so processes dated from von through bis match.
        /// </summary>
        private string whereVArtImJahr(string VArt)
        {
            return whereVArt(VArt) + "and ('" + von.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' <= GBVorgang.Datum) ";
        }

        /// <summary>
        /// AArt is inserted between (' and '), so a list is passed as A-GF', 'A-KV with its inner
        /// quotes already in place, which yields in ('A-GF', 'A-KV').
        /// </summary>
        private string andAArt(string AArt)
        {
            return "and isnull(b.StatistikKurzname, GBAuftragsart.Kurzname) in ('" + AArt + "') ";
        }

        /// <summary>
        /// Selects orders of the given types that are not in the subquery. Because and binds
        /// tighter than or, the subquery holds orders with a VArt process dated up to bis and a
        /// matching type, or with any AA process dated after bis, whatever their type. Example: an
        /// A-KV order whose FE lies after bis and whose AA lies before bis stays in the result. The
        /// outer query has no date condition.
        /// </summary>
        private string whereNichtErl(string VArt, string AArt)
        {
            return "where GBAuftrag.ID not in (select GBAuftrag.ID " + from() + whereVArt(VArt) + andAArt(AArt) +
                                                 "or isnull(c.StatistikKurzname, GBVorgangsart.Kurzname) = 'AA' and GBVorgang.Datum > '" + bis.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' ) " + andAArt(AArt);
        }

        /// <summary>
        /// Orders with an AA process from von to bis and no VArt process up to bis; the outer
        /// filter comes from whereVArtImJahr("AA") and the subquery from whereVArt(VArt).
        /// </summary>
        private string whereNichtErlImJahr(string VArt, string AArt)
        {
            return whereVArtImJahr("AA") + "and GBAuftrag.ID not in (select GBAuftrag.ID " + from() + whereVArt(VArt) + andAArt(AArt) + ") " + andAArt(AArt);
        }

        /// <summary>
        /// Same as whereNichtErlImJahr, but the AA process must be dated before von, which feeds
        /// column L instead of column I.
        /// </summary>
        private string whereNichtErlVorJahr(string VArt, string AArt)
        {
            return whereVArt("AA") + "and GBVorgang.Datum < '" + von.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "' and GBAuftrag.ID not in (select GBAuftrag.ID " +
                from() + whereVArt(VArt) + andAArt(AArt) + ") " + andAArt(AArt);
        }

        /// <summary>
        /// Runs one scalar query and returns the raw result, which is null when the query yields no
        /// row. Any failure is rethrown with the SQL text appended, so the message shows the exact
        /// statement.
        /// </summary>
        private object wert(string sqlAbfrage)
        {
            object result = null;
            try
            {
                using (OleDbCommand dbCmd = dbConnector.CreateCommand(sqlAbfrage))
                {
                    result = dbCmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + "\nbeim Ausführen des Kommandos:\n" + sqlAbfrage);
            }

            return result;
        } //wert()

        /// <summary>
        /// isnull(..., 0) turns the NULL that sum gives over no rows into 0, which keeps
        /// Convert.ToDecimal in the callers from failing on DBNull.
        /// </summary>
        private string sum(string spaltenname)
        {
            return "select isnull(sum(" + spaltenname + "), 0) ";
        }

        /// <summary>
        /// Counts distinct orders of the given types that have a process of kind VArt dated from
        /// von through bis.
        /// </summary>
        private object anzahl(string VArt, string AArt)
        {
            return wert(count() + from() + whereVArtImJahr(VArt) + andAArt(AArt));
        }

        /// <summary>
        /// Like anzahl, but only for orders whose userdata vAwg is null or 0.
        /// </summary>
        private object anzahlOhneVAwg(string VArt, string AArt)
        {
            return wert(count() + from() + joinUserdaten() + whereVArtImJahr(VArt) + where_vAwg() + andAArt(AArt));
        }

        /// <summary>
        /// Sums a column over the joined rows, one row per matching process, so an order with two
        /// matching processes adds its value twice. The userdata join also drops orders without a
        /// userdata row.
        /// </summary>
        private object summe(string feld, string VArt, string AArt)
        {
            return wert(sum(feld) + from() + joinUserdaten() + whereVArtImJahr(VArt) + andAArt(AArt));
        }

        /// <summary>
        /// summe restricted to orders whose vAwg is null or 0.
        /// </summary>
        private object summeOhneVAwg(string feld, string VArt, string AArt)
        {
            return wert(sum(feld) + from() + joinUserdaten() + whereVArtImJahr(VArt) + where_vAwg() + andAArt(AArt));
        }

        /// <summary>
        /// The flag adds both the userdata join and the vAwg filter; they must go together because
        /// where_vAwg refers to GBAuftragUserdaten.
        /// </summary>
        private object anzahlNichtErl(string VArt, string AArt, bool ohne_vAwg)
        {
            return wert(count() + from() + (ohne_vAwg ? joinUserdaten() : "") + whereNichtErl(VArt, AArt) + (ohne_vAwg ? where_vAwg() : ""));
        }

        /// <summary>
        /// Counts distinct orders with an AA process from von to bis and no VArt process up to bis.
        /// </summary>
        private object anzahlNichtErlImJahr(string VArt, string AArt, bool ohne_vAwg)
        {
            return wert(count() + from() + (ohne_vAwg ? joinUserdaten() : "") + whereNichtErlImJahr(VArt, AArt) + (ohne_vAwg ? where_vAwg() : ""));
        }

        /// <summary>
        /// Counts distinct orders with an AA process before von and no VArt process up to bis.
        /// </summary>
        private object anzahlNichtErlVorJahr(string VArt, string AArt, bool ohne_vAwg)
        {
            return wert(count() + from() + (ohne_vAwg ? joinUserdaten() : "") + whereNichtErlVorJahr(VArt, AArt) + (ohne_vAwg ? where_vAwg() : ""));
        }

        /// <summary>
        /// Uses from1, so each order adds its value once, and the object result is written to the
        /// cell unchanged.
        /// </summary>
        private object summeNichtErl(string feld, string VArt, string AArt)
        {
            return wert(sum(feld) + from1() + joinUserdaten() + whereNichtErl(VArt, AArt));
        }

        /// <summary>
        /// Returns decimal so that two hectare sums can be added for I23. Its rows are the AA
        /// processes in range, because the outer where clause filters the process join.
        /// </summary>
        private decimal summeNichtErlImJahr(string feld, string VArt, string AArt)
        {
            return Convert.ToDecimal(wert(sum(feld) + from() + joinUserdaten() + whereNichtErlImJahr(VArt, AArt)));
        }

        /// <summary>
        /// Same as summeNichtErlImJahr, for AA processes dated before von.
        /// </summary>
        private decimal summeNichtErlVorJahr(string feld, string VArt, string AArt)
        {
            return Convert.ToDecimal(wert(sum(feld) + from() + joinUserdaten() + whereNichtErlVorJahr(VArt, AArt)));
        }

        #region Logging

        /// <summary>
        /// Sets the log file name in the temp folder, deletes any file left from an earlier run and
        /// starts an empty builder; only EndLog writes the file.
        /// </summary>
        private void BeginLog()
        {
            logPath = Path.Combine(geobüroParameter.TempVerzeichnis, "ÜbernahmezeitenLog.html");
            if (File.Exists(logPath))
            {
                File.Delete(logPath);
            }

            builder = new StringBuilder();
        }

        /// <summary>
        /// Writes the whole collected log in one go and then resets logPath and builder, so the
        /// next run starts a fresh log. It requires BeginLog to have run first.
        /// </summary>
        private void EndLog()
        {
            File.WriteAllText(logPath, builder.ToString());
            if (openLogFile)
            {
                System.Diagnostics.Process.Start(logPath);
            }

            logPath = null;
            builder = null;
        }

        /// <summary>
        /// Discards the previous call's trace; WriteToLogTable adds columns on demand.
        /// </summary>
        private void BeginLogTable()
        {
            logTable = new DataTable();
        }

        /// <summary>
        /// Appends an empty row, which becomes the target of the following WriteToLogTable calls.
        /// </summary>
        private void AddNewLogTableRow()
        {
            DataRow newLogRow = logTable.NewRow();
            logTable.Rows.Add(newLogRow);
        }

        /// <summary>
        /// Writes into the newest row and creates the column on first use. Such columns default to
        /// string type, so values are stored as text, which CreateHtmlTable relies on when it reads
        /// anz as a string. At least one row must exist, or the index -1 throws.
        /// </summary>
        private void WriteToLogTable(string name, object text)
        {
            if (logTable.Columns[name] == null)
            {
                logTable.Columns.Add(new DataColumn(name));
            }
            logTable.Rows[logTable.Rows.Count - 1][name] = text;//Wert von aktuellster Zeile
        }

        private void WriteLogTable()
        {
            CreateHtmlTable(logTable);
        }

        /// <summary>
        /// Appends one name: value line to the HTML log, optionally as an H1 heading, and starts
        /// the log first if none is open; null values are written as the text null. Example: Feld
        /// with G16 and h1Tag gives &lt;H1&gt;Feld: G16&lt;/H1&gt;&lt;br/&gt;.
        /// </summary>
        private void WriteInFrontOfLogTable(string name, object text, bool h1Tag = false)
        {
            //bei ungeordneter Auswertung muss die vorgelagerte Auswertung stattfinden/ geschrieben werden
            if (logPath == null)
            {
                BeginLog();
            }

            var textS = text?.ToString();
            if (textS == null)
            {
                textS = "null";
            }
            var def = textS;

            if (h1Tag)
            {
                def = "<H1>" + name + ": " + def + "</H1>";
            }
            else
            {
                def = name + ": " + def;
            }
            builder.Append(def + "<br/>");
        }

        /// <summary>
        /// Counts orders whose duration lies above anzTage1 and at most anzTage2. The duration runs
        /// in days from the first VArt1 process to the last FE process, minus the RW pauses. Rows
        /// arrive ordered by order and date, and each order is evaluated when the next order's
        /// first row appears, with the last one after the loop. Example: VArt1 on day 0, last FE on
        /// day 45 and one 5-day RW give 40 days, counted with bounds -1 and 42 but not with 42 and
        /// 10000.
        /// </summary>
        private int anzahlAMitZeit(string VArt1, string AArt, string feld, bool ohne_vAwg, int anzTage1, int anzTage2, bool last = false)
        {
            WriteInFrontOfLogTable("Feld", feld, true);
            WriteInFrontOfLogTable("VArt1", VArt1);
            WriteInFrontOfLogTable("AArt", AArt);
            WriteInFrontOfLogTable("ohne_vAwg", ohne_vAwg);
            WriteInFrontOfLogTable("anzTage1", anzTage1);
            WriteInFrontOfLogTable("anzTage2", anzTage2);
            // Because and binds tighter than or, the first branch keeps FE processes of the given
            // types from von to bis, plus the vAwg filter when set. VArt1 and RW processes with a
            // date are selected for every order, whatever their type and date. Columns are read by
            // position, so their order matters.
            string sql = "select #Auftrag, isnull(c.StatistikKurzname, GBVorgangsart.Kurzname), GBVorgang.Datum, GBVorgang.Ende, GBVorgang.ID " +
                from() + (ohne_vAwg ? joinUserdaten() : "") + whereVArtImJahr("FE") + andAArt(AArt) + (ohne_vAwg ? where_vAwg() : string.Empty) +
                "and GBVorgang.Datum is not null or (GBVorgang.Datum is not null and isnull(c.StatistikKurzname, GBVorgangsart.Kurzname) = '" + VArt1 + "') " +
                "or (GBVorgang.Datum is not null and isnull(c.StatistikKurzname, GBVorgangsart.Kurzname) = 'RW') " +
                "order by #Auftrag, GBVorgang.Datum";
            WriteInFrontOfLogTable("SELECT", sql);
            using (var dbCmd = dbConnector.CreateCommand(sql))
            {
                OleDbDataReader rdr = dbCmd.ExecuteReader();

                int ret = 0;
                // Starts at 0, so the first row, unless its order ID is 0, takes the change
                // branch, which finds no dates yet and only logs.
                int? hauftrag_id = 0;
                DateTime? hdatum1 = null;
                DateTime? hdatum2 = null;
                int tage = 0;
                int pause = 0;
                int pauseGesamt = 0;

                DataTable table = new DataTable();
                table.Load(rdr);
                // Reset per call, so the trace table holds only this cell's rows.
                BeginLogTable();
                foreach (DataRow row in table.Rows)
                {
                    // Every input row gets a trace row, whether or not anything is written into
                    // it.
                    AddNewLogTableRow();

                    if (!(row[0] as int?).Equals(hauftrag_id))
                    {
                        // Only orders with both a VArt1 date and an FE date are counted; all
                        // others are skipped without error.
                        if (hdatum1.HasValue && hdatum2.HasValue)
                        {
                            tage = AnzahlTage(hdatum1.Value, hdatum2.Value);
                            tage -= pauseGesamt;
                            // anzTage1 is exclusive and anzTage2 inclusive, so adjacent bands such
                            // as (14, 28] and (28, 10000] never count the same order twice.
                            if (tage > anzTage1 && tage <= anzTage2)
                            {
                                ret++;
                            }
                        }
                        // This trace row gets the new order's ID but the dates, pause, days and
                        // running count of the order just closed, because those are logged before
                        // the reset below.
                        hauftrag_id = row[0] as int?;
                        WriteToLogTable("AuftragID", hauftrag_id);
                        WriteToLogTable("Datum1", hdatum1);
                        WriteToLogTable("Datum2", hdatum2);
                        WriteToLogTable("pauseGesamt", pauseGesamt);
                        WriteToLogTable("tage", tage);
                        WriteToLogTable("anz", ret);
                        WriteToLogTable("VorgangID", row[4]);

                        // Reset here so that dates and pauses do not carry over into the next
                        // order.
                        hdatum1 = null;
                        hdatum2 = null;
                        pauseGesamt = 0;
                    }
                    // Rows come sorted by date, and the HasValue check keeps the first match, so
                    // Datum1 is the earliest VArt1 process of the order.
                    if (row[1] as string == VArt1 && !hdatum1.HasValue)
                    {
                        if (row[2] is DateTime)
                        {
                            hdatum1 = (DateTime)row[2];
                        }
                        else
                        {
                            throw new Exception($"Der Vorgang (ID={row[4]}) besitzt für den Kurznamen '{row[1]}' kein Datum.");
                        }
                        WriteToLogTable($"Datum1-{VArt1}", hdatum1);
                    }
                    // Overwritten on every FE row, so Datum2 ends as the latest FE date of the
                    // order.
                    if (row[1] as string == "FE")
                    {
                        if (row[2] is DateTime)
                        {
                            hdatum2 = (DateTime)row[2];
                        }
                        else
                        {
                            throw new Exception($"Der Vorgang (ID={row[4]}) besitzt für den Kurznamen '{row[1]}' kein Ende-Datum.");
                        }
                        WriteToLogTable("Datum2-FE", hdatum2);
                    }
                    // RW rows lacking either date are ignored. Each RW interval from Datum to Ende
                    // is subtracted from the duration, and an Ende not after Datum adds 0.
                    if (row[1] as string == "RW" && row[2] is DateTime && row[3] is DateTime)//Rückwirkung von Erbbaurechten
                    {
                        var rueckDatum1 = (DateTime)row[2];
                        var rueckDatum2 = (DateTime)row[3];

                        WriteToLogTable($"Datum1-RW", rueckDatum1);
                        WriteToLogTable($"Datum2-RW", rueckDatum2);
                        pause = AnzahlTage(rueckDatum1, rueckDatum2);
                        WriteToLogTable($"Pause-RW", pause);
                        pauseGesamt += pause;
                    }
                }
                // The loop closes an order only when the next one begins, so the last order is
                // evaluated here.
                if (hdatum1.HasValue && hdatum2.HasValue)
                {
                    tage = AnzahlTage(hdatum1.Value, hdatum2.Value);
                    WriteToLogTable("Tage (Datum2-Datum1)", tage);
                    tage -= pauseGesamt;
                    WriteToLogTable("Tage (-pauseGesamt)", tage);
                    if (tage > anzTage1 && tage <= anzTage2)
                    {
                        ret++;
                        WriteToLogTable("anz", ret);
                    }
                }
                // Renders the trace to HTML at this point; values written to logTable afterwards
                // do not reach the log.
                WriteLogTable();

                // Guarantees a row for the next WriteToLogTable, which writes into the last row
                // and would fail on an empty table.
                if (logTable.Rows.Count == 0)
                {
                    AddNewLogTableRow();
                }
                WriteToLogTable("anz-Ergebnis", ret);

                return ret;
            }
        }//anzahlAMitZeit

        /// <summary>
        /// Writes a header row with all column names, then only the data rows whose anz differs
        /// from the last printed value, so the table shows the rows where the running count rose.
        /// Rows without anz reuse the last value and are skipped. Example: anz values 0, empty, 1,
        /// 1, 2 print the third and fifth rows.
        /// </summary>
        private void CreateHtmlTable(DataTable data)
        {
            builder.Append("<br/>");
            int hanz = 0;
            builder.Append("<table border=1>");
            //header row
            builder.Append("<tr>");
            for (int i = 0; i < data.Columns.Count; i++)
            {
                builder.Append("<td>" + data.Columns[i].ColumnName + "</td>");
            }
            builder.Append("</tr>");
            //datarows
            for (int i = 0; i < data.Rows.Count; i++)
            {
                // The anz column holds strings, so as string gives the text, or null for an unset
                // DBNull cell; null falls back to the last printed count.
                int? anznull = int.Parse(data.Rows[i]["anz"] as string ?? hanz.ToString());
                if (anznull != null)
                {
                    int? anz = anznull;
                    int han = hanz;
                    if (anz != han)//mehrere Datenzeilen für eine Auswertung
                    {
                        hanz = (int)anznull;
                        builder.Append("<tr>");
                        for (int j = 0; j < data.Columns.Count; j++)
                        {
                            builder.Append(string.Format("<td>{0}</td>", data.Rows[i][j]));
                        }
                        builder.Append("</tr>");
                    }
                }//if
            }//for rows
            builder.Append("</table>");
        }

        /// <summary>
        /// Anzahl der Tage zwischen datum1 und datum2 berechnen
        /// </summary>
        /// <param name="datum1"></param>
        /// <param name="datum2"></param>
        /// <returns> int Anzahl Tage</returns>
        private int AnzahlTage(DateTime datum1, DateTime datum2)
        {
            // Returns the difference rounded to whole days, and 0 when datum2 is not later than
            // datum1. Convert.ToInt32 rounds half to even, so 2.5 days gives 2 and 3.5 gives 4.
            int? ret = 0;
            DateTime? bearbeitungsanfang = datum1, bearbeitungsende = datum2;

            if (bearbeitungsende > bearbeitungsanfang)
            {
                ret = Convert.ToInt32((bearbeitungsende - bearbeitungsanfang).Value.TotalDays);
            }

            return (int)ret;
        }

        #endregion Logging

        /// <summary>
        /// Sums Betrag over bookings on invoices of RE or ST processes dated from von to bis,
        /// filtered by account number or its statistic short name. A null AArt drops the order type
        /// filter, so all types count. Kto uses the embedded-quote form, for example 1310', '8900.
        /// </summary>
        private decimal summeErlöse(string AArt, string Kto)
        {
            decimal ret = default;
            if (AArt != null)
            {
                ret = Convert.ToDecimal(wert(sum("Betrag") + from() + joinBuchung() + joinStatKonto() +
                                   whereVArtImJahr("RE', 'ST") + "and isnull(a.StatistikKurzname, GBKonto.Kontonummer) in ('" + Kto + "') " + andAArt(AArt)));
            }
            else
            {
                ret = Convert.ToDecimal(wert(sum("Betrag") + from() + joinBuchung() + joinStatKonto() +
                                   whereVArtImJahr("RE', 'ST") + "and isnull(a.StatistikKurzname, GBKonto.Kontonummer) in ('" + Kto + "')"));
            }
            return ret;
        }

        /// <summary>
        /// Same as summeErlöse, but only for orders whose vAwg is null or 0. The userdata join
        /// precedes the booking joins, and orders without a userdata row are dropped.
        /// </summary>
        private decimal summeErlöseOhneVAwg(string AArt, string Kto)
        {
            decimal ret = default;
            if (AArt != null)
            {
                ret = Convert.ToDecimal(wert(sum("Betrag") + from() + joinUserdaten() + joinBuchung() + joinStatKonto() +
                                   whereVArtImJahr("RE', 'ST") + where_vAwg() + "and isnull(a.StatistikKurzname, GBKonto.Kontonummer) in ('" + Kto + "') " + andAArt(AArt)));
            }
            else
            {
                ret = Convert.ToDecimal(wert(sum("Betrag") + from() + joinUserdaten() + joinBuchung() + joinStatKonto() +
                                   whereVArtImJahr("RE', 'ST") + where_vAwg() + "and isnull(a.StatistikKurzname, GBKonto.Kontonummer) in ('" + Kto + "')"));
            }
            return ret;
        }

        #endregion Private methods
    }
}
