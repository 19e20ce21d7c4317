/*
 * Supplies T-SQL that prepares GBDokumentInfo for full-text search: it switches trigger
 * tr_Exist_FsDaten on and off, clears Dokumenttyp and copies it from GBDokument, and rebuilds
 * catalog DokumentenKatalog. The static Dokumenttypen list is shared state that SetDokumenttypen
 * reads when it is called, so the list must be filled before the statement is built.
 */
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data.Queries
{
    /// <summary>
    /// Löschen (enable) und Anlegen des Volltextindex in der GBDatenbank.
    /// Reaktivieren des Index.
    /// </summary>
    public class FulltextIndex
    {
        #region Statische/eigene Exists-Trigger-Anweisung
        /// <summary>
        /// While the trigger is disabled, inserts and updates on GBDokumentInfo no longer refresh
        /// _Exist_FsDaten, so EnableTrigger has to follow DisableTrigger.
        /// </summary>
        public static string EnableTrigger
        {
            get
            {
                return "ENABLE TRIGGER [dbo].[tr_Exist_FsDaten] ON GBDokumentInfo;";
            }
        }
        public static string DisableTrigger
        {
            get
            {
                return "DISABLE TRIGGER [dbo].[tr_Exist_FsDaten] ON GBDokumentInfo;";
            }
        }
        #endregion Statische/eigene Exists-Trigger-Anweisung

        #region Statische/Eigene Dokumenttypen - Volltextsuche
        /// <summary>
        /// Shared by all callers and never cleared here; while it is empty, SetDokumenttypen only
        /// matches documents whose Dokumenttyp is NULL.
        /// </summary>
        public static List<string> Dokumenttypen { get; } = new List<string>();

        public static string ResetDokumenttyp
        {
            get
            {
                // Sets the column to NULL on every row, so after SetDokumenttypen only the rows it
                // matched carry a type.
                return @"
UPDATE GBDokumentInfo
SET [Dokumenttyp]=NULL;
";
            }
        }
        public static string SetDokumenttypen()
        {
            string inCondition = GetINBedingungForDokumenttyp();
            // Only info rows flagged _Exist_FsDaten=1 get their document's type; the condition
            // text is appended straight after that flag test.
            return @"
UPDATE GBDokumentInfo
SET [Dokumenttyp]=GBDokument.[Dokumenttyp]
FROM GBDokument
JOIN GBDokumentInfo On GBDokumentInfo.#Dokument=GBDokument.ID
WHERE GBDokumentInfo._Exist_FsDaten=1" + inCondition + @";
";
        }

        public static string GetINBedingungForDokumenttyp()
        {
            string inCondition;
            if (Dokumenttypen.Count > 0)
            {
                // Doubles single quotes in each entry; for example ["A", "O'B"] becomes IN
                // ('A','O''B'). A null entry ends up as an empty string between the quotes.
                string joinedDokumenttypen = string.Join("','", Dokumenttypen.Select(typ => typ?.Replace("'", "''")));
                inCondition = $" AND GBDokument.Dokumenttyp IN ('{joinedDokumenttypen}')";
            }
            else
            {
                inCondition = " AND GBDokument.Dokumenttyp IS NULL";
            }

            return inCondition;
        }
        #endregion Statische/Eigene Dokumenttypen - Volltextsuche

        #region Statische/eigene REBUILD-Anweisung

        public static string Rebuild
        {
            get
            {
                // Rebuilds the catalog with accent sensitivity off, so accented and unaccented
                // spellings match in searches.
                return @"
ALTER FULLTEXT CATALOG DokumentenKatalog   
REBUILD WITH ACCENT_SENSITIVITY=OFF;";
            }
        }
        #endregion Statische/eigene REBUILD-Anweisung
    }
}
