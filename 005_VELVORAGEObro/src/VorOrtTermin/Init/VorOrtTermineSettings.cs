/*
 * Adds the Grenztermine grid with its bar, and the layout control, to the settings provider each
 * time the settings control manager raises QueryItems.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.VorOrtTermin.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.VorOrtTermin.ViewModel;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class VorOrtTermineSettings
    {
        private readonly GrenztermineControl control;

        public VorOrtTermineSettings(GrenztermineControl control, SettingsControlManager settingsControlManager)
        {
            this.control = control;
            settingsControlManager.QueryItems += (provider) => { AddSettingItems(provider); };
        }

        private void AddSettingItems(ISettingItemProvider provider)
        {
            // The grid's Name is set on every QueryItems call before the grid is added. The items
            // returned by both Add calls are not used further.
            control.GridControl.Name = "Vor-Ort-Termine";
            var gridViewBarSettings = provider.Add(control.Bar, control.GridControl, "79E53C47-8DB6-4EE7-97EB-4CC4EAEACDAA");
            var layoutControlSettings = provider.Add(control.LayoutControl, "63564E43-1784-44C8-8955-E9B06011AFA9", null);
        }
    }
}
