/*
 * Holds the SQL Server scripts that set up, tear down and check full-text search for the
 * information queries. A setup run creates the default catalog VolltextKatalog, replaces the
 * helper procedure dbo.AddVolltextIndexOn, and then calls that procedure once per table and column
 * in AddAuskunftVolltextIndizes. The procedure needs the catalog to exist and each table to have a
 * primary key. RemoveFTSVolltextkataloge removes every full-text index and catalog in the
 * database, not only the ones made here. ExistsVolltextkatalogeWithData tells whether any catalog
 * holds indexed items.
 */
namespace VELVORA.GEObüro.Data.Queries
{
	public class GBAuskunft
	{
		/// <summary>
		/// Yields one row with 1 if at least one full-text catalog reports an ItemCount above zero,
		/// otherwise 0, so a catalog that exists but is empty counts as 0.
		/// </summary>
		public static string ExistsVolltextkatalogeWithData => @"SELECT CASE WHEN EXISTS (SELECT name FROM sys.fulltext_catalogs where FULLTEXTCATALOGPROPERTY(name, 'ItemCount') > 0) THEN 1 ELSE 0 END";

		/// <summary>
		/// AS DEFAULT makes this catalog the one used when a full-text index names none;
		/// AddVolltextIndexOn names it explicitly, so it must exist before that procedure runs, and
		/// creating it again fails while it is still present.
		/// </summary>
		public static string AddVolltextkatalog => $@"
			-- Erstellen eines neuen Volltextkatalogs und als Standard setzen
			CREATE FULLTEXT CATALOG [VolltextKatalog] AS DEFAULT;";

		/// <summary>
		/// OBJECT_ID with type 'P' matches only a stored procedure, so the drop runs only when the
		/// procedure exists and the script also works on a database without it.
		/// </summary>
		public static string RemoveProcedureAddVolltextIndexOn => $@"
-- Drop the procedure if it already exists
IF OBJECT_ID('dbo.AddVolltextIndexOn', 'P') IS NOT NULL
BEGIN
    DROP PROCEDURE dbo.AddVolltextIndexOn;
END";

		/// <summary>
		/// The procedure keeps one full-text index per table and grows it one column at a time. It
		/// looks up the primary key index by table name and stops with a severity 16 error if there
		/// is none, because the index needs a unique key index. If the table already has a
		/// full-text index, the column is added only when it is missing, and an update population
		/// is then started. Otherwise a new index is created on VolltextKatalog, keyed by the
		/// primary key. QUOTENAME brackets every name in the dynamic SQL.
		/// </summary>
		public static string AddProcedureAddVolltextIndexOn => $@"
CREATE OR ALTER PROCEDURE dbo.AddVolltextIndexOn
    @TableName NVARCHAR(255),
    @ColumnName NVARCHAR(255),
    @TypeColumn NVARCHAR(255) = NULL
AS
BEGIN
    DECLARE @PrimaryKeyIndex NVARCHAR(255);
    DECLARE @sql NVARCHAR(MAX);
    DECLARE @CatalogName NVARCHAR(255) = 'VolltextKatalog';
    DECLARE @TableObjectId INT = OBJECT_ID(@TableName);

    -- Ermitteln des Namens des Primärschlüsselindexes
    SELECT @PrimaryKeyIndex = i.name
    FROM sys.indexes i
    JOIN sys.objects o ON i.object_id = o.object_id
    WHERE o.name = @TableName AND i.is_primary_key = 1;

    -- Überprüfen, ob der Primärschlüsselindex gefunden wurde
    IF @PrimaryKeyIndex IS NULL
    BEGIN
        RAISERROR('Primärschlüsselindex für die Tabelle %s nicht gefunden.', 16, 1, @TableName);
        RETURN;
    END

    -- Überprüfen, ob ein Volltextindex bereits existiert
    IF EXISTS (SELECT 1 FROM sys.fulltext_indexes WHERE object_id = @TableObjectId)
    BEGIN
        -- Überprüfen, ob die Spalte bereits im Volltextindex enthalten ist
        IF NOT EXISTS (
            SELECT 1
            FROM sys.fulltext_index_columns fic
            JOIN sys.columns c ON fic.column_id = c.column_id AND fic.object_id = c.object_id
            WHERE fic.object_id = @TableObjectId AND c.name = @ColumnName
        )
        BEGIN
            -- Spalte hinzufügen, da sie noch nicht im Volltextindex enthalten ist
            SET @sql = N'ALTER FULLTEXT INDEX ON ' + QUOTENAME(@TableName) + N' ADD (' + QUOTENAME(@ColumnName);

            IF @TypeColumn IS NOT NULL
            BEGIN
                SET @sql = @sql + N' TYPE COLUMN ' + QUOTENAME(@TypeColumn);
            END

            SET @sql = @sql + N' LANGUAGE 1031);';

            EXEC sp_executesql @sql;

            -- Änderungspopulation anstossen
            SET @sql = N'ALTER FULLTEXT INDEX ON ' + QUOTENAME(@TableName) + N' START UPDATE POPULATION;';
            EXEC sp_executesql @sql;
        END
    END
    ELSE
    BEGIN
        -- Volltextindex existiert nicht, neuen erstellen
        SET @sql = N'CREATE FULLTEXT INDEX ON ' + QUOTENAME(@TableName) + N' (' + QUOTENAME(@ColumnName);

        IF @TypeColumn IS NOT NULL
        BEGIN
            SET @sql = @sql + N' TYPE COLUMN ' + QUOTENAME(@TypeColumn);
        END

        SET @sql = @sql + N' LANGUAGE 1031) ' +
                   N'KEY INDEX ' + QUOTENAME(@PrimaryKeyIndex) + N' ON ' + QUOTENAME(@CatalogName) + N';';

