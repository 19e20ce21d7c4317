/*
 * Reads and writes a boolean "don't show this dialog again" setting. Reads parse the value
 * supplied by Parameter. Writes go to the executable's appSettings under a fixed key, followed by
 * a save and a section refresh.
 */
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using System.Configuration;

namespace VELVORA.AuftragsexportSNExport.BL.Controllers
{
    internal class DialogSettingsController : IDialogSettingsController
    {
        private const string key = "DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen";
        private readonly Parameter parameter;

        public DialogSettingsController(Parameter parameter)
        {
            this.parameter = parameter;
        }

        public bool GetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen()
        {
            // A null Parameter, a missing value or text that is not "true"/"false" (in any casing)
            // all give false.
            if (bool.TryParse(parameter?.DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen, out var result))
                return result;

            return false;
        }

        public void SetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen(bool value)
        {
            // Open, change, save and refresh must run in this order. RefreshSection makes later
            // ConfigurationManager.AppSettings reads take the saved value instead of the cached
            // one.
            var config = GetConfig();
            UpdateAppSettingValue(value, config);
            SaveConfig(config);
            RefreshAppSettings();
        }

        private Configuration GetConfig()
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        private void RefreshAppSettings()
        {
            ConfigurationManager.RefreshSection("appSettings");
        }

        private void SaveConfig(Configuration config)
        {
            config.Save(ConfigurationSaveMode.Modified);
        }

        private void UpdateAppSettingValue(bool value, Configuration config)
        {
            // bool.ToString writes "True" or "False", which bool.TryParse reads back.
            var strValue = value.ToString();
            // The first write creates the entry; later writes overwrite its value.
            if (config.AppSettings.Settings[key] is null)
                config.AppSettings.Settings.Add(key, strValue);
            else
                config.AppSettings.Settings[key].Value = strValue;
        }
    }
}
