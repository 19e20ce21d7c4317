/*
 * Holds process-wide program parameters: paths, version strings, the logged-in user and the
 * options parsed from the command line. The constructor seeds defaults for nobody logged in. Only
 * when the executable's file name without extension is "GEObüro" does it parse the process
 * arguments. These can set the UDL file, disabled modules, culture, start mode, credentials and
 * taskbar values, or show help and exit. Version, revision and temp folder values are computed on
 * first read and cached in fields. Setting UserID also updates UserIdLogin and raises
 * UserIdChanged.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Contracts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace VELVORA.GEObüro;

public class GEObüroParameter : IGEObüroParameter
{
	/// <summary>
	/// User id meaning no one is logged in; the constructor starts with it and IsNotLoggedIn
	/// compares against it.
	/// </summary>
	public const int UserIdForNotLoggedIn = -2;
    private Version productVersion;
    private string revision;
    private int? processId;
    private string tempPath;
    private string version;
    private string versionShort;
    private int userID;
    private readonly IUserCommunicator userInteraktion;
    private readonly Func<IGEObüroEinstellungen> einstellungen;

    public GEObüroParameter(IUserCommunicator userInteraktion, Func<IGEObüroEinstellungen> einstellungen)
    {
        this.userInteraktion = userInteraktion;
        this.einstellungen = einstellungen;
        MitarbeiterID = -1;
        MitarbeiterFirma = -1;
        AbteilungsMitarbeiter = "-1";
        MitarbeiterName = "Niemand";
        ComputerID = -1;
        UserID = UserIdForNotLoggedIn;
        DesignTime = Designer.DesignMode;
        Culture = Application.CurrentCulture;
        // The first element of these arguments is the executable path, which is why positional
        // taskbar values start at index 1.
        Args = Environment.GetCommandLineArgs();
        StartModus = StartModi.Standard;
        Admin = false;

        // ThreadName is the executable's file name without extension, so other executables using
        // this class skip argument parsing and the help exit.
        if (ThreadName == "GEObüro")
        {
            HandleCommandLineArgs(Args);
        }
    }

    public event EventHandler UserIdChanged;

    public string ProductName => Application.ProductName;

    public string Path => AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Uses an "AbrechnungsmoduleResults" folder under the application directory when the settings
    /// delegate returns null or its setting is null.
    /// </summary>
    public string AbrechnungsmoduleResultsPath => einstellungen()?.AbrechnungsmoduleResultsPath ?? System.IO.Path.Combine(Path, "AbrechnungsmoduleResults");

    public string ExecutablePath => Application.ExecutablePath;

    public string TempVerzeichnis
    {
        get
        {
            if (!string.IsNullOrEmpty(tempPath))
            {
                return tempPath;
            }
            // The process id is fetched once; it keeps the folder name distinct for several
            // instances on the same machine.
            processId ??= Process.GetCurrentProcess().Id;
            string temp = einstellungen().TempPfad ?? System.IO.Path.GetTempPath();
            // The trailing backslash lets GetTempFileNameWithoutExtension append a GUID directly;
            // the folder is created on first read and the path is then cached.
            tempPath = System.IO.Path.Combine(temp, $"gb_{Environment.MachineName}-{processId}\\");
            Directory.CreateDirectory(tempPath);
            return tempPath;
        }
    }
    public string GetTempFileNameWithoutExtension() => TempVerzeichnis + Guid.NewGuid().ToString();

    public Version ProductVersion
    {
        get
        {
            if (productVersion == null)
            {
                productVersion = Assembly.GetExecutingAssembly().GetName().Version;
            }
            return productVersion;
        }
    }

    public string Revision
    {
        get
        {
            if (!string.IsNullOrEmpty(revision))
            {
                return revision;
            }
            RevisionAttribute attribute = GetRevisionsAttribute();
            if (attribute != null)
            {
                revision = attribute.Value;
                // A dot is inserted after the eighth character, e.g. "12345678901" becomes
                // "12345678.901", the same shape as the yyyyMMdd.HHmm default.
                revision = revision.Insert(8, ".");
            }
            else
            {
                revision = GetDefaultRevision();
            }
            return revision;
        }
    }

    /// <summary>
    /// Used when the entry assembly has no Revision attribute; since Revision caches its value,
    /// this is the local time of the first read.
    /// </summary>
    private string GetDefaultRevision() => DateTime.Now.ToString("yyyyMMdd.HHmm");

    private RevisionAttribute GetRevisionsAttribute()
    {
        object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(RevisionAttribute), inherit: false);
        if (attributes.Length != 0)
        {
            return (RevisionAttribute)attributes[0];
        }
        return null;
    }

    public string Version
    {
        get
        {
            if (!string.IsNullOrEmpty(version))
            {
                return version;
            }
            string temp = ProductVersion.ToString();
            string productVersion = Add0To(temp);
            version = GetVersionFormat(productVersion, Revision);
            return version;
        }
    }

    private string GetVersionFormat(string productVersion, string revision) => $"{productVersion} ({revision})";

    public string VersionShort
    {
        get
        {
            if (!string.IsNullOrEmpty(versionShort))
            {
                return versionShort;
            }
            string temp = ProductVersion.ToString(2);
            string productVersion = Add0To(temp);
            string revision = GetShortRevision();
            versionShort = GetVersionFormat(productVersion, revision);
            return versionShort;
        }
    }

    public string ShortRevision => GetShortRevision();

    /// <summary>
    /// Takes six characters from index 2, e.g. "12345678.9012" gives "345678", so VersionShort
    /// reads like "5 (345678)".
    /// </summary>
    private string GetShortRevision() => Revision.Substring(2, 6);

    private string Add0To(string productVersion)
    {
        string[] split = productVersion.Split('.');
        if (split.Length != 0)
        {
            productVersion = split[0]; //do not add 0, seems there are two kinds of .0!!
        }
        return productVersion;
    }

    public string SupportUrl => System.IO.Path.Combine(Path, @"HTML\support.hta");

    public string HelpFile => System.IO.Path.Combine(Path, "geobuero.chm");

    public string AnalysePath => System.IO.Path.Combine(Path, "Analyse");

    public bool DesignTime { get; set; }

    public bool OnlyKonvert { get; private set; }

    public bool Admin { get; set; }

    public CultureInfo Culture { get; private set; }

    public string[] Args { get; }

    public string UdlFile { get; private set; }

    public string[] ModuleNichtLizensiert { get; private set; }

    public StartModi StartModus { get; private set; }

    public int MitarbeiterID { get; set; }

    public int MitarbeiterFirma { get; set; }

    public string AbteilungsMitarbeiter { get; set; }

    public string MitarbeiterName { get; set; }

    public bool UserVerified { get; set; }

    public int UserID
    {
        get => userID;
        set
        {
            // Every assignment, even of the same value, copies it to UserIdLogin and raises
            // UserIdChanged.
            userID = value;
            UserIdLogin = value;
            UserIdChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// User id 0 is treated as superuser.
    /// </summary>
    public bool IsSuperuser => UserID == 0;

    public bool IsNotLoggedIn => UserID == UserIdForNotLoggedIn;

    public string UserName { get; set; }

    public string Password { get; set; }

    public int ComputerID { get; set; }

    public bool ForceLogin { get; set; }

    protected virtual void HandleCommandLineArgs(string[] args)
    {
        List<string> moduleOhneLiz = new List<string>();
        // Options match by case-insensitive prefix in the order below, and the first matching
        // branch wins; for example any argument starting with "-qs" sets Admin.
        for (int i = 0; i < args.Length; i++)
        {
            string arg = args[i];
            if (arg.StartsWith("-udl:", StringComparison.CurrentCultureIgnoreCase))
            {
                UdlFile = arg.Substring(5);
            }
            else if (arg.StartsWith("-ohnelizenz:", StringComparison.CurrentCultureIgnoreCase))
            {
                ExtractModulNamenTo(moduleOhneLiz, arg);
            }
            else if (arg.StartsWith("-l:", StringComparison.CurrentCultureIgnoreCase))
            {
                SetLanguage(arg);
            }
            else if (arg.StartsWith("-qs", StringComparison.CurrentCultureIgnoreCase))
            {
                Admin = true;
            }
            else if (arg.StartsWith("-tagebuch", StringComparison.CurrentCultureIgnoreCase))
            {
                StartModus = StartModi.Tagebucheingabe;
            }
            else if (arg.StartsWith("-convert", StringComparison.CurrentCultureIgnoreCase))
            {
                OnlyKonvert = true;
            }
            else if (arg.StartsWith("-benutzer:", StringComparison.CurrentCultureIgnoreCase))
            {
                SetUsername(arg);
            }
            else if (arg.StartsWith("-pw:", StringComparison.CurrentCultureIgnoreCase))
            {
                SetPasswort(arg);
            }
            else if (arg.StartsWith("-login", StringComparison.CurrentCultureIgnoreCase))
            {
                ForceLogin = true;
            }
            else if (i == 1 || !string.IsNullOrEmpty(TaskbarTabelle))
            {
                switch (i)
                {
                    case 1:
                        TaskbarTabelle = arg;
                        break;
                    case 2:
                        TaskbarId = int.Parse(arg);
                        break;
                    case 3:
                        TaskbarUserId = int.Parse(arg);
                        break;
                }
            }
        }

        // ModuleNichtLizensiert stays null when no module was named.
        if (moduleOhneLiz.Count > 0)
        {
            ModuleNichtLizensiert = moduleOhneLiz.ToArray();
        }

        // Help is checked after the loop, on an exact "-?" or "-h", so other options are already
        // applied; the info dialog shows product name and version, then the process ends with exit
        // code 0.
        if (Args.Contains("-?") || Args.Contains("-h"))
        {
            string txt = "Aufruf-Parameter:\n" +
                            "{0}\n" +
                            "{1}\n" +
                            "{2}," +
                            "{3}" +
                            "{4}";


            string txt1 =
                "   -h oder -?\t\tAusgabe dieser Hilfe\n";
            string txt2 =
                "   -convert\tnotwendige Konvertierungen durchführen und das Programm dann beenden\n";
            string txt3 =
                "   -udl:<Datei>\tAngabe der gewünschten UDL-Datei; default=geobüro.udl\n";

            string txt4 =
                "   -ohnelizenz:<liz1>,<liz2>,....\tAngabe der Module, die im Programm deaktiviert werden sollen\n";

            string txt5 =
                "   -l:<lang-LAND>....\tAngabe der Culture\n";

            txt = string.Format(txt, txt1, txt2, txt3, txt4, txt5);

            userInteraktion.Info(string.Format("{0} Version {1}", ProductName, Version), txt);

            Environment.Exit(0);
        }
    }

    private void SetPasswort(string s)
    {
        int loc = GetSeparatorIndex(s);
        // Everything after the first colon is kept, so a password may itself contain colons.
        Password = s.Substring(loc + 1);
    }

    private void SetUsername(string s)
    {
        int loc = GetSeparatorIndex(s);
        UserName = s.Substring(loc + 1);
    }

    private int GetSeparatorIndex(string s)
    {
        return s.IndexOf(':');
    }

    private void SetLanguage(string s)
    {
        string[] split1 = s.Split(':');
        string lang = split1[1];
        // Only the text between the first colon and a possible second one is used. The CultureInfo
        // constructor throws for an unknown culture name. Only the Culture property changes here.
        Culture = new CultureInfo(lang);
    }

    private void ExtractModulNamenTo(List<string> moduleOhneLiz, string s)
    {
        // Upper-casing and splitting on colons and commas leaves the option name as element 0,
        // which the loop skips. E.g. "-ohnelizenz:abc,def,abc" adds "ABC" and "DEF" once each, and
        // repeated options add to the same list.
        string[] split1 = s.ToUpper().Split(':', ',');
        for (int j = 1; j < split1.Length; j++)
        {
            string mod = split1[j];
            if (!moduleOhneLiz.Contains(mod))
            {
                moduleOhneLiz.Add(mod);
            }
        }
    }

    public Color ReadOnlyColor => SystemColors.Control;

    public string ThreadName => System.IO.Path.GetFileNameWithoutExtension(ExecutablePath);

    public string VersionLastRun { get; set; }

    public string TaskbarTabelle { get; private set; }

    public int TaskbarId { get; private set; }

    public int TaskbarUserId { get; private set; }

    public int UserIdLogin { get; set; }

    public string GridFont { get; set; } = string.Empty;
}
