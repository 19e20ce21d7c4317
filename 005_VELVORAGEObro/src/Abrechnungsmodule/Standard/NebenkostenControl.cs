/*
 * Editor control for an ancillary-costs calculation that points the shared ancillary-costs grid
 * helper at this calculation's rows. Init replaces the helper's sub-filter with one built from the
 * calculation's VAT rate, booking type and cost type ids. It turns off the type filter on the main
 * filter and reapplies the filters. Only after that does it bind the grid container to the helper.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public partial class NebenkostenControl : AbrechnungsartControl
    {
        public NebenkostenControl()
        {
            InitializeComponent();
        }

        public override void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen)
        {
            base.Init(added, currentBerechnungen);

            // The old sub-filter's Parameter is read before the new sub-filter replaces it, so the
            // parameter carries over.
            AbrechnungsartDetailControl.NebenkostenTableHelper.UnterFilter = new NebenkostenDataViewFilter() { Umsatzsteuer = Abrechnungsart.UstSatz, Buchungsart = Abrechnungsart.Buchungsart, NebenkostenartIds = GetNebenkostenartId(Abrechnungsart), Parameter = AbrechnungsartDetailControl.NebenkostenTableHelper.UnterFilter.Parameter };
            AbrechnungsartDetailControl.NebenkostenTableHelper.Filter.NebenkostenArtFilterAktiv = false;
            AbrechnungsartDetailControl.NebenkostenTableHelper.SetFilter();
            nebenkostenGridControlContainer.Init(AbrechnungsartDetailControl.NebenkostenTableHelper);
        }

        /// <summary>
        /// Only the two fee subclasses get a type id; any other calculation gets an empty array.
        /// </summary>
        private int[] GetNebenkostenartId(AbrechnungsartBerechnung berechnung)
        {
            if (berechnung is ÜbernahmeGebührenNebenkostenBerechnung)
            {
                return new int[] { (int)Nebenkostenart.ÜbernahmeGebühren };
            }
            else if (berechnung is UnterlagenGebührenNebenkostenBerechnung)
            {
                return new int[] { (int)Nebenkostenart.UnterlagenGebühren };
            }
            return new int[0];
        }
    }

}
