/*
 * Builds the SQL condition "Archiviert=0", optionally prefixed with a table name. Example: "a"
 * gives "a.Archiviert=0".
 */
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data;

public class ArchiviertCondition
{
    public static string GetArchiviertCondition(string tabellenName = null)
    {
        if (IsNoFilterAktiv())
        {
            return string.Empty;
        }
        if (!IsArchivAktiv())
        {
            return string.Empty;
        }

        return GetConditionText(tabellenName);
    }

    public static string GetConditionText(string tabellenName = null)
    {
        if (!string.IsNullOrEmpty(tabellenName) && !tabellenName.EndsWith("."))
        {
            tabellenName += ".";
        }

        return tabellenName + $"Archiviert=0";
    }

    public static bool IsNoFilterAktiv()
    {
        // Only an existing main form whose ShowAlleAufträge is false turns the filter on; a
        // missing form counts as showing everything.
        return GEObüroMain.gbform?.ShowAlleAufträge != false;
    }

    public static bool IsArchivAktiv()
    {
        // Without a licence manager the archive counts as active; otherwise the BSARCH module
        // decides.
        return GEObüroMain.LizenzManager == null || GEObüroMain.LizenzManager.Module.BSARCH;
    }
}
