/*
 * Builds SQL Server scripts that keep the document full-text index in line with a chosen set of
 * document types. The static Dokumenttypen list is shared state: its contents decide the IN filter
 * built by GetINBedingungForDokumenttyp, and an empty list makes GetFiDokumentInfoIdFrom return
 * null and SetDokumenttypen only clear values. SetDokumenttypen first nulls Dokumenttyp on
 * GBDokumentInfo, then copies the type from GBDokument onto the newest info row (highest ID) of
 * each matching document. Other members toggle the tr_Exist_FsDaten trigger, add or drop full-text
 * columns behind existence checks, and rebuild all full-text catalogs.
 */
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data.Queries;

public class FulltextIndex
{
    public static string TriggerName => "tr_Exist_FsDaten";

    /// <summary>
    /// Prefix for a single following statement, so the ENABLE or DISABLE below runs only when a
    /// trigger of that name exists in dbo.
    /// </summary>
    private static string CheckTriggerExists(string triggerName)
    {
        return $"IF OBJECT_ID('dbo.{triggerName}', 'TR') IS NOT NULL";
    }

    public static string EnableTrigger => $@"
{CheckTriggerExists(TriggerName)}
	ENABLE TRIGGER [dbo].[{TriggerName}] ON GBDokumentInfo;
";

    public static string DisableTrigger => $@"
{CheckTriggerExists(TriggerName)}
	DISABLE TRIGGER [dbo].[{TriggerName}] ON GBDokumentInfo;
";

    /// <summary>
    /// Runs AddVolltextIndexOn only when that procedure exists; the procedure skips a column that
    /// is already part of the full-text index.
    /// </summary>
    public static string TryToAddToFulltextIndex(string tablename, string columnname, string typSpalte)
    {
        return $@"
IF OBJECT_ID('dbo.AddVolltextIndexOn', 'P') IS NOT NULL
BEGIN
EXEC dbo.AddVolltextIndexOn '{tablename}', '{columnname}', '{typSpalte}';
END
";
    }

    public static string RemoveFromFulltextIndex(string tablename, string columnname)
    {
        // Unlike TryRemoveFromFulltextIndex, this statement has no guard and fails if the column
        // is not in the index.
        return $"ALTER FULLTEXT INDEX ON {tablename} DROP ({columnname});";
    }

