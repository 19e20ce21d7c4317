/*
 * Shows the weekly Dienstplan grid for a DienstplanViewModel and writes its print report. The year
 * and week editors are bound to the view model. A change of Jahr refills the week list, and a new
 * DataSource is handed to the grid. WriteReport first saves which rows are expanded and opens
 * every group and master row so the report sees all of them. It writes only when the view model
 * has data. Afterwards it hides the wait view and restores the saved expansion, even if writing
 * throws.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dienstreisen.Dienstplan;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using static VELVORA.Core.Forms.Views.WaitView;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDienstplan : GridControlView<DienstplanViewModel>
    {
        /// <summary>
        /// Field name under which the auto column manager creates the date column; only this column
        /// gets the abbreviated-weekday date mask.
        /// </summary>
        private const string DatumSpaltenName = "Dienstreise#Datum";

        private readonly DienstplanControl dienstplanControl;
        private readonly IGEObüroEinstellungen einstellungen;
        /// <summary>
        /// Lazy, so the report is created only when a report writer is first initialized or a
        /// report is written.
        /// </summary>
        private readonly System.Lazy<DienstplanReport> dienstplanReport;
        private readonly System.Lazy<VELVORA.Core.Contracts.IUserCommunicator> userCommunicator;
        private GridControlBarSettingsInitializer barSettingsInitializer;
        /// <summary>
        /// Filled by SaveGridState before the report expands everything. It starts empty so a
        /// restore before any save has a list to apply.
        /// </summary>
        private List<int> rowHandlesExpansionStates = new List<int>();

        public GBDienstplan(DienstplanViewModel viewModel, DienstplanControl control, IGEObüroEinstellungen einstellungen, System.Lazy<DienstplanReport> report, System.Lazy<VELVORA.Core.Contracts.IUserCommunicator> userCommunicator) : base(viewModel, control)
        {
            dienstplanControl = control;
            dienstplanReport = report;
            this.einstellungen = einstellungen;
            this.userCommunicator = userCommunicator;
            ConfigureColumns();
            // The settings handler runs only when the settings manager queries for items. The
            // column handler runs for each column the auto manager configures.
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
            dienstplanControl.AutoGridColumnManager.CustomConfigureColumn += AutoGridColumnManager_CustomConfigureColumn_SetDateEditMaskForDatum;
        }

        private void AutoGridColumnManager_CustomConfigureColumn_SetDateEditMaskForDatum(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            // Every other column keeps its default editor configuration.
            if (column.FieldName != DatumSpaltenName)
            {
                return;
            }

            ((RepositoryItemGBDateTimePicker)column.ColumnEdit).SetMaskForAbbreviatedWeekdayCommaDate();
        }

        /// <summary>
        /// Adds "Datum" to the DateFields of the default column manager. The cast assumes the
        /// manager is a DefaultGridColumnManager and throws during construction otherwise.
        /// </summary>
        private void ConfigureColumns()
        {
            ((DefaultGridColumnManager)dienstplanControl.AutoGridColumnManager.Manager).DateFields.Add("Datum");
        }

        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            // The check is by type: null or any value that is not a boxed int shows the error.
            // Initialization still completes.
            if (!(einstellungen.Büroadresse is int))
            {
                ShowAdresseError();
            }
        }

        private void ShowAdresseError()
        {
            userCommunicator.Value.Error("Dienstplan", "Der Dienstort des Amtes muss unter GEObüro-Einstellungen-->Büroinformation eingetragen werden");
        }

        private void SettingsControlManager_QueryItems(VELVORA.Core.Contracts.Settings.ISettingItemProvider settingItemProvider)
        {
            // The initializer is kept in a field. The predefined-settings initializer is created
            // for its constructor's effect with "Dienstplan.xml" and is not stored.
            barSettingsInitializer = settingItemProvider.Add(dienstplanControl.Bar, dienstplanControl.GridControl, "86E90352-4BD2-4468-9DB7-15C9194EB13D");
            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Dienstplan.xml");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            // Bindings target EditValue by default. The week combo box binds WocheIndex to
            // SelectedIndex instead, so the index stays zero-based.
            var sut = new ControlDataBinder(notify, "EditValue");
            sut.BindTo(dienstplanControl.JahrDateEdit, "Jahr");
            sut.BindTo(dienstplanControl.ComboBoxEditWoche, "WocheIndex", "SelectedIndex");
            // Property changes go to ExecuteBindingFor, where unhandled names are ignored. The
            // report generator is cast to ReportGenerator, and each writer it initializes is
            // handed to the Dienstplan report's InitReport.
            notify.PropertyChanged += (_, e) => { ExecuteBindingFor(e.PropertyName); };
            ((ReportGenerator)ViewModel.Controller.ReportGenerator.Value).InitializeReportWriter += (_, e) => { dienstplanReport.Value.InitReport(e.Value); };
        }

        private void ExecuteBindingFor(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(DienstplanViewModel.Jahr):
                    // Jahr is nullable; a null year passes null to InitWocheComboBox.
                    dienstplanControl.InitWocheComboBox(ViewModel.Jahr?.Year);
                    break;
                case nameof(DienstplanViewModel.DataSource):
                    // DataMember is set before DataSource, so the grid binds the "Dienstplan"
                    // member once the new source is assigned.
                    dienstplanControl.GridControl.DataMember = "Dienstplan";
                    dienstplanControl.GridControl.DataSource = ViewModel.DataSource;
                    break;
            }
        }

        public override bool WriteReport(ReportWriter rp)
        {
            bool result = false;
            WaitController.Show("Dienstplan Druckansicht", "Die Druckansicht des Dienstplans wird geladen ...");
            try
            {
                // The state is saved before expanding; in the other order the saved state would be
                // "all expanded" and the user's view would be lost.
                SaveGridState();
                ExpandAllGroups();
                ExpandAllDetailViews();
                result = WriteDienstplanReport(rp);
            }
            finally
            {
                // Runs even when writing throws; the exception still propagates after the wait
                // view is hidden and expansion restored.
                WaitController.Hide();
                RestoreGridState();
            }

            return result;
        }

        private void SaveGridState()
        {
            // Replaces the previous list on each report, so only the latest state is restored.
            rowHandlesExpansionStates = dienstplanControl.GridView.GetExpandedRowHandles();
        }

        private void RestoreGridState()
        {
            dienstplanControl.GridView.SetExpandedRowHandles(rowHandlesExpansionStates);
        }

        private void ExpandAllGroups()
        {
            dienstplanControl.GridView.ExpandAllGroups();
        }

        private bool WriteDienstplanReport(ReportWriter rp)
        {
            // With no data the user gets an info message, and WriteReport returns false.
            var hasData = ViewModel.HasData();
            if (hasData)
            {
                dienstplanReport.Value.WriteReport(rp, dienstplanControl.GridView, ViewModel.DatumVon, ViewModel.DatumBis);
            }
            else
            {
                ShowMissingDataInfo();
            }
            return hasData;
        }

        private void ExpandAllDetailViews()
        {
            // Data row handles run from 0 to DataRowCount − 1, so each data row's detail view is
            // opened.
            var rowCount = dienstplanControl.GridView.DataRowCount;
            for (int i = 0; i < rowCount; i++)
            {
                dienstplanControl.GridView.SetMasterRowExpanded(i, true);
            }
        }

        private void ShowMissingDataInfo()
        {
            userCommunicator.Value.Info("Dienstplan","Keine Daten gefunden");
        }

        public override string getTitel()
        {
            // WocheIndex is zero-based, so index 11 gives "Dienstplan für die KW 12_" followed by
            // the four-digit year of Jahr.
            int woche = ViewModel.WocheIndex + 1;
            return string.Format("Dienstplan für die KW {0}_{1:yyyy}", woche, ViewModel.Jahr.Value);
        }
    }
}
