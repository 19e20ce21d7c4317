/*
 * Makes tax-free (Umsatzsteuer.Frei) requests resolve to this calculation itself whenever
 * ExistMitarbeiterInnenStunden reports staff hours, both when checking the overview and when
 * picking the output calculation.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public abstract class MitarbeiterInnenBerechnung : KOBerechnung
    {
        protected abstract bool ExistMitarbeiterInnenStunden();

        protected override bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            if (umsatzsteuer == Umsatzsteuer.Frei && Abrechnungsmodul.IsMitarbeiterInnenUstFrei() && ExistMitarbeiterInnenStunden())
            {
                // Swaps only the local parameter, so the base check tests this calculation's own
                // rate instead of Frei.
                umsatzsteuer = UstSatz;
            }
            return base.ShouldShowInÜbersichtIntern(umsatzsteuer, buchungsart);
        }

        protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
        {
            if (umsatzsteuer == Umsatzsteuer.Frei && ExistMitarbeiterInnenStunden())
            {
                return this;
            }
            return base.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);
        }
    }
}
