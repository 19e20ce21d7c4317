/*
 * Adapts a SettingsController to IDruckOptionSettings: items are registered by name, Read restores
 * their stored values, and Write persists them. The store is keyed by a fixed name, the database
 * instance and the current user id.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Drucken.Forms
{
    public class DruckOptionSettings : IDruckOptionSettings
    {
        SettingsController settingsController;

        public DruckOptionSettings(IUserCommunicator user, IWaitController waitController)
        {
            // The user id is read once, here, so the store stays bound to the user at construction
            // time.
            settingsController = new SettingsController(new DetailSettingsStore("Druckauftrags-Combobox", GBDB.Instance, GBForm.UserID), waitController, null, user);

        }

        /// <summary>
        /// Items are registered under their own Name.
        /// </summary>
        public void AddSettingsItem(ISettingsItem item) => settingsController.SettingItemProvider.AddSettingItem(item.Name, item);

        public void Read() => settingsController.Restore(null, true);

        public void Write() => settingsController.MakePersistent();
    }
}
