/*
 * Classifies an invoice as a cancellation when its number is negative or a cancelled-invoice
 * number is given. Without that number, the cancelled number is the negated invoice number, e.g.
 * -1234 gives 1234.
 */
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO
{
    public class RechnungsStorno
    {
        public bool IsStorniert { get; private set; }
        public long RechnungsNummer { get; private set; }
        public long? StornierteRechnungsNr { get; private set; }

        public RechnungsStorno(long rechnungsNummer, long? stornierteRechnungsNr)
        {
            // Must be set before IsStornierung runs, because IsStornierung reads it.
            RechnungsNummer = rechnungsNummer;
            IsStorniert = IsStornierung(stornierteRechnungsNr);
            if (IsStorniert)
                StornierteRechnungsNr = stornierteRechnungsNr ?? -rechnungsNummer;
        }

        private bool IsStornierung(long? stornierteRechnungsNr)
        {
            return RechnungsNummer < 0 || stornierteRechnungsNr.HasValue;
        }
    }
}
