/*
 * Shows the Gemarkung statistics grid with a combo box filter whose start entry has the value -1.
 * The constructor adds that start entry, subscribes to ReadyForLoadingChanged and registers the
 * bar and grid with the settings manager. When loading becomes ready, the combo is requeried and
 * reset to its first entry. Data binding ties the combo's SelectedValue to the view model's
 * GemarkungId, and every GemarkungId change calls Requery, so choosing a combo entry reloads the
 * grid.
 */
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Settings;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.StatistikAufträge.Gemarkungsstatistik;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBGemarkungsstatistik : GridControlView<GemarkungsstatistikViewModel>
    {
        private readonly GemarkungsstatistikControl gemarkungsstatistikControl;
        private GridControlBarSettingsInitializer barSettingsInitializer;
        public GBGemarkungsstatistik(GemarkungsstatistikViewModel viewModel, GemarkungsstatistikControl control) : base(viewModel, control)
        {
            gemarkungsstatistikControl = control;
            InitControls();
            InitEvents();
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitControls ()
        {
            // The value -1 is what this entry writes into GemarkungId through the combo's
            // SelectedValue binding.
            var defaultGemarkung = new Core.Forms.Controls.BaseComboBox.ComboItem("*   <alle>", -1);
            gemarkungsstatistikControl.ComboBoxGemarkung.SetStartItems(new[] { defaultGemarkung });
        }

        private void InitEvents ()
        {
            ReadyForLoadingChanged += GBGemarkungsstatistik_ReadyForLoadingChanged;
        }

        private void GBGemarkungsstatistik_ReadyForLoadingChanged(object sender, EventArgs e)
        {
            gemarkungsstatistikControl.ComboBoxGemarkung.Requery();
            // Selecting index 0 writes a GemarkungId through the binding, which can trigger a
            // Requery of the grid.
            gemarkungsstatistikControl.ComboBoxGemarkung.SelectedIndex=0;
            gemarkungsstatistikControl.GridView.ClearSelection();
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // The fixed string is the key under which the layout is stored, so changing it leaves
            // earlier stored layouts unmatched.
            barSettingsInitializer = settingItemProvider.Add(gemarkungsstatistikControl.Bar, gemarkungsstatistikControl.GridControl, "779F0EB9-5FFA-4997-A4C5-CBD485C9D27E");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            new Core.Forms.ControlDataBinder(notify, "EditValue")
                .BindTo(gemarkungsstatistikControl.ComboBoxGemarkung, "GemarkungId", "SelectedValue");

            BindToGemarkungId(notify);
        }

        private void BindToGemarkungId (INotifyPropertyChanged notify)
        {
            notify.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName is nameof(GemarkungsstatistikViewModel.GemarkungId))
                {
                    Requery();
                }
            };
        }
    }
}
