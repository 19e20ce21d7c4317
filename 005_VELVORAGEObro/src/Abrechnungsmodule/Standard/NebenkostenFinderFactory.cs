/*
 * Picks the finder for a cost type id. The two fee types get their own finders, and any other id,
 * including unknown ones, falls back to NebenkostenBerechnungsFinder. Every finder receives the
 * same helper, VAT rate and booking type.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{

    class NebenkostenFinderFactory
    {
        public INebenkostenFinder CreateFinder(AbrechnungsHelper abrechnungsHelper, int nebenkostenartId, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            switch (nebenkostenartId)
            {
                case (int)Nebenkostenart.UnterlagenGebühren:
                    return new UnterlagenGebührenNebenkostenFinder(abrechnungsHelper, umsatzsteuer, buchungsart);
                case (int)Nebenkostenart.ÜbernahmeGebühren:
                    return new ÜbernahmeGebührenNebenkostenFinder(abrechnungsHelper, umsatzsteuer, buchungsart);
                default:
                    return new NebenkostenBerechnungsFinder(abrechnungsHelper, umsatzsteuer, buchungsart);
            }

        }
    }
}
