/*
 * Reads update settings from updatecheck.ini in the application's base directory. From it, the
 * class builds the update and licence URLs and a space-separated list of module names with file
 * revisions. That list keeps only modules that name no licence, or for which the licence manager
 * grants at least one. The IniReader is created on the first read and reused afterwards, and Exist
 * tells whether the file is present. IniDefaultPath separately makes sure a per-user ini exists in
 * the roaming application data folder.
 */
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.Core.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.IO
{
    public class UpdateCheckIni
    {
        private const string STR_IniAbschnittUpdateModule = "UpdateModule";
        private const string STR_PfadToUpdateCheckIni = "updatecheck.ini";
        private const string STR_AbschnittSupportUploadVELVORA = "SupportUpload.VELVORA";

        private readonly ILizenzManager lizenzManager;
        private IniReader iniReader = null;

        private string IniPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, STR_PfadToUpdateCheckIni); }
        }

        /// <summary>
        /// Reading this property creates the file if it is absent, with an [UpdateInformation]
        /// section, a LastUpdateCheck value and IntervalSelection 2. An existing file is left
        /// untouched.
        /// </summary>
        public string IniDefaultPath
        {
            get
            {
                string iniDefaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GEObuero_UpdateCheck.ini");
                if (!File.Exists(iniDefaultPath))
                {
                    using (TextWriter tw = new StreamWriter(iniDefaultPath))
                    {
                        tw.WriteLine("[UpdateInformation]");
                        tw.WriteLine("LastUpdateCheck=01.01.1900");
                        tw.WriteLine("IntervalSelection=2");
                    }
                }
                return iniDefaultPath;
            }
        }

        public UpdateCheckIni(ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
        }

        /// <summary>
        /// Checks only the base-directory file, not the one behind IniDefaultPath.
        /// </summary>
        public bool Exist()
        {
            return File.Exists(IniPath);
        }

        private IniReader Reader
        {
            get
            {
                if (iniReader == null)
                {
                    iniReader = new IniReader(IniPath);
                }
                return iniReader;
            }
        }


        public string UpdateURL
        {
            get
            {
                // An empty or missing UpdateURL falls back to a built-in base. The manifest file
                // name is always appended after a slash, so a configured value is expected to be
                // the folder itself.
                string src = Reader.getValue(STR_AbschnittSupportUploadVELVORA, "UpdateURL");
                if (string.IsNullOrEmpty(src))
                    src = "https://www.updates.example/AutoUpdate";
                return src + "/Geobuero_4.xml";
            }
        }

        public string LicenseURL
        {
            get {
                string src = Reader.getValue(STR_AbschnittSupportUploadVELVORA, "LicenseURL");
                if (string.IsNullOrEmpty(src))
                    src = "https://www.updates.example";
                // Returned as a format template: {1}, {2} and {3} stay in the string for the
                // caller's string.Format. Because {0} is absent, the first format argument is
                // ignored.
                return src + "/VELVORALicenseServiceSSL/File?product={1}&customer={2}&password={3}";
            }
        }

        public string InfoURL
        {
            // No fallback here; the reader's value is returned as is.
            get { return Reader.getValue(STR_AbschnittSupportUploadVELVORA, "InfoURL"); }
        }
        
        public string Module
        {
            get
            {
                // Without a licence manager no licence can be checked, so the module list is an
                // empty string.
                if (lizenzManager == null)
                    return "";

                IEnumerable<UpdateModul> module = GetUpdateModules();
                return GetModulString(module);
            }
        }

        private string GetModulString(IEnumerable<UpdateModul> module)
        {
            List<string> modulInfo = new List<string>();
            RevisionInfo info = new RevisionInfo();
            // Example: modules Core and Plot with revisions "" and "123456" give "Core:0
            // Plot:123456".
            foreach (UpdateModul m in module)
            {
                string revision = info.GetRevisionFromFile(m.DateiName);
                if (string.IsNullOrEmpty(revision))
                {
                    revision = "0";
                }
                else if (revision.Length == 12)
                    revision = revision.Substring(2, 6);

                modulInfo.Add(string.Format("{0}:{1}", m.ModulName, revision));
            }
            return string.Join(" ", modulInfo);
        }

        /// <summary>
        /// Lazy iterator: keys are read and licences checked only while the caller enumerates,
        /// which happens once per read of Module.
        /// </summary>
        private IEnumerable<UpdateModul> GetUpdateModules()
        {
            string[] keys = Reader.GetKeys(STR_IniAbschnittUpdateModule);
            foreach (string key in keys)
            {
                string wert = Reader.getValue(STR_IniAbschnittUpdateModule, key);
                var m = new UpdateModul(key, wert);

                if (m.Module == null || HasLizenzForOneModule(m.Module))
                {
                    yield return m;
                }
            }
        }

        /// <summary>
        /// A null answer from HasLizenzFor counts as no licence, and the first true ends the
        /// search.
        /// </summary>
        private bool HasLizenzForOneModule(string[] module)
        {
            foreach (string s in module)
            {
                var result = lizenzManager.HasLizenzFor(s);
                if (result.HasValue && result.Value) 
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Parses an ini value "FILE,MODULES" after upper-casing it, so "core.dll,a;b c" gives
    /// DateiName "CORE.DLL" and Module ["A","B","C"]. ModulName keeps the key's original case.
    /// Without a second part Module stays null, parts after the second are ignored, and an empty
    /// value throws IndexOutOfRangeException at modulParms[0].
    /// </summary>
    class UpdateModul
    {
        public UpdateModul(string modulName, string parameter)
        {
            ModulName = modulName;
            string[] modulParms = parameter.ToUpper().Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            DateiName = modulParms[0];
            if (modulParms.Length > 1)
            {
                Module = modulParms[1].Split(new char[] { ';', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public string DateiName { get; private set; }
        public string ModulName { get; private set; }
        public string[] Module { get; private set; }
    }
}
