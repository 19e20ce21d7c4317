/*
 * Multiplies the rounded percentage amount by Anzahl without rounding again, e.g. Anzahl 3 and
 * 12.50 give 37.50.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class ProzentBerechnungMitAnzahl : ProzentBerechnung
    {
        protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)        
        {
            return (decimal)this.Anzahl * base.getBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
        }        
    }
}
