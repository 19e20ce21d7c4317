/*
 * Runs a search over a Vorgang address list. Two combo boxes select an Auftrag and a Vorgangsart,
 * bound to the view model's ids through SelectedValue, and a search button runs SearchCommand; the
 * base view shows the result grid. A double-click on either combo goes to the inherited
 * Combo_Click handler. Reports put both selections in a table above the base output.
 */
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.VorgangAdressliste;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBVorgangAdressliste : GridControlView<VorgangAdresslisteViewModel>
    {
        private readonly VorgangAdresslisteControl vorgangAdresslisteControl;
        /// <summary>
        /// Receives the bar settings initializer returned when the grid and bar are registered with
        /// the settings manager.
        /// </summary>
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBVorgangAdressliste(VorgangAdresslisteViewModel viewModel, VorgangAdresslisteControl control)
            : base(viewModel, control, null)
        {
            vorgangAdresslisteControl = control;
            InitComboClicks();

            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void InitComboClicks()
        {
            // Both combos share the inherited Combo_Click handler, and it is triggered by
            // double-click rather than single click.
            vorgangAdresslisteControl.ComboBoxAuftrag.DoubleClick += Combo_Click;
            vorgangAdresslisteControl.ComboBoxVorgangsart.DoubleClick += Combo_Click;
        }

        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            settingItemProvider.Add(vorgangAdresslisteControl.GridControl, "0CE1F33C-A625-4825-B2BC-31E19F63B230");
            barSettingsInitializer = settingItemProvider.Add(vorgangAdresslisteControl.Bar, vorgangAdresslisteControl.GridControl, "5E501A95-30B8-4847-9E7E-AE2E87629C79");
        }

        protected override void InitDataBinding(INotifyPropertyChanged notify)
        {
            base.InitDataBinding(notify);

            ControlDataBinder dataBinder = new ControlDataBinder(notify, "EditValue");
            // These combos bind through SelectedValue instead of the binder's default EditValue,
            // so the view model gets the selected id.
            dataBinder.BindTo(vorgangAdresslisteControl.ComboBoxAuftrag, nameof(VorgangAdresslisteViewModel.AuftragId), "SelectedValue");
            dataBinder.BindTo(vorgangAdresslisteControl.ComboBoxVorgangsart, nameof(VorgangAdresslisteViewModel.VorgangsartId), "SelectedValue");

            vorgangAdresslisteControl.ButtonSearch.AddCommand(ViewModel.SearchCommand);
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // Writes the two combo selections as label/value pairs in a table, followed by a line
            // break, and returns the base report's result.
            rp.OpenTag("table");
            rp.WritePaar(vorgangAdresslisteControl.ComboBoxAuftrag);
            rp.WritePaar(vorgangAdresslisteControl.ComboBoxVorgangsart);
            rp.CloseTag();

            rp.Tag("br");

            return base.WriteReport(rp);
        }
    }
}
