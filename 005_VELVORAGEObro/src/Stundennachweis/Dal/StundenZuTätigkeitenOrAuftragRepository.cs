/*
 * Holds one employee's hours for one month and prepares the data around them. After
 * SetMitarbeiterIdAndDate fixes the employee and month, CreateAndFillStundenNachweisTabelle writes
 * one row per day into the #Stundennachweis temp table. CreateSollstundenCondition turns the
 * weekdays that have target hours into a SQL filter on that table, and AddFeiertageAnArbeitstagen
 * inserts holiday rows into the loaded DataTable. Employee id and month start are shared state, so
 * SetMitarbeiterIdAndDate has to run before the other calls. The Sollstunden tables passed in are
 * read from their first row only.
 */
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class StundenZuTätigkeitenOrAuftragRepository : DataTableRepository
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IGEObüroEinstellungen einstellungen;
        /// <summary>
        /// Evaluated on each call of GetFeierTagTätigkeitsartName to choose between the Kurzname
        /// and Name column.
        /// </summary>
        private readonly Func<bool> showKurzname;
        /// <summary>
        /// Set by SetMitarbeiterIdAndDate and read by the temp-table fill and holiday methods,
        /// which run with default values if it was not called first.
        /// </summary>
        private int mitarbeiterId;
        private DateTime firstDayOfMonth;

        /// <summary>
        /// ID of the GBTätigkeitsart row whose name labels the inserted holiday rows.
        /// </summary>
        private const int FeiertagsTätigkeitsartId = 4;

        /// <summary>
        /// Casts the base class Query back to the type the constructor received.
        /// </summary>
        private StundenZuTätigkeitenOrAuftragQuery stundenZuTätigkeitenOrAuftragQuery
        {
            get { return (StundenZuTätigkeitenOrAuftragQuery)Query; }
        }

        public StundenZuTätigkeitenOrAuftragRepository(IDbConnector connector, StundenZuTätigkeitenOrAuftragQuery query, IGEObüroEinstellungen einstellungen, Func<bool> showKurzname) : base(connector, query)
        {
            this.einstellungen = einstellungen;
            this.showKurzname = showKurzname;
        }

        public void SetMitarbeiterIdAndDate(int mitarbeiterId, DateTime firstDayOfMonth)
        {
            this.mitarbeiterId = mitarbeiterId;
            this.firstDayOfMonth = firstDayOfMonth;
            // Keeps query and repository on the same month; call again before loading another
            // month.
            stundenZuTätigkeitenOrAuftragQuery.Monat = firstDayOfMonth;
        }

        public double SumStunden()
        {
            // Sums the Stunden column over every row, including holiday rows added by
            // AddFeiertageAnArbeitstagen; the unboxing cast needs each value to be a non-null
            // double.
            return DataTable.AsEnumerable().Select(row => (double)row["Stunden"]).Sum();
        }

        public void CreateAndFillStundenNachweisTabelle(DataTable sollstundenTable)
        {
            // The table must exist before the inserts, and #-prefixed names are session temp
            // tables in SQL Server, so both steps and any later query joining it need the same
            // connection.
            CreateStundenNachweisTabelle();
            FillStundenNachweisTabelle(sollstundenTable);
        }

        #region #Stundennachweis

        private void FillStundenNachweisTabelle(DataTable sollstundenTable)
        {
            // The OleDb placeholders are positional, so the two parameters below are added in the
            // order of the table columns Datum1 and MitarbeiterID.
            var cmdText = "insert into #Stundennachweis values(?,?);";
            LogWriter.Trace(Logger, this, cmdText, null);
            LogWriter.Trace(Logger, this, $"MitarbeiterId: {mitarbeiterId}", null);

            using (OleDbCommand command = connector.CreateCommand(cmdText))
            {
                // The date parameter is created once and only its Value changes per day, so one
                // command serves every insert.
                OleDbParameter parameterDatum = connector.CreateParameter(firstDayOfMonth);
                command.Parameters.Add(parameterDatum);
                command.Parameters.Add(connector.CreateParameter(mitarbeiterId));

                var startDate = GetStartDate(sollstundenTable);
                var endDate = GetEndDate(sollstundenTable);
                var loopDate = startDate;
                // Inserts each day from start up to, but not including, end, and also stops at a
                // month change. Example: Firmeneintritt on the 10th and gesperrt on the 20th of
                // this month give rows for days 10 to 19, while an entry date in a later month
                // gives no rows.
                while (firstDayOfMonth.Month == loopDate.Month && loopDate < endDate)
                {
                    parameterDatum.Value = loopDate.Date;
                    LogWriter.Trace(Logger, this, $"Date: {parameterDatum.Value}", null);
                    command.ExecuteNonQuery();
                    loopDate = loopDate.AddDays(1);
                }
            }
        }

        /// <summary>
        /// Exclusive end: the first day of the next month, or the gesperrt date of the first
        /// Sollstunden row when that is earlier.
        /// </summary>
        private DateTime GetEndDate(DataTable sollstundenTable)
        {
            var nextMonthFirstDay = firstDayOfMonth.AddMonths(1);

            if (IsEndDateIsGreaterThanGesperrt(sollstundenTable, nextMonthFirstDay))
            {
                nextMonthFirstDay = (DateTime)sollstundenTable.Rows[0]["gesperrt"];
            }

            return nextMonthFirstDay;
        }

        /// <summary>
        /// A DBNull or non-date gesperrt fails the pattern match and leaves the end unchanged.
        /// </summary>
        private bool IsEndDateIsGreaterThanGesperrt(DataTable sollstundenTable, DateTime endDate)
        {
            return sollstundenTable.Rows.Count > 0 && sollstundenTable.Rows[0]["gesperrt"] is DateTime gesperrt && endDate > gesperrt;
        }

        /// <summary>
        /// Start is the first day of the month, moved forward to Firmeneintritt when the employee
        /// joined later.
        /// </summary>
        private DateTime GetStartDate(DataTable sollstundenTable)
        {
            var startDate = firstDayOfMonth;
            if (IsStartDateLessThanFirmeneintritt(sollstundenTable, startDate))
            {
                startDate = (DateTime)sollstundenTable.Rows[0]["Firmeneintritt"];
            }

            return startDate;
        }

        /// <summary>
        /// Unlike gesperrt, Firmeneintritt is cast directly, so it has to hold a DateTime whenever
        /// a row exists.
        /// </summary>
        private bool IsStartDateLessThanFirmeneintritt(DataTable sollstundenTable, DateTime startDate)
        {
            return sollstundenTable.Rows.Count > 0 && startDate < (DateTime)sollstundenTable.Rows[0]["Firmeneintritt"];
        }

        private void CreateStundenNachweisTabelle()
        {
            // Datum1 and MitarbeiterID are the columns TagestammAuslagenZulagenQuery joins on.
            var cmdText = "create table #Stundennachweis (Datum1 smalldatetime, MitarbeiterID int)";
            connector.ExecuteNonQuery(cmdText);
        }

        #endregion

        #region SollstundenConditions

        /// <summary>
        /// Builds one datepart(dw) test for each weekday whose target hours in the first row are
        /// above zero.
        /// </summary>
        private List<string> GetSollstundenConditionList(DataTable sollstundenFromMitarbeiterTable)
        {
            var sollstundenCondiditions = new List<string>();

            // 0 to 6 follow DayOfWeek numbering with Sunday first, which both the column name and
            // the SQL mapping rely on.
            foreach (var dayOfWeek in Enumerable.Range(0, 7))
            {
                if (GetMitarbeiterSollstunden(sollstundenFromMitarbeiterTable, dayOfWeek) > 0)
                {
                    var sqlDayofWeek = GetSqlDayOfWeek(dayOfWeek);

                    string sollstundenCondiditon = $"datepart(dw, Datum1)={sqlDayofWeek}";
                    sollstundenCondiditions.Add(sollstundenCondiditon);
                }
            }

            return sollstundenCondiditions;
        }

        public void CreateSollstundenCondition(DataTable sollstundenFromMitarbeiterTable)
        {
            var sollstundenConditions = GetSollstundenConditionList(sollstundenFromMitarbeiterTable);

            // Example: target hours only Monday to Friday give (datepart(dw, Datum1)=1 or … =5).
            // With no such weekday the filter is 0=1, which matches no row instead of leaving the
            // condition empty.
            stundenZuTätigkeitenOrAuftragQuery.SollStundenCondition = sollstundenConditions.Any() ? JoinConditionsWithOr(sollstundenConditions) : GetInvalidCondition();
        }

        private string GetInvalidCondition()
        {
            return "0=1";
        }

        private string JoinConditionsWithOr(List<string> sollstundenConditions)
        {
            var joined = string.Join(" or ", sollstundenConditions);
            // The parentheses keep the OR group together when it is placed inside a larger where
            // clause.
            return $"({joined})";
        }

        private int GetSqlDayOfWeek(int dayOfWeek)
        {
            // Keeps Monday 1 to Saturday 6 and moves Sunday from 0 to 7, the numbering
            // datepart(dw) uses when the server's first weekday is Monday.
            int sqlDayOfWeek = dayOfWeek;
            if (dayOfWeek == 0)
            {
                sqlDayOfWeek = 7;
            }

            return sqlDayOfWeek;
        }

        private string CreateSollstundenSpaltenNameForGBMitarbeiter(int dayOfWeek)
        {
            var dayName = GetAbbreviatedDayName(dayOfWeek);
            return "SollStd_" + dayName;
        }

        private string GetAbbreviatedDayName(int dayOfWeek)
        {
           // A fixed German culture, independent of the thread culture, builds the name from
           // AbbreviatedDayNames, where index 0 is Sunday.
           var culture = new CultureInfo("de-de");
           return culture.DateTimeFormat.AbbreviatedDayNames[dayOfWeek];
        }

        #endregion

        #region Feiertage 

        /// <summary>
        /// For each holiday of the month that falls on a weekday with nonzero target hours, adds a
        /// row that books those hours under the holiday activity name. DataTable must already be
        /// loaded and sorted by Datum.
        /// </summary>
        public void AddFeiertageAnArbeitstagen(DataTable sollstundenFromMitarbeiterTable)
        {
            var startDate = firstDayOfMonth;
            DateTime endDate = startDate.AddMonths(1);

            // Holds the Kurzname or Name text of the holiday activity, queried once before the
            // loop.
            var feiertagTätigkeitsartId = GetFeierTagTätigkeitsartName();
            var checkedFeiertag = startDate;
            while (firstDayOfMonth.Date.Month == checkedFeiertag.Date.Month && checkedFeiertag < endDate)
            {
                if (IsDatumFeiertag(checkedFeiertag))
                {
                    // The holiday's DayOfWeek selects the weekday column, so a holiday on a day
                    // without target hours adds nothing.
                    var mitarbeiterSollstunden = GetMitarbeiterSollstunden(sollstundenFromMitarbeiterTable, (int)checkedFeiertag.DayOfWeek);
                    if (mitarbeiterSollstunden != 0)
                    {
                        AddFeiertag(feiertagTätigkeitsartId, checkedFeiertag, mitarbeiterSollstunden);
                    }
                }

                checkedFeiertag = checkedFeiertag.AddDays(1);
            }

            //Sonst werden alle Zeilen als modfied erkannt und beim Aktualisieren in die DB geschrieben.
            DataTable.AcceptChanges();
        }

        private void AddFeiertag(string feiertagTätigkeitsartId, DateTime datum, double sollStunden)
        {
            var insertIndex = GetInsertIndex(datum);

            // -1 means no insert: either a row already exists on that day or no row lies on or
            // after it.
            if (insertIndex >= 0)
            {
                var feiertagsRow = CreateFeiertagsRow(feiertagTätigkeitsartId, datum, sollStunden);

                DataTable.Rows.InsertAt(feiertagsRow, insertIndex);
            }
        }

        private int GetInsertIndex(DateTime feiertag)
        {
            // Compares the day of the month only, so all rows are taken to belong to the selected
            // month.
            var query = DataTable.AsEnumerable().Where(row => DayIsGreaterOrEqualFeiertag(row, feiertag));

            if (query.Any() == false)
            {
                return -1;
            }

            var index = GetInsertIndex(feiertag, query);

            return index;
        }

        private int GetInsertIndex(DateTime feiertag, EnumerableRowCollection<DataRow> query)
        {
            // Takes the first qualifying row in table order, which with rows sorted by Datum is
            // the earliest day on or after the holiday. Example: with rows on days 3, 8 and 12, a
            // holiday on the 10th gets the index of the day-12 row and lands between 8 and 12. A
            // holiday on the 8th is skipped.
            var firstRow = query.First();
            var index = DataTable.Rows.IndexOf(firstRow);

            var firstDate = GetDayFromRow(firstRow);
            if (firstDate != feiertag.Day)
            {
                return index;
            }
            else
            {
                return -1;
            }
        }

        private bool DayIsGreaterOrEqualFeiertag(DataRow row, DateTime feiertag)
        {
            var date = GetDayFromRow(row);
            return date >= feiertag.Day;
        }

        private int GetDayFromRow(DataRow row)
        {
            return ((DateTime)row["Datum"]).Day;
        }

        private DataRow CreateFeiertagsRow(string feiertagTätigkeitsartId, DateTime datum, double stunden)
        {
            // NewRow uses the table's schema, and the row only joins the table through InsertAt in
            // AddFeiertag.
            var row = DataTable.NewRow();
            row["Datum"] = datum;
            row["Auftrag/Sonstiges"] = feiertagTätigkeitsartId;
            row["Stunden"] = stunden;
            // Holiday rows always get the Tätigkeit Sonstiges and a Pause of 0.
            row["Tätigkeit"] = "Sonstiges";
            row["Pause"] = 0;
            return row;
        }

        /// <summary>
        /// Reads the weekday's SollStd_ column from the first row and returns 0 for an empty table,
        /// so every weekday then counts as having no target hours.
        /// </summary>
        private double GetMitarbeiterSollstunden(DataTable sollstundenMitarbeiterTable, int dayOfWeek)
        {
            var spaltenName = CreateSollstundenSpaltenNameForGBMitarbeiter(dayOfWeek);
            var mitarbeiterSollstunden = 0d;
            if (sollstundenMitarbeiterTable.Rows.Count > 0)
            {
                mitarbeiterSollstunden = (double)sollstundenMitarbeiterTable.Rows[0][spaltenName];
            }

            return mitarbeiterSollstunden;
        }

        private bool IsDatumFeiertag(DateTime datum)
        {
            return Feiertag.IsDatumFeiertag(einstellungen.Feiertage, datum);
        }

        private string GetFeierTagTätigkeitsartName()
        {
            // The column name goes into the SQL text but can only be one of these two literals;
            // the ID is passed as a parameter.
            string spaltenName = showKurzname() ? "Kurzname" : "Name";

            string cmdText = @"/* GetFeierTagTätigkeitsartName */
select " + spaltenName + @"
from GBTätigkeitsart
where ID=?
";
            return connector.ExecuteScalar<string>(cmdText, FeiertagsTätigkeitsartId);
        }

        #endregion
    }
}
