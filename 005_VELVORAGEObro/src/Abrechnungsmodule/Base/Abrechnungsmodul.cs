/*
 * Base class for billing modules that are loaded as plug-in DLLs and matched against rows of the
 * GBRechnungsmodul table. The static part loads every licensed plug-in once under a lock, puts the
 * standard module last, and keeps the result in a shared cache. For each licensed module it then
 * runs one database transaction that imports its Install XML files (or inserts a bare row), loads
 * its configuration, and upgrades that configuration if needed. CreateAbrechnungsmodule later maps
 * table rows onto the cached instances, cloning them where possible. The instance part builds and
 * restores AbrechnungsartBerechnung objects, either from GUIDs or from stored XML rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Reports;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using NLog;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    [Serializable]
    public class Abrechnungsmodul : IAbrechnungsmodul
    {
        protected string kurzname;
        /// <summary>
        /// One loader shared by all modules, exposed through the static ArtikelstammLoader
        /// property.
        /// </summary>
        private static ArtikelstammLoader artikelstammLoader = new ArtikelstammLoader();
        /// <summary>
        /// Process-wide cache of loaded module instances; it stays null until Load or
        /// SetAbrechnungsmodule fills it, and callers must handle that null.
        /// </summary>
        private static IAbrechnungsmodul[] assembliesAbrechnungsmodule = null;
        /// <summary>
        /// Serializes license lookups, since ValidateFile writes to a shared dictionary while
        /// plug-ins are being loaded.
        /// </summary>
        private static readonly object lockValidate = new object();
        /// <summary>
        /// Keeps two Load runs from rebuilding the cache and the database rows at the same time.
        /// </summary>
        private static readonly object lockLoad = new object();
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        [XmlIgnore] public IOptionen Optionen { get; set; }

        [XmlIgnore]
        public IReportDataFactory ReportDataFactory { get; protected set; }

        [XmlIgnore]
        public IAbrechnungsartValidatorFactory ValidatorFactory { get; protected set; }

        public static bool ErrorDuringUpdate
        {
            get; private set;
        }

        public static bool HasLoadedAbrechnungsmodule
        {
            get; private set;
        }

        public static ArtikelstammLoader ArtikelstammLoader => artikelstammLoader;

        /// <summary>
        /// Protected, so instances only come from subclasses such as the plug-in modules.
        /// </summary>
        protected Abrechnungsmodul()
        {
            global::Initializer.InitDefaults(this);
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual bool IsLizenziert => true;

        [Browsable(false)]
        [DefaultValue(false)]
        [XmlIgnore]
        public bool IsGesperrt
        {
            get; private set;
        }

        [Browsable(false)]
        [DefaultValue(-1)]
        [XmlIgnore]
        public int ID
        {
            get; set;
        }

        [Browsable(false)]
        [XmlIgnore]
        public string Land => Kurzname.Substring(0, 2);

        [Browsable(false)]
        [DefaultValue(null)]
        [XmlIgnore]
        public string Datum { get; protected set; }

        [Browsable(false)]
        [DefaultValue(null)]
        [XmlIgnore]
        public string DatumInkraft { get; protected set; }

        [Browsable(false)]
        [DefaultValue(null)]
        [XmlIgnore]
        public string GesetzUndVerordnungsblattDatum { get; protected set; }

        [XmlIgnore]
        public ImageList IconImageList
        {
            get
            {
                // A new ImageList is built on every get, so callers should keep the result rather
                // than read the property repeatedly.
                var liste = new ImageList();
                // Uses the assembly of the runtime type, so each plug-in DLL supplies its own icon
                // strip under the same resource name.
                var stream = Assembly.GetAssembly(GetType())
                                     .GetManifestResourceStream(
                                                                "VELVORA.GEObüro.Abrechnungsmodule.Icons.bmp");
                if (stream != null)
                {
                    var images = new Bitmap(stream);
                    // Light grey pixels become transparent; AddStrip then splits the bitmap into
                    // images of the list's ImageSize, so the strip width must be a multiple of
                    // that width.
                    images.MakeTransparent(Color.FromArgb(192, 192, 192));
                    liste.Images.AddStrip(images);
                }
                return liste;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string Klassenname => $"{GetType().Namespace}.{GetType().Name}";

        public virtual string Kurzname
        {
            get
            {
                // Computed once and kept in the field: for a namespace "A.B.XY" the split gives
                // ["A","B","XY"] and the last part "XY" becomes the short name.
                if (kurzname == null)
                {
                    string[] namenSpaceSplit = GetType()
                                               .Namespace.Split(".".ToCharArray());
                    kurzname = namenSpaceSplit[namenSpaceSplit.Length - 1];
                }

                return kurzname;
            }

            // The base setter discards the value, so assignments such as the one in
            // CreateAbrechnungsmodule only take effect if a subclass overrides this property.
            set { }
        }

        [DefaultValue(null)]
        public virtual string Name { get; set; }

        public int? KontoId { get; set; }
        public int? AbschlagskontoId { get; set; }

        [Browsable(false)]
        [DefaultValue(null)]
        public AbrechnungsmodulKonfiguration Konfiguration { get; protected set; }

        [Browsable(false)]
        [DefaultValue(new string[] { })]
        public string[] VisibleGuids { get; protected set; }

        [Browsable(false)]
        [DefaultValue(new string[] { })]
        public virtual string[] HiddenGuids { get; protected set; }

        [Browsable(false)]
        [DefaultValue(new string[] { })]
        public virtual string[] UnlicensedGuids { get; protected set; }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool ExistUnterlagengebühren { get; protected set; }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool ExistÜbernahmegebühren { get; protected set; }

        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowArtikel { get; set; }

        public virtual string XmlFileName
        {
            get
            {
                string lang = GetLang();
                // Example: Kurzname "XY" under a non-German culture gives "XY_en.xml"; under
                // German it gives "XY.xml".
                return Kurzname + lang + ".xml";
            }
        }

        public string AmtXmlFileName
        {
            get
            {
                string lang = GetLang();
                // The whole name is lowercased first and the language suffix plus extension is
                // then replaced: "XY_en.xml" becomes "xy_en.xml" and then "xy_AMT_en.xml".
                return XmlFileName.ToLower().Replace(lang + ".xml", "_AMT" + lang + ".xml");
            }
        }

        private string GetLang()
        {
            // Any culture whose two-letter language is not "de" gets the English file suffix;
            // German gets no suffix.
            string lang =
                Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName != "de"
                    ? "_en"
                    : "";
            return lang;
        }

        /// <summary>
        /// Empty hook that subclasses override to clear their own cached calculations.
        /// </summary>
        public virtual void ResetBerechnungen()
        {
        }

        public static void Reset()
        {
            // Clears only the flag and leaves the cache in place, so the next
            // GetAbrechnungsmoduleFromAssemblies call scans and loads again.
            HasLoadedAbrechnungsmodule = false;
        }

        public static IAbrechnungsmodul[]
            GetAbrechnungsmoduleFromAssemblies() => GetAbrechnungsmoduleFromAssemblies(false);

        public static IAbrechnungsmodul[]
            GetAbrechnungsmoduleFromAssemblies(bool doNotLoad, bool update = true)
        {
            // Without the BSSQLRECH license nothing is loaded and the current cache is returned,
            // which may be null.
            if (!GEObüroMain.LizenzManager.Module.BSSQLRECH)
            {
                return assembliesAbrechnungsmodule;
            }
            // A non-short-circuit OR, so both flags are read; either one skips loading and returns
            // the cache as it stands.
            if (HasLoadedAbrechnungsmodule | doNotLoad)
            {
                return assembliesAbrechnungsmodule;
            }
            // A fresh dictionary per load, so each license is asked for at most once in this run,
            // however many DLLs share it.
            var lizenzValidierung = new Dictionary<string, bool>();
            Load(filePath => ValidateFile(filePath, lizenzValidierung), update);
            if (!ErrorDuringUpdate)
            {
                HasLoadedAbrechnungsmodule = true;
            }
            return assembliesAbrechnungsmodule;
        }

        /// <summary>
        /// Decides for each plug-in file whether PlugInLoader may load it, based on the license for
        /// its first two letters.
        /// </summary>
        private static bool ValidateFile(string filePath, Dictionary<string, bool> lizenzValidierung)
        {
            lock (lockValidate)
            {
                string name = Path.GetFileNameWithoutExtension(filePath);
                // The standard module's DLL needs no license check.
                if (name == "Standard")
                {
                    return true;
                }

                // Example: "XYModul.dll" gives the name "XYModul", the prefix "XY" and the license
                // module "BSXY"; a missing license answer counts as false.
                string kurzname = name.Substring(0, 2);
                string lizenzmodulName = "BS" + kurzname;
                if (!lizenzValidierung.TryGetValue(lizenzmodulName, out var value))
                {
                    value = GEObüroMain.LizenzManager.HasLizenzFor(lizenzmodulName)
                                       .GetValueOrDefault();
                    lizenzValidierung.Add(lizenzmodulName, value);
                }

                return value;
            }
        }

        /// <summary>
        /// Builds a list for an SQL IN clause: names "A" and "B'C" give "'A','B''C'", with embedded
        /// quotes doubled.
        /// </summary>
        public static string GetLizensierteKlassennamenSql()
        {
            var liste = string.Empty;
            var result = GetLizensierteKlassennamen();
            if (result.Count() > 0)
            {
                foreach (var name in result)
                {
                    liste = $"{liste}'{name?.Replace("'", "''")}',";
                }
                liste = liste.TrimEnd(',');
            }
            else
            {
                // With no licensed names the list is "''", so an IN clause still has one element
                // and matches no real class name.
                liste = "''";
            }
            return liste;
        }

        /// <summary>
        /// As an iterator this body runs only when the caller starts enumerating, and it runs again
        /// on each new enumeration.
        /// </summary>
        public static IEnumerable<string> GetLizensierteKlassennamen()
        {
            // If nothing is cached yet, a load is only triggered when no standard module instance
            // exists; otherwise the cache is read as it is. If loading is skipped and nothing is
            // cached, no class names are returned.
            var module = (assembliesAbrechnungsmodule != null
                             ? assembliesAbrechnungsmodule.ToList()
                             :
                             (GetAbrechnungsmoduleFromAssemblies(StandardAbrechnungsmodul.Instance != null)
                              ?? new IAbrechnungsmodul[0])
                                .ToList()).Where(m => m.IsLizenziert);
            // Only modules reporting IsLizenziert are yielded, in cache order, so the standard
            // module comes last if present.
            foreach (var modul in module)
            {
                yield return modul.Klassenname;
            }
        }

        /// <summary>
        /// Replaces the cache and marks it loaded, so later GetAbrechnungsmoduleFromAssemblies
        /// calls return this array without scanning DLLs.
        /// </summary>
        public static void SetAbrechnungsmodule(IAbrechnungsmodul[] module)
        {
            HasLoadedAbrechnungsmodule = true;
            assembliesAbrechnungsmodule = module;
        }

        private static void Load(Func<string, bool> loadAllowed, bool update)
        {
            lock (lockLoad)
            {
                // Cleared at the start so the flag only reflects failures from this run.
                ErrorDuringUpdate = false;
                // Scans the "Abrechnungsmodule" folder under the application base directory for
                // *.DLL files, loading only those the filter allows.
                var loadedModules = PlugInLoader.LoadPlugIns<IAbrechnungsmodul>(
                                                                                Path.Combine(
                                                                                             AppDomain
                                                                                                .CurrentDomain
                                                                                                .BaseDirectory,
                                                                                             "Abrechnungsmodule"),
                                                                                "*.DLL",
                                                                                loadAllowed)
                                              .ToArray();
                // The cache must be set here, before the steps below, because
                // GetKonfigurationsTypes and UpdateAndInitAbrechnungsmodule iterate the static
                // cache rather than loadedModules.
                SetAbrechnungsmodule(SetStandardLastModul(loadedModules).ToArray());
                using (var modulTable = new DataTable())
                {
                    using (var ad = GBDB.Instance.CreateDataAdapter("select * from GBRechnungsmodul"))
                    {
                        // A snapshot of all module rows taken once, so each module can look up its
                        // ID without its own query.
                        ad.Fill(modulTable);
                    }

                    var manager = new AbrechnungsmodulManager(CoreFactory.CreateUserCommunicatorLazy());
                    manager.BeginImport();

                    // Reads the stored parameter strings for every configuration type in one call,
                    // keyed by type name, so each module's Init does not query again.
                    var konfigurationWerteAusDBDict
                        = Parameter.ReadAllStringParameters(
                                                            GetKonfigurationsTypes()
                                                               .Select(k => k.Name)
                                                           );

                    UpdateAndInitAbrechnungsmodule(konfigurationWerteAusDBDict, update, modulTable, manager);

                    // BeginImport and EndImport bracket all per-module imports of this run.
                    manager.EndImport();
                }
            }
        }

        private static void UpdateAndInitAbrechnungsmodule(Dictionary<string, string> konfigurationFromDbDict,
                                                           bool update,
                                                           DataTable modulTable,
                                                           AbrechnungsmodulManager manager)
        {
            // Collects only licensed modules; the cache is replaced with this list at the end, so
            // unlicensed modules drop out of it.
            var letztenwärts = new List<Abrechnungsmodul>();
            // The foreach casts each entry to Abrechnungsmodul, so every cached plug-in must
            // derive from this class.
            foreach (Abrechnungsmodul module in assembliesAbrechnungsmodule)
            {
                try
                {
                    // Each module gets its own transaction, so a failure rolls back only that
                    // module's import and configuration changes.
                    GBDB.Instance.BeginTransaction();
                    if (module.IsLizenziert)
                    {
                        // Added before the update steps run, so a licensed module that throws
                        // below still ends up in the cache.
                        letztenwärts.Add(module);
                        // Order matters: this step sets ID and imports the XML files, Init then
                        // loads the configuration, and KonfigurationsUpdate needs that
                        // configuration.
                        module.AbrechnungsartenUpdate(modulTable, manager);
                        module.Init(konfigurationFromDbDict);
                        if (update)
                        {
                            module.KonfigurationsUpdate();
                        }

                        // A module locked by a failed file import still stays in the list but
                        // marks the whole run as failed.
                        if (module.IsGesperrt)
                        {
                            ErrorDuringUpdate = true;
                        }
                    }
                    GBDB.Instance.CommitTransaction();
                }
                catch (Exception e1)
                {
                    // Rolls back only this module's work and reports the error to the user, then
                    // carries on with the next module.
                    GBDB.Instance.RollbackTransaction();
                    ErrorDuringUpdate = true;
                    CoreFactory.CreateUserCommunicator()
                               .Error(
                                      ml.ml_string(1907, "Fehler beim Laden des Abrechnungsmoduls ") + module.Name,
                                      e1.Message,
                                      e1);
                }
            }
            
            var ergebnis = letztenwärts.ToArray();
            SetAbrechnungsmodule(ergebnis);
        }

        /// <summary>
        /// Builds a throwaway configuration per licensed module only to learn its type; modules
        /// whose CreateKonfiguration returns null add nothing.
        /// </summary>
        private static List<Type> GetKonfigurationsTypes()
        {
            var konfigurationen = new List<Type>();
            foreach (Abrechnungsmodul module in assembliesAbrechnungsmodule)
            {
                if (module.IsLizenziert)
                {
                    var konfig = module.CreateKonfiguration();
                    if (konfig != null)
                    {
                        var type = konfig.GetType();
                        konfigurationen.Add(type);
                    }
                }
            }

            return konfigurationen;
        }

        //Das Standardmodul muss immer zuletzt geladen werden
        private static IAbrechnungsmodul[] SetStandardLastModul(IAbrechnungsmodul[] module)
        {
            var list = module.ToList();
            // Looked up by full class name; if several entries had that name, only the first would
            // be moved.
            var modulNutzerdefiniert = module.FirstOrDefault(o => o.Klassenname == "VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul");
            if (modulNutzerdefiniert == null)
            {
                // Without a standard module the input array is returned as it is.
                return module;
            }
            list.Remove(modulNutzerdefiniert);
            list.Add(modulNutzerdefiniert);
            return list.ToArray();
        }

        public static IAbrechnungsmodul CreateDBAbrechnungsmodul(int id)
        {
            return CreateDBAbrechnungsmodul(id, false);
        }

        public static IAbrechnungsmodul CreateDBAbrechnungsmodul(int id, bool doNotLoad)
        {
            // The id is an int, so the concatenated text can only be a number.
            var module = CreateAbrechnungsmodule("SELECT * FROM GBRechnungsmodul WHERE id = " + id,
                                                 true,
                                                 doNotLoad);
            // Returns null when no module matches the row or the row does not exist.
            return module?.FirstOrDefault();
        }

        public static IAbrechnungsmodul[] CreateDBAbrechnungsmodule()
        {
            LogWriter.Info(Logger, typeof(Abrechnungsmodul), (string)null, null, "CreateDBAbrechnungsmodule");
            try
            {
                // The wait dialog is hidden in finally, so it also closes when loading throws.
                WaitController.Show("Abrechnungsmodule", "Laden...", null);
                return CreateDBAbrechnungsmodule(true);
            }
            finally
            {
                WaitController.Hide();
            }
        }

        public static IAbrechnungsmodul[] CreateDBAbrechnungsmodule(bool checkLizenz)
        {
            LogWriter.Info(Logger, typeof(Abrechnungsmodul), (string)null, null, "CreateDBAbrechnungsmodule");
            return createAbrechnungsmodule("SELECT * FROM GBRechnungsmodul;", checkLizenz);
        }

        private static IAbrechnungsmodul[] createAbrechnungsmodule(string select, bool checkLizenz)
        {
            return CreateAbrechnungsmodule(select, checkLizenz, false);
        }

        /// <summary>
        /// Keys by Klassenname; Dictionary.Add throws if two loaded modules report the same class
        /// name.
        /// </summary>
        private static Dictionary<string, IAbrechnungsmodul> GetAbrechnungsmodulDict(IAbrechnungsmodul[] abrechnungsmodule)
        {
            var abrechnungsmodulDict = new Dictionary<string, IAbrechnungsmodul>();
            foreach (Abrechnungsmodul modul in abrechnungsmodule)
            {
                abrechnungsmodulDict.Add(modul.Klassenname, modul);
            }

            return abrechnungsmodulDict;
        }

        private static IAbrechnungsmodul[] CreateAbrechnungsmodule(string select, bool checkLizenz, bool doNotLoad)
        {
            LogWriter.Debug(Logger, typeof(Abrechnungsmodul), select, null, "CreateAbrechnungsmodule");
            LogWriter.Debug(Logger, typeof(Abrechnungsmodul), String.Format("checkLizenz: {0}", checkLizenz), null, "CreateAbrechnungsmodule");
            LogWriter.Debug(Logger, typeof(Abrechnungsmodul), String.Format("doNotLoad: {0}", doNotLoad), null, "CreateAbrechnungsmodule");

            var abrechnungsmodule = GetAbrechnungsmoduleFromAssemblies(doNotLoad);
            // A null cache (no license or nothing loaded) yields an empty array rather than null.
            if (abrechnungsmodule == null)
            {
                return new Abrechnungsmodul[0];
            }
            var abrechnungsmodulDict = GetAbrechnungsmodulDict(abrechnungsmodule);
            var liste = new List<IAbrechnungsmodul>();
            using (OleDbDataReader drModul = GBDB.Instance.CreateCommand(select)
                                                 .ExecuteReader())
            {
                while (drModul.Read())
                {
                    // Rows whose _klassenname matches no loaded plug-in are skipped without
                    // notice.
                    if (abrechnungsmodulDict.TryGetValue(drModul["_klassenname"]
                                                            .ToString(),
                                                         out var modul))
                    {
                        // Cloneable modules get a fresh copy per row, so several rows of the same
                        // class keep separate IDs and names; other modules are the cached instance
                        // itself and are changed in place.
                        if (modul is ICloneable cloneable)
                        {
                            modul = (Abrechnungsmodul)cloneable.Clone();
                        }

                        if (modul != null)
                        {
                            modul.Kurzname = drModul["Kurzname"]
                                            .ToString();
                            modul.Name = drModul["Name"]
                                        .ToString();
                            // The as-casts give null for DBNull or a value of another type,
                            // leaving the account fields and Buchungsart empty.
                            modul.KontoId = drModul["#Konto"] as int?;
                            modul.AbschlagskontoId = drModul["#Abschlagskonto"] as int?;
                            modul.Buchungsart = drModul["Buchungsart"] as Buchungsart?;

                            // A direct cast, so the ID column must hold a non-null int.
                            modul.ID = (int)drModul["ID"];
                            liste.Add(modul);
                        }
                    }
                }
            }
            var result = liste.ToArray();
            if (checkLizenz)
            {
                // Removal happens on the list while the loop runs over the array copy, so the loop
                // is not disturbed.
                foreach (Abrechnungsmodul modul in result)
                {
                    // Locked modules are filtered out together with unlicensed ones.
                    if (!modul.IsLizenziert || modul.IsGesperrt)
                    {
                        liste.Remove(modul);
                    }
                }

                if (liste.Count != result.Length) //nur wenn sich etwas geändert hat
                {
                    result = liste.ToArray();
                }
            }
            return result;
        }

        public virtual void Init(Dictionary<string, string> konfigurationFromDbDict = null)
        {
            // The default instance is needed only for its runtime type, and is kept only if
            // nothing is stored in the database.
            var konfig = CreateKonfiguration();
            if (konfig != null)
            {
                var type = konfig.GetType();
                Konfiguration = Parameter.Konfiguration.LoadFromDb(type,
                                                                   null,
                                                                   konfigurationFromDbDict)
                    as
                    AbrechnungsmodulKonfiguration;
                if (Konfiguration == null)
                {
                    Konfiguration = konfig;
                    konfig.SetDefaultValues();
                }
            }
        }

        public virtual AbrechnungsmodulKonfiguration CreateKonfiguration()
        {
            return null;
        }

        public void KonfigurationsUpdate()
        {
            // Modules without a configuration never run UpdateTo.
            if (Konfiguration != null)
            {
                var konfig = Konfiguration;
                UpdateKonfiguration(konfig);
            }
        }

        private void UpdateKonfiguration(AbrechnungsmodulKonfiguration konfig)
        {
            // Example: stored Version 2 and CurrentVersion 3 run UpdateTo once, then set Version
            // to 3 and save, so the next start skips this step.
            if (konfig.Version < konfig.CurrentVersion) //ein update wird benötigt
            {
                UpdateTo();

                konfig.Version = konfig.CurrentVersion;
                konfig.Save();
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to move their data to the current configuration
        /// version.
        /// </summary>
        protected virtual void UpdateTo()
        {
        }

        public void AbrechnungsartenUpdate(DataTable modulTable, AbrechnungsmodulManager manager)
        {
            // The DataTable filter takes the first matching row's ID; with no row the ID is left
            // unchanged.
            DataRow[] rows = modulTable.Select($"_Klassenname='{Klassenname}'");
            // Cloneable modules only take their ID here; the XML import and row insert in updateDB
            // run only for other modules.
            if (this is ICloneable)
            {
                if (rows.Length > 0)
                {
                    ID = (int)rows[0]["ID"];
                }
            }
            else
            {
                if (rows.Length > 0)
                {
                    ID = (int)rows[0]["ID"];
                }
                updateDB(manager);
            }
        }

        protected virtual void updateDB(AbrechnungsmodulManager manager)
        {
            // Resets the manager to automatic import before this module's files are processed.
            manager.ManuellerImport = false;
            if (!IsLizenziert)
            {
                return;
            }
            // Both files live in the Install folder under the base path, named from XmlFileName
            // and AmtXmlFileName.
            string file = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad,
                                       "Install",
                                       XmlFileName);
            string amtFile = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad,
                                          "Install",
                                          AmtXmlFileName);

            ImportWege(file,
                       () => { ImportModulByFile(manager, file); },
                       CreateModulOhneArtikel,
                       () => ImportiereAmtsVersion(amtFile, manager));
        }

        private void ImportWege(string file, Action onImportFileToDb, Action onCreateInDb, Action onImportAmtFileToDb)
        {
            // With the module file present it is imported first; the authority version follows
            // only if that import did not lock the module.
            if (File.Exists(file))
            {
                onImportFileToDb.Invoke();
                if (!IsGesperrt)
                {
                    onImportAmtFileToDb.Invoke();
                }
            }
            else
            {
                // Without a file, an existing row (ID above 0) only gets the authority version,
                // and ID -1 gets a new row without articles; other IDs lead to neither.
                if (ModulBereitsInDb())
                {
                    onImportAmtFileToDb.Invoke();
                    return;
                }

                if (ModulNochnichtInDb())
                {
                    onCreateInDb.Invoke();
                }
            }
        }

        private bool ModulNochnichtInDb()
        {
            return ID == -1;
        }

        private bool ModulBereitsInDb()
        {
            return ID > 0;
        }

        private void ImportModulByFile(AbrechnungsmodulManager manager, string file)
        {
            // A successful import deletes the file, so the next start does not import it again.
            if (manager.Import(file))
            {
                File.Delete(file);
            }
            else
            {
                // A failed import locks the module, which flags the load as failed and makes
                // CreateAbrechnungsmodule with checkLizenz drop it.
                IsGesperrt = true;
            }
        }

        private void ImportiereAmtsVersion(string amtFile, AbrechnungsmodulManager manager)
        {
            // Needs both the BSKOAMT license and the authority file; otherwise nothing happens.
            if (GEObüroMain.LizenzManager.Module.BSKOAMT && File.Exists(amtFile))
            {
                ImportModulByFile(manager, amtFile);
            }
        }

        private void CreateModulOhneArtikel()
        {
            // OleDb binds "?" parameters by position, so the three parameters must be added in the
            // column order Kurzname, Name, _Klassenname.
            using (OleDbCommand cmdInsert =
                GBDB.Instance.CreateCommand("INSERT INTO GBRechnungsmodul(Kurzname,Name, _Klassenname) Values( ?,?,? )"))
            {
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter(Kurzname));
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter(Name));
                cmdInsert.Parameters.Add(GBDB.Instance.CreateParameter(Klassenname));
                cmdInsert.ExecuteNonQuery();
            }
        }

        public virtual void InitBerechnung(Guid ownerArtikelstammGuid, AbrechnungsartBerechnung berechnung, bool isSerialisiert)
        {
            // The back-reference is set before Init, so Init can already reach this module.
            berechnung.Abrechnungsmodul = this;
            berechnung.Init(ownerArtikelstammGuid, isSerialisiert);
        }

        public AbrechnungsartBerechnung CreateBerechnung(string guid)
        {
            // new Guid throws FormatException for text that is not a valid GUID.
            return CreateBerechnung(new Guid(guid));
        }

        public AbrechnungsartBerechnung CreateBerechnung(Guid abrechnungsartGuid)
        {
            // Passes the same GUID as owner, type and format, so the owner matches the type and
            // InitBerechnung runs.
            return CreateBerechnung(abrechnungsartGuid, abrechnungsartGuid, abrechnungsartGuid);
        }

        public AbrechnungsartBerechnung CreateBerechnung(Guid ownerArtikelstammGuid, Guid abrechnungsartGuid, Guid? formatGuid)
        {
            var berechnung = createBerechnung(abrechnungsartGuid);

            //InitArtikelAttribute muss immer vor AssignGuids aufgerufen werden!
            InitArtikelAttribute abrechnungsartAttribute = AbrechnungsartAttributes.GetInitArtikel(berechnung);
            AbrechnungsartAttributes.AssignGuids(berechnung, abrechnungsartAttribute, abrechnungsartGuid, formatGuid);
            // When the owner differs, the object is returned without InitBerechnung, and the
            // caller has to initialize it.
            if (ownerArtikelstammGuid == abrechnungsartGuid) //ist ein standardartikelstamm alle attribute sind durch die guids initialisierbar
            {
                //hier berechnung.GUID wird als ownerArtikelstammGuid bei allen Artikel übergeben,
                //dadurch haben alle CustomItems die selben Artikel
                InitBerechnung(ownerArtikelstammGuid, berechnung, false);
            }

            return berechnung;
        }

        /// <summary>
        /// Default factory returning a KOBerechnung for every GUID; subclasses override it to pick
        /// a type per Abrechnungsart.
        /// </summary>
        protected virtual AbrechnungsartBerechnung createBerechnung(Guid abrechnungsartGuid)
        {
            return new KOBerechnung();
        }

        public AbrechnungsartBerechnung GetBerechnung(DataRow row)
        {
            // A direct cast, so the GUID column must hold a non-null Guid; ArtikelGuid falls back
            // to it when empty.
            var guid = (Guid)row["GUID"];
            var artikelGuid = row["ArtikelGuid"] as Guid? ?? guid;
            // This instance supplies the runtime type for deserialization and is kept as it is if
            // deserialization throws.
            var berechnung = createBerechnung(artikelGuid);
            var xmlDaten = row["XMLDaten"].ToString();
            if (xmlDaten != null)
            {
                try
                {
                    var type = berechnung.GetType();
                    // If the deserialized object is not an AbrechnungsartBerechnung, the as-cast
                    // yields null and the steps below are skipped, so the method returns null.
                    berechnung = Serializer.XmlUtf16To(xmlDaten, type) as AbrechnungsartBerechnung;
                }
                catch (Exception e)
                {
                    GBControl.ShowErrorMessage(null,
                                               guid + Environment.NewLine + e.Message,
                                               ml.ml_string(4381, "Fehler bei der Deserialisierung"));
                }
            }

            if (berechnung != null)
            {
                berechnung.GUID = artikelGuid; //muss zwingend aus row geholt werden
                berechnung.FormatGUID = AbrechnungsartAttributes.GetFormatGuid(artikelGuid, row["FormatGuid"] as Guid?);
                // The format GUID, if there is one, becomes the owner of the article data;
                // otherwise the GUID itself does.
                Guid ownerArtikelstammGuid = berechnung.FormatGUID ?? berechnung.GUID;
                // Initialized as serialized, then the row's article data is imported, which needs
                // the initialized object.
                InitBerechnung(ownerArtikelstammGuid, berechnung, true);
                berechnung.ImportRechnungsdatenArtikel(row);
            }

            return berechnung;
        }

        public int GetImageIndex(Guid abrechnungsartGuid)
        {
            // Base modules have no icon; -1 means no image index.
            return -1;
        }

        public string GetImageFile(Guid abrechnungsartGuid)
        {
            return null;
        }
        
        /// <summary>
        /// Defaults to false; subclasses override it when staff VAT exemption applies to them.
        /// </summary>
        public virtual bool IsMitarbeiterInnenUstFrei()
        {
            return false;
        }
        
        public Buchungsart? Buchungsart { get; set; }
    }
}
