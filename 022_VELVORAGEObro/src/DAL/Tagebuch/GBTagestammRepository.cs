/*
 * Creates and reads per-day employee records (GBTagestamm rows) and holiday time lines through an
 * OleDb connector. When the table loads, new rows default to the query's employee, its date and
 * that day's target hours. AddFeiertage walks a date range one day at a time. On each day that
 * appears in the settings' holiday list and has positive target hours, it inserts a stamm row and
 * a time line. AddFehlendeTagestammVergangenheit walks from the employee's AusgewertetBis date up
 * to yesterday and inserts stamm rows for days missing from the database; the remaining methods
 * are scalar lookups, several delegating to MitarbeiterRepository.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Tagebuch.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class GBTagestammRepository : DataRowItemRepository<TagestammNodeItem, ITagestammNodeItem>
    {
        /// <summary>
        /// Its MitarbeiterId and Datum become the column defaults set in OnLoaded.
        /// </summary>
        private readonly TagestammQuery tageStammQuery;
        private readonly VELVORA.GEObüro.Contracts.IGEObüroEinstellungen einstellungen;
        /// <summary>
        /// Supplies target hours, hourly cost, names, evaluation state and the employee DataRow.
        /// </summary>
        MitarbeiterRepository mitarbeiterRepository;

        public GBTagestammRepository(Core.Contracts.Data.IDbConnector connector, TagestammQuery query, MitarbeiterRepository mitarbeiterRepository,
            IGEObüroEinstellungen einstellungen) : base(connector, query)
        {
            this.einstellungen = einstellungen;
            tageStammQuery = query;
            this.mitarbeiterRepository = mitarbeiterRepository;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // These defaults let rows added to the loaded table belong to the queried employee and
            // day without setting those columns explicitly.
            DataTable.Columns["#Mitarbeiter"].DefaultValue = tageStammQuery.MitarbeiterId;
            DataTable.Columns["Datum"].DefaultValue = tageStammQuery.Datum;
            // Target hours are looked up once per load, so every row added afterwards gets the
            // value for the query's employee and date.
            DataTable.Columns["Sollstunden"].DefaultValue = mitarbeiterRepository.GetSollStd(tageStammQuery.MitarbeiterId, tageStammQuery.Datum);
        }

        public void AddFeiertage(int mitarbeiterID, DateTime bis)
        {
            // Yields the day after the latest holiday line (#tätigkeitsart 4, empty remark) for
            // the employee, or the entry date when there is none; {0} is filled in by
            // string.Format.
            string lastFeiertagSql = @"
select isnull(dateadd(day,1,max(datum)),(select Firmeneintritt from gbmitarbeiter where id={0}))
from gbtagezeile
where #tätigkeitsart=4 and cast(bemerkung as varchar)='' and #mitarbeiter={0}";
            DateTime? lastFeiertag = connector.ExecuteScalar<DateTime?>(string.Format(lastFeiertagSql, mitarbeiterID));

            // A null result becomes MinValue, which the clamp below raises to 1 January of last
            // year; in year Y, scanning never starts before 1 January of Y-1.
            DateTime lastFeiertagDate = (lastFeiertag.HasValue ? lastFeiertag.GetValueOrDefault().Date : DateTime.MinValue);

            // Do not add too many feiertage in the past
            if (lastFeiertagDate < new DateTime(DateTime.Today.Year - 1, 1, 1))
                lastFeiertagDate = new DateTime(DateTime.Today.Year - 1, 1, 1);

            // The requested end date is handled here, before the clamps below, so it is checked
            // even when it lies past them.
            AddFeiertagFor(mitarbeiterID, bis);

            // Do not add feiertage too far in the future
            if (bis.Year > DateTime.Today.Year + 2)
                bis = new DateTime(DateTime.Today.Year + 2, 1, 1);

            // Without an exit date this is MaxValue, so the comparison leaves bis unchanged.
            var firmenaustrittDatum = GetMitarbeiterFirmenaustrittDatum(mitarbeiterID);
            if (bis > firmenaustrittDatum)
                bis = firmenaustrittDatum;

            // For all other dates add feiertage until the end date
            while (lastFeiertagDate <= bis)
            {
                AddFeiertagFor(mitarbeiterID, lastFeiertagDate);
                lastFeiertagDate = lastFeiertagDate.AddDays(1);
            }
        }

        /// <summary>
        /// Days that are not holidays, or whose target hours are zero or negative, are skipped. The
        /// two inserts sit in separate try blocks, so a failure of the stamm insert does not skip
        /// the time line, and no exception reaches the loop in AddFeiertage.
        /// </summary>
        private void AddFeiertagFor(int mitarbeiterID, DateTime lastfeiertag)
        {
            var feiertage = einstellungen.Feiertage;

            if (!Feiertag.IsDatumFeiertag(feiertage, lastfeiertag))
                return;

            var sollstd = mitarbeiterRepository.GetSollStd(mitarbeiterID, lastfeiertag);
            if (sollstd <= 0)
                return;

            try
            {
                this.AddTagestamm(mitarbeiterID, lastfeiertag, sollstd);
            }
            catch
            {
            }

            try
            {
                this.AddTagezeile(mitarbeiterID, lastfeiertag, sollstd);
            }
            catch
            {
            }

        }

        private void AddTagezeile(int mitarbeiterID, DateTime lastfeiertag, float sollstd)
        {
            // The line is inserted only when the employee has no line of any kind on that date.
            // Positional ? parameters are bound in order, so the argument list below repeats date
            // and employee for the EXISTS check before the insert values.
            string sql = @"
IF (NOT EXISTS(SELECT ID FROM GBTagezeile WHERE datum=? AND #mitarbeiter=?))
BEGIN 
insert into gbtagezeile (datum, #mitarbeiter, #tätigkeitsart, _ist#dauer, _kosten, abgerechnet, privat, bemerkung)
values (?,?,4,?,?,0,0,'');
END";
            // The value is total cost, not an hourly rate: 8 target hours at a rate of 50 give
            // 400.
            decimal kostenProStunde = (decimal)sollstd * mitarbeiterRepository.GetKostenProStunde(mitarbeiterID);
            connector.ExecuteNonQuery(sql, lastfeiertag, mitarbeiterID,lastfeiertag, mitarbeiterID, sollstd, kostenProStunde);
        }

        public float GetSollStd(DateTime datum, int mitarbeiterId)
        {
            return mitarbeiterRepository.GetSollStd(mitarbeiterId, datum);
        }

        public bool IsAusgewertet(DateTime datum, int mitarbeiterId)
        {
            return mitarbeiterRepository.IsAusgewertet(datum, mitarbeiterId);
        }

        public DateTime? GetAusgewertetBisFrom(int? mitarbeiterId)
        {
            // A null id returns null without touching the database.
            if (mitarbeiterId is null)
            {
                return null;
            }
            string sql = $@"
SELECT AusgewertetBis
FROM GBMitarbeiter
WHERE ID={mitarbeiterId}";

            return connector.ExecuteScalar<DateTime?>(sql);
        }

        public string GetTagegeldFreiFormel()
        {
            // Always reads the formula of the tariff row with ID 1, whatever the employee.
            const string sql = "select formel from GBTagegeldtarif where ID=1";

            return connector.ExecuteScalar<string>(sql);
        }

        /// <summary>
        /// A plain insert with no existence check; any exception it raises is swallowed by
        /// AddFeiertagFor.
        /// </summary>
        private void AddTagestamm(int mitarbeiterID, DateTime lastfeiertag, float sollstd)
        {
            const string sql = @"
insert into gbtagestamm (datum, #mitarbeiter, sollstunden)
values (?,?,?)";

            connector.ExecuteNonQuery(sql,lastfeiertag, mitarbeiterID, sollstd);
        }

        public string GetTagegeldTarifFormel(int mitarbeiterId)
        {
            // The inner join picks the tariff referenced by the employee's #Tagegeldtarif column.
            string sql = $@"
select formel
from GBTagegeldtarif
inner join GBMitarbeiter on GBTagegeldtarif.ID=GBMitarbeiter.#Tagegeldtarif
where GBMitarbeiter.id={mitarbeiterId};";

            return connector.ExecuteScalar<string>(sql);
        }

        public string GetMitarbeiterName(int? mitarbeiterId)
        {
            if (mitarbeiterId == null)
                return string.Empty;

            return mitarbeiterRepository.GetMitarbeiterName(mitarbeiterId.Value);
        }

        /// <summary>
        /// Existing dates are fetched once and checked in memory, which avoids one query per day.
        /// Example: with AusgewertetBis on Monday, today Thursday and a row only for Tuesday, rows
        /// are added for Monday and Wednesday.
        /// </summary>
        public void AddFehlendeTagestammVergangenheit(int mitarbeiterID)
        {
            List<DateTime> tagestammdates = GetExistTagestammDates(mitarbeiterID);

            DataRow mitarbetierRow = mitarbeiterRepository.GetRow(mitarbeiterID);
            DateTime nächsterZuPrüfendeTag = GetTagestammAusgewertetBisDatum(mitarbetierRow);
            DateTime ende = GetMitarbeiterFirmenaustrittDatum(mitarbetierRow);

            // The loop stops at the first day that is today or later, or after the exit date.
            while (IsDatumInVergangenheit(nächsterZuPrüfendeTag) && IsDatumVorFirmenaustritt(nächsterZuPrüfendeTag, ende))
            {
                if (!ExistTagestammInDb(tagestammdates, nächsterZuPrüfendeTag))
                {
                    AddToTagestamm(mitarbeiterID, nächsterZuPrüfendeTag, mitarbetierRow);
                }

                nächsterZuPrüfendeTag = nächsterZuPrüfendeTag.AddDays(1);

            }
        }

        private bool IsDatumVorFirmenaustritt(DateTime date, DateTime endeDerPrüfung)
        {
            return date <= endeDerPrüfung;
        }

        public DateTime GetMitarbeiterFirmenaustrittDatum(int mitarbeiterId)
        {
            var sql = $@"select Firmenaustritt from GBMitarbeiter where ID={mitarbeiterId}";
            var firmenaustritt = connector.ExecuteScalar<DateTime?>(sql);
            // A missing exit date becomes MaxValue, so callers' comparisons never cut the range
            // short.
            if(!firmenaustritt.HasValue) return DateTime.MaxValue;

            return firmenaustritt.GetValueOrDefault();
        }

        private DateTime GetMitarbeiterFirmenaustrittDatum(DataRow mitarbeiterRow)
        {
            // The as cast yields null for DBNull, which then maps to MaxValue.
            DateTime? firmenaustritt = mitarbeiterRow["Firmenaustritt"] as DateTime?;
            if (firmenaustritt == null)
                return DateTime.MaxValue;

            return firmenaustritt.GetValueOrDefault();
        }

        private DateTime GetTagestammAusgewertetBisDatum(DataRow mitarbeiterRow)
        {
            // Falls back to the entry date. Truncating to Date makes the start day compare equal
            // to the midnight dates in the existing-dates list.
            DateTime? ausgewertetBis = mitarbeiterRow["AusgewertetBis"] as DateTime?;
            if (ausgewertetBis == null)
                ausgewertetBis = (DateTime)mitarbeiterRow["Firmeneintritt"];

            return ausgewertetBis.Value.Date;
        }

        private void AddToTagestamm(int mitarbeiterID, DateTime date, DataRow mitarbetierRow)
        {

            // The employee id is written into the SQL text, while date and hours are bound as
            // parameters.
            string sql = $@"
INSERT INTO GBTageStamm (#Mitarbeiter, Datum, Sollstunden)
VALUES ({mitarbeiterID}, ?, ?)";

            // Uses this class's row-based overload, which reads the weekday column from the
            // employee row instead of calling MitarbeiterRepository.
            double sollstd = GetSollStd(date, mitarbetierRow);

            connector.ExecuteNonQuery(sql, date, sollstd);

        }

        private bool IsDatumInVergangenheit(DateTime nächsterZuPrüfendeTag)
        {
            // Strictly earlier than today, so today's row is never created here.
            return nächsterZuPrüfendeTag < DateTime.Today;

        }

        private bool ExistTagestammInDb(List<DateTime> dates, DateTime nächsterZuPrüfendeTag)
        {
            return dates.Contains(nächsterZuPrüfendeTag);
        }

        public (int? mitarbeiterId, DateTime? datum) GetId(int tagestammId)
        {
            string sql = $@"
SELECT #Mitarbeiter,Datum
FROM GBTagestamm
WHERE ID={tagestammId};
";
            using (OleDbCommand cmd = connector.CreateCommand(sql))
            {
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    // With no matching stamm row, both parts of the tuple are null.
                    if (reader.Read())
                        return ((int?)reader[0], (DateTime?)reader[1]);

                    return (null, null);
                }
            }
        }

        private List<DateTime> GetExistTagestammDates(int mitarbeiterID)
        {
            // Returns stamm dates before the current time in Central European Standard Time,
            // starting at the employee's AusgewertetBis date (or entry date). This is the same
            // window that AddFehlendeTagestammVergangenheit walks.
            string sql = $@"
Select t.Datum
from GBTageStamm t
JOIN GBMitarbeiter m on m.id=t.#Mitarbeiter
where t.Datum < CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
            $" and t.#Mitarbeiter = {mitarbeiterID} AND t.Datum >= convert(date,coalesce(AusgewertetBis,Firmeneintritt))" + @"
order by t.Datum";

            List<DateTime> letzteTagestamms = new List<DateTime>();
            using (var command = connector.CreateCommand(sql))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DateTime date = reader.GetDateTime(0);
                        // Stored as Date only, so List.Contains matches the midnight values the
                        // caller tests.
                        letzteTagestamms.Add(date.Date);
                    }

                    return letzteTagestamms;
                }
            }
        }

        public double GetSollStd(DateTime datum, DataRowView mitarbeiterDataRowView)
        {
            return GetSollStd(datum, mitarbeiterDataRowView.Row);
        }

        public double GetSollStd(DateTime datum, DataRow mitarbeiterDataRow)
        {
            // The weekday picks the column: a Wednesday reads SollStd_MI. The cast requires that
            // column to hold a double.
            var wochentag = GetTagKurzname(datum.DayOfWeek);
            var tagFieldName = $"SollStd_{wochentag}";

            var sollstd = (double)mitarbeiterDataRow[tagFieldName];
            return sollstd;
        }

        private string GetTagKurzname(DayOfWeek dayOfWeek)
        {
            string result;
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    result = "MO";
                    break;
                case DayOfWeek.Tuesday:
                    result = "DI";
                    break;
                case DayOfWeek.Wednesday:
                    result = "MI";
                    break;
                case DayOfWeek.Thursday:
                    result = "DO";
                    break;
                case DayOfWeek.Friday:
                    result = "FR";
                    break;
                case DayOfWeek.Saturday:
                    result = "SA";
                    break;
                case DayOfWeek.Sunday:
                    result = "SO";
                    break;
                // Every defined DayOfWeek value has a case above, so this branch only runs for
                // values outside that set.
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }
    }
}
