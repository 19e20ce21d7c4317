/*
 * Grid view for time records bound to a ZeiterfassungViewModel. The constructor applies the grid
 * policy, requeries whenever the control's Datum editor changes, marks Datum and Uhrzeit as date
 * and time columns and registers the grid with the settings manager; InitDataBinding ties the
 * Datum editor's EditValue to the view model's Datum.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Zeiterfassung;
using System.ComponentModel;
using System.Windows.Forms;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBZeiterfassung : GridControlView<ZeiterfassungViewModel>
    {
        private readonly ZeiterfassungControl zeiterfassungControl;
        private readonly ZeiterfassungPolicy zeiterfassungPolicy;
        private GridViewPolicyInitializer gridViewPolicyInitializer;

        public GBZeiterfassung(ZeiterfassungViewModel viewModel, ZeiterfassungControl control,ZeiterfassungPolicy policy) :base(viewModel, control)
        {
            this.zeiterfassungControl = control;
            this.zeiterfassungPolicy = policy;
            InitPolicy();
            InitReloadOnDatumChanged();
            ConfigureColumns();

            // The fixed uid identifies this grid's stored settings; each time QueryItems is raised
            // the grid is offered under it.
            SettingsControlManager.QueryItems += (settingItemProvider) =>
            {
                settingItemProvider.Add(
                    settingItemSource: zeiterfassungControl.GridControl,
                    uid: "6D57B698-8D4F-49AE-ADCE-41FA8F105AEB");
            };
        }

        private void InitPolicy()
        {
            var autoManager = zeiterfassungControl.AutoGridColumnManager;
            gridViewPolicyInitializer = autoManager.SetPolicy(zeiterfassungControl.GridView, zeiterfassungPolicy);
        }

        private void InitReloadOnDatumChanged()
        {
            // Each date change reloads the data through Requery.
            zeiterfassungControl.Datum.DateTimeChanged += (_, __) =>
            {
                Requery();
            };
        }

        private void ConfigureColumns()
        {
            // The cast throws InvalidCastException if the manager is of another type.
            var defaultGridManager = (DefaultGridColumnManager)zeiterfassungControl.AutoGridColumnManager.Manager;
            defaultGridManager.DateFields.Add("Datum");
            defaultGridManager.TimeFields.Add("Uhrzeit");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            // The date editor is bound in addition to the base bindings.
            base.InitDataBinding(notify);

            var dataBinder = new ControlDataBinder(notify, "EditValue");
            dataBinder.BindTo(zeiterfassungControl.Datum, nameof(ZeiterfassungViewModel.Datum), "EditValue");
        }
    }
}
