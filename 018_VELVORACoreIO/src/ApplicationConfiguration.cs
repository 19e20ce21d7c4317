/*
 * Migrates an exe configuration from a shipped template into a live app config plus a separate
 * user settings file. Migrate builds the paths, and Szenario then picks a case from which files
 * exist. With no app or user config it is a new installation: the template is renamed and the user
 * file is seeded. With only the app config it is a migration: the user file is seeded from the old
 * app config before the template replaces it. With both files it is an update: the template
 * replaces the app config and the user file gains any new keys. Whenever the template exists, the
 * app config's appSettings are cleared afterwards.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.Core.IO
{
    public static class ApplicationConfiguration
    {
        public static void Migrate(string path)
        {
            var paths = CreateConfigurationPaths(path);
            // Szenario returns false only when the template file is missing, and then nothing is
            // touched, not even the appSettings cleanup.
            if (Szenario(paths, OnNewInstallation, OnMigration, OnUpdate))
                RemoveAppSettingsInConfigFile(paths.AppConfigPath);
        }
        private static void OnUpdate(ConfigurationPaths paths)
        {
            Replace(paths.TemplateConfigPath, paths.AppConfigPath);
            UpdateUserConfigWithAppConfig(paths.UserConfigPath, paths.AppConfigPath);
        }
        private static void OnMigration(ConfigurationPaths paths)
        {
            // The user file has to be seeded from the old app config before Replace overwrites it
            // with the template; swapping these steps would lose the old values.
            CreateUserConfig(paths.AppConfigPath, paths.UserConfigPath);
            // File.Replace moves the template's content over the app config and removes the
            // template file; the null argument means no backup is kept.
            Replace(paths.TemplateConfigPath, paths.AppConfigPath);
            // Keys that the new template brings in are appended to the user file, and existing
            // user values are left as they are.
            UpdateUserConfigWithAppConfig(paths.UserConfigPath, paths.AppConfigPath);
        }
        private static void OnNewInstallation(ConfigurationPaths paths)
        {
            // File.Move consumes the template, so the next call finds no template and does
            // nothing.
            Rename(paths.TemplateConfigPath, paths.AppConfigPath);
            CreateUserConfig(paths.AppConfigPath, paths.UserConfigPath);
        }
        private static bool Szenario(ConfigurationPaths paths, Action<ConfigurationPaths> onNewInstallation, Action<ConfigurationPaths> onMigration, Action<ConfigurationPaths> onUpdate)
        {
            //Preconditions
            if (!ExistsFile(paths.TemplateConfigPath))
                return false;

            //Szenario Check
            var existsUserConfig = ExistsFile(paths.UserConfigPath);
            var existsAppConfig = ExistsFile(paths.AppConfigPath);

            // If the user file exists but the app config does not, no callback runs, yet true is
            // still returned.
            if (!existsUserConfig && !existsAppConfig)
            {
                onNewInstallation?.Invoke(paths);
            }
            else if (existsAppConfig && !existsUserConfig)
            {
                onMigration?.Invoke(paths);
            }
            else if (existsUserConfig && existsAppConfig)
            {
                onUpdate?.Invoke(paths);
            }
            return true;
        }
        private static void RemoveAppSettingsInConfigFile(string configPath)
        {
            var config = LoadConfiguration(configPath);
            ClearAppSettings(config);
            SaveConfig(config);
        }
        private static void ClearAppSettings(Configuration config)
        {
            // Only the app config loses its keys; their values live on in the user file written
            // earlier.
            config.AppSettings.Settings.Clear();
        }
        /// <summary>
        /// Benutzereinstellungen erhalten und App.Config aktualisieren den in der Datei nicht enthaltenen Items.
        /// </summary>
        /// <param name="userConfigPath"></param>
        /// <param name="appConfigPath"></param>
        private static void UpdateUserConfigWithAppConfig(string userConfigPath, string appConfigPath)
        {
            // Example: app config A=1, B=2 and user file A=9 give a user file with A=9, B=2.
            var appConfig = LoadConfiguration(appConfigPath);
            var userSettings = LoadUserSettings(userConfigPath);
            AddMissingSettings(appConfig, userSettings);
            userSettings.Save(userConfigPath);
        }
        private static XDocument LoadUserSettings(string userConfigPath)
        {
            // A missing user file starts as an empty appSettings root, so every app key gets
            // written to it.
            if (!File.Exists(userConfigPath))
                return new XDocument(new XElement("appSettings"));
            return XDocument.Load(userConfigPath);
        }
        private static void AddMissingSettings(Configuration appConfig, XDocument userSettings)
        {
            var appSettingsElement = userSettings.Root;
            // Keys are matched with a case-sensitive List.Contains, so a key that differs only in
            // case is added again.
            var currentKeys = appSettingsElement.Elements("add").Select(e => (string)e.Attribute("key")).ToList();

            foreach (KeyValueConfigurationElement setting in appConfig.AppSettings.Settings)
            {
                if (!currentKeys.Contains(setting.Key))
                    appSettingsElement.Add(new XElement("add", new XAttribute("key", setting.Key), new XAttribute("value", setting.Value)));
            }
        }
        private static void SaveConfig(Configuration config)
        {
            config.Save();
        }
        private static Configuration LoadConfiguration(string path)
        {
            // Opens any file as an exe config with no user level; a later Save writes back to that
            // same file.
            return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = path }, ConfigurationUserLevel.None);
        }
        private static ConfigurationPaths CreateConfigurationPaths(string appConfigPath) => new ConfigurationPaths(appConfigPath);
        private static void CreateUserConfig(string appConfigPath, string userConfigPath)
        {
            // Seeding is the same merge: starting with no user file, the result holds every app
            // setting.
            UpdateUserConfigWithAppConfig(userConfigPath, appConfigPath);
        }
        private static void Rename(string templatePath, string appConfigPath) => File.Move(templatePath, appConfigPath);
        private static void Replace(string templatePath, string appConfigPath) => File.Replace(templatePath, appConfigPath, null);
        private static bool ExistsFile(string filePath) => File.Exists(filePath);
    }
}
