/*
 * Maps an Automatik choice to an Übernahme amount taken from the static totals. Kostenordnung
 * reads ÜbernahmeBerechnung's total and Nebenkosten reads ÜbernahmeGebührenNebenkostenBerechnung's
 * total. Any other value prefers the Kostenordnung total when it is above 0 and otherwise falls
 * back to the Nebenkosten total; e.g. 0 and 120 give 120.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using static VELVORA.GEObüro.Abrechnungsmodule.Base.AnsatzKonfigurationen;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
    public class ÜbernahmeConverter : EnumMoneyConverter {
        public ÜbernahmeConverter() : base(typeof(Automatik)) {
        }

        public override decimal GetBetrag(object value) {
            switch ((Automatik)value) {
                case Automatik.Kostenordnung:
                    return ÜbernahmeBerechnung.GesamtÜbernameBetrag;
                case Automatik.Nebenkosten:
                    return ÜbernahmeGebührenNebenkostenBerechnung.GesamtÜbernahmeBetrag;
                default: {
                    if (ÜbernahmeBerechnung.GesamtÜbernameBetrag > 0) {
                        return ÜbernahmeBerechnung.GesamtÜbernameBetrag;
                    }
                    return ÜbernahmeGebührenNebenkostenBerechnung.GesamtÜbernahmeBetrag;
                }
            }
        }
    }
}
