/*
 * Mirrors the state of the Auftrag and Firma filter editors into four flags of the
 * AuskunftViewModel. All four are recomputed at construction and whenever either editor's selected
 * index changes. Both handlers are removed when the Auskunft control is disposed.
 */
using VELVORA.GEObüro.Auskunft.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using static VELVORA.GEObüro.Windows.Forms.Controls.AuftragFilterEditWrapper;

namespace VELVORA.GEObüro.Auskunft.Behaviors
{
    public class SetLabelFilteringEnabledBehavior
    {
        private readonly AuskunftViewModel viewModel;
        private readonly AuftragFilterEditWrapper auftragFilter;
        private readonly FirmaFilterEditWrapper firmaFilter;

        public SetLabelFilteringEnabledBehavior(AuskunftViewModel viewModel, AuskunftControl auskunftControl, AuftragFilterEditWrapper auftragFilter, FirmaFilterEditWrapper firmaFilter)
        {
            this.auftragFilter = auftragFilter;
            this.firmaFilter = firmaFilter;
            this.viewModel = viewModel;
            this.auftragFilter.SelectedIndexChanged += AuftragFilter_SelectedIndexChanged;
            this.firmaFilter.SelectedIndexChanged += FirmaFilter_SelectedIndexChanged;
            auskunftControl.Disposed += (_, __) =>
            {
                this.auftragFilter.SelectedIndexChanged -= AuftragFilter_SelectedIndexChanged;
                this.firmaFilter.SelectedIndexChanged -= FirmaFilter_SelectedIndexChanged;
            };
            SetCanChangeFilters();
        }

        private void FirmaFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetCanChangeFilters();
        }

        private void AuftragFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetCanChangeFilters();
        }

        private void SetCanChangeFilters()
        {

            // Any selected filter type allows the Auftragsliste filter to be changed. Only the
            // Adressliste type allows the Adressliste filter to be changed.
            viewModel.CanChangeFilterAuftragsliste = auftragFilter.GetSelectedFilterTyp().HasValue;
            // The archived filter counts as active whenever not all Aufträge are shown.
            viewModel.FilterArchiviertAktiv = !auftragFilter.ShowAlleAufträge;
            viewModel.CanChangeFilterAdressliste = auftragFilter.GetSelectedFilterTyp() == Filtertyp.Adressliste;
            // The Firma bar item's Enabled state is only read here. A change of it alone does not
            // update the flag until one of the two selections changes.
            viewModel.CanChangeFilterFirma = firmaFilter.BarEditItem.Enabled;
        }
    }
}
