using System;
using System.Globalization;


namespace VELVORA.Core
{
    public class TimeConverter
    {
        /// <summary>
        /// Konvertiert einen Wert (Zeit) aus dem float in die Stunden
        /// </summary>
        public static int ConvertFloat2Stunden(float kommaZeit)
        {
            // Truncates toward zero: 7.75 gives 7.
            return (int)kommaZeit;
        }

        /// <summary>
        /// Konvertiert einen float-Wert in die Minuten
        /// </summary>
        public static int ConvertFloat2Minuten(float kommaZeit)
        {
            // The two digits after the decimal separator are taken as minutes, not as a fraction
            // of an hour: 7.30 gives 30, 7.5 gives 50.
            string zeit = kommaZeit.ToString("N2");
            return Convert.ToInt32(zeit.Substring(zeit.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)+1));
        }

        /// <summary>
        /// Konvertiert die Zeit im float-Format in ein DateTime
        /// </summary>
        public static DateTime ToDateTime(DateTime date, float zeit)
        {            
            // DateTime has no hour 24, so 24 becomes 23:59. Other values need 00 to 59 after the
            // separator, or the DateTime constructor throws.
            if (zeit == 24) zeit = 23.59f;

            int stunden = ConvertFloat2Stunden(zeit);
            int minuten = ConvertFloat2Minuten(zeit);

            return new DateTime(date.Year, date.Month, date.Day, stunden, minuten, 0);
        }

        public static DateTime ToDateTime(DateTime date, TimeSpan time)
        {
            // The days part of time is dropped: 1.02:30 yields 02:30 on date.
            return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds,
                time.Milliseconds);
        }
    }
}
