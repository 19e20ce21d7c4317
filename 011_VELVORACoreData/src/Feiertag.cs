using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// A holiday of the settings: a statutory one given by its name, whose date follows from the
    /// year (Easter for the movable ones), or a free day (Frei) with a fixed date.
    /// </summary>
    public class Feiertag : IFeiertag
    {
        public DateTime Datum { get; set; }
        public bool Frei { get; set; }
        public string Name { get; set; }

        /// <summary>For the settings' XML serializer.</summary>
        public Feiertag()
        {
        }

        public Feiertag(string name)
        {
            Name = name;
            Datum = GetFeiertagsdatumByName(name, DateTime.Today.Year);
        }

        public Feiertag(string name, DateTime datum, bool frei)
        {
            Name = name;
            Datum = datum;
            Frei = frei;
        }

        /// <summary>
        /// Date of the named holiday in the year; DateTime.MinValue for a name it does not know.
        /// </summary>
        public static DateTime GetFeiertagsdatumByName(string name, int year)
        {
            switch (name)
            {
                case "Neujahr": return new DateTime(year, 1, 1);
                case "Rosenmontag": return Ostersonntag(year).AddDays(-48);
                case "Karfreitag": return Ostersonntag(year).AddDays(-2);
                case "Ostersonntag": return Ostersonntag(year);
                case "Ostermontag": return Ostersonntag(year).AddDays(1);
                case "Tag der Arbeit": return new DateTime(year, 5, 1);
                case "Christi Himmelfahrt": return Ostersonntag(year).AddDays(39);
                case "Pfingstsonntag": return Ostersonntag(year).AddDays(49);
                case "Pfingstmontag": return Ostersonntag(year).AddDays(50);
                case "Fronleichnam": return Ostersonntag(year).AddDays(60);
                case "Tag der deutschen Einheit": return new DateTime(year, 10, 3);
                case "Buß- und Bettag":
                    // The Wednesday before 23 November.
                    var bettag = new DateTime(year, 11, 22);
                    return bettag.AddDays(-(((int)bettag.DayOfWeek - (int)DayOfWeek.Wednesday + 7) % 7));
                case "1. Weihnachtstag": return new DateTime(year, 12, 25);
                case "2. Weihnachtstag": return new DateTime(year, 12, 26);
                default: return DateTime.MinValue;
            }
        }

        /// <summary>
        /// True when one of the holidays falls on the day of datum: a free day on its date, a named
        /// holiday on its date in datum's year.
        /// </summary>
        public static bool IsDatumFeiertag(IFeiertag[] feiertage, DateTime datum)
        {
            return feiertage != null && feiertage.Any(feiertag => DatumIn(feiertag, datum.Year) == datum.Date);
        }

        /// <summary>
        /// The holiday dates from von to bis (both days included), in order.
        /// </summary>
        public static DateTime[] Feiertage(IFeiertag[] feiertage, DateTime von, DateTime bis)
        {
            var tage = new List<DateTime>();
            for (var tag = von.Date; tag <= bis.Date; tag = tag.AddDays(1))
            {
                if (IsDatumFeiertag(feiertage, tag)) tage.Add(tag);
            }
            return tage.ToArray();
        }

        private static DateTime DatumIn(IFeiertag feiertag, int year)
        {
            return feiertag.Frei ? feiertag.Datum.Date : GetFeiertagsdatumByName(feiertag.Name, year);
        }

        /// <summary>
        /// Easter Sunday of the Gregorian calendar (Gauss's rule in the form of Meeus/Jones/Butcher).
        /// </summary>
        private static DateTime Ostersonntag(int year)
        {
            int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4;
            int f = (b + 8) / 25, g = (b - f + 1) / 3, h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
            int month = (h + l - 7 * m + 114) / 31, day = (h + l - 7 * m + 114) % 31 + 1;
            return new DateTime(year, month, day);
        }
    }
}
