/*
 * Shows a grid view titled as a list of reworked orders, with tolerance inputs for hours and costs
 * and a date range. The constructor sets up a custom total for the Auftrag column and waits for
 * handle creation to make the grid requery after the form's settings are restored. It also
 * registers the bar, grid, tolerance edits and layout with the settings manager. Data binding
 * links the edits to the view model and links the run button to LoadCommand. WriteReport writes a
 * table with the order filter and any tolerances that are set, then the base report.
 */
using DevExpress.XtraGrid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen;
using System;
using System.ComponentModel;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNachbearbeitungen : GridControlView<NachbearbeitungenViewModel>
    {
        private readonly NachbearbeitungenControl nachbearbeitungenControl;
        private GridControlBarSettingsInitializer? barSettingsInitializer;

        public GBNachbearbeitungen(NachbearbeitungenViewModel viewModel, NachbearbeitungenControl control) : base(viewModel, control)
        {
            nachbearbeitungenControl = control;

            InitSummaryItemAuftrag();

            HandleCreated += HandleCreated_InitLoadOnSettingsRestored;
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        /// <summary>
        /// Runs once, on the first creation of the handle, when the control already sits on its
        /// form.
        /// </summary>
        void HandleCreated_InitLoadOnSettingsRestored(object? sender, EventArgs e)
        {
            // Detached at once so the Restored subscription is added only once. The cast requires
            // the control to sit on a VELVORAForm.
            HandleCreated -= HandleCreated_InitLoadOnSettingsRestored;
            ((VELVORAForm)FindForm()).SettingsController.Restored += (_, __) => Requery();
        }

        private void InitSummaryItemAuftrag()
        {
            nachbearbeitungenControl.GridView.CustomSummaryCalculate += (_, e) =>
            {
                // Only the Finalize step of a total summary is handled, so the value set here
                // becomes the final total shown.
                if (e.IsTotalSummary && e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    var summaryItem = (GridSummaryItem)e.Item;
                    // Summaries of other fields keep the values the grid computes itself.
                    if (summaryItem.FieldName.Equals("Auftrag"))
                    {
                        // The total is the view model's order count, not a count of grid rows.
                        var countAufträge = ViewModel.CountAufträge;
                        // Example: 1 gives '1 Auftrag' and 3 gives '3 Aufträge'; 0 also takes the
                        // singular and gives '0 Auftrag'.
                        var strAuftrag = countAufträge > 1 ? "Aufträge" : "Auftrag";
                        summaryItem.DisplayFormat = "{0} " + strAuftrag;
                        e.TotalValue = countAufträge;
                    }
                }
            };
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            var barSettings = nachbearbeitungenControl.Bar;
            var gridSettings = nachbearbeitungenControl.GridControl;
            barSettingsInitializer = settingItemProvider.Add(barSettings, gridSettings, "D10D842D-A7B8-4C3E-86E7-5280B0F3C66A");

            // The two tolerance edits and the layout each get their own settings key, so their
            // values are stored apart from the grid layout.
            settingItemProvider.Add(nachbearbeitungenControl.ToleranzKostenTextEdit, "06BA1A7D-9609-40FA-8370-82A34EE5BE07");
            settingItemProvider.Add(nachbearbeitungenControl.ToleranzStundenTextEdit, "7091A748-26C0-4C33-B505-0C0F1DDE5055");

            settingItemProvider.Add(nachbearbeitungenControl.LayoutControl, "25A5D7D2-E294-4ADF-8ACB-6089DA540136");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            ControlDataBinder binder = new(notify);
            binder.BindTo(nachbearbeitungenControl.ToleranzKostenTextEdit, nameof(ViewModel.ToleranzKosten), "EditValue");
            binder.BindTo(nachbearbeitungenControl.ToleranzStundenTextEdit, nameof(ViewModel.ToleranzStunden), "EditValue");

            binder.BindTo(nachbearbeitungenControl.VonDateEdit, nameof(ViewModel.DatumVon), "EditValue");
            binder.BindTo(nachbearbeitungenControl.BisDateEdit, nameof(ViewModel.DatumBis), "EditValue");

            // The Ausführen button runs LoadCommand, which is a second way to load besides the
            // Requery that follows a settings restore.
            nachbearbeitungenControl.AusführenButton.AddCommand(ViewModel.LoadCommand);
        }

        public override bool WriteReport(ReportWriter rp)
        {
            rp.OpenTag("table");
            var filterText = ViewModel.GetAuftragFilterText();
            rp.WritePaar("Auftragsliste:", filterText);

            // The tolerances are read from the edits themselves, and a null EditValue leaves that
            // line out of the report.
            var toleranzStunden = nachbearbeitungenControl.ToleranzStundenTextEdit.EditValue;
            if (toleranzStunden is not null)
            {
                rp.WritePaar("Toleranz (Std):", toleranzStunden);
            }

            var toleranzKosten = nachbearbeitungenControl.ToleranzKostenTextEdit.EditValue;
            if (toleranzKosten is not null)
            {
                rp.WritePaar("Toleranz (Kosten):", toleranzKosten);
            }
            // The header table is closed and followed by a newline before the base class writes
            // its output.
            rp.CloseTag();
            rp.Write("\n");

            return base.WriteReport(rp);
        }

        public override string getTitel()
        {
            return "Liste der nachbearbeiteten Aufträge";
        }
    }
}
