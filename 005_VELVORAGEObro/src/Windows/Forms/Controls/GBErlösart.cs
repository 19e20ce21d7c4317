/*
 * Hosts the Erlösart grid in the shared grid view. The constructor hands the view model, the
 * control and its inner grid to the base class, then hooks the settings query so that bar and grid
 * settings are registered later.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBErlösart : DefaultGridControlView
    {
        private GBErlösartControl control;

        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBErlösart([KeyFilter(ViewTypes.Erlösart)] GridViewModel viewModel, GBErlösartControl control)
            : base(viewModel, control, control.GridControl, "967AE008-3B7C-448E-ADA7-8CB776AEC4F4")
        {
            this.control = control;
            this.SettingsControlManager.QueryItems += provider => AddSettingItems(provider);
        }

        private void AddSettingItems(ISettingItemProvider provider)
        {
            this.barSettingsInitializer = provider.Add(this.control.Bar, this.control.GridControl, "22B00450-7A56-4470-A164-57F5214FEDAC");
            // The new initializer gets the registered bar settings and the XML file name, but no
            // reference to it is kept.
            new PredefinedBarsettingsInitializer(this.barSettingsInitializer, "Erlösart.xml");
        }
    }
}
