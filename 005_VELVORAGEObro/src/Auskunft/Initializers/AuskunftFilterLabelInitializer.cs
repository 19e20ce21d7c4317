/*
 * Wires four filter labels on the Auskunft screen to the view model. Clicking a label inverts its
 * filter. The Auftragsliste, Firma and Adressliste filters change only while their CanChange flag
 * is true, while the archive filter can always be toggled. Each label also gets a
 * SetLabelControlActiveBehavior that receives the label, the view model, texts for the active and
 * inactive states, and the names of the properties to watch. All wiring happens in the
 * constructor, and the instance keeps no further role afterwards.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Auskunft.Behaviors;
using System;

namespace VELVORA.GEObüro.Auskunft.Initializers
{
    public class AuskunftFilterLabelInitializer
    {
        private readonly LabelControl labelControlFilterArchiviert;
        private readonly LabelControl labelControlFilterAuftragsliste;
        private readonly LabelControl labelControlFilterFirma;
        private readonly LabelControl labelControlFilterAdressliste;
        private readonly AuskunftViewModel viewModel;

        public AuskunftFilterLabelInitializer(AuskunftViewModel viewModel,
            LabelControl labelControlFilterArchiviert,
            LabelControl labelControlFilterAuftragsliste,
            LabelControl labelControlFilterFirma,
            LabelControl labelControlFilterAdressliste)
        {
            this.viewModel = viewModel;
            this.labelControlFilterAdressliste = labelControlFilterAdressliste;
            this.labelControlFilterFirma = labelControlFilterFirma;
            this.labelControlFilterAuftragsliste = labelControlFilterAuftragsliste;
            this.labelControlFilterArchiviert = labelControlFilterArchiviert;

            // Click handlers are attached before the label behaviors are created.
            ToggleFilterPerClick();
            initializeSetLabelControlActiveBehavior();
        }

        private void initializeSetLabelControlActiveBehavior()
        {
            // The archive label passes null for the permission property because
            // FilterArchiviertAktiv has no CanChange gate. Its texts read from the filter's side:
            // active means archived entries are left out.
            new SetLabelControlActiveBehavior(labelControlFilterArchiviert,
                viewModel, "Ohne archivierte", "Auch archivierte",
                nameof(viewModel.FilterArchiviertAktiv),
                null);

            // Each gated label passes its CanChange property name alongside the filter property.
            new SetLabelControlActiveBehavior(labelControlFilterAuftragsliste,
                viewModel, "Auftragsliste aktiv", "Auftragsliste inaktiv",
                nameof(viewModel.FilterAuftragslisteAktiv),
                nameof(viewModel.CanChangeFilterAuftragsliste));


            new SetLabelControlActiveBehavior(labelControlFilterFirma,
                viewModel, "Firmen-Filter aktiv", "Firmen-Filter inaktiv",
                nameof(viewModel.FilterFirmaAktiv),
                nameof(viewModel.CanChangeFilterFirma));


            new SetLabelControlActiveBehavior(labelControlFilterAdressliste,
                viewModel, "Adressliste-Filter aktiv", "Adressliste-Filter inaktiv",
                nameof(viewModel.FilterAdresslisteAktiv),
                nameof(viewModel.CanChangeFilterAdressliste));
        }

        private void ToggleFilterPerClick()
        {
            // No permission check here, matching the ungated FilterArchiviertAktiv property.
            labelControlFilterArchiviert.Click += (_, __) =>
                viewModel.FilterArchiviertAktiv = Toggle(viewModel.FilterArchiviertAktiv);

            // The CanChange check is evaluated when the click happens, not when the handler is
            // attached, so later permission changes take effect.
            labelControlFilterAuftragsliste.Click += (_, __) =>
                PerformIfAllowed(
                    () => viewModel.CanChangeFilterAuftragsliste,
                    () => viewModel.FilterAuftragslisteAktiv = Toggle(viewModel.FilterAuftragslisteAktiv));

            labelControlFilterFirma.Click += (_, __) => 
                PerformIfAllowed(
                    () => viewModel.CanChangeFilterFirma,
                    () => viewModel.FilterFirmaAktiv = Toggle(viewModel.FilterFirmaAktiv));

            labelControlFilterAdressliste.Click += (_, __) =>
                PerformIfAllowed(
                    () => viewModel.CanChangeFilterAdressliste,
                    () => viewModel.FilterAdresslisteAktiv = Toggle(viewModel.FilterAdresslisteAktiv));
        }

        /// <summary>
        /// Runs the action only when the predicate returns true at that moment; otherwise the click
        /// is silently ignored.
        /// </summary>
        private void PerformIfAllowed(Func<bool> isAllowedToPerform, Action action)
        {
            if (!isAllowedToPerform())
                return;

            action();
        }

        private bool Toggle(bool value)
        {
            return !value;
        }
    }
}
