/*
 * Shows a grid of Tagebuchdifferenz rows for a view model, binding the control's from and to date
 * editors to the view model and wiring the search button to its load command. A color behavior
 * attached to the grid view lives as long as this view, and a bar settings initializer is
 * registered when the settings manager asks for its items.
 */
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Tagebuchdifferenz;

// ReSharper disable once CheckNamespace
namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class GBTagebuchdifferenz : GridControlView<TagebuchdifferenzViewModel> {
        private readonly TagebuchdifferenzControl tagebuchdifferenzenControl;
        private readonly TagebuchdifferenzColorBehavior tagebuchdifferenzColorBehavior;
        /// <summary>
        /// Null until the settings manager raises QueryItems.
        /// </summary>
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBTagebuchdifferenz(TagebuchdifferenzViewModel viewModel,
            TagebuchdifferenzControl control) : base(viewModel, control)
        {
            this.tagebuchdifferenzenControl = control;
            this.tagebuchdifferenzColorBehavior = new TagebuchdifferenzColorBehavior(control.GridView);
            // The bar and grid settings are registered only when the settings manager asks for
            // them, not in the constructor.
            this.SettingsControlManager.QueryItems += this.SettingsControlManager_QueryItems;
        }

        private void SettingsControlManager_QueryItems(VELVORA.Core.Contracts.Settings.ISettingItemProvider settingItemProvider) {
            // The fixed identifier string keys the saved bar and grid settings, so it must stay
            // the same for saved settings to be found.
            this.barSettingsInitializer = settingItemProvider.Add(
                this.tagebuchdifferenzenControl.Bar,
                this.tagebuchdifferenzenControl.GridControl,
                "04D23C16-B71E-47C8-A13B-0E0B6DE6C1A3");
        }

        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            // Calls the base binding first; the default bound property is EditValue.
            var dataBinder = new ControlDataBinder(notify, "EditValue");
            dataBinder.BindTo(this.tagebuchdifferenzenControl.DatumVon, nameof(this.ViewModel.DatumVon), "EditValue");
            dataBinder.BindTo(this.tagebuchdifferenzenControl.DatumBis, nameof(this.ViewModel.DatumBis), "EditValue");
            this.tagebuchdifferenzenControl.ButtonSearch.AddCommand(this.ViewModel.LoadCommand);
        }

        protected override void Dispose(bool disposing)
        {
            // The color behavior created in the constructor is released before the base class
            // disposes the control.
            this.tagebuchdifferenzColorBehavior.Dispose();
            base.Dispose(disposing);
        }
    }
}
