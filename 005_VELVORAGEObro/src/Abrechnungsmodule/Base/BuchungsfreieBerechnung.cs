/*
 * A calculation that books nothing: it has no revenue account, turns booking off when it starts,
 * and counts as empty when the active Kostenträger is on its ignore list.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class BuchungsfreieBerechnung : AbrechnungsartBerechnung, IKostenträgerAuswahl
    {
        public override System.Guid ErlösKontoID => System.Guid.Empty;
        protected override void beginBerechnung()
        {
            base.beginBerechnung();
            BuchungAktiv = false;
        }
        protected override bool isEmpty()
        {
            return base.isEmpty() || !IsAusgabeFürKostenträger();
        }

        bool IsAusgabeFürKostenträger() {
            if (IgnoreKostenträger == null) {
                return true;
            }

            if (IgnoreKostenträger.Length == 0) {
                return true;
            }

            if (IsAktiverKostenträgerAlle()) {
                return true;
            }

            int currentKostenträger = BerechnungsInfo.KostenträgerID;

            // Example: IgnoreKostenträger {3, 4} with active ID 4 gives false, so isEmpty returns
            // true; a null or empty list, or ID -1, always gives output.
            return !IgnoreKostenträger.Where(k => k == currentKostenträger).Any();        
        }

        bool IsAktiverKostenträgerAlle() {
            return BerechnungsInfo.KostenträgerID == -1;
        }

        //
        // IKostenträgerAuswahl
        //
        public int[] IgnoreKostenträger { get; set; }
    }
}
