/*
 * Grid view model for vehicle usage that turns pivot drill-down rows into day counts. GetDays
 * reads a row's Tage value. GetWorkDays counts the weekdays of the row's month and year that are
 * not configured holidays. GetPercent relates the two totals. A missing or non-int value counts as
 * zero.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.ViewModels
{
    public class KfzEinsatzViewModel : GridViewModel
    {
        private readonly IGEObüroEinstellungen einstellungen;

        public KfzEinsatzViewModel(IDefaultController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, IFirmaSelection firma, IGBZugriffsrecht zugriffsrecht,
            IGEObüroEinstellungen einstellungen, IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, firma)
        {
            this.einstellungen = einstellungen;
        }

        private int? GetMonth(IDrillDownData row)
        {
            object monat = row["pivotGridFieldMonat"];
            if (monat is int)
            {
                return (int)monat;
            }
            return null;
        }
        private int? GetYear(IDrillDownData row)
        {
            object jahr = row["pivotGridFieldJahr"];
            if (jahr is int)
            {
                return (int)jahr;
            }
            return null;
        }
        public int GetWorkDays(IDrillDownData row)
        {
            int? monat = GetMonth(row);
            if (monat != null)
            {
                int? jahr = GetYear(row);
                if (jahr != null)
                    return GetWorkdayCount(monat.Value, jahr.Value);
            }
            return 0;
        }
        public int GetDays(IDrillDownData row)
        {
            object tage = row["Tage"];
            if (tage is int)
            {
                return (int)tage;
            }
            return 0;
        }

        /// <summary>
        /// Visits every day of the month and counts those that are neither Saturday nor Sunday nor
        /// in einstellungen.Feiertage. For example, a 31-day month starting on a Monday gives 23
        /// weekdays before holidays are removed. A month outside 1 to 12 makes DateTime.DaysInMonth
        /// throw.
        /// </summary>
        private int GetWorkdayCount(int month, int year)
        {
            int arbeitstage = 0;
            int daysInMonth = DateTime.DaysInMonth(year, month);
            for (int i = 1; i <= daysInMonth; i++)
            {
                var tag = new DateTime(year, month, i);
                var amWochenende = IsAmWochenende(tag);
                if (!amWochenende && !Feiertag.IsDatumFeiertag(einstellungen.Feiertage, tag))
                {
                    arbeitstage++;
                }
            }
            return arbeitstage;
        }

        private bool IsAmWochenende(DateTime tag)
        {
            return tag.DayOfWeek == DayOfWeek.Saturday || tag.DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>
        /// Returns anzahl as a percentage of arbeitstage, rounded to two places. For example, (20,
        /// 15) gives 75. Zero workdays give 0 instead of dividing by zero.
        /// </summary>
        public double GetPercent(int arbeitstage, int anzahl)
        {
            if (arbeitstage == 0)
                return 0;
            return Math.Round((100 * (double)anzahl) / arbeitstage, 2);
        }
    }
}
