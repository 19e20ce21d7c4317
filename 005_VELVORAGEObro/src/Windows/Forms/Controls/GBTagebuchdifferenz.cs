/*
 * Shows Tagebuchdifferenz rows in a grid bound to TagebuchdifferenzViewModel. The constructor
 * attaches a colour behaviour to the grid view and subscribes to settings queries, so the bar and
 * grid are registered under a fixed key. InitDataBinding binds the two date editors to DatumVon
 * and DatumBis and wires the search button to LoadCommand. Dispose releases the colour behaviour
 * before the base control.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Tagebuchdifferenz;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTagebuchdifferenz : GridControlView<TagebuchdifferenzViewModel>
    {
        private readonly TagebuchdifferenzControl tagebuchdifferenzenControl;
        private readonly TagebuchdifferenzColorBehavior tagebuchdifferenzColorBehavior;


        public GBTagebuchdifferenz(
            TagebuchdifferenzViewModel viewModel, 
            TagebuchdifferenzControl control)
            : base(viewModel, control, null)
        {
            tagebuchdifferenzenControl = control; 
            tagebuchdifferenzColorBehavior = new TagebuchdifferenzColorBehavior(control.GridView);

            // Settings items are only added when the manager raises QueryItems, not at
            // construction.
            SettingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }
        
        private GridControlBarSettingsInitializer barSettingsInitializer;
        private void SettingsControlManager_QueryItems(ISettingItemProvider settingItemProvider)
        {
            // The constant string is the key under which the settings for this bar and grid are
            // stored.
            barSettingsInitializer = settingItemProvider.Add(
                tagebuchdifferenzenControl.Bar,
                tagebuchdifferenzenControl.GridControl,
                "04D23C16-B71E-47C8-A13B-0E0B6DE6C1A3");
        }

        protected override void InitDataBinding(System.ComponentModel.INotifyPropertyChanged notify)
        {
            // Base binding runs first, so ViewModel is available for the bindings below.
            base.InitDataBinding(notify);

            var binder = new ControlDataBinder(notify, "EditValue");

            binder.BindTo(tagebuchdifferenzenControl.DatumVon, nameof(ViewModel.DatumVon), nameof(tagebuchdifferenzenControl.DatumVon.EditValue));
            binder.BindTo(tagebuchdifferenzenControl.DatumBis, nameof(ViewModel.DatumBis), nameof(tagebuchdifferenzenControl.DatumBis.EditValue));

            tagebuchdifferenzenControl.ButtonSearch.AddCommand(ViewModel.LoadCommand);
        }

        protected override void Dispose(bool disposing)
        {
            // The colour behaviour is disposed whatever value disposing has.
            tagebuchdifferenzColorBehavior.Dispose();
            base.Dispose(disposing);
        }
    }
}
