/*
 * Determines whether an invoice number denotes a cancellation and which invoice it cancels.
 */
namespace VELVORA.GEObüro.IO
{
    public class RechnungsStorno
    {
        public bool IsStorniert { get; private set; }

        public long RechnungsNummer { get; private set; }

        public long? StornierteRechnungsNr { get; private set; }

        /// <summary>
        /// A negative number or a given cancelled number marks a cancellation; without the latter
        /// the cancelled number is the negated invoice number, so -1234 yields 1234. A positive
        /// number with null stays uncancelled, and StornierteRechnungsNr stays null.
        /// </summary>
        public RechnungsStorno(long rechnungsNummer, long? stornierteRechnungsNr)
        {
            RechnungsNummer = rechnungsNummer;
            IsStorniert = IsStornierung(stornierteRechnungsNr);
            if (IsStorniert)
            {
                StornierteRechnungsNr = stornierteRechnungsNr ?? -rechnungsNummer;
            }
        }

        private bool IsStornierung(long? stornierteRechnungsNr) => RechnungsNummer < 0 || stornierteRechnungsNr.HasValue;
    }
}
