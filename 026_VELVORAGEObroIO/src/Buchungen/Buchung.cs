/*
 * Holds one booking read from a database row by column position: amounts, accounts, tax rate,
 * dates and, for rows from wider tables, extra invoice data. The constructor derives the gross
 * amount from the net amount and the tax rate, and for those wider rows it resolves cancellation
 * data through RechnungsStorno. Swap turns a booking into its counter-booking, and CompareTo sorts
 * bookings by account, date, invoice number and amount. The static konten list is shared by every
 * instance, and BuchungExport.Export resets it to null at the end of each export.
 */
using System;
using System.Collections;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class Buchung : IComparable, IBuchung
    {
        internal static SortedList konten;
        private readonly DateTime? leistungsdatum;
        public int Konto { get; set; } = -1;

        public int Gegenkonto { get; set; }

        public decimal Betrag { get; set; }

        public decimal Brutto { get; set; }

        public DateTime Datum { get; set; }

        public string Belegnr { get; set; }

        public float UstSatz { get; set; } = -1;

        public bool LeistungsdatumAusgeben { get; set; } = true;

        public int? Eingangsrechnung { get; }

        public string Text { get; set; }

        public string Name1 { get; }

        public BuchungsArt Buchungsart { get; set; }

        public int RechnungsId { get; } = -1;

        public string Buchungszeichen { get; } = string.Empty;

        public bool Buchen { get; }

        public bool IsGBBuchung { get; }

        public int? Kostenstelle { get; }

        public string Rechnungsnr { get; }

        public DateTime? Leistungsdatum => leistungsdatum;

        public long? StornierteRechnungsNummer { get; }

        public bool IsStorno { get; }

        /// <summary>
        /// Setzt BU-Schlüssel in Datev-Export
        /// </summary>
        /// <remarks>
        /// Ermittelt sich aus BuSchlüsselAusgebenAktiv() und BuSchlüsselAusgebenGegenKonto
        /// </remarks>
        public bool BuSchlüsselAusgeben { get; set; }

        /// <summary>
        /// Gibt BU-Schlüssel für Gegenkonto aus.
        /// Diese Einstellung wird für Datev gebraucht.
        /// </summary>
        public bool BuSchlüsselAusgebenGegenKonto { get; set; }

        public bool NichtAnDatevÜbergeben { get; set; }

        public bool IsSwapped { get; private set; }

        /// <summary>
        /// Reads the row by position, not by column name. Indexes up to 13 are read for every row,
        /// so the table needs at least 14 columns. A table with more than 14 columns is taken as a
        /// GB booking and must also provide indexes 15 to 24. A null account throws unless
        /// verifyDebitorenKonto is false, in which case Konto stays -1.
        /// </summary>
        public Buchung(DataRow r, bool verifyDebitorenKonto = true)
        {
            // Math.Round on decimal rounds half to even by default, so 10.005 becomes 10.00 and
            // 10.015 becomes 10.02, unlike the away-from-zero rounding of the tax below.
            Betrag = Math.Round((decimal)r[0], 2);
            Datum = (DateTime)r[1];
            if (!r.IsNull(2))
            {
                Belegnr = r[2].ToString();
            }
            if (r.IsNull(3))
            {
                Konto = -1;
                if (verifyDebitorenKonto)
                {
                    throw new ApplicationException(string.Format(RM.T("Rechnung {0}: kein Debitorenkonto zugewiesen", 1495), r[6].ToString().Trim()));
                }
            }
            else
            {
                Konto = (int)r[3];
            }
            Gegenkonto = (int)r[4];
            if (!r.IsNull(5))
            {
                UstSatz = (float)r[5];
            }

            if (!r.IsNull(7))
            {
                Text = r[7].ToString();
            }
            Brutto = Betrag;
            // Example: Betrag 100.05 at UstSatz 19 gives tax 19.0095, rounded to 19.01, so Brutto
            // is 119.06; a rate of zero or the default -1 leaves Brutto equal to Betrag.
            if (UstSatz > 0)
            {
                Brutto += Math.Round((decimal)UstSatz * Betrag / 100, 2, MidpointRounding.AwayFromZero);
            }

            Kostenstelle = r[8] as int?;

            if (!r.IsNull(9))
            {
                Eingangsrechnung = r[9] as int?;
            }

            if (r.Table.Columns.Count > 14)
            {
                IsGBBuchung = true;
                if (!r.IsNull(15))
                {
                    Name1 = r[15].ToString();
                }

                Buchungsart = (BuchungsArt)r[17];
                Buchen = (bool)r[18];
                RechnungsId = (int)r[19];
                Buchungszeichen = r[20].ToString();
                NichtAnDatevÜbergeben = (bool)r[24];
            }

            Rechnungsnr = r[6].ToString().Trim();
            StornierteRechnungsNummer = r[10] as long?;
            BuSchlüsselAusgeben = (bool)r[12];
            BuSchlüsselAusgebenGegenKonto = (bool)r[11];

            // A DBNull value turns into an empty string and so into a null date; any other text is
            // parsed with the current culture's date format and throws if it does not match.
            var leistungsdatumString = r[13]?.ToString();
            if (string.IsNullOrEmpty(leistungsdatumString))
            {
                leistungsdatum = null;
            }
            else
            {
                leistungsdatum = DateTime.Parse(leistungsdatumString);
            }

            // Rechnungsnr must be numeric here, since Convert.ToInt64 throws otherwise; for non-GB
            // rows IsStorno stays false and the raw column 10 value is kept.
            if (IsGBBuchung)
            {
                var rechnungsStorno = new RechnungsStorno(Convert.ToInt64(Rechnungsnr), StornierteRechnungsNummer);
                StornierteRechnungsNummer = rechnungsStorno.StornierteRechnungsNr;
                IsStorno = rechnungsStorno.IsStorniert;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, and all of them are value types or strings, so the
        /// copy can be swapped or changed without touching the original.
        /// </summary>
        public IBuchung Copy()
        {
            return (Buchung)MemberwiseClone();
        }

        /// <summary>
        /// Example: Konto 10000, Gegenkonto 8400 and Betrag 100 become Konto 8400, Gegenkonto 10000
        /// and Betrag -100; a second call restores the original, and IsSwapped records which state
        /// the booking is in.
        /// </summary>
        public void Swap()
        {
            Betrag = -Betrag;
            Brutto = -Brutto;

            int k = Konto;
            Konto = Gegenkonto;
            Gegenkonto = k;

            IsSwapped = !IsSwapped;
        }

        /// <summary>
        /// Orders by Konto ascending, then Datum ascending, then Rechnungsnr by culture-sensitive
        /// string comparison, then Betrag descending, so among otherwise equal bookings 200 comes
        /// before 50. The argument must be a Buchung or the cast fails.
        /// </summary>
        public int CompareTo(object obj)
        {
            var b = (Buchung)obj;

            if (Konto != b.Konto)
            {
                return Konto - b.Konto;
            }

            if (Datum < b.Datum)
            {
                return -1;
            }
            if (Datum > b.Datum)
            {
                return 1;
            }

            var c = string.Compare(Rechnungsnr, b.Rechnungsnr);
            if (c != 0)
            {
                return c;
            }

            if (Betrag < b.Betrag)
            {
                return 1;
            }
            if (Betrag > b.Betrag)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Ermittelung ob die Buchungen einen BU-Schlüssel benötigt
        /// </summary>
        /// <returns>true, wenn ein BU-Schlüssel benötigt wird</returns>
        /// <remarks>
        /// Es wird kontrolliert, ob im Mandanten überhaupt ein BU-Schlüssel
        /// erzeugt werden soll und ob die Gegenbuchung einen Schlüssel benötigt.
        /// </remarks>
        public bool BuSchlüsselAusgebenAktiv()
        {
            return BuSchlüsselAusgebenGegenKonto && BuSchlüsselAusgeben;
        }
    }
}
