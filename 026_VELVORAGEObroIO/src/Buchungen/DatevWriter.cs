/*
 * Writes a DATEV booking batch. Before the first record it emits a header line, built from the
 * advisor and client numbers, the account length and the date range, followed by a line of column
 * names. After that it appends each record. vorlaufWritten ensures the header is written only once
 * per instance. The date range runs from the earliest qualifying booking date in the table to the
 * day before Bis, and both dates must fall in the same year.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DatevWriter
    {
        private readonly DateTime bis;
        private readonly IDatev datevParameter;
        private readonly bool isEinnahmenÜberschuss;
        private bool vorlaufWritten;
        /// <summary>
        /// Set by SetFirstBuchungsDatum while the header is built. It stays at DateTime.MaxValue
        /// when no row qualifies.
        /// </summary>
        private DateTime firstBuch;

        #region "Properties"

        private readonly Lazy<StreamWriter> writer;

        private StreamWriter Writer => writer.Value;

        #endregion

        #region "CConstructor to set attributes"

        public DatevWriter(Lazy<StreamWriter> writer, DateTime bis, bool isEinnahmenÜberschuss, IDatev datevParameter)
        {
            this.isEinnahmenÜberschuss = isEinnahmenÜberschuss;
            this.datevParameter = datevParameter;
            this.bis = bis;
            this.writer = writer;
        }

        /// <summary>
        /// Uses the configured SachkontennummernLänge or, without one, the length of the longest
        /// Kontonummer text in the table. For example, "1200" and "10000" give 5.
        /// </summary>
        private int GetKontoLänge(DataTable table)
        {
            return datevParameter.SachkontennummernLänge ??
                   Convert.ToInt32(table.AsEnumerable().Max(row => row["Kontonummer"]?.ToString().Length));
        }

        #endregion

        #region "Methods"

        /// <summary> Datev Vorlaufzeile </summary>
        /// <remarks>
        /// Gibt die von Datev vorgegebene Kopfzeile weiter
        /// </remarks>
        private string CreateDatevVorlauf(DataTable tab, bool isKontoauszugsExport)
        {
            SetFirstBuchungsDatum(tab, isKontoauszugsExport);
            // Runs after the earliest date is known because the year check compares it with Bis.
            // If no row qualified, firstBuch is still MaxValue and the year check throws.
            ValidateParameter();

            var beraterNummer = Convert.ToInt32(datevParameter.DatevBeraterNummer);
            var mandantenNummer = Convert.ToInt32(datevParameter.DatevMandantenNummer);

            // The header period ends the day before Bis because Bis is the exclusive upper bound.
            var kopf = new IO.SFibuExport.DatevHeader(beraterNummer, mandantenNummer, GetKontoLänge(tab), firstBuch, bis.AddDays(-1));

            return TypeDescriptor.GetConverter(kopf).ConvertToString(kopf);
        }

        private void ValidateParameter()
        {
            // For example, an earliest booking in December and a Bis falling in January of the
            // next year give different years, so the export is rejected.
            if (firstBuch.Year != bis.AddDays(-1).Year)
                throw new ApplicationException(RM.T("Datev-Export nur innerhalb eines Jahres! Stichtag zurücksetzen!", 48));

            if (datevParameter == null)
                throw new ApplicationException(RM.T("Datev-Einstellungen sind nicht angegeben", 49));

            if (string.IsNullOrEmpty(datevParameter.DatevMandantenNummer))
                throw new ApplicationException(string.Format(RM.T("Datev-Einstellung {0} fehlt", 50), "Mandantennummer"));

            if (string.IsNullOrEmpty(datevParameter.DatevBeraterNummer))
                throw new ApplicationException(string.Format(RM.T("Datev-Einstellung {0} fehlt", 50), "Beraternummer"));
        }

        private void SetFirstBuchungsDatum(DataTable tab, bool isKontoauszugsExport)
        {
            firstBuch = DateTime.MaxValue;
            foreach (DataRow row in tab.Rows)
            {
                // For Einnahmen-Überschuss bank-statement exports whose table has a #Buchungsart
                // column, only rows with Buchungsart -1 and buchen set to true count toward the
                // earliest date.
                if (isKontoauszugsExport && isEinnahmenÜberschuss && tab.Columns.Contains("#Buchungsart"))
                {
                    if (!(-1).Equals(row["#Buchungsart"]))
                        continue;

                    if (!((true).Equals(row["buchen"])))
                        continue;
                }

                if ((DateTime)row["Datum"] < firstBuch)
                {
                    firstBuch = (DateTime)row["Datum"];
                }
            }
        }

        /// <summary> DATEV WRITE </summary>
        public void Write(IBuchung b, string satz, DataTable tab, bool isKontoauszugsExport)
        {
            StringBuilder sb = new StringBuilder();

            // Only the table passed with the first booking is used to build the header.
            if (!this.vorlaufWritten)
            {
                // Datev-Vorlaufheader schreiben
                sb.AppendLine(CreateDatevVorlauf(tab, isKontoauszugsExport));
                this.vorlaufWritten = true;

                // A dummy record is built only so the repository returns the field order. The
                // field names are joined with semicolons into the column line.
                var fields = FieldDescriptionRepository
                    .GetFieldDescriptionQuery(new IO.SFibuExport.DatevBuchungsstapel(0, "0", "0", DateTime.Today));

                var fieldNames = string.Join(";", fields.Select(field => field.Item1.Name).ToArray());
                sb.AppendLine(fieldNames);
            }

            sb.AppendLine(satz);

            // The header, column line and record are written together in one call.
            Writer.Write(sb);
        }
    }
    #endregion
}
