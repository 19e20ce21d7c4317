/*
 * Sets up the Umsätze grid view on top of its view model. The constructor subscribes handlers to
 * the base view's settings query, column initialisation and data binding. InitColumns shows the
 * order and invoice columns only in detail mode, and the indirect and total amounts only when the
 * view model reports sub-addresses. It also adds sum summaries to the three amount columns and
 * gives the month column a month-format editor. AddSettingsItems registers a settings bar for the
 * grid and reruns InitColumns when the selected view changes, and InitDataBinding binds two radio
 * buttons and a check box to view model flags.
 */
using System.ComponentModel;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Adresse.Umsätze;
using VELVORA.GEObüro.Adresse.Umsätze.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBUmsätze : MultiObjektView<UmsätzeViewModel>
    {
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public UmsätzeControl UmsätzeControl => (UmsätzeControl)this.MainControl;

        public GBUmsätze(UmsätzeViewModel viewModel, UmsätzeControl control)
			: base(viewModel, control, "7740B03A-195A-48A6-9698-3CB8C34BBFDA")
		{
			this.SettingsControlManager.QueryItems += AddSettingsItems;
            this.gridControlViewManager.InitColumns += this.InitColumns;
            this.OnInitDataBinding += this.InitDataBinding;
		}

        /// <summary>
        /// Can run more than once: each call sets visibility again from the current view model
        /// values and gives the month column a new editor; without a month column the editor step
        /// is skipped.
        /// </summary>
        protected void InitColumns()
        {
            this.gridControlViewManager.ShowColumn("#Auftrag", this.ViewModel.ShowDetails);
			this.gridControlViewManager.ShowColumn("#Rechnung", this.ViewModel.ShowDetails);

            var hasUnteradressen = this.ViewModel.HasUnteradressen();
            this.gridControlViewManager.ShowColumn(nameof(UmsatzViewItem.BetragIndirekt), hasUnteradressen);
            this.gridControlViewManager.ShowColumn(nameof(UmsatzViewItem.BetragGesamt), hasUnteradressen);

            this.gridControlViewManager.SetColumnSummenSummary(nameof(UmsatzViewItem.BetragDirekt));
			this.gridControlViewManager.SetColumnSummenSummary(nameof(UmsatzViewItem.BetragIndirekt));
			this.gridControlViewManager.SetColumnSummenSummary(nameof(UmsatzViewItem.BetragGesamt));

            var monatColumn = this.UmsätzeControl.GridView.Columns.ColumnByFieldName(nameof(UmsatzViewItem.Monat));

            if (monatColumn != null)
            {
                var edit = new RepositoryItemTextEdit();
                new TextEditMonatFormatInitializer(edit);

                monatColumn.ColumnEdit = edit;
            }
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            this.barSettingsInitializer = settingItemProvider
				.Add(this.UmsätzeControl.Bar, this.gridControlViewManager.GridControl, "AAB77355-C400-473E-8766-A83646877BAE");

            var controller = (INotifyPropertyChanged)this.barSettingsInitializer.Controller;

            // Removing the handler first means it is attached only once, even if the settings
            // query runs again for the same controller.
            controller.PropertyChanged -= this.Notify_PropertyChanged_AnsichtChanged;
            // register for AnsichtChanged, to refresh Columns
            controller.PropertyChanged += this.Notify_PropertyChanged_AnsichtChanged;
        }

        private void Notify_PropertyChanged_AnsichtChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SettingsBarController.SelectedItemName))
            {
                // Ansicht wurde umgestellt
                this.InitColumns(); // ansonsten werden die Spalten nicht korrekt hidden/shown
            }
        }

        /// <summary>
        /// Binds EditValue of the two radio buttons to ShowAuftraggeber and ShowKostenträger and of
        /// the check box to ShowDetails, which InitColumns reads.
        /// </summary>
        private void InitDataBinding(INotifyPropertyChanged notify)
        {
            // bind gui controls to object
            var binder = new ControlDataBinder(notify, "EditValue");
            binder.BindTo(this.UmsätzeControl.RadioButtonAuftraggeber, nameof(UmsätzeViewModel.ShowAuftraggeber), "EditValue");
            binder.BindTo(this.UmsätzeControl.RadioButtonKostenträger, nameof(UmsätzeViewModel.ShowKostenträger), "EditValue");
            binder.BindTo(this.UmsätzeControl.CheckBoxDetails, nameof(UmsätzeViewModel.ShowDetails), "EditValue");
        }
    }
}
