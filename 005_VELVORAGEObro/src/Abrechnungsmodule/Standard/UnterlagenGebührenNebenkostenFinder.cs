/*
 * Finds the document-fee calculation for one VAT rate and booking type, and names the GUID for
 * that combination. Find returns the first UnterlagenGebührenNebenkostenBerechnung in the helper's
 * calculation list whose rate and booking type both match, or null. GetGuid chooses among the same
 * four fixed GUIDs that GetNeededUnterlagenNebenkostenGuids returns.
 */
using System;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    class UnterlagenGebührenNebenkostenFinder : INebenkostenFinder
    {
        private Umsatzsteuer umsatzsteuer;
        private Buchungsart buchungsart;
        private AbrechnungsHelper abrechnungsHelper;

        public UnterlagenGebührenNebenkostenFinder(AbrechnungsHelper abrechnungsHelper, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
        {
            this.umsatzsteuer = umsatzsteuer;
            this.buchungsart = buchungsart;
            this.abrechnungsHelper = abrechnungsHelper;
        }

        public NebenkostenBerechnung Find()
        {
            return abrechnungsHelper.BerechnungsList.Find(b => b is UnterlagenGebührenNebenkostenBerechnung && b.UstSatz.Equals(umsatzsteuer) && b.Buchungsart.Equals(buchungsart)) as UnterlagenGebührenNebenkostenBerechnung;
        }

        public string GetGuid()
        {
            // Any booking type other than Auslagen takes the Erlöse branch.
            return buchungsart.Equals(Buchungsart.Auslagen) ? GetAuslagenGuid() : GetErlöseGuid();
        }

        private string GetAuslagenGuid()
        {
            return umsatzsteuer.Equals(Umsatzsteuer.Frei) ? "d5aeb08b-5599-4182-942e-5e8f2c99205e" //Auslagen Umsatzsteuer Frei
                                                          : "ebd9bc6b-07eb-4377-a542-974d5396a0b9"; //Auslagen Umsatzsteuer Normal
        }

        private string GetErlöseGuid()
        {
            // Only Normal maps to the first GUID; every other rate maps to the second.
            return umsatzsteuer.Equals(Umsatzsteuer.Normal) ? "d82c331e-2db6-4b7e-a958-d14558afd567"
                                                            : "e6567f9f-61f3-44d2-bdc3-54265a4a4b3e";
        }
    }
}
