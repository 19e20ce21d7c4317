/*
 * Saves the current layout as the default layout the first time the settings controller raises
 * Restoring, then stops listening.
 */
using VELVORA.Core.Contracts.Settings;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    class SaveDefaultSettingsInitializer
    {
        private readonly ILayoutSettingsManager settingsManager;

        public SaveDefaultSettingsInitializer(ISettingsController controller, ILayoutSettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
            controller.Restoring += SettingsController_Restoring;
        }

        private void SettingsController_Restoring(object sender, CancelEventArgs e)
        {
            var c = (ISettingsController)sender;
            // Unsubscribing first makes the save happen only once, so later restores do not
            // overwrite the default.
            c.Restoring -= SettingsController_Restoring;
            settingsManager.SaveDefaultLayout();
        }
    }
}
