using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Data.ERechnung
{
    /// <summary>
    /// Holds document totals as already computed by the caller; nothing here checks that they add
    /// up.
    /// </summary>
    public class XRechnungSummen : IXRechnungSummen
    {
        /// <summary>
        /// Die Summe aller Positionen der Rechnung
        /// </summary>
        public decimal SummeNetto { get; set; }

        /// <summary>
        /// Der Betrag, welcher im Rahmen des Zahlungsvorgangs zusätzlich zum Zahlbetrag erhoben wird. Meist nur für Kartenzahlung
        /// </summary>
        public decimal SummeDokumentenAbgaben { get; set; }

        /// <summary>
        /// Die Summe aller Nachlässe der Rechnung
        /// </summary>
        public decimal SummeNettoNachlässe { get; set; }

        /// <summary>
        /// Der Betrag, der tatsächlich bezahlt werden muss (Netto.gemittelt)
        /// </summary>
        public decimal SummeUstBasis { get; set; }

        /// <summary>
        /// Die Summe des UST Anteils des Zahlbetrag für das Dokument (Netto * UST Satz)
        /// </summary>
        public decimal SummeUst { get; set; }

        public decimal SummeRechnungGesamt { get; set; }

        /// <summary>
        /// Der Betrag der für diese Rechnung bereits gezahlt worden ist
        /// <para>Bei Optionsrechnungen ist dies die Differenz zu einer vorherigen Option</para>
        /// </summary>
        public decimal BetragBereitsGezahlt { get; set; }

        /// <summary>
        /// Der Betrag, der noch für dieses Dokument fällig ist (Slbstbehalt + Nachlass - (BereitsZahlung))
        /// </summary>
        public decimal BetragAusstehend { get; set; }

        /// <summary>
        /// Arguments are assigned in parameter order, so swapping two decimals at a call site
        /// compiles but mixes up the totals.
        /// </summary>
        public XRechnungSummen(decimal summeNetto, decimal summeDokumentenAbgaben, decimal summeNettoNachlässe, decimal summeUstBasis, decimal summeUst, decimal summeRechnungGesamt, decimal betragBereitsGezahlt, decimal betragAusstehend)
        {
            SummeNetto = summeNetto;
            SummeDokumentenAbgaben = summeDokumentenAbgaben;
            SummeNettoNachlässe = summeNettoNachlässe;
            SummeUstBasis = summeUstBasis;
            SummeUst = summeUst;
            SummeRechnungGesamt = summeRechnungGesamt;
            BetragBereitsGezahlt = betragBereitsGezahlt;
            BetragAusstehend = betragAusstehend;
        }
    }
}
