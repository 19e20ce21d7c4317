/*
 * Keeps the program's settings under one registry subkey in both the current-user and the
 * local-machine hive. It also checks the installed x86 VC runtime version and registers a
 * gbconnect URL protocol that starts an executable beside the running assembly. Readers fall back
 * from the user hive to the machine hive where a value may be missing. Writers usually update both
 * hives. Nearly every registry call swallows its exceptions, so failures show up only as null,
 * false or a skipped write.
 */
using VELVORA.Core;
using VELVORA.GEObüro.Contracts;
using Microsoft.Win32;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.IO
{
    public class GEObüroRegistry
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private const string GEObüroRegistrySubPath = @"Software\VELVORA Datentechnik\GEObüro SQL";
        private const string VcRedistPath = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\14.0\VC\Runtimes\X86";

        private const string STR_Path = "Path";
        private const string STR_Udl = "udl";
        private const string STR_CurrentVersion = "CurrentVersion";
        private const string GBCONNECT = "gbconnect";

        /// <summary>
        /// Returns the geObuero program path.
        /// </summary>
        /// <returns></returns>
        public static string GetGEObüroProgrammPfad()
        {
            // GetUserValue creates the user subkey if it is missing, and an absent value comes
            // back as null. A blank path is also turned into null, so callers only need to test
            // for null.
            var programPath = GetUserValue<string>(STR_Path);

            if ( string.IsNullOrWhiteSpace( programPath ) )
            {
                return null;
            }

            return programPath;
        }

        /// <summary>
        /// Liefert den Namen der udl-Datei mit der die aktuelle Programmsession verbunden ist
        /// </summary>
        /// <returns></returns>
        public static string GetGEObüroUdlFileName()
        {
            //entweder ist ein User verlinkt 
            //oder eine letzte Datenquelle eines Benutzers wird im Registry User-Bereich gespeichert
            //oder die letzte Datenquelle eines Udl-Users muss expliziet im HKLM gespeichert sein

            var udlFile = GetUserValue<string>(STR_Udl);

            // Only null falls back to the machine hive; an empty string stored for the user is
            // returned as it is.
            if (udlFile == null )
            {
                udlFile = GetMachineValue<string>(STR_Udl);
            }

            return udlFile;
        }

        /// <summary>
        /// Liefert die geObuero Version
        /// </summary>
        /// <returns></returns>
        public static string GetGEObüroVersion()
        {
            return GetUserValue<string>(STR_CurrentVersion);
        }

        /// <summary>
        /// Prüft ob ein WSSetup für die Version existiert
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool ExistWkSetupVersion( string version )
        {
            // If the machine subkey does not exist, OpenSubKey returns null and GetValueNames
            // throws. The catch then turns that into false.
            var exist = true;

            try
            {
                using ( var regKey = Registry.LocalMachine.OpenSubKey( GEObüroRegistrySubPath ) )
                {
                    // The value name is the prefix joined directly to the version: version "5.2"
                    // looks for a value named "WSSetup5.2".
                    exist = regKey
                        .GetValueNames()
                        .Contains( "WSSetup" + version );
                }
            }
            catch
            {
                exist = false;
            }

            return exist;
        }

        public static bool IsMinVcRedistVersion( int major, int minor, int bld )
        {
            try
            {
                // Example: installed 14.20.27508 against a minimum of 14.16.27012 has equal majors
                // and minor 20 > 16, so the result is true. A missing key, a missing value or a
                // non-DWORD value throws in the cast and ends as false.
                using ( var regKey = Registry.LocalMachine.OpenSubKey(VcRedistPath) )
                {
                    // Lese die Version (Major, Minor, Build)
                    var versionMajor =  (int)regKey.GetValue("Major"); // Major.Minor.Build
                    var versionMinor = (int)regKey.GetValue("Minor");
                    var versionBld = (int)regKey.GetValue("Bld");

                    return versionMajor > major 
                        || versionMajor == major && versionMinor > minor 
                        || versionMajor == major && versionMinor == minor && versionBld >= bld;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Setzt den Dateinamen den aktuell die Programmsession benutzt.
        /// </summary>
        /// <param name="fileName"></param>
        public static void SetGEObüroUdlFileName( string fileName )
        {
            // The user hive is written first. A failed machine write is swallowed, so the user
            // value may end up set on its own.
            SetUserValue( STR_Udl, fileName );
            SetMachineValue( STR_Udl, fileName );
        }

        public static void SetStartInfos( IGEObüroParameter parameter )
        {
            try
            {
                using ( RegistryKey regKey = Registry.CurrentUser.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    // This read must happen before SetGEObüroValues, because that call overwrites
                    // CurrentVersion in this same user key. Reading afterwards would always yield
                    // the new version.
                    parameter.VersionLastRun = regKey.GetValue( STR_CurrentVersion ) as string;
                }
            }
            catch
            {
                // Fehler beim Lesen der Registry
            }

            SetGEObüroValues( parameter.Path, parameter.Version);
        }


        public static void SetGEObüroValues( string programPath, string version = null )
        {
            try
            {
                using ( RegistryKey regKey = Registry.LocalMachine.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    regKey.SetValue( STR_Path, programPath );
                    
                    // A null version leaves any stored CurrentVersion unchanged in both hives.
                    if ( version != null )
                    {
                        regKey.SetValue( STR_CurrentVersion, version );
                    }
                }
            }
            catch
            {
                // Fehler beim Schreiben in die Registry
            }

            // A separate try block, so that a failed machine-hive write, for example without write
            // rights, does not stop the user-hive write.
            try
            {
                using ( RegistryKey regKey = Registry.CurrentUser.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    regKey.SetValue( STR_Path, programPath );
                    if ( version != null )
                    {
                        regKey.SetValue( STR_CurrentVersion, version );
                    }
                }
            }
            catch
            {
                // Fehler beim Schreiben in die Registry
            }
        }

        public static T GetUserValue<T>( string name, T defaultValue = null ) where T : class
        {
            try
            {
                using ( RegistryKey regKey = Registry.CurrentUser.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    // A missing value gives null, not defaultValue. defaultValue is returned only
                    // when something throws, such as a cast to a type the stored value does not
                    // have.
                    return (T)regKey.GetValue( name );
                }
            }
            catch ( Exception ){ }

            return defaultValue;
        }

        public static void SetUserValue<T>( string name, T value ) where T : class
        {
            try
            {
                using ( RegistryKey regKey = Registry.CurrentUser.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    // CreateSubKey creates the subkey on first use, so this write does not depend
                    // on an earlier read.
                    regKey.SetValue( name, value );
                }
            }
            catch ( Exception ){ }
        }

        public static T GetMachineValue<T>( string name, T defaultValue = null ) where T : class
        {
            try
            {
                // OpenSubKey opens read-only and creates nothing. A missing key yields null, the
                // GetValue call then throws, and the method returns defaultValue.
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(GEObüroRegistrySubPath))
                {
                    return (T)regKey.GetValue(name);
                }
            }
            catch ( Exception ) { }

            return defaultValue;
        }

        public static void SetMachineValue<T>( string name, T value ) where T : class
        {
            try
            {
                using ( RegistryKey regKey = Registry.LocalMachine.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    regKey.SetValue( name, value );
                }
            }
            catch ( Exception ) { }
        }

        public static void DeleteUserValue( string name )
        {
            try
            {
                using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( GEObüroRegistrySubPath ) )
                {
                    // Deleting a value that does not exist throws, and the exception is ignored
                    // here.
                    key.DeleteValue( name );
                }
            }
            catch ( Exception ) { }
        }

        public static void RegisterGBConnectUri()
        {
            try
            {
                // With an empty display name, the key's default value becomes "URL: Protocol" and
                // "URL Protocol" is empty. Windows needs only the presence of "URL Protocol" to
                // treat the key as a URL handler.
                RegisterGEObüroConnectUri(GBCONNECT, "");
            }
            catch ( Exception ex )
            {
                // Only this wrapper catches; any exception from registering the protocol reaches
                // this point and is logged at debug level.
                LogWriter.Debug( Logger, typeof(GEObüroRegistry), "Fehler beim registrieren von gbconnect:// für GEObüroConnect", ex, "RegisterGBConnectUri" );
            }
        }

        private static void RegisterGEObüroConnectUri( string urlHandler, string displayName )
        {
            // Writing under the current user's Software\Classes registers the scheme for this user
            // only and needs no machine-wide write rights.
            using ( RegistryKey key = Registry.CurrentUser.CreateSubKey( "SOFTWARE\\Classes\\" + urlHandler ) )
            {
                var appPath = GetGEObüroConnectPath();

                key.SetValue("", "URL:" + displayName + " Protocol");
                key.SetValue("URL Protocol", displayName);

                SetDefaultIcon(key, appPath);
                SetOpenCommand(key, appPath);
            }
        }

        private static string GetGEObüroConnectPath()
        {
            var exeDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );
            // GEObüroConnect.exe is expected in the same directory as the assembly running this
            // code, whether or not the file exists.
            return Path.Combine( exeDir, "GEObüroConnect.exe" );
        }

        private static void SetOpenCommand( RegistryKey key, string applicationLocation )
        {
            using ( RegistryKey shellKey = key.CreateSubKey( "shell\\open\\command" ) )
            {
                shellKey.SetValue( "", "\"" + applicationLocation + "\" \"%1\"" );
            }
        }

        private static void SetDefaultIcon( RegistryKey key, string applicationLocation )
        {
            using ( RegistryKey iconKey = key.CreateSubKey( "DefaultIcon" ) )
            {
                // The text after the comma is an icon index: here the icon at index 1 inside the
                // executable is used.
                iconKey.SetValue( "", applicationLocation + ",1" );
            }
        }
    }
}
