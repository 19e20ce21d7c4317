/*
 * Reads and writes GEObüro settings under one fixed subkey in the current-user and local-machine
 * registry hives, checks registry entries for setup and Visual C++ runtime versions, and registers
 * the gbconnect URL scheme for the current user. The public getters and setters go through generic
 * helpers that open the subkey on each call and swallow every exception, so failures come back as
 * defaults or silent no-ops. The udl file name is read from the user hive first and written to
 * both hives. SetStartInfos reads the previous user version before overwriting it, so the caller's
 * parameter receives the last-run version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using NLog;
using VELVORA.Core;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.IO
{
    public class GEObüroRegistry
    {
        #region Fields

        private const string GEObüroRegistrySubPath = @"Software\VELVORA Datentechnik\GEObüro SQL";
        private const string VcRedistPath = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\X86";

        private const string STR_Path = "Path";
        private const string STR_Udl = "udl";
        private const string STR_CurrentVersion = "CurrentVersion";
        private const string GBCONNECT = "gbconnect";
        private static Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Methods

        public static string GetGEObüroProgrammPfad()
        {
            return GetUserValue<string>(STR_Path, null);
        }


        /// <summary>
        /// Gibt den Dateinamen der udl-Datei zurück. Zuerst wird in den Benutzereinstellungen,
        /// danach in den Einstellungen des Rechners gesucht.
        /// </summary>
        public static string GetGEObüroUdlFileName()
        {
            string udl = GetUserValue<string>(STR_Udl, null);
            // The machine hive is consulted only when the user read yields null, either because
            // the value is absent or because the read failed.
            if (udl == null)
                udl = GetMachineValue<string>(STR_Udl, null);
            return udl;
        }

        /// <summary>
        /// Gibt die GEObüroSql - Version zurück, die im letzten mal gestartet wurde.
        /// </summary>
        public static string GetGEObüroVersion()
        {
            return GetUserValue<string>(STR_CurrentVersion, null);
        }

        public static bool ExistWkSetupVersion(string version)
        {
            bool result = true;
            string subPath = GEObüroRegistrySubPath;
            try
            {
                // The value name is the prefix plus the version string, so version "5.2" looks for
                // "WSSetup5.2". If the subkey is missing, OpenSubKey returns null, and the
                // resulting exception is caught as false.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subPath))
                    result = key.GetValueNames().Contains("WSSetup" + version);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public static bool IsMinVcRedistVersion(int major, int minor, int bld)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(VcRedistPath))
                {
                    // The direct casts expect DWORD values. A missing value or one of another type
                    // throws, and the catch below turns that into false.
                    int vrMajor = (int)key.GetValue("Major");
                    int vrMinor = (int)key.GetValue("Minor");
                    int vrBld = (int)key.GetValue("Bld");

                    // The versions are compared field by field in order. Installed 14.20.3 against
                    // required 14.16.5 passes on minor, while installed 14.20.3 against required
                    // 14.20.5 fails on build.
                    if (vrMajor > major) return true;

                    if (vrMajor == major && vrMinor > minor) return true;

                    if (vrMajor == major && vrMinor == minor && vrBld >= bld) return true;
                }
            }
            catch
            {

            }
            return false;
        }

        public static void SetGEObüroUdlFileName(string fileName)
        {
            SetUserValue(STR_Udl, fileName);
            SetMachineValue(STR_Udl, fileName);
        }

        public static void SetStartInfos(IGEObüroParameter parameter)
        {
            try
            {
                // The machine and user writes are in separate try blocks, so a failure writing to
                // LocalMachine does not prevent the user write.
                using (RegistryKey machineKey = Registry.LocalMachine.CreateSubKey(GEObüroRegistrySubPath))
                {
                    machineKey.SetValue(STR_Path, parameter.Path);
                    machineKey.SetValue(STR_CurrentVersion, parameter.ProductVersion);
                }
            }
            catch
            {
            }

            try
            {
                using (RegistryKey userKey = Registry.CurrentUser.CreateSubKey(GEObüroRegistrySubPath))
                {
                    userKey.SetValue(STR_Path, parameter.Path);
                    // This is read before the next line overwrites it. VersionLastRun becomes null
                    // when no earlier value exists or the value is not a string.
                    parameter.VersionLastRun = userKey.GetValue(STR_CurrentVersion) as string;
                    userKey.SetValue(STR_CurrentVersion, parameter.ProductVersion);
                }
            }
            catch
            {
            }

        }

        #region Base Methods

        public static T GetUserValue<T>(string name, T defaultValue = default(T)) where T : class
        {
            string subPath = GEObüroRegistrySubPath;

            try
            {
                // CreateSubKey opens or creates the key, so even a read creates the user subkey. A
                // missing value returns null rather than defaultValue, and only a failed cast or
                // other exception returns the default.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subPath))
                {
                    return (T)key.GetValue(name, null);
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static void SetUserValue<T>(string name, T value) where T : class
        {
            string subPath = GEObüroRegistrySubPath;

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subPath))
                {
                    key.SetValue(name, value);
                }
            }
            catch (Exception)
            {
            }
        }

        public static T GetMachineValue<T>(string name, T defaultValue = default(T)) where T : class
        {
            string subPath = GEObüroRegistrySubPath;

            try
            {
                // The machine key is opened read-only. A missing subkey yields null, and the
                // exception that follows returns the default.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subPath))
                {
                    return (T)key.GetValue(name, null);
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static void SetMachineValue<T>(string name, T value) where T : class
        {
            string subPath = GEObüroRegistrySubPath;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(subPath))
                {
                    key.SetValue(name, value);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void DeleteUserValue(string name)
        {
            string subPath = GEObüroRegistrySubPath;

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subPath))
                {
                    // DeleteValue throws when the value does not exist, and that case is ignored
                    // like any other failure.
                    key.DeleteValue(name);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public static void RegisterGBConnectUri()
        {
            try
            {
                // The empty display name makes the default value read "URL: Protocol".
                RegisterGEObüroConnectUri(GBCONNECT, "");
            }
            catch (Exception ex)
            {
                LogWriter.Debug(Logger, typeof(GEObüroRegistry), $"Fehler beim registrieren von {GBCONNECT}:// für GEObüroConnect", ex, "RegisterGBConnectUri");
            }
        }

        private static void RegisterGEObüroConnectUri(string urlHandler, string displayName)
        {
            using (RegistryKey mainKey = Registry.CurrentUser.CreateSubKey($"SOFTWARE\\Classes\\{urlHandler}"))
            {
                string applicationLocation = GetGEObüroConnectPath();

                // The "URL Protocol" value is what Windows uses to treat this Classes key as a URL
                // scheme handler.
                mainKey.SetValue("", $"URL:{displayName} Protocol");
                mainKey.SetValue("URL Protocol", displayName);

                SetDefaultIcon(mainKey, applicationLocation);
                SetOpenCommand(mainKey, applicationLocation);
            }
        }

        private static string GetGEObüroConnectPath()
        {
            // The executable is expected in the same directory as the running assembly.
            var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(assemblyPath, "GEObüroConnect.exe");
        }

        private static void SetOpenCommand(RegistryKey key, string applicationLocation)
        {
            using (RegistryKey commandKey = key.CreateSubKey(@"shell\open\command"))
            {
                // The quoted executable path is followed by "%1", so the full invoked URL is
                // passed as the first argument.
                commandKey.SetValue("", $"\"{applicationLocation}\" \"%1\"");
            }
        }

        private static void SetDefaultIcon(RegistryKey key, string applicationLocation)
        {
            using (RegistryKey iconKey = key.CreateSubKey("DefaultIcon"))
            {
                // The ",1" suffix selects the icon at index 1 inside the executable.
                iconKey.SetValue("", applicationLocation + ",1");
            }
        }
        #endregion
    }
}
