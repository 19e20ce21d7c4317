/*
 * Writes one tab-separated line per booking. The line starts with "L", then the date, invoice
 * number, four-digit accounts, the document number in parentheses plus text cut to 35 characters,
 * the amount, VAT, an empty column and "EUR ".
 */
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class EuroFibuExportFormat : DefaultBuchungsExportFormat
    {
        public EuroFibuExportFormat(IBuchungsExportParameter parameter) : base(parameter)
        {
        }

        protected override string ToString(IBuchung buchung, bool bruttoBuchungen)
        {
            base.ToString(buchung, bruttoBuchungen);

            char delimiter = '\t';

            StringBuilder builder = new StringBuilder();

            builder.Append("L");
            builder.Append(delimiter);
            builder.Append(buchung.Datum.ToString("dd.MM.yyyy"));
            builder.Append(delimiter);
            builder.Append(buchung.Rechnungsnr);
            builder.Append(delimiter);
            // "0000" pads to at least four digits, so 12 becomes "0012" and longer numbers stay as
            // they are.
            builder.Append(buchung.Konto.ToString("0000"));
            builder.Append(delimiter);
            builder.Append(buchung.Gegenkonto.ToString("0000"));
            builder.Append(delimiter);
            string adress = buchung.Text;

            // evtl. SEPA Code in Adresse etc. überlappen oder abschneiden
            if (adress != null && adress.Length > 35)
            {
                adress = adress.Substring(0, 35);
            }

            builder.Append("(" + buchung.Belegnr + ")" + adress);
            builder.Append(delimiter);
            // "f" without a culture uses the current culture's decimal separator.
            builder.Append(buchung.Betrag.ToString("f"));
            builder.Append(delimiter);
            // A negative VAT rate leaves the field empty.
            if (buchung.UstSatz >= 0)
                builder.Append(buchung.UstSatz.ToString("N2"));
            builder.Append(delimiter);
            // The second delimiter leaves an empty column before the currency.
            builder.Append(delimiter);
            builder.Append("EUR ");

            return builder.ToString();
        }
    }
}
