namespace VELVORA.Zeiterfassung
{
	using System;
    using System.Data;
	using System.Data.OleDb;
    using VELVORA.Core.Data;
    using VELVORA.GEObüro.Data.OleDb;
    using VELVORA.GEObüro.ML;

	/// <summary>
	/// Zusammenfassung für ZeiterfassungÜbersicht
	/// </summary>
	public class Info
	{
		public readonly string Name;

		// aktuelle Ist-Werte
		public float IstStundenTag = 0;
		public float IstStundenMonat = 0;
		public float IstStundenMonatBisHeute = 0;

        // aktuelle soll-Werte
		public float SollStundenTag = 0;
		public float SollStundenMonat = 0;
		public float SollStundenMonatBisHeute = 0;

		// aktuelle Rest-Werte
		public float RestStundenTag = 0;
		public float RestStundenMonat = 0;
		public float RestStundenMonatBisHeute = 0;

		/// <summary>
		/// Loads the employee's target and break hours per weekday and this month's clock entries,
		/// then derives the remainders as actual minus target, so a positive value means hours
		/// above target.
		/// </summary>
		public Info( int mitarbeiterID)
		{
            // Auslesen der Soll-Arbeitszeit des Mitarbeiters
            string sql =
            string.Format(
            @"
select
SollStd_Mo, 
SollStd_Di, 
SollStd_Mi, 
SollStd_Do, 
SollStd_Fr, 
SollStd_Sa, 
SollStd_So, 
Pausen_Mo,
Pausen_Di,
Pausen_Mi,
Pausen_Do,
Pausen_Fr,
Pausen_So,
Pausen_Sa
from gbmitarbeiter 
where gbmitarbeiter.id = {0}",
            mitarbeiterID);

            // Zeiterfassungsdaten aus der DB lesen
            DataTable arbeitszeitenTable = new DataTable();
            // The ID is an int, so the formatted query only ever receives digits.
            using (var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(arbeitszeitenTable);
            }

            // Soll-Daten berechnen
            setSollStunden(arbeitszeitenTable);

            // Ist-Daten berechnen
            setIstStunden(arbeitszeitenTable, mitarbeiterID);

			// Rest-Werte berechnen
			RestStundenTag = IstStundenTag - SollStundenTag;
			RestStundenMonat = IstStundenMonat - SollStundenMonat;
			RestStundenMonatBisHeute = IstStundenMonatBisHeute - SollStundenMonatBisHeute;
		}

        private void setSollStunden(DataTable arbeitszeitenTable)
        {
            // Tagessoll-Zeit
            DateTime heute = DateTime.Today;
            // The day's target comes from the weekday column of the employee row; with no row it
            // is 0.
            SollStundenTag = getSollStunden(arbeitszeitenTable, heute);

            // Monatssoll-Zeit
            DateTime _date = new DateTime(heute.Year, heute.Month, 1);
            int monat = _date.Month;
            SollStundenMonat = 0;
            // Visits every day of the current month and stops once AddDays crosses into the next
            // month, e.g. 29 passes for February 2024. The partial sum is captured on reaching
            // today, so it includes today.
            for (; monat == _date.Month; _date = _date.AddDays(1))
            {
                SollStundenMonat += getSollStunden(arbeitszeitenTable, _date);
                if (_date == heute)
                    SollStundenMonatBisHeute = SollStundenMonat;
            }
        }

        private float getFloatValue(DataRow row, string columnName)
        {
            object val = row[columnName];
            // A DBNull in a target or break column counts as 0 hours.
            if ((val == null) || (val is DBNull))
                val = 0d;
            return (float)Convert.ToDouble(val);
        }

        private string getTag(DateTime date)
        {
            string tag = "";
            // The returned text becomes the column suffix ("SollStd_" + tag), so a translation
            // must still match the column names or the lookup fails.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    tag = ml.ml_string(1705, "MO");
                    break;

                case DayOfWeek.Tuesday:
                    tag = ml.ml_string(1706, "DI");
                    break;

                case DayOfWeek.Wednesday:
                    tag = ml.ml_string(1707, "MI");
                    break;

                case DayOfWeek.Thursday:
                    tag = ml.ml_string(1708, "DO");
                    break;

                case DayOfWeek.Friday:
                    tag = ml.ml_string(1710, "FR");
                    break;

                case DayOfWeek.Saturday:
                    tag = ml.ml_string(1711, "SA");
                    break;

                case DayOfWeek.Sunday:
                    tag = ml.ml_string(1712, "SO");
                    break;
            }
            return tag;
        }

