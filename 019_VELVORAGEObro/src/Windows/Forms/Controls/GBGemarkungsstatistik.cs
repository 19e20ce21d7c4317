/*
 * Shows a grid over a Gemarkung statistics view model, with a combo box that limits the rows to
 * one Gemarkung. The combo box's selected value is bound to GemarkungId, and each change of
 * GemarkungId on the bound object triggers Requery. When the base class signals it is ready to
 * load, the combo box reloads its items, selects the first one and clears the grid selection. The
 * bar and grid layout are registered with the settings manager under a fixed key.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.StatistikAufträge.Gemarkungsstatistik;
using System;
using System.ComponentModel;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBGemarkungsstatistik : GridControlView<GemarkungsstatistikViewModel>
    {
        private readonly GemarkungsstatistikControl gemarkungsstatistikControl;
        private GridControlBarSettingsInitializer? barSettingsInitializer;

        public GBGemarkungsstatistik(GemarkungsstatistikViewModel viewModel, GemarkungsstatistikControl control) : base(viewModel, control)
        {
            gemarkungsstatistikControl = control;

            InitControls();
            InitEvents();
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitControls()
        {
            // The '<alle>' entry carries -1 as its value, and this value reaches GemarkungId
            // through the SelectedValue binding when the entry is chosen.
            var comboItem = new BaseComboBox.ComboItem("*   <alle>", -1);
            gemarkungsstatistikControl.ComboBoxGemarkung.SetStartItems(new[] { comboItem });
        }

        private void InitEvents()
        {
            ReadyForLoadingChanged += GBGemarkungsstatistik_ReadyForLoadingChanged;
        }

        private void GBGemarkungsstatistik_ReadyForLoadingChanged(object sender, EventArgs e)
        {
            gemarkungsstatistikControl.ComboBoxGemarkung.Requery();
            // Index 0 is the first item in the reloaded list.
            gemarkungsstatistikControl.ComboBoxGemarkung.SelectedIndex = 0;

            gemarkungsstatistikControl.GridView.ClearSelection();
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            var barSettings = gemarkungsstatistikControl.Bar;
            var gridSettings = gemarkungsstatistikControl.GridControl;
            // The fixed key links the stored bar and grid settings to this view, and the returned
            // initializer is kept in a field.
            barSettingsInitializer = settingItemProvider.Add(barSettings, gridSettings, "779F0EB9-5FFA-4997-A4C5-CBD485C9D27E");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);
            ControlDataBinder binder = new(notify);
            binder.BindTo(gemarkungsstatistikControl.ComboBoxGemarkung, nameof(ViewModel.GemarkungId), "SelectedValue");

            // Any change of GemarkungId, whether it comes from the combo box binding or from the
            // view model itself, reloads the grid.
            BindToGemarkungId(notify);
        }

        private void BindToGemarkungId(INotifyPropertyChanged notify)
        {
            notify.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.GemarkungId))
                    Requery();
            };
        }
    }
}
