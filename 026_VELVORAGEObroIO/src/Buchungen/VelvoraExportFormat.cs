/*
 * Writes one tab-separated line per booking. The fields are the invariant-culture amount, the date
 * as dd.MM.yy, the document number, both accounts, the VAT rate, a constant 0, and a quoted field
 * holding an 8-character invoice number, an optional "STORNO " and the text.
 */
using System.Globalization;
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class VelvoraExportFormat : DefaultBuchungsExportFormat
    {
        public VelvoraExportFormat(IBuchungsExportParameter parameter) : base(parameter)
        {
        }

        protected override string ToString(IBuchung buchung, bool bruttoBuchungen)
        {
            base.ToString(buchung, bruttoBuchungen);

            char delimiter = '\t';

            // Cancellations are written with the sign reversed, so -100 becomes "100.00".
            var buchungsBetrag = buchung.IsStorno ? -buchung.Betrag : buchung.Betrag;

            StringBuilder builder = new StringBuilder();

            builder.Append(buchungsBetrag.ToString("f", CultureInfo.InvariantCulture));
            builder.Append(delimiter);
            builder.Append(buchung.Datum.ToString("dd.MM.yy"));
            builder.Append(delimiter);
            // An empty or "0" document number is written as an empty quoted string.
            builder.Append(string.IsNullOrEmpty(buchung.Belegnr) || string.Compare(buchung.Belegnr, "0") == 0 ? "\"\"" : buchung.Belegnr);
            builder.Append(delimiter);
            builder.Append(buchung.Konto);
            builder.Append(delimiter);
            builder.Append(buchung.Gegenkonto);
            builder.Append(delimiter);
            // VAT is written as empty quotes for gross GB bookings and for negative rates.
            builder.Append((buchung.IsGBBuchung && bruttoBuchungen) || buchung.UstSatz < 0 ? "\"\"" : buchung.UstSatz.ToString());
            builder.Append(delimiter);
            builder.Append('0');
            builder.Append(delimiter);
            string rechnr = buchung.Rechnungsnr;
            if (rechnr.StartsWith("-"))
            {
                rechnr = rechnr.Substring(1);
            }
            // Padding and then cutting gives exactly 8 characters. "-123" becomes "123" followed
            // by five spaces, and "123456789" becomes "12345678".
            rechnr += new string(' ', 8);
            builder.AppendFormat("\"{0}", rechnr.Substring(0, 8));

            if (buchung.IsStorno)
            {
                builder.Append("STORNO ");
            }

            builder.Append(buchung.Text);
            builder.Append('"');
            return builder.ToString();
        }
    }
}
