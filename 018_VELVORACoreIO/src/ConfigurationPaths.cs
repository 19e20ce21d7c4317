/*
 * Derives the config file paths from the first .exe found in a folder. Example: a folder C:\App
 * holding Tool.exe gives app config C:\App\Tool.exe.config, template
 * C:\App\Tool.exe.config.template and user file C:\App\Tool.exe.user.config.
 */
using System.IO;

namespace VELVORA.Core.IO
{
    internal class ConfigurationPaths
    {
        public string TemplateConfigPath { get; }
        public string AppConfigPath { get; }
        public string UserConfigName { get; }
        public string UserConfigPath { get; }
        public ConfigurationPaths(string path)
        {
            var exePath = GetAppPath(path);
            AppConfigPath = GetAppPathConfigPath(exePath);
            TemplateConfigPath = GetTemplateConfigPath(AppConfigPath);
            UserConfigName = BuildUserConfigName(AppConfigPath);
            UserConfigPath = BuildUserConfigPath(AppConfigPath, UserConfigName);
        }
        private string GetAppPathConfigPath(string exePath) => $"{exePath}.config";
        private string GetTemplateConfigPath(string appConfigPath) => $"{appConfigPath}.template";
        /// <summary>
        /// Takes the first result of Directory.GetFiles; a folder with no .exe throws here.
        /// </summary>
        private string GetAppPath(string path) => Directory.GetFiles(path, "*.exe")[0];
        private string BuildUserConfigName(string appConfigPath)
        {
            var namePathExe = Path.GetFileNameWithoutExtension(appConfigPath);
            var namePathConfig = Path.GetExtension(appConfigPath);
            return $"{namePathExe}.user{namePathConfig}";
        }
        private string BuildUserConfigPath(string appConfigPath, string userConfigName)
        {
            return Path.Combine(Path.GetDirectoryName(appConfigPath), userConfigName);
        }
    }
}