        /// <summary>
		/// Liest die Sollarbeitszeit des Mitarbeiters für den angegebenen Tag
		/// </summary>
        /// <param name="arbeitszeitenTable">Tabelle mit den Sollarbeitszeiten des Mitarbeiters</param>
        /// <param name="date"></param>
        /// <returns></returns>
        private float getSollStunden(DataTable arbeitszeitenTable, DateTime date)
        {
            // The table holds one row per employee, so the first row is used whatever the date.
            DataRow dateRow = getDayRow(date, arbeitszeitenTable);

            float sollStd = 0;
            if (dateRow != null)
            {
                string tag = getTag(date);
                sollStd = getFloatValue(dateRow, "SollStd_" + tag);
            }
            return sollStd;
        }

        private float getPausenStunden(DataTable arbeitszeitenTable, DateTime date)
        {
            DataRow dateRow = getDayRow(date, arbeitszeitenTable);

            float pausenStd = 0;
            if (dateRow != null)
            {
                string tag = getTag(date);
                pausenStd = getFloatValue(dateRow, "Pausen_" + tag);
            }
            return pausenStd;
        }

        /// <summary>
        /// Liest die aktuellen Zeiterfassungsbuchungen eines Mitarbeiters und ermittelt daraus die aktuellen Ist-Zeiten
        /// </summary>
        /// <param name="mitarbeiterID">Mitarbeiter, für den die Ist-Zeiten ermittelt werden sollen</param>
        private void setIstStunden(DataTable arbeitszeitenTable, int mitarbeiterID)
        {
            string sql =
            "select * from GBStechuhr where #mitarbeiter=" + mitarbeiterID.ToString() +
            "and datepart(yy, Uhrzeit) = datepart(yy, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) and datepart(mm, Uhrzeit) = datepart(mm, CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) " +
            " order by Uhrzeit;";

            // Zeiterfassungsdaten aus der DB lesen
            DataTable table = new DataTable();
            using (var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(table);
            }

            // Tabelle nach Arbeitszeit durchsuchen
            STATUS status = STATUS.Abwesend;
            DateTime jetzt = DateTime.Today;
            DateTime lastOn = DateTime.MinValue; // last time the user was on
            float arbeitszeitTag = 0;	// aktuelle Arbeitszeit des Tages
            float arbeitszeitMonat = 0;	// aktuelle Arbeitszeit des Monats
            IstStundenMonatBisHeute = 0;

            // Entries arrive ordered by Uhrzeit. Only an Abwesend→Anwesend or Anwesend→Abwesend
            // change counts, so a repeated Anwesend keeps the first start time. Busy entries
            // neither start nor end a span. A span that is still open adds nothing.
            foreach (DataRow row in table.Rows)
            {
                STATUS _status = (STATUS)row["Status"];

                if ((_status == STATUS.Anwesend) && (status == STATUS.Abwesend))
                {
                    lastOn = (DateTime)row["Uhrzeit"];
                    status = _status;
                }
                else if ((_status == STATUS.Abwesend) && (status == STATUS.Anwesend))
                {
                    DateTime lastOff = (DateTime)row["Uhrzeit"];
                    // Arbeitszeit bis zum nächsten STATUS_AUS bzw. jetzt
                    float diff = (float)lastOff.Subtract(lastOn).TotalHours;

                    // result überall um die Pausenzeit des Mitarbeiters reduzieren.
                    arbeitszeitMonat += diff - getPausenStunden(arbeitszeitenTable, lastOff);

                    // zuzüglich der bis jetzt eingestempelten Zeit des Tages
                    if ((lastOn.Day == jetzt.Day) && (lastOn.Month == jetzt.Month) && (lastOn.Year == jetzt.Year))
                        arbeitszeitTag += diff;

                    status = _status;

                    // zuzüglich der bis jetzt eingestempelten Zeit des Monats
                    if (jetzt >= lastOn)
                        IstStundenMonatBisHeute = arbeitszeitMonat;
                }
            }

            // Pausenzeiten des Tages ermitteln
            DateTime tag = DateTime.Today;
            tag = new DateTime(tag.Year, tag.Month, tag.Day);
            // The loop starts at today, so it runs once: today's break is always subtracted, even
            // with no entries, and IstStundenTag can be negative, e.g. -0.5.
            do
            {
                // so oft der Tag um einen Tag hochzählen, wie die Anwesenheit gleich der Pause ist.
                // Wenn der erste Tag keine Pause ist, wird trotzdem die Tagespause vom ersten Tag abgezogen!
                // D.h. wenn ein Mitarbeiter in ["Mehrtagesschicht" am Nachmittag" anfängt, dann wird wengistens die Pause
                // vom ersten Tag abgezogen.
                arbeitszeitTag -= getPausenStunden(arbeitszeitenTable, tag);
                tag = tag.AddDays(1);
            } while (tag < DateTime.Today);

            // Ist Stunden aktualisieren
            IstStundenTag = arbeitszeitTag;
            IstStundenMonat = arbeitszeitMonat;
        }

        private DataRow getDayRow(DateTime date, DataTable table)
        {
            return (table.Rows.Count > 0) ? table.Rows[0] : null;
        }
	}
}
