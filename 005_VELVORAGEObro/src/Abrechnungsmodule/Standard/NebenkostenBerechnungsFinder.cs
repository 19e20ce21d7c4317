/*
 * Finds the general ancillary-costs calculation for one VAT rate and booking type. It stores the
 * helper and both keys, and Find asks the helper for the first NebenkostenBerechnung matching
 * them, giving null if the result is not of that type. GetGuid returns a fixed identifier.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    class NebenkostenBerechnungsFinder:INebenkostenFinder
    {
        private Umsatzsteuer umsatzsteuer;
        private Buchungsart buchungsart;
        private AbrechnungsHelper abrechnungsHelper;

        public NebenkostenBerechnungsFinder(AbrechnungsHelper abrechnungsHelper, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            this.umsatzsteuer = umsatzsteuer;
            this.buchungsart = buchungsart;
            this.abrechnungsHelper = abrechnungsHelper;
        }

        public string GetGuid()
        {
            return "9c3961e5-e873-4bc9-a0ee-83276fb202d5";
        }

        public NebenkostenBerechnung Find()
        {
            return abrechnungsHelper.GetFirstBerechnungOfType<NebenkostenBerechnung>(umsatzsteuer, buchungsart) as NebenkostenBerechnung;
        }
    }
}