        EXEC sp_executesql @sql;
    END
END";

		/// <summary>
		/// The first call for a table creates its index and later calls take the ALTER path. For
		/// example, 'Nummer' creates the index on GBAuftrag and 'Abschnittname' then adds to it.
		/// Columns already indexed are skipped, so rerunning the batch leaves them unchanged. Every
		/// call passes NULL, so no TYPE COLUMN clause is built.
		/// </summary>
		public static string AddAuskunftVolltextIndizes => $@"
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Nummer', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Abschnittname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Betreff', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Lage', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Notizen', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftrag', 'Objekt', NULL;

EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Kurzname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Name1', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Name2', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Name3', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Name4', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Name5', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Strasse', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'PLZ', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Ort', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Kundennummer', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Gebname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Gebort', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Bemerkung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Postfach', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'postfachplz', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'postfachort', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Notizen', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Vorname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Nachname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'vorname2', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'nachname2', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Firma', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresse', 'Abteilung', NULL;

EXEC dbo.AddVolltextIndexOn 'GBVorgang', 'Bemerkung', NULL;

EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Flur', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Flurstück', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Flurstückslage', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Buchungsblattkennzeichen', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'BaulastNr', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Nutzungsart', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Grundbuchblatt', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragGemarkung', 'Buchungsnr', NULL;

EXEC dbo.AddVolltextIndexOn 'GBMitarbeiter', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBLagerort', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBLagerort', 'Beschreibung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBTermin', 'Beschreibung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBTermin', 'Betreff', NULL;
EXEC dbo.AddVolltextIndexOn 'GBTermin', 'Ort', NULL;
EXEC dbo.AddVolltextIndexOn 'GBTerminart', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBTerminart', 'Kurzname', NULL;
EXEC dbo.AddVolltextIndexOn 'GBBemerkung', 'Bemerkung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragsart', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragAdresse', 'Bemerkung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAuftragAdresseInfo', 'Bemerkung', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresseKommunikation', 'Wert', NULL;
EXEC dbo.AddVolltextIndexOn 'GBAdresseKommunikation', '_Wert', NULL;
EXEC dbo.AddVolltextIndexOn 'GBGemarkung', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBVorgangsart', 'Name', NULL;
EXEC dbo.AddVolltextIndexOn 'GBRechnung', 'Name', NULL;
";

		/// <summary>
		/// Works in four steps, and each step collects its statements with STRING_AGG into one
		/// batch. When no rows match, STRING_AGG yields NULL and the step is skipped. First, change
		/// tracking is set to manual and populations are stopped on enabled indexes. Next, every
		/// full-text index is dropped, and only then are the catalogs dropped, since SQL Server
		/// refuses to drop a catalog that still contains indexes. Schema-qualified names cover
		/// tables outside dbo.
		/// </summary>
		public static string RemoveFTSVolltextkataloge => @"
		-- Löschen aller Volltextindizes und Volltextkataloge
		DECLARE @sql NVARCHAR(MAX);

		-- Ändern der Indizierung auf MANUELL, damit diese angehalten werden kann
		-- das 'where enabled = 1' stellt sicher, dass nur aktive Indizes betroffen sind die indizierte Spalten besitzen, sonst fehler.

		SELECT @sql = STRING_AGG('ALTER FULLTEXT INDEX ON  ' + QUOTENAME(OBJECT_SCHEMA_NAME(object_id)) + '.' + QUOTENAME(OBJECT_NAME(object_id)) + ' SET CHANGE_TRACKING MANUAL;', '
		')
		FROM sys.fulltext_indexes
		JOIN sys.fulltext_catalogs
			on sys.fulltext_indexes.fulltext_catalog_id = sys.fulltext_catalogs.fulltext_catalog_id
		WHERE is_enabled = 1;

		IF @sql IS NOT NULL
		BEGIN
				EXEC sp_executesql @sql;
		END

		-- Anhalten aller Indizierungsprozesse
		SELECT @sql = STRING_AGG('ALTER FULLTEXT INDEX ON ' + QUOTENAME(OBJECT_SCHEMA_NAME(object_id)) + '.' + QUOTENAME(OBJECT_NAME(object_id)) + ' STOP POPULATION;', '
		')
		FROM sys.fulltext_indexes
		JOIN sys.fulltext_catalogs
			on sys.fulltext_indexes.fulltext_catalog_id = sys.fulltext_catalogs.fulltext_catalog_id
		WHERE is_enabled = 1;

		IF @sql IS NOT NULL
		BEGIN
				EXEC sp_executesql @sql;
		END

		-- Löschen aller Volltextindizes
		SELECT @sql = STRING_AGG('DROP FULLTEXT INDEX ON ' + QUOTENAME(OBJECT_SCHEMA_NAME(object_id)) + '.' + QUOTENAME(OBJECT_NAME(object_id)) + ';', '
		')
		FROM sys.fulltext_indexes	JOIN sys.fulltext_catalogs
		on sys.fulltext_indexes.fulltext_catalog_id = sys.fulltext_catalogs.fulltext_catalog_id;

		IF @sql IS NOT NULL
		BEGIN
				EXEC sp_executesql @sql;
		END

		-- Löschen aller Volltextkataloge
		SET @sql = NULL;
		SELECT @sql = STRING_AGG('DROP FULLTEXT CATALOG ' + QUOTENAME(name) + ';', '
		')
		FROM sys.fulltext_catalogs;

		IF @sql IS NOT NULL
		BEGIN
				EXEC sp_executesql @sql;
		END
		";

		/// <summary>
		/// Returns the same script text as FulltextIndex.Rebuild.
		/// </summary>
		public static string RebuildVolltextKataloge => FulltextIndex.Rebuild;

	}
}
