namespace VELVORA.GEObüro.Forms
{
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Reads and writes the PDF printer settings under HKEY_CURRENT_USER. Construction throws if
    /// the ConversionProfiles key does not exist yet.
    /// </summary>
    internal class PdfCreatorRegistry
    {
        private const string pdfCreatorRegistryPath = @"Software\pdfforge\PDFCreator";
        private const string settingsRegistryPath = @"Software\pdfforge\PDFCreator\Settings";
        private const string creatorAppSettingsRegistryPath = @"Software\pdfforge\PDFCreator\Settings\CreatorAppSettings";
        private const string printerMappingsRegistryPath = @"Software\pdfforge\PDFCreator\Settings\ApplicationSettings\PrinterMappings";
        private const string conversionProfilesRegistryPath = @"Software\pdfforge\PDFCreator\Settings\ConversionProfiles";
        private const string subKeyNameActionOrder = "ActionOrder";
        private const string subKeyNameAutoSave = "AutoSave";
        private const string subKeyNameOpenViewer = "OpenViewer";
        private const string subKeyNamePrinting = "Printing";
        private const string primaryPrinterValueName = "PrimaryPrinter";
        private const string printerNameValueName = "PrinterName";
        private const string profileGuidValueName = "ProfileGuid";
        private const string conversionProfileGuidValueName = "Guid";
        private const string numClassesValueName = "numClasses";
        private const string geobüroProfileGuid = "bc333696-26ee-41bb-a805-f605e0eb892c";
        private string primaryPrinterMappingRegistryPath;
        private string geobüroConversionProfileRegistryPath;
        private string geobüroConversionProfileActionOrderRegistryPath;
        private string geobüroConversionProfileAutoSaveRegistryPath;
        private string geobüroConversionProfileOpenViewerRegistryPath;
        private string geobüroConversionProfilePrintingRegistryPath;
        public const string ErrorPdfCreatorVersionText = "Stellen Sie zusätzlich sicher, dass die installierte PDFCreator-Version 5.3.1 oder aktueller ist.\r\n" +
            "Bei Bedarf können Sie diesen über das Arbeitsplatzsetup installieren.";

        public string PrimaryPrinterName { get; private set; }

        public string GEObüroProfileGuid
        {
            get { return geobüroProfileGuid; }
        }

        public string DefaultProfileGuid { get; private set; }

        public PdfCreatorRegistry()
        {
            InitFields();
        }

        /// <summary>
        /// Initialisiert alle Felder.
        /// </summary>
        private void InitFields()
        {
            if (!ExistsPdfCreatorConversionProfilesInRegistry())
            {
                // Wenn das ConversionProfiles-Element nicht vorhanden ist, den PDFCreator bitte manuell starten, um das Profil anzulegen und die Installation zu prüfen.
                throw new ApplicationException("Fehler beim Zugriff auf den PDF-Creator konnten die Parameter nicht gelesen werden.\r\n" +
                    "Bitte installieren und starten Sie den PDFCreator manuell und erzeugen Sie ein Profil.\r\n\r\n" +
                    ErrorPdfCreatorVersionText);
            }
            // Order matters: the printer name locates its mapping, and that mapping holds the GUID
            // read as DefaultProfileGuid. It is read before SetFileSaveAs switches the mapping, so
            // it holds the GUID found at construction.
            PrimaryPrinterName = GetPrimaryPrinterName();
            primaryPrinterMappingRegistryPath = GetPrimaryPrinterMappingRegistryPath(PrimaryPrinterName);
            DefaultProfileGuid = GetPrimaryPrinterConversionProfile();
            geobüroConversionProfileRegistryPath = GetGeobüroProfileRegistryPath();
            // Registry paths use backslashes, so Path.Combine yields valid key paths, for example
            // ConversionProfiles\3\AutoSave.
            geobüroConversionProfileActionOrderRegistryPath = Path.Combine(geobüroConversionProfileRegistryPath, subKeyNameActionOrder);
            geobüroConversionProfileAutoSaveRegistryPath = Path.Combine(geobüroConversionProfileRegistryPath, subKeyNameAutoSave);
            geobüroConversionProfileOpenViewerRegistryPath = Path.Combine(geobüroConversionProfileRegistryPath, subKeyNameOpenViewer);
            geobüroConversionProfilePrintingRegistryPath = Path.Combine(geobüroConversionProfileRegistryPath, subKeyNamePrinting);
        }

