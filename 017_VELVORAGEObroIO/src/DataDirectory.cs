/*
 * Determines and persists the data directory, caching the program directory, the location of
 * DataPath.DAT, the data path and the network-install flag in static fields. GetDataPath returns
 * the cached value or reads DataPath.DAT. It falls back to the program directory when no path is
 * stored, and asks the user through UserCommunicator when the stored directory does not exist.
 * DeleteOrWritePathToDataDir clears the file and data-path caches before storing, so the next
 * GetDataPath reflects the new path. DataPath.DAT is plain text beside the program, or is accessed
 * through ConfigFile with the upper-cased program directory when it lies elsewhere.
 */
using VELVORA.Core.Constants;
using VELVORA.Core.Contracts;
using VELVORA.Core.IO;
using System.Text;

namespace VELVORA.GEObüro.IO;

public static class DataDirectory
{
    /// <summary>
    /// When false, the file on disk is left alone: writes only set the cached data path and deletes
    /// do nothing.
    /// </summary>
    public static bool AllowWriteOrDeleteDataPathFile = true;
    private static string? progPath = null;
    private static string dataPathConfigFileName = "DataPath.DAT";
    private static string? dataFilePath = null;
    private static string? dataPath = null;
    /// <summary>
    /// Computed once from the program directory and not cleared by ResetVariablen or
    /// SetProgrammverzeichnis.
    /// </summary>
    private static bool? isNetzwerkInstallation = null;
    public static Lazy<IUserCommunicator>? UserCommunicator { get; set; } = null;

    private static string GetDataFilePath()
    {
        // DataPath.DAT stays in the program directory for network installs, when that directory is
        // writable, or when a file already exists there. Otherwise it goes to
        // CommonApplicationData\GEObüro.
        if (IsNetzwerkInstallation() || IsProgrammverzeichnisBeschreibbar() || ExistsDataPathFileInProgrammverzeichnis())
            return GetProgrammverzeichnis();
        else
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GEObüro");
    }

    private static bool ExistsDataPathFileInProgrammverzeichnis() => File.Exists(AddFileNameTo(GetProgrammverzeichnis()));

    private static bool IsNetzwerkInstallation()
    {
        if (isNetzwerkInstallation != null)
            return isNetzwerkInstallation.Value;

        var programmverzeichnis = GetProgrammverzeichnis();
        isNetzwerkInstallation = Filesystem.IsNetzlaufwerkOrUnc(programmverzeichnis);

        return isNetzwerkInstallation.Value;
    }

    private static bool IsProgrammverzeichnisBeschreibbar() => Filesystem.IstPfadBeschreibbar(GetProgrammverzeichnis());

    private static string? ReadDataPathFromFileOrNull()
    {
        var filePath = GetDataPathFilePath();
        var text = GetContentOfFileOrNull(filePath);
        // Only a missing file outside the program directory prompts the user. A missing file in
        // the program directory just means the default applies.
        if (text == null && !IsProgrammverzeichnis(filePath))
            text = AskUserForDataPath();

        // A stored path equal to the program directory becomes null so the caller uses the
        // default. Any other path gets a trailing backslash, e.g. D:\Daten becomes D:\Daten\.
        if (IsProgrammverzeichnis(text))
            text = null;
        if (text != null && !text.EndsWith(CommonStrings.BackSlash))
            text += CommonStrings.BackSlash;
        return text;
    }

    /// <summary>
    /// Schreibt den angegebenen Pfad in die DataPath.DAT Datei.
    /// Wenn der Pfad auf den Programmpath verweist, wird die DataPath.DAT Datei gelöscht.
    /// </summary>
    public static void DeleteOrWritePathToDataDir(string dataPath)
    {
        ResetVariablen();
        if (!IsPfadVonBenutzerDefiniert(dataPath))
            dataPath = GetProgrammverzeichnis();
        var dataPathFile = GetDataPathFilePath();

        // The program directory is the default, so storing it means removing the file rather than
        // writing it.
        if (IsProgrammverzeichnis(dataPath))
        {
            TryDeleteFile(dataPathFile);
            return;
        }
        WriteIntoFile(dataPathFile, dataPath);
    }

    private static void TryDeleteFile(string dataPathFile)
    {
        if (!AllowWriteOrDeleteDataPathFile) return;
        if (!File.Exists(dataPathFile)) return;

        File.Delete(dataPathFile);
    }

