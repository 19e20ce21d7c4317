/*
 * Finds the existing Übernahme incidental-cost line for a given VAT rate and posting type, and
 * picks the article GUID for that pair. Find returns the first matching entry in the helper's
 * BerechnungsList, or null when there is none.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    //  NOTE: nuss be internal for refactoring, dass es nicht in der abst genutzt wird
    internal class ÜbernahmeGebührenNebenkostenFinder : INebenkostenFinder
    {
        private readonly Umsatzsteuer umsatzsteuer;
        private readonly Buchungsart buchungsart;
        private readonly AbrechnungsHelper abrechnungsHelper;

        public ÜbernahmeGebührenNebenkostenFinder(AbrechnungsHelper abrechnungsHelper, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            this.umsatzsteuer = umsatzsteuer;
            this.buchungsart = buchungsart;
            this.abrechnungsHelper = abrechnungsHelper;
        }

        public NebenkostenBerechnung Find()
        {
            // A match needs the exact subclass and both the VAT rate and the posting type equal to
            // the ones passed to the constructor.
            return abrechnungsHelper.BerechnungsList
                .Find(b => b is ÜbernahmeGebührenNebenkostenBerechnung && b.UstSatz.Equals(umsatzsteuer) && b.Buchungsart.Equals(buchungsart)) 
                as ÜbernahmeGebührenNebenkostenBerechnung;
        }

        public string GetGuid()
        {
            // Four outcomes: Auslagen with Frei, Auslagen with any other rate, a non-Auslagen type
            // with Normal, and a non-Auslagen type with any other rate. Every posting type other
            // than Auslagen goes to GetErlöseGuid.
            return buchungsart.Equals(Buchungsart.Auslagen) ? GetAuslagenGuid() : GetErlöseGuid();
        }

        #region Helper
        private string GetAuslagenGuid()
        {
            return umsatzsteuer.Equals(Umsatzsteuer.Frei) ? "9fdd9b73-7618-401b-94c8-1f688a6b1c23" : "1c697bbb-075f-4fea-bdc9-feb09d8ca246";
        }

        private string GetErlöseGuid()
        {
            return umsatzsteuer.Equals(Umsatzsteuer.Normal) ? "e037250b-b47c-41fa-86e3-99524e4da863" : "8357e485-7dc9-4384-a83a-1c8358441842";
        }
        #endregion
    }
}
