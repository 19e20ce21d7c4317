/*
 * Writes per-user registry entries under HKEY_CURRENT_USER so that Windows opens files of an
 * extension with a given executable. SetDefaultApp registers a ProgID named after the executable's
 * file name without extension, together with its open command. It then points
 * Software\Classes\<extension> at that ProgID and removes Explorer's UserChoice key for the
 * extension. SetMostRecentUsedApp rebuilds Explorer's OpenWithList for the extension so that it
 * holds only this executable. SetForOpenWith registers the executable under
 * Software\Classes\Applications, keyed by its full file name. The extension string goes unchanged
 * into the key paths.
 */
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System;

namespace VELVORA.Core
{
    public class DefaultAppChanger
    {
        private const string extensionUserChoiceKeyName = "UserChoice";
        private const string extensionOpenWithListKeyName = "OpenWithList";
        private const string mruList = "MRUList";
        private const string mruListEntry = "a";

        // {0} Persistenter Prozesspfad (z.B. "..\dir\app.exe")
        private const string applicationShellCommand = "\"{0}\" \"%1\"";

        // {0} Unterverzeichnis nach "HKEY_CURRENT_USER\"
        private const string softwareClassesKeyName = @"Software\Classes\{0}";
        // {0} Unterverzeichnis nach "HKEY_CURRENT_USER\"
        private const string softwareClassesAppShellCommandKeyName = @"Software\Classes\{0}\shell\open\command";
        // {0} Unterverzeichnis nach "HKEY_CURRENT_USER\"
        private const string softwareClassesAppsShellCommandKeyName = @"Software\Classes\Applications\{0}\shell\open\command";

        // {0} Unterverzeichnis nach "HKEY_CURRENT_USER\"
        private const string softwareExplorerFileExtensionKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\{0}";

        public void SetDefaultApp(string applicationProcessPath, string extension)
        {
            RegisterApplication(applicationProcessPath);
            SetApplicationForExtension(applicationProcessPath, extension);

            // Der Eintrag "UserChoice" in der Registry blockiert das Setzen der Dateiverknüpfung per Software.
            DeleteDefaultAppUserChoice(extension);
        }

        private void RegisterApplication(string applicationProcessPath)
        {
            // C:\dir\app.exe gives "app". SetApplicationForExtension derives the same name, which
            // is what links the extension key to this ProgID.
            var applicationName = Path.GetFileNameWithoutExtension(new FileInfo(applicationProcessPath).Name);
            var appShellCommandKeyName = string.Format(softwareClassesAppShellCommandKeyName, applicationName);
            // CreateSubKey opens the key if it already exists and creates any missing parent keys,
            // so repeated calls overwrite the command.
            var appKey = Registry.CurrentUser.CreateSubKey(appShellCommandKeyName);
            // An empty value name sets the key's default value, which the shell reads as the open
            // command.
            appKey.SetValue(string.Empty, string.Format(applicationShellCommand, applicationProcessPath), RegistryValueKind.String);
        }

        private void SetApplicationForExtension(string applicationProcessPath, string extension)
        {
            var fileName = Path.GetFileNameWithoutExtension(new FileInfo(applicationProcessPath).Name);
            var extensionKeyName = string.Format(softwareClassesKeyName, extension);
            var extensionKey = Registry.CurrentUser.CreateSubKey(extensionKeyName);
            // The default value of Software\Classes\<extension> names the ProgID that handles the
            // extension.
            extensionKey.SetValue(string.Empty, fileName, RegistryValueKind.String);
        }

        private void DeleteDefaultAppUserChoice(string extension)
        {
            var explorerUserChoiceKeyName = string.Format(softwareExplorerFileExtensionKeyName, extension);
            using (var explorerUserChoice = Registry.CurrentUser.CreateSubKey(explorerUserChoiceKeyName))
            {
                // The name is compared without regard to case, as registry key names are. The
                // existence check comes first because DeleteSubKey throws when the subkey is
                // absent.
                if (explorerUserChoice.GetSubKeyNames().Any(name => extensionUserChoiceKeyName.Equals(name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    explorerUserChoice.DeleteSubKey(extensionUserChoiceKeyName);
                }
            }
        }

        public void SetMostRecentUsedApp(string applicationProcessPath, string extension)
        {
            var fileName = new FileInfo(applicationProcessPath).Name;
            var explorerUserChoiceKeyName = string.Format(softwareExplorerFileExtensionKeyName, extension);
            using (var explorerUserChoice = Registry.CurrentUser.CreateSubKey(explorerUserChoiceKeyName))
            {
                if (explorerUserChoice.GetSubKeyNames().Any(name => extensionOpenWithListKeyName.Equals(name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // Deleting the old list first leaves no stale entries beside the single new
                    // one.
                    explorerUserChoice.DeleteSubKey(extensionOpenWithListKeyName);
                }
                using (var openWithListKey = explorerUserChoice.CreateSubKey(extensionOpenWithListKeyName))
                {
                    // MRUList gives the order of the list's entries by their value names. Here it
                    // names only "a".
                    openWithListKey.SetValue(mruList, mruListEntry, RegistryValueKind.String);
                    // The entry stores the file name with its extension, for example "app.exe",
                    // not the full path.
                    openWithListKey.SetValue(mruListEntry, fileName, RegistryValueKind.String);
                }
            }
        }

        public void SetForOpenWith(string applicationProcessPath)
        {
            var fileInfo = new FileInfo(applicationProcessPath);
            var command = string.Format(applicationShellCommand, applicationProcessPath);
            // The key under Applications uses the file name with its extension, unlike the ProgID
            // name in RegisterApplication.
            var commandAppKeyName = fileInfo.Name;
            var keyName = string.Format(softwareClassesAppsShellCommandKeyName, commandAppKeyName);
            using (var commandKey = Registry.CurrentUser.CreateSubKey(keyName))
            {
                commandKey.SetValue(string.Empty, string.Format(command, applicationProcessPath), RegistryValueKind.String);
            }
        }
    }
}