        /// <summary>
        /// Setzt das Profil des primären Druckers in der Registry auf das Standardprofil zurück.
        /// </summary>
        public void ResetProfile()
        {
            SetPrimaryPrinterProfile(DefaultProfileGuid);
        }

        /// <summary>
        /// Aktiviert das geöffneten Dateien von GEObüro für die PDF-Umwandlung in der Registry.
        /// </summary>
        private void ActivateGEObüroProfile()
        {
            SetPrimaryPrinterProfile(GEObüroProfileGuid);
        }

        /// <summary>
        /// Both steps must finish before the print job starts. First the printer is mapped to the
        /// fixed profile GUID, then that profile is filled with the target directory and name.
        /// </summary>
        public void SetFileSaveAs(string targetDirectory, string targetFileName)
        {
            ActivateGEObüroProfile();
            SetConversionProfile(targetDirectory, targetFileName);
        }

        /// <summary>
        /// Reuses the profile whose Guid value equals the fixed GUID; otherwise a new numbered
        /// profile is created. A new profile has no Guid yet. SetConversionProfile writes it, so
        /// later lookups find it.
        /// </summary>
        private string GetGeobüroProfileRegistryPath()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(conversionProfilesRegistryPath, true))
            {
                // Suche SubKey mit offiziellem GUID, wenn vorhanden.
                string officialProfile = FindSubKeyNameByValue(key, conversionProfileGuidValueName, geobüroProfileGuid);
                // ... wenn nicht vorhanden, dann neues Profil anlegen
                string profileSubKey = officialProfile ?? CreateConversionProfile();
                return Path.Combine(conversionProfilesRegistryPath, profileSubKey);
            }
        }

        /// <summary>
        /// Legt das Profil für den Drucker fest, standardmäßig ist "bfe1db0a-2acf-42cb-aa52-d957def0bcf8" = Standard, reserviert ist "bc333696-26ee-41bb-a805-f605e0eb892c" = GEOBuero.
        /// </summary>
        /// <param name="profileGuid">Guid des Profils als String, standardmäßig ist "bfe1db0a-2acf-42cb-aa52-d957def0bcf8" = Standard, reserviert ist "bc333696-26ee-41bb-a805-f605e0eb892c" = GEOBuero</param>
        private void SetPrimaryPrinterProfile(string profileGuid)
        {
            // Up to 10 attempts, one second apart (about 9 s of waiting at most), before the busy
            // message is thrown.
            SetValue(primaryPrinterMappingRegistryPath, profileGuidValueName, profileGuid, 10);
        }

        /// <summary>
        /// Überprüft, ob der Registry-Key "ConversionProfiles" vorhanden ist.
        /// </summary>
        /// <remarks>
        /// Wenn dieser Key nicht vorhandne ist, ist die Installation nicht korrekt, oder der Pdf-Drucker ist noch nie gestartet worden.<br/>
        /// Der PDF-Creator legt diese Einträge erst beim ersten Start an.
        /// </remarks>
        /// <returns><see langword="true"/>, wenn der Key vorhanden ist, ansonsten <see langword="false"/>.</returns>
        private bool ExistsPdfCreatorConversionProfilesInRegistry()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(conversionProfilesRegistryPath))
                {
                    // OpenSubKey returns null for a missing key.
                    return key != null;
                }
            }
            catch
            {
                // In seltsamen Fällen ist der Wert mit DBNull.Value belegt. Message-Box kann in diesem Fall nicht angezeigt werden, deshalb false zurückgeben.
                return false;
            }
        }

        /// <summary>
        /// Gibt den Namen des primär verwendeten Druckers zurück, der in der Registry eingetragen ist.
        /// </summary>
        /// <returns>Name des primär verwendeten Druckers</returns>
        private string GetPrimaryPrinterName()
        {
            // Throws NullReferenceException when the CreatorAppSettings key is missing. Returns
            // null if the value is absent or not a string.
            using (var key = Registry.CurrentUser.OpenSubKey(creatorAppSettingsRegistryPath, true))
            {
                return key.GetValue(primaryPrinterValueName) as string;
            }
        }

        /// <summary>
        /// Gibt den Unterordner des primär verwendeten Druckers zurück, der in der Registry eingetragen ist.
        /// </summary>
        /// <param name="primaryPrinterName">gibt den Namen des primär verwendeten Druckers.</param>
        /// <returns>Name des Unterordners des primär verwendeten Druckers, der in der Registry eingetragen ist.</returns>
        private string GetPrimaryPrinterMappingRegistryPath(string primaryPrinterName)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(printerMappingsRegistryPath))
            {
                // If no mapping carries the printer name, printerSubKey is null and Path.Combine
                // throws ArgumentNullException.
                string printerSubKey = FindSubKeyNameByValue(key, printerNameValueName, primaryPrinterName);
                return Path.Combine(printerMappingsRegistryPath, printerSubKey);
            }
        }

        /// <summary>
        /// Gibt das Profil des primär verwendeten Druckers zurück.
        /// </summary>
        /// <returns>gibt das Profil des primär verwendeten Druckers.</returns>
        private string GetPrimaryPrinterConversionProfile()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(primaryPrinterMappingRegistryPath))
            {
                return key.GetValue(profileGuidValueName) as string;
            }
        }

        /// <summary>
        /// Sets the profile up for silent saving: no print dialog, no progress, autosave
        /// overwriting an existing file, no viewer and no extra printing.
        /// </summary>
        private void SetConversionProfile(string targetDirectory, string targetFileName)
        {
            SetValueToGEObüroConversionProfile("AuthorTemplate", Application.ProductName);
            // Stored without extension, so C:\Out\Plan.pdf gives Plan. PdfCreator then waits for
            // exactly C:\Out\Plan.pdf.
            SetValueToGEObüroConversionProfile("FileNameTemplate", Path.GetFileNameWithoutExtension(targetFileName));
            SetValueToGEObüroConversionProfile(conversionProfileGuidValueName, geobüroProfileGuid);
            SetValueToGEObüroConversionProfile("Name", "GEObüroProfile");
            SetValueToGEObüroConversionProfile("OutputFormat", "PdfA3B");
            SetValueToGEObüroConversionProfile("ShowOnlyErrorNotifications", true);
            SetValueToGEObüroConversionProfile("SaveFileTemporary", false);
            SetValueToGEObüroConversionProfile("ShowProgress", false);
            SetValueToGEObüroConversionProfile("ShowQuickActions", false);
            SetValueToGEObüroConversionProfile("SkipPrintDialog", true);
            SetValueToGEObüroConversionProfile("SkipSendFailures", true);
            // Each backslash is stored doubled, so C:\Out becomes C:\\Out.
            SetValueToGEObüroConversionProfile("TargetDirectory", targetDirectory.Replace(@"\", @"\\"));

            // Removing all ActionOrder entries leaves no follow-up actions in the profile.
            ClearSubkeysOnGEObüroConversionProfileActionOrder();
            SetValueToGEObüroConversionProfileAutoSave("Enabled", true);
            SetValueToGEObüroConversionProfileAutoSave("ExistingFileBehaviour", "Overwrite");
            SetValueToGEObüroConversionProfileOpenViewer("Enabled", false);
            SetValueToGEObüroConversionProfileOpenViewer("OpenWithPdfArchitect", false);
            SetValueToGEObüroConversionProfilePrinting("Enabled", false);
        }

        private string CreateConversionProfile()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(conversionProfilesRegistryPath, true))
            {
                // numClasses holds the profile count as a string, and Convert.ToInt32 turns a
                // missing value into 0. The new profile takes the old count as its name: with
                // numClasses 3, subkey 3 is created and numClasses becomes 4.
                int currentCount = Convert.ToInt32(key.GetValue(numClassesValueName));
                string containerName = currentCount.ToString();
                string newCount = (currentCount + 1).ToString();
                key.SetValue(numClassesValueName, newCount);
                key.Flush();

                // The four child keys are created here because the SetValue helpers only open
                // existing keys and fail when one is missing.
                using (var newGuidProfile = key.CreateSubKey(containerName))
                {
                    newGuidProfile.CreateSubKey(subKeyNameActionOrder);
                    newGuidProfile.CreateSubKey(subKeyNameAutoSave);
                    newGuidProfile.CreateSubKey(subKeyNameOpenViewer);
                    newGuidProfile.CreateSubKey(subKeyNamePrinting);
                    newGuidProfile.Flush();
                }
                return containerName;
            }
        }

        private void ClearSubkeysOnGEObüroConversionProfileActionOrder()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(geobüroConversionProfileActionOrderRegistryPath, true))
            {
                // DeleteSubKey throws if an entry has children of its own.
                foreach (string subkey in key.GetSubKeyNames().ToList())
                {
                    key.DeleteSubKey(subkey);
                }
                key.Flush();
            }
        }

        private void SetValueToGEObüroConversionProfile(string name, object value)
        {
            SetValue(geobüroConversionProfileRegistryPath, name, value);
        }

        private void SetValueToGEObüroConversionProfileAutoSave(string name, object value)
        {
            SetValue(geobüroConversionProfileAutoSaveRegistryPath, name, value);
        }

        private void SetValueToGEObüroConversionProfileOpenViewer(string name, object value)
        {
            SetValue(geobüroConversionProfileOpenViewerRegistryPath, name, value);
        }

        private void SetValueToGEObüroConversionProfilePrinting(string name, object value)
        {
            SetValue(geobüroConversionProfilePrintingRegistryPath, name, value);
        }

        /// <summary>
        /// attempts is the total number of tries; the default of 1 means one try with no wait. Once
        /// all attempts fail, the busy message is thrown.
        /// </summary>
        private void SetValue(string path, string name, object value, int attempts = 1)
        {
            while (attempts > 0 && !TrySetValue(path, name, value))
            {
                attempts--;
                if (attempts > 0)
                {
                    Thread.Sleep(1000);
                }
            }
            if (attempts == 0)
            {
                throw new Exception("Der PDFCreator wird gerade verwendet. Bitte warten Sie einige Sekunden und versuchen Sie es dann erneut.");
            }
        }

        private bool TrySetValue(string path, string name, object value)
        {
            // A missing key is the only failure reported as false. Other registry errors are
            // thrown.
            using (var key = Registry.CurrentUser.OpenSubKey(path, true))
            {
                if (key == null)
                {
                    return false;
                }
                key.SetValue(name, value);
                key.Flush();
                return true;
            }
        }

        /// <summary>
        /// Gibt den SubKey-Namen mit einem bestimmten Schlüsselwert zurück.
        /// </summary>
        /// <param name="key">SubKey, der durchsucht werden soll.</param>
        /// <param name="keyName">Name des Schlüssels.</param>
        /// <param name="searchValue">Wert, nach dem in der SubKey gesucht werden soll.</param>
        /// <returns>Returns den Namen des SubKeys, wenn der entsprechende Schlüsselwert vorhanden ist, ansonsten <see langword="null"/>.</returns>
        private string FindSubKeyNameByValue(RegistryKey key, string keyName, string searchValue)
        {
            // Returns the first child whose value equals searchValue exactly, otherwise null. A
            // null key throws NullReferenceException.
            foreach (string subKeyName in key.GetSubKeyNames())
            {
                using (var subKey = key.OpenSubKey(subKeyName, true))
                {
                    string subValue = subKey.GetValue(keyName) as string;

                    if (subValue == searchValue)
                    {
                        return subKeyName;
                    }
                }
            }
            return null;
        }
    }
}