    private static void WriteIntoFile(string dataPathFile, string pathToDataDir)
    {
        if (!AllowWriteOrDeleteDataPathFile)
        {
            dataPath = pathToDataDir;
            return;
        }
        var folder = Path.GetDirectoryName(dataPathFile)!;
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
            // Write permissions are set only on newly created folders that are not network or UNC
            // paths.
            if (!Filesystem.IsNetzlaufwerkOrUnc(folder))
            {
                Filesystem.SetWritePermissionsTo(folder);
            }
        }
        if (IsNetzwerkInstallation() || IsProgrammverzeichnis(folder))
            File.WriteAllText(dataPathFile, pathToDataDir, Encoding.Default);
        else
        {
            var progPath = GetProgrammverzeichnis().ToUpper();
            ConfigFile.AddOrUpdatePathMapping(dataPathFile, progPath, pathToDataDir);
        }
        dataPath = pathToDataDir;
    }

    private static string? GetContentOfFileOrNull(string filePath)
    {
        if (!File.Exists(filePath))
            return null;
        string? text;
        if (IsNetzwerkInstallation() || IsProgrammverzeichnis(filePath))
            text = File.ReadAllText(filePath, Encoding.Default);
        else
        {
            var progPath = GetProgrammverzeichnis().ToUpper();
            text = ConfigFile.GetTargetPath(filePath, progPath);
        }
        return text;
    }

    public static void SetProgrammverzeichnis(string path)
    {
        // Replaces the cached program directory but leaves the other caches untouched.
        progPath = path;
    }

    public static string GetProgrammverzeichnis()
    {
        if (progPath != null)
            return progPath;
        progPath = AppDomain.CurrentDomain.BaseDirectory;
        return progPath;
    }

    /// <summary>
    /// Versucht die Dateien (BS.IST, Lizenzbestimmungen.pdf, *.UDL, System.DAT) aus dem Programmverzeichnis in das Datenverzeichnis zu verschieben.
    /// </summary>
    public static void TryMoveSystemFilesToDataPath()
    {
        var dataPath = GetDataPath();
        TryMoveSystemFilesToDataPath(DataDirectory.GetProgrammverzeichnis(), dataPath);
    }

    private static void TryMoveSystemFilesToDataPath(string binPfad, string datenPfad)
    {
        // Nothing is moved when the data directory is the program directory itself.
        if (Filesystem.ArePathsEqual(binPfad, datenPfad, true))
            return;
        Filesystem.TryMove(binPfad, datenPfad, "BS.IST");
        Filesystem.TryMove(binPfad, datenPfad, "Lizenzbestimmungen.pdf");
        Filesystem.TryMoveFiles(binPfad, datenPfad, "*.UDL");
        Filesystem.TryMove(binPfad, datenPfad, "System.DAT");
    }

    public static bool IsProgrammverzeichnis(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return false;
        var path = value;
        // A file path is reduced to its folder first, so a file inside the program directory also
        // counts as the program directory.
        if (Filesystem.IsFilePath(path))
            path = Path.GetDirectoryName(path);
        var progPath = GetProgrammverzeichnis();
        return Filesystem.ArePathsEqual(path!, progPath, false);
    }

    private static void ResetVariablen()
    {
        dataFilePath = null;
        dataPath = null;
    }

    private static string GetDataPathFilePath()
    {
        if (dataFilePath != null)
            return dataFilePath;
        dataFilePath = AddFileNameTo(GetDataFilePath());
        return dataFilePath;
    }

    public static string AddFileNameTo(string dataPath)
    {
        return Path.Combine(dataPath, dataPathConfigFileName);
    }

    /// <summary>
    /// Liefert das aktuell festgelegte Datenverzeichnis
    /// </summary>
    /// <returns>Das Datenverzeichnis</returns>
    public static string GetDataPath()
    {
        if (dataPath != null)
            return dataPath;
        var pfad = ReadDataPathFromFileOrNull();
        if (!IsPfadVonBenutzerDefiniert(pfad))
            pfad = GetProgrammverzeichnis(); // Voreinstellung ist "aktuelles Verzeichnis"
        else if (!Directory.Exists(pfad))
            pfad = AskUserForDataPath();
        dataPath = pfad;
        return pfad;
    }

    private static string AskUserForDataPath()
    {
        var pfad = UserCommunicator?.Value.AskForDirectory("Das Datenverzeichnis konnte nicht gefunden werden. Bitte wählen Sie dieses aus:", GetProgrammverzeichnis());
        // Throws when no UserCommunicator is set or the user returns no directory.
        if (pfad == null)
            throw new ApplicationException("Datenverzeichnis konnte nicht ermittelt werden. Starten Sie GEObüro und definieren Sie das Datenverzeichnis in den Einstellungen->Verzeichnisse.");
        // Persisting the choice resets the caches, after which GetDataPath caches the returned
        // path.
        DeleteOrWritePathToDataDir(pfad);

        return pfad;
    }

    /// <summary>
    /// Prüft, ob der übergebene Parameter ein vom Benutzer definierter Pfad ist.
    /// </summary>
    /// <returns>true oder false</returns>
    public static bool IsPfadVonBenutzerDefiniert(string? pfad)
    {
        // Any non-empty string counts, whether or not the directory exists.
        return !string.IsNullOrEmpty(pfad);
    }
}
