/*
 * Registers the order-address bar and grid with the settings manager: every QueryItems request
 * adds one setting item under a fixed key and applies the predefined bar settings from
 * AuftragAdresse.xml.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseInitSettings
    {
        private readonly AuftragAdresseControl auftragAdresseControl;

        public AuftragAdresseInitSettings(SettingsControlManager settingsControlManager, AuftragAdresseControl auftragAdresseControl)
        {
            // The handler reads the control only when QueryItems fires, and by then the
            // constructor has stored it.
            settingsControlManager.QueryItems += AddSettingsItems;
            this.auftragAdresseControl = auftragAdresseControl;
        }

        protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
        {
            var item = settingItemProvider.Add(auftragAdresseControl.Bar, auftragAdresseControl.GridControl, "0570644F-BF7F-4194-93A4-87D5896F4587");
            new PredefinedBarsettingsInitializer(item, "AuftragAdresse.xml");
        }
    }
}
