/*
 * Loads the stored per-employee balances and rolls them forward by one evaluation period, using
 * the freshly loaded personal monthly table. CalculateSalden pairs each balance row with the
 * personal row of the same ID. It updates overtime, sickness, special leave and vacation, then
 * records the new evaluated-until date. A change of year first resets or carries over the yearly
 * values. The period runs from the stored evaluated-until date, or the entry date, to the day
 * before the personal row's _AusgewertetBis.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteSaldenRepository : DataTableRepository
    {
        private PersonalmonatslisteSaldenQuery PersonalmonatslisteSaldenQuery =>
            (PersonalmonatslisteSaldenQuery)Query;

        public PersonalmonatslisteSaldenRepository(IDbConnector connector, PersonalmonatslisteSaldenQuery query)
            : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            
            var columnNames = new[]
            {
                PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt,
                PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt,
                PersonalmonatslisteSaldenQuery.ColumnSonderurlaub,
                PersonalmonatslisteSaldenQuery.ColumnKrank,
                PersonalmonatslisteSaldenQuery.ColumnÜberstundensaldo
            };

            // Only the five balance columns are made writable here.
            SetColumnsWriteable(columnNames);
        }

        private void SetColumnsWriteable(string[] columnNames)
        {
            foreach (DataColumn column in DataTable.Columns)
                if (columnNames.Contains(column.ColumnName))
                    column.ReadOnly = false;
        }

        public void CalculateSalden(DataTable personalDataTable)
        {
            // Balance rows without a personal row of the same ID are left unchanged; Rows.Find
            // needs the personal table's primary key.
            foreach (DataRow saldenRow in dataTable.Rows)
            {
                var id = saldenRow["ID"];
                var personalRow = personalDataTable.Rows.Find(id);

                if (personalRow == null)
                    continue;

                CalculateSaldenForRow(saldenRow, personalRow);
            }
        }

        private void CalculateSaldenForRow(DataRow saldenRow, DataRow personalRow)
        {
            // von must be read before SetAusgewertetBis overwrites that column at the end of this
            // sequence.
            var von = GetLastAusgewertetBisDate(saldenRow);
            var bis = GetNextAusgewertetBisDate(personalRow);

            // The year reset runs before this period's values are added, so sickness and special
            // leave restart at zero plus this period, and vacation taken is charged against the
            // carried-over balance.
            if (IsJahreswechsel(von, bis))
                SetJahreswechsel(saldenRow);

            SetSaldo(saldenRow, personalRow, von, bis);
            SetKrank(saldenRow, personalRow);
            SetSonderurlaub(saldenRow, personalRow);
            SetUrlaubAlt(saldenRow, personalRow);
            SetAusgewertetBis(saldenRow, bis);
        }

        private void SetAusgewertetBis(DataRow saldenRow, DateTime bis)
        {
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnAusgewertetBis] = bis;
        }

        private void SetUrlaubAlt(DataRow saldenRow, DataRow personalRow)
        {
            var urlaubTage = Convert.ToDouble(personalRow["Urlaubstage"]);
            // Vacation taken is charged to old days first and the rest to current days: 3 old and
            // 5 taken leave 0 old and 2 fewer current; 5 old and 2 taken leave 3 old.
            var urlaubAlt = Convert.ToDouble(saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt]) - urlaubTage;

            if (urlaubAlt < 0)
            {
                var urlaubAkt = Convert.ToDouble(saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt]);
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt] = urlaubAkt + urlaubAlt;
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt] = 0;
            }
            else
            {
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt] = urlaubAlt;
            }
        }

        private void SetSonderurlaub(DataRow saldenRow, DataRow personalRow)
        {
            var sonderurlaub = Convert.ToDouble(personalRow[PersonalmonatslisteSaldenQuery.ColumnSonderurlaub]);
            var sonderurlaubSaldo = Convert.ToDouble(saldenRow[PersonalmonatslisteSaldenQuery.ColumnSonderurlaub]);
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnSonderurlaub] = sonderurlaub + sonderurlaubSaldo;
        }

        private void SetKrank(DataRow saldenRow, DataRow personalRow)
        {
            var krank = Convert.ToDouble(personalRow["Krankheit"]);
            var krankSaldo = Convert.ToDouble(saldenRow[PersonalmonatslisteSaldenQuery.ColumnKrank]);
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnKrank] = krank + krankSaldo;
        }

        private void SetSaldo(DataRow saldenRow, DataRow personalRow, DateTime von, DateTime bis)
        {
            var saldo = CalculateSaldo(personalRow, von, bis);
            // The direct cast needs a double in the column; a DBNull balance throws
            // InvalidCastException.
            var oldSaldo = (double)saldenRow[PersonalmonatslisteSaldenQuery.ColumnÜberstundensaldo];
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnÜberstundensaldo] = oldSaldo + saldo;
        }

        private double CalculateSaldo(DataRow personalRow, DateTime von, DateTime bis)
        {
            // Included overtime per month times the period's months is deducted from a positive
            // +/- value, never below zero. With 10 hours and 1.5 months, 15 is deducted: 20
            // becomes 5 and 12 becomes 0. A zero or negative value, or zero included hours, leaves
            // it unchanged.
            var monate = GetRelativeMonths(von, bis);
            var stunden = GetÜberstundenInklusive(personalRow);
            var saldo = GetSaldo(personalRow);

            if (stunden > 0)
            {
                stunden = stunden * monate;

                if (saldo > 0)
                {
                    saldo = stunden <= saldo ? saldo - stunden : 0;
                }
            }

            return saldo;
        }

        private double GetSaldo(DataRow personalRow)
        {
            return Convert.ToDouble(personalRow["+/-"]);
        }

        private double GetÜberstundenInklusive(DataRow personalRow)
        {
            // A missing included-overtime value counts as 0, so nothing is deducted.
            if (personalRow["_Überstunden_inklusive"] is DBNull)
                return 0;
            
            return Convert.ToDouble(personalRow["_Überstunden_inklusive"]);
        }

        private bool IsJahreswechsel(DateTime von, DateTime bis)
        {
            return von.Year < bis.Year;
        }

        private void SetJahreswechsel(DataRow saldenRow)
        {
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnKrank] = 0;
            saldenRow[PersonalmonatslisteSaldenQuery.ColumnSonderurlaub] = 0;

            var urlaubAlt = (double)saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt];
            var urlaubAkt = (double)saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt];
            var urlaubTage = (double)saldenRow["_Urlaubstage"];
            
            // The combined vacation balance moves to the old column and the entitlement becomes
            // the current one: 2 old, 5 current and 30 entitlement give 7 old and 30 current. A
            // negative sum such as -2 is taken from the entitlement, giving 0 old and 28 current.
            if (urlaubAlt + urlaubAkt < 0)
            {
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt] = urlaubAlt + urlaubAkt + urlaubTage;
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt] = 0;
            }
            else
            {
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAkt] = urlaubTage;
                saldenRow[PersonalmonatslisteSaldenQuery.ColumnUrlaubAlt] = urlaubAlt + urlaubAkt;
            }
        }

        private DateTime GetNextAusgewertetBisDate(DataRow personalRow)
        {
            // The personal table's _AusgewertetBis is treated as exclusive, so the period ends a
            // day earlier.
            return ((DateTime)personalRow["_AusgewertetBis"]).AddDays(-1);
        }

        private DateTime GetLastAusgewertetBisDate(DataRow saldenRow)
        {
            // Without a stored date the period starts at the entry date.
            return saldenRow[PersonalmonatslisteSaldenQuery.ColumnAusgewertetBis] is DateTime
                ? (DateTime)saldenRow[PersonalmonatslisteSaldenQuery.ColumnAusgewertetBis]
                : (DateTime)saldenRow[PersonalmonatslisteSaldenQuery.ColumnFirmeneintritt];
        }

        private double GetRelativeMonths(DateTime von, DateTime bis)
        {
            // Two month-end dates are moved to the first of the next month so whole months count
            // exactly; one month end to the next gives 1.0 whatever the month lengths.
            if (IsLastDayOfMonth(von, bis))
            {
                von = von.AddDays(1);
                bis = bis.AddDays(1);
            }

            var plusMonate = von;
            double relativeMonths = 0;
            var volleMonate = 0;

            // Counts whole months until von plus that count passes bis, then adds the covered
            // fraction of the last month. From the 10th to the 25th of the next month, with that
            // month having 30 days, the count ends at 2, giving 1 + 15/30 = 1.5.
            while (plusMonate.CompareTo(bis) <= 0)
            {
                volleMonate++;
                plusMonate = von.AddMonths(volleMonate);
            }

            var letztesVolleMonatDifference = (plusMonate - von.AddMonths(volleMonate - 1)).TotalDays;
            var bisDifference = (bis - von.AddMonths(volleMonate - 1)).TotalDays;

            // If von is after bis the loop never runs and the result is 0.
            if (volleMonate > 0)
            {
                relativeMonths = volleMonate - 1 + (bisDifference / letztesVolleMonatDifference);
            }

            return relativeMonths;
        }

        private bool IsLastDayOfMonth(DateTime von, DateTime bis)
        {
            var vonLastDay = DateTime.DaysInMonth(von.Year, von.Month);
            var bisLastDay = DateTime.DaysInMonth(bis.Year, bis.Month);

            return von.Day == vonLastDay && bis.Day == bisLastDay;
        }

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            PersonalmonatslisteSaldenQuery.SetStartEndeDates(startDate, endDate);
        }
    }
}