    public static string TryRemoveFromFulltextIndex(string tablename, string columnname)
    {
        return ExecOnlyWithFulltextIndex(tablename, columnname, $@"
ALTER FULLTEXT INDEX ON {tablename}
DROP ({columnname});
");
    }

    /// <summary>
    /// Wraps executeStatement in IF EXISTS over the full-text catalog views, so it runs only when
    /// columnname of tablename belongs to that table's full-text index.
    /// </summary>
    private static string ExecOnlyWithFulltextIndex(string tablename, string columnname, string executeStatement)
    {
		return $@"
IF EXISTS (
SELECT 
    1
FROM 
    sys.fulltext_indexes fti
INNER JOIN 
    sys.fulltext_index_columns fc ON fti.object_id = fc.object_id
INNER JOIN 
    sys.columns col ON fc.object_id = col.object_id AND fc.column_id = col.column_id
WHERE 
    fti.object_id = OBJECT_ID('{tablename}')
AND 
    col.name = '{columnname}'
     )
BEGIN

{executeStatement}

END

";
    }

    /// <summary>
    /// Process-wide list read by every filter builder below; it must be filled before calling them,
    /// since an empty list changes their result.
    /// </summary>
    public static List<string> Dokumenttypen { get; } = new();

    /// <summary>
    /// For one document, selects the ID of its newest GBDokumentInfo row that has FILESTREAM data,
    /// is uncompressed and whose document type is in Dokumenttypen; ROW_NUMBER ordered by ID DESC
    /// marks that newest row with rn = 1.
    /// </summary>
    public static string? GetFiDokumentInfoIdFrom(int dokumentId)
    {
        if (Dokumenttypen.Count == 0) return null;

        var dokIn = GetINBedingungForDokumenttyp();
        var where = GetWhereForDokumentId(dokumentId);
        dokIn = dokIn + where;

        return $@"
WITH RankedDocs AS (
    SELECT GBDokumentInfo.ID,
           GBDokumentInfo.[#Dokument],
           GBDokument.Dokumenttyp,
           ROW_NUMBER() OVER (PARTITION BY GBDokumentInfo.[#Dokument] ORDER BY GBDokumentInfo.ID DESC) AS rn
    FROM dbo.GBDokument
    JOIN dbo.GBDokumentInfo ON GBDokumentInfo.[#Dokument] = GBDokument.ID
    WHERE
			/* es müssen Daten vorhanden sein */
			GBDokumentInfo._Exist_FsDaten = 1
		AND
			/* nur dekomprimierte Daten können in den Volltextindex */
			GBDokumentInfo.Compressed = 0
			/* nur die Historie eines bestimmten Dokuments */
			/* und nur die gewählten Dokumenttypen */
		{dokIn}
)
select rd.ID
FROM RankedDocs rd 
WHERE rd.rn = 1;
";
    }

    /// <summary>
    /// A null ID gives an empty string, so the query then covers all documents.
    /// </summary>
    private static string? GetWhereForDokumentId(int? documentId)
    {
		if(documentId == null) return string.Empty;

		return $" AND GBDokumentInfo.[#Dokument] = {documentId.Value}";
	}

    /// <summary>
    /// With documentId 5 and types ['Plan'], it clears Dokumenttyp on all info rows of document 5,
    /// then sets it only on the newest info row with data whose document type is 'Plan'; older
    /// versions stay NULL and so stay out of the type-filtered set.
    /// </summary>
    public static string SetDokumenttypen(int? documentId = null)
    {
        var deAct = DeactivateVolltextIndexForDocuments(documentId);

		if (Dokumenttypen.Count == 0) return deAct;

        var dokIn = GetINBedingungForDokumenttyp();
        var where = GetWhereForDokumentId(documentId);

        dokIn = dokIn + where;

        return $@"
{deAct}

WITH RankedDocs AS (
    SELECT GBDokumentInfo.ID,
           GBDokumentInfo.[#Dokument],
           GBDokument.Dokumenttyp,
           ROW_NUMBER() OVER (PARTITION BY GBDokumentInfo.[#Dokument] ORDER BY GBDokumentInfo.ID DESC) AS rn
    FROM dbo.GBDokument
    JOIN dbo.GBDokumentInfo ON GBDokumentInfo.[#Dokument] = GBDokument.ID
    WHERE
			GBDokumentInfo._Exist_FsDaten = 1
		{dokIn}
)
UPDATE dbo.GBDokumentInfo
SET
	Dokumenttyp = rd.Dokumenttyp
FROM dbo.GBDokumentInfo gdi
JOIN RankedDocs rd ON gdi.ID = rd.ID
WHERE rd.rn = 1;";
    }

    /// <summary>
    /// Without an ID the UPDATE clears Dokumenttyp on every GBDokumentInfo row.
    /// </summary>
    private static string DeactivateVolltextIndexForDocuments(int? dokumentId = null)
    {
        var q =

$@"
UPDATE GBDokumentInfo
SET [Dokumenttyp]=NULL
";
        if (dokumentId != null) q += $@"
WHERE #Dokument = {dokumentId.Value}
";
        // The terminating semicolon is required because the WITH clause that SetDokumenttypen
        // appends must follow a terminated statement.
        q += ";";

        return q;
    }

    /// <summary>
    /// Single quotes in type names are doubled before joining, so ['A','O'B'] gives " AND
    /// GBDokument.Dokumenttyp IN ('A','O''B')"; an empty list instead matches documents without a
    /// type.
    /// </summary>
    public static string GetINBedingungForDokumenttyp()
    {
        var t = string.Empty;
		if (Dokumenttypen.Count > 0)
        {
	        var o = string.Join("','", Dokumenttypen.Select(d => d?.Replace("'", "''")));
	        t = " AND GBDokument.Dokumenttyp IN ('" + o + "')";
        }
        else
        {
	        t += " AND GBDokument.Dokumenttyp IS NULL";
        }

        return t;
    }

    /// <summary>
    /// STRING_AGG joins one REBUILD statement per catalog with line breaks; with no catalogs it
    /// returns NULL and nothing is executed.
    /// </summary>
    public static string Rebuild => @"
		DECLARE @sql NVARCHAR(MAX);

		-- 
		SELECT @sql = STRING_AGG('ALTER FULLTEXT CATALOG ' + QUOTENAME(name) + ' REBUILD;', '
		')
		FROM sys.fulltext_catalogs;

		IF @sql IS NOT NULL
		BEGIN
				EXEC sp_executesql @sql;
		END
";
}
