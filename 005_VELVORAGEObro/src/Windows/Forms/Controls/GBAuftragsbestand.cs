/*
 * Shows the order backlog in a DevExpress pivot grid bound to AuftragsbestandViewModel. The
 * constructor sets up cell formatting, pivot fields and a settings hook. Data binding connects the
 * Stichtag and Euro editors to the view model, and each DataSource change on it reloads the grid.
 * Settings registration adds a bar-settings initializer and, after each restore, resets the
 * order-type field's sort mode.
 */
using System;
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragsbestand : GridControlView<VELVORA.GEObüro.StatistikAufträge.Auftragsbestand.AuftragsbestandViewModel>
    {
        private readonly VELVORA.GEObüro.StatistikAufträge.Auftragsbestand.AuftragsbestandControl auftragsbestandControl;
        private readonly PivotGridControlColumnInitializer pivotGridControlColumnInitializer;
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBAuftragsbestand(VELVORA.GEObüro.StatistikAufträge.Auftragsbestand.AuftragsbestandViewModel viewModel, VELVORA.GEObüro.StatistikAufträge.Auftragsbestand.AuftragsbestandControl control, PivotGridControlColumnInitializer pivotGridControlColumnInitializer) : base(viewModel, control, null)
        {
            auftragsbestandControl = control;
            this.pivotGridControlColumnInitializer = pivotGridControlColumnInitializer;

            InitBehaviors();
            InitPivotGridFields();

            // Settings items are registered when the settings manager queries them, not here.
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitBehaviors()
        {
            // The behavior receives the view model and control in its constructor and is not
            // stored.
            new VELVORA.GEObüro.StatistikAufträge.Auftragsbestand.AuftragsbestandPositiveNegativeCellFormatBehavior(ViewModel, auftragsbestandControl);
        }

        private void InitPivotGridFields()
        {
            // The initializer needs the target grid before it creates the fields.
            pivotGridControlColumnInitializer.PivotGridControl = auftragsbestandControl.PivotGridControl;
            pivotGridControlColumnInitializer.InitPivotGridFields();
        }

        protected override void BeginUpdate()
        {
            base.BeginUpdate();
            // Pivot grid redraws are suspended together with the base update; EndUpdate resumes
            // both.
            auftragsbestandControl.PivotGridControl.BeginUpdate();
        }

        protected override void EndUpdate()
        {
            base.EndUpdate();
            auftragsbestandControl.PivotGridControl.EndUpdate();
        }

        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            var b = new ControlDataBinder(notify, "EditValue");
            b.BindTo(auftragsbestandControl.Stichtag, "Stichtag", "EditValue");
            b.BindTo(auftragsbestandControl.EuroCheckEdit, "ShowEuro", "EditValue");

            // Every property change is forwarded, but only DataSource has an effect.
            notify.PropertyChanged += (_, e) => {
                ExecuteBindingFor(e.PropertyName);
            };
        }

        private void ExecuteBindingFor(string propertyName)
        {
            if (propertyName == "DataSource")
            {
                SetDataSourceToPivotGridControl();
            }
        }

        private void SetDataSourceToPivotGridControl()
        {
            try
            {
                auftragsbestandControl.PivotGridControl.BeginUpdate();
                // Clearing first makes the assignment a change even when the view model returns
                // the same object again; finally ends the update even if binding throws, so the
                // grid is not left suspended.
                auftragsbestandControl.PivotGridControl.DataSource = null;
                auftragsbestandControl.PivotGridControl.DataSource = ViewModel.DataSource;
            }
            finally
            {
                auftragsbestandControl.PivotGridControl.EndUpdate();
            }
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            var pivotGridControl = auftragsbestandControl.PivotGridControl;
            barSettingsInitializer = new GridControlBarSettingsInitializer(auftragsbestandControl.Bar, pivotGridControl, null, pivotGridControl, null);
            settingItemProvider.AddSettingItem("ADE9DAFA-F515-4CAA-996C-5846712FF13A", barSettingsInitializer);

            // Applies the predefined bar layouts from Auftragsbestand.xml to the initializer just
            // registered.
            new PredefinedBarsettingsInitializer(barSettingsInitializer, "Auftragsbestand.xml");

            // Removing before adding keeps exactly one Restored handler when QueryItems is raised
            // more than once.
            SettingsControlManager.SettingsController.Restored -= SettingsController_Restored_SetStaticFieldOptions;
            SettingsControlManager.SettingsController.Restored += SettingsController_Restored_SetStaticFieldOptions;
        }

        private void SettingsController_Restored_SetStaticFieldOptions(object sender, EventArgs e)
        {
            // Runs after every settings restore, so at that point the order-type field sorts by
            // display text regardless of the restored layout.
            auftragsbestandControl.AuftragsartField.SortMode = DevExpress.XtraPivotGrid.PivotSortMode.DisplayText;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // The pivot grid is written after the base output; the result is always true.
            base.WriteReport(rp);
            rp.Write(auftragsbestandControl.PivotGridControl, false);
            return true;
        }
    }
}
