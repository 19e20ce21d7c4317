/*
 * A grid view for the Erlösart view type. Autofac's key filter supplies the GridViewModel
 * registered under ViewTypes.Erlösart. The base receives that view model, the control, the
 * control's grid and a fixed GUID-formatted string. Whenever the settings manager raises
 * QueryItems, the control's bar and grid are added to the provider, and predefined bar settings
 * are set up from Erlösart.xml.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL.Collections;
using VELVORA.Core.BL.Configuration;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Bars;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBErlösart : DefaultGridControlView
    {
        private GBErlösartControl control;
        /// <summary>
        /// Replaced every time QueryItems is raised and AddSettingItems runs.
        /// </summary>
        private GridControlBarSettingsInitializer barSettingsInitializer;

        public GBErlösart([KeyFilter(ViewTypes.Erlösart)] GridViewModel viewModel, GBErlösartControl control) : base(viewModel, control, control.GridControl, "967AE008-3B7C-448E-ADA7-8CB776AEC4F4")
        {
            this.control = control;
            // Subscribed in the constructor, so settings entries are added whenever the manager
            // queries for items.
            this.SettingsControlManager.QueryItems += p => AddSettingItems(p);
        }

        #region Einstellungen

        private void AddSettingItems(ISettingItemProvider provider)
        {
            // Registers the bar together with its grid under a fixed GUID-formatted key.
            barSettingsInitializer = provider.Add(control.Bar, control.GridControl, "22B00450-7A56-4470-A164-57F5214FEDAC");

            new Initializer.PredefinedBarsettingsInitializer(barSettingsInitializer, "Erlösart.xml");
        }

        #endregion
    }
}
