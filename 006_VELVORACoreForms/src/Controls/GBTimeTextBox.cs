using System;
using System.Globalization;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box for a time of day, held as a float whose hundredths are the minutes: 7.30 is
    /// half past seven.
    /// </summary>
    public class GBTimeTextBox : GBTextBox
    {
        public GBTimeTextBox()
            : base("VELVORA.Time", 8)
        {
        }

        public GBTimeTextBox(string name)
            : base(name, "VELVORA.Time", 8)
        {
        }

        /// <summary>
        /// The entered time as hours.minutes, e.g. 7.30; 0 when the box is empty. Setting it shows
        /// the time.
        /// </summary>
        public float Value
        {
            get => Text is float time ? time : 0;
            set => Text = value;
        }

        /// <summary>
        /// The entered time on today's date; midnight when the box is empty.
        /// </summary>
        public DateTime DateTime => Text is float time ? TimeConverter.ToDateTime(DateTime.Today, time) : DateTime.Today;

        /// <summary>
        /// The hours and the minutes of the entered time; 0 when the box is empty.
        /// </summary>
        public int Stunde => Text is float time ? ConvertFloat2Stunden(time) : 0;

        public int Minute => Text is float time ? ConvertFloat2Minuten(time) : 0;

        public static int ConvertFloat2Stunden(float kommaZeit) => TimeConverter.ConvertFloat2Stunden(kommaZeit);

        public static int ConvertFloat2Minuten(float kommaZeit) => TimeConverter.ConvertFloat2Minuten(kommaZeit);

        /// <summary>
        /// The time as text, e.g. 7.30 as "7:30".
        /// </summary>
        public static string formatTextToTime(float kommaZeit)
        {
            return ConvertFloat2Stunden(kommaZeit) + CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator + ConvertFloat2Minuten(kommaZeit).ToString("00");
        }

        public static object formatTextToTime(object kommaZeit)
        {
            return kommaZeit is float time ? formatTextToTime(time) : kommaZeit;
        }
    }
}
