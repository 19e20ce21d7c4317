/*
 * Shows the Nachbearbeitungen grid with tolerance and date-range inputs bound to the view model
 * and a run button wired to LoadCommand. The constructor installs a custom total for the Auftrag
 * column. Once the control has a handle, it also hooks the form's settings-restored event so the
 * list is requeried after stored settings, including both tolerance fields, are put back.
 * WriteReport puts a small table of the chosen order filter and tolerances in front of the base
 * report output.
 */
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNachbearbeitungen : GridControlView<NachbearbeitungenViewModel>
    {
        private readonly NachbearbeitungenControl nachbearbeitungenControl;
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBNachbearbeitungen (NachbearbeitungenViewModel viewModel, NachbearbeitungenControl control) : base(viewModel, control)
        {
            nachbearbeitungenControl = control;

            //Eine eigene Zusammenfassung je View für die Spalte Auftrag
            InitSummaryItemAuftrag();

            // The hookup is deferred to HandleCreated because its handler casts FindForm() to the
            // form type, which needs the control to be placed on that form by then.
            this.HandleCreated += HandleCreated_InitLoadOnSettingsRestored;
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        /// <summary>
        /// Auf die Wiederherstellung der Einstellungen während des HandleCreated-Prozesses reagieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleCreated_InitLoadOnSettingsRestored (object sender, EventArgs e)
        {
            // Unsubscribing first means the Restored handler is added only once, even if the
            // handle is created again; otherwise each new handle would add another Requery.
            this.HandleCreated -= HandleCreated_InitLoadOnSettingsRestored;
            ((VELVORAForm)FindForm()).SettingsController.Restored += (_, __) => Requery();
        }

        private void InitSummaryItemAuftrag ()
        {
            nachbearbeitungenControl.GridView.CustomSummaryCalculate += (_, e) =>
            {
                // Only the finalize step of a total summary is handled. The grid's computed value
                // for the Auftrag column is replaced by ViewModel.CountAufträge.
                if (e.IsTotalSummary && e.SummaryProcess == CustomSummaryProcess.Finalize)
                {
                    var item = (GridSummaryItem)e.Item;

                    if (item.FieldName.Equals("Auftrag"))
                    {
                        int countAuftraege = ViewModel.CountAufträge;
                        // With a count of 1 the footer reads "1 Auftrag" and with 3 it reads "3
                        // Aufträge". A count of 0 also gets the singular, because only values
                        // above 1 take the plural.
                        string titel = countAuftraege > 1 ? "Aufträge" : "Auftrag";
                        // The doubled braces produce a literal {0} placeholder, so DisplayFormat
                        // becomes for example "{0} Aufträge" and the grid fills in TotalValue.
                        item.DisplayFormat = $"{{0}} {titel}";
                        e.TotalValue = countAuftraege;
                    }
                }
            };
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // Each fixed string is the storage key for one control's settings. The two tolerance
            // inputs are stored too, and they are restored before the Restored event triggers a
            // Requery.
            barSettingsInitializer = settingItemProvider.Add(nachbearbeitungenControl.Bar, nachbearbeitungenControl.GridControl, "D10D842D-A7B8-4C3E-86E7-5280B0F3C66A");
            settingItemProvider.Add(nachbearbeitungenControl.ToleranzKostenTextEdit, "06BA1A7D-9609-40FA-8370-82A34EE5BE07");
            settingItemProvider.Add(nachbearbeitungenControl.ToleranzStundenTextEdit, "7091A748-26C0-4C33-B505-0C0F1DDE5055");
            settingItemProvider.Add(nachbearbeitungenControl.LayoutControl, "25A5D7D2-E294-4ADF-8ACB-6089DA540136");
        }

        protected override void InitDataBinding (INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var binder = new Core.Forms.ControlDataBinder(notify, "EditValue");
            binder.BindTo(nachbearbeitungenControl.ToleranzKostenTextEdit, nameof(ViewModel.ToleranzKosten), "EditValue");
            binder.BindTo(nachbearbeitungenControl.ToleranzStundenTextEdit, nameof(ViewModel.ToleranzStunden), "EditValue");
            binder.BindTo(nachbearbeitungenControl.VonDateEdit, nameof(ViewModel.DatumVon), "EditValue");
            binder.BindTo(nachbearbeitungenControl.BisDateEdit, nameof(ViewModel.DatumBis), "EditValue");

            // Besides the Restored hookup and Requery calls, this button is the user's way to run
            // LoadCommand.
            ButtonExtension.AddCommand(nachbearbeitungenControl.AusführenButton, ViewModel.LoadCommand);
        }

        public override bool WriteReport(ReportWriter rp)
        {
            //Säule, fungiert 'einfach nur' als kleines Auswahl-Protokoll für die Reports
            rp.OpenTag("table");

            string auftragFilterText = ViewModel.GetAuftragFilterText();
            rp.WritePaar("Auftragsliste:", auftragFilterText);

            object editValue = nachbearbeitungenControl.ToleranzStundenTextEdit.EditValue;

            // The tolerance rows appear only when a value is entered, while the order-list line is
            // always written.
            if (editValue != null)
            {
                rp.WritePaar("Toleranz (Std):", editValue);
            }

            editValue = nachbearbeitungenControl.ToleranzKostenTextEdit.EditValue;

            if (editValue != null)
            {
                rp.WritePaar("Toleranz (Kosten):", editValue);
            }

            rp.CloseTag();
            rp.Write("\n");

            // The selection table is closed and followed by a line break before the base output,
            // so it reads as a header to the report.
            return base.WriteReport(rp);
        }

        public override string getTitel ()
        {
            return @"Liste der nachbearbeiteten Aufträge";
        }
    }
}
