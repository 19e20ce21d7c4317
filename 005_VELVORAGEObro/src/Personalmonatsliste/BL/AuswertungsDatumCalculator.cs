/*
 * Derives the last day of a one-month evaluation period from its start date.
 * GetAusgewertetBisDatum takes that end from GetLetztenTagDesAuswertungszeitraums and cuts it to
 * today while the period is still running.
 */
using System;

namespace VELVORA.GEObüro.Personalmonatsliste.BL
{
    internal class AuswertungsDatumCalculator
    {
        public static DateTime GetAusgewertetBisDatum(DateTime standVomDate)
        {
            DateTime lastDateOfZeitraum = GetLetztenTagDesAuswertungszeitraums(standVomDate);

            // A period that began before today but ends after it is cut to today; a period
            // starting today or later keeps its computed end.
            if (lastDateOfZeitraum > DateTime.Today && standVomDate < DateTime.Today)
                lastDateOfZeitraum = DateTime.Today;

            return lastDateOfZeitraum;
        }

        public static DateTime GetLetztenTagDesAuswertungszeitraums(DateTime startDate)
        {
            var plusmonat = startDate.AddMonths(1);
            var daysInNext = DateTime.DaysInMonth(plusmonat.Year, plusmonat.Month);
            var daysInStart = DateTime.DaysInMonth(startDate.Year, startDate.Month);
            DateTime lastDateOfZeitraum;
            var dayDiff = 0;

            if (daysInNext == daysInStart)
                lastDateOfZeitraum = new DateTime(plusmonat.Year, plusmonat.Month, startDate.Day);
            else
            {
                // A start day up to 3 days before month end is counted back from the next month's
                // end: the 29th of a 31-day month, followed by a 28-day month, gives the 26th. A
                // last day gives the last day.
                dayDiff = Math.Abs(daysInStart - startDate.Day);
                var isLastDayOfMonth = dayDiff == 0;

                if (dayDiff > 3)
                    dayDiff = 0;

                var selectetDay = isLastDayOfMonth || dayDiff > 0 ? daysInNext : startDate.Day;
                lastDateOfZeitraum = new DateTime(plusmonat.Year, plusmonat.Month, selectetDay);
            }

            lastDateOfZeitraum = lastDateOfZeitraum.AddDays(-dayDiff);
            return lastDateOfZeitraum;
        }
    }
}
