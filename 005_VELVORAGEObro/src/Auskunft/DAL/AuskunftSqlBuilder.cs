/*
 * Builds one SQL Server script for the full-text search by appending to Sql step by step. Init
 * resets Sql, reads the current terms and derives one flag column per term (_1, _2, ...). The
 * later steps do four things in order. They create a #FTS_ temp table per indexed table plus five
 * result temp tables. They fill the FTS tables with per-term CONTAINS flags and add inserts of
 * referenced IDs into the result tables. Last, they select up to SearchLimitPerContext IDs per
 * context, followed by a trailing count row. The indexed table list is taken once at construction,
 * and Init must run before any Add method.
 */
using VELVORA.Core.Extensions;

using VELVORA.GEObüro.Auskunft.DAL.Inserts;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class AuskunftSqlBuilder
    {
        /// <summary>
        /// The '#' prefix makes these SQL Server local temporary tables, visible only to the
        /// session running the script.
        /// </summary>
        public const string tableNamePrefixFTSMatches = "#FTS_";
        public const string tableNameResultsAuftrag = "#Auskunft_Auftrag";
        public const string tableNameResultsAdresse = "#Auskunft_Adresse";
        public const string tableNameResultsDokument = "#Auskunft_Dokument";
        public const string tableNameResultsRechnung = "#Auskunft_Rechnung";
        public const string tableNameResultsVorgang = "#Auskunft_Vorgang";
        public const string columnNameRowNumber = "RowNumber";
        private const string returnsNothingWhere = "(0=1)";
        public const string columnNameId = "ID";

        private readonly QueryFilterGenerator queryFilterGenerator;
        private readonly QueryDefinitionParameter parameter;
        /// <summary>
        /// Taken once at construction; this list decides which FTS tables are created and which
        /// referenced inserts are emitted.
        /// </summary>
        private readonly IEnumerable<string> tableNamesFTS;

        /// <summary>
        /// These three are rebuilt on every Init and are unset until then, so the Add methods fail
        /// if Init has not run first.
        /// </summary>
        private AuskunftReferencedInsertGenerator insertGenerator;
        private IEnumerable<string> suchbegriffeFTS;
        private IEnumerable<string> matchedColumnNames;
        
        public string Sql { get; private set; }

        /// <summary>
        /// For example, GBAuftrag becomes #FTS_GBAuftrag.
        /// </summary>
        public static string GetFTSMatchesTableName(string tableName) => tableNamePrefixFTSMatches + tableName;

        public AuskunftSqlBuilder(QueryDefinitionParameter parameter,
            VolltextindizierungRepository volltextindizierungRepository,
            QueryFilterGenerator queryFilterGenerator)
        {
            this.queryFilterGenerator = queryFilterGenerator;
            this.parameter = parameter;
            tableNamesFTS = volltextindizierungRepository.VolltextindizierteTabellen;
        }

        public void Init()
        {
            // Reset so that each read of the query's Select builds a fresh script instead of
            // appending to the previous one.
            Sql = string.Empty;

            suchbegriffeFTS = parameter.QueryParameter.SuchbegriffeFTS;

            matchedColumnNames = CreateColumnNamesMatched();

            // The generator gets the same column names, so its inserts line up with the temp table
            // columns.
            insertGenerator = new AuskunftReferencedInsertGenerator(matchedColumnNames, queryFilterGenerator);
        }

        private IEnumerable<string> CreateColumnNamesMatched()
        {
            // A null term list counts as zero. Three terms give _1, _2, _3, and zero terms give an
            // empty sequence.
            int anzahlSuchbegriffeFTS = suchbegriffeFTS?.Count() ?? 0;
            return Enumerable.Range(1, anzahlSuchbegriffeFTS).Select((i) => $"_{i}");
        }

        #region Create Drop Tables mit FTS-Matches

        public void AddDropAndCreateFTSMatchesTables()
        {
            //für alle vollgetextindizierten Tabellen wird eine FTS Matches Tabelle angelegt
            foreach (var tableName in tableNamesFTS)
            {
                AddDropAndCreateFTSMatchesTable(tableName);
            }
        }

        public void AddDropAndCreateFTSMatchesTable(string tableName)
        {
            var ftsMatchesTableName = GetFTSMatchesTableName(tableName);
            AppendDropAndCreateTable(ftsMatchesTableName);
        }

        public void AddDropAndCreateResultsTables()
        {
            AppendDropAndCreateTable(tableNameResultsAuftrag);
            AppendDropAndCreateTable(tableNameResultsAdresse);
            AppendDropAndCreateTable(tableNameResultsRechnung);
            AppendDropAndCreateTable(tableNameResultsVorgang);
            AppendDropAndCreateTable(tableNameResultsDokument);
        }

        public void AppendDropAndCreateTable(string tableName)
        {
            // Every table, FTS or result, gets the same shape: ID plus one INT flag per term. With
            // two terms that is "ID INT, _1 INT,_2 INT".
            IEnumerable<string> columns = matchedColumnNames.Select((columnName) => columnName + " INT");

            var columnDefinitions = string.Join(",", columns);

            // DROP TABLE IF EXISTS lets the script run again in the same session without failing
            // on tables left over from an earlier run.
            Sql += @"
DROP TABLE IF EXISTS " + tableName + @";

CREATE TABLE " + tableName + @"(
	ID INT,
	" + columnDefinitions + @"
);
";
        }

        #endregion

        #region Add Referenced Inserts to Auskunft Results

        public void AddInsertReferences()
        {
            // Each result type gathers IDs from several source tables, and the per-type lists
            // below decide which sources feed which result table.
            AddReferencedInsertsForAufträge();
            AddReferencedInsertsForAdressen();
            AddReferencedInsertsForDokumente();
            AddReferencedInsertsForVorgänge();
            AddReferencedInsertsForRechnungen();
        }

        public void AddReferencedInsertsIfIndexed(ReferencableTables searchableTable, AuskunftResultType resultType)
        {
            // Sources without a full-text index are skipped, since no #FTS_ table exists for them.
            // The enum name must equal the table name exactly for the match to succeed.
            if (!tableNamesFTS.Contains(searchableTable.ToString()))
                return;

            // The insert text comes from the generator built in Init, chosen by source table and
            // target result type.
            Sql += insertGenerator.CreateInsert(searchableTable, resultType);
        }

        private void AddReferencedInsertsForRechnungen()
        {
            AddReferencedInsertsIfIndexed(ReferencableTables.GBRechnung, AuskunftResultType.Rechnung);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgang, AuskunftResultType.Rechnung);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresse, AuskunftResultType.Rechnung);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftrag, AuskunftResultType.Rechnung);
        }

        private void AddReferencedInsertsForVorgänge()
        {
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgang, AuskunftResultType.Vorgang);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresse, AuskunftResultType.Vorgang);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftrag, AuskunftResultType.Vorgang);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgangsart, AuskunftResultType.Vorgang);
        }

        private void AddReferencedInsertsForDokumente()
        {
            AddReferencedInsertsIfIndexed(ReferencableTables.GBDokument, AuskunftResultType.Dokument);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBDokumentInfo, AuskunftResultType.Dokument);
        }

        private void AddReferencedInsertsForAdressen()
        {
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresse, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresseKommunikation, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresseUserdaten, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgang, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftrag, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragGemarkung, AuskunftResultType.Adresse);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgangsart, AuskunftResultType.Adresse);
        }

        /// <summary>
        /// A source table can appear under several result types, for example GBVorgang under all
        /// four lists here that include it. Each pairing appends its own insert, so one source's
        /// matches can reach several result tables.
        /// </summary>
        private void AddReferencedInsertsForAufträge()
        {
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftrag, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBMitarbeiter, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBLagerort, AuskunftResultType.Auftrag);

            AddReferencedInsertsIfIndexed(ReferencableTables.GBTerminart, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBTermin, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBBemerkung, AuskunftResultType.Auftrag);       

            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresseUserdaten, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresse, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAdresseKommunikation, AuskunftResultType.Auftrag);

            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragAdresse, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragAdresseInfo, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragUserdaten, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBGemarkung, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragGemarkung, AuskunftResultType.Auftrag);

            AddReferencedInsertsIfIndexed(ReferencableTables.GBRechnung, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgang, AuskunftResultType.Auftrag);

            AddReferencedInsertsIfIndexed(ReferencableTables.GBAuftragsart, AuskunftResultType.Auftrag);
            AddReferencedInsertsIfIndexed(ReferencableTables.GBVorgangsart, AuskunftResultType.Auftrag);
        }


        #endregion


        #region Add Auskunft Results Selections

        public void AddSelectAuskunftResults()
        {
            // Grouping by ID and requiring max(_n)=1 for every n keeps only the IDs where each
            // term matched somewhere across the inserted rows. This is an AND over the terms, even
            // when they matched in different source tables. When there are no terms the HAVING
            // clause uses a condition that matches no group.
            var havingMaxColumnsHaveValue = string.Join(" AND ", matchedColumnNames.Select((tc) => $"max({tc}) = 1"));
            if (string.IsNullOrEmpty(havingMaxColumnsHaveValue))
                havingMaxColumnsHaveValue = returnsNothingWhere;

            // Five context blocks each keep up to SearchLimitPerContext rows, highest ID first.
            // They share one column layout so that UNION ALL can stack them. Auftrag and Adresse
            // fill only their own ID column. Dokument, Vorgang and Rechnung join the base tables
            // to fill linked IDs. Left joins yield NULL for a missing link instead of dropping the
            // row, while a document or Vorgang with several links can repeat, and TOP counts those
            // repeated rows. The last block adds the count row: its RowNumber is the largest raw
            // row count among the five result tables, counted before grouping. For example, 80
            // rows in #Auskunft_Auftrag and 12 elsewhere give 80.
            Sql +=
               @"
SELECT [#Auftrag], [#Rechnung], [#Vorgang], [#Adresse], [#Dokument], [Kontext], NULL AS " + columnNameRowNumber + @"
FROM
(
	SELECT TOP(" + SearchLimitPerContext + @") " + columnNameId + @" as [#Auftrag],
	NULL as [#Rechnung],
	NULL as [#Vorgang],
	NULL as [#Adresse],
	NULL as [#Dokument],
	'Auftrag' as [Kontext]
	FROM (SELECT ID FROM " + tableNameResultsAuftrag + @" GROUP BY " + columnNameId + @" HAVING "+ havingMaxColumnsHaveValue + @") as auftragResults
	ORDER BY " + columnNameId + @" DESC
) AS Auftraege

UNION ALL

SELECT [#Auftrag], [#Rechnung], [#Vorgang], [#Adresse], [#Dokument], [Kontext], NULL AS " + columnNameRowNumber + @"
FROM
(
	SELECT TOP(" + SearchLimitPerContext + @") NULL as [#Auftrag],
	NULL as [#Rechnung],
	NULL as [#Vorgang],
	" + columnNameId + @" as [#Adresse],
	NULL as [#Dokument],
	'Adresse' as [Kontext]
	FROM (SELECT ID FROM " + tableNameResultsAdresse + @" GROUP BY " + columnNameId + @" HAVING " + havingMaxColumnsHaveValue + @") as adresseResults
	ORDER BY " + columnNameId + @" DESC
) AS Adressen

UNION ALL

SELECT [#Auftrag], [#Rechnung], [#Vorgang], [#Adresse], [#Dokument], [Kontext], NULL AS " + columnNameRowNumber + @"
FROM
(
	SELECT TOP(" + SearchLimitPerContext + @") GBVorgang.#Auftrag as [#Auftrag],
	GBRechnung.ID as [#Rechnung],
	GBVorgang.ID as [#Vorgang],
	GBVorgang.#Adresse as [#Adresse],
	GBDokument.ID as [#Dokument],
	'Dokument' as [Kontext]
	FROM (SELECT ID FROM " + tableNameResultsDokument + @" GROUP BY " + columnNameId + @" HAVING " + havingMaxColumnsHaveValue + @") as auftragResults
	inner join GBDokument on GBDokument.ID = auftragResults.ID
	left join GBVorgang
		on GBVorgang.#Dokument = GBDokument.ID
	left join GBRechnung
		on GBRechnung.#Vorgang = GBVorgang.ID
	ORDER BY GBDokument.ID DESC
) AS Dokumente

UNION ALL

SELECT [#Auftrag], [#Rechnung], [#Vorgang], [#Adresse], [#Dokument], [Kontext], NULL AS " + columnNameRowNumber + @"
FROM
(
	SELECT TOP(" + SearchLimitPerContext + @") GBVorgang.#Auftrag as [#Auftrag],
	GBRechnung.ID as [#Rechnung],
	GBVorgang.ID as [#Vorgang],
	GBVorgang.#Adresse as [#Adresse],
	GBVorgang.#Dokument as [#Dokument],
	'Vorgang' as [Kontext]
	FROM (SELECT ID FROM " + tableNameResultsVorgang + @" GROUP BY " + columnNameId + @" HAVING " + havingMaxColumnsHaveValue + @") as adresseResults
	inner join GBVorgang on GBVorgang.ID = adresseResults.ID
	left join GBRechnung
		on GBRechnung.#Vorgang = GBVorgang.ID
	ORDER BY GBVorgang.ID DESC
) AS Vorgaenge

UNION ALL

SELECT [#Auftrag], [#Rechnung], [#Vorgang], [#Adresse], [#Dokument], [Kontext], NULL AS " + columnNameRowNumber + @"
FROM
(
	SELECT TOP(" + SearchLimitPerContext + @") GBRechnung.#Auftrag as [#Auftrag],
	GBRechnung.ID as [#Rechnung],
	GBRechnung.#Vorgang as [#Vorgang],
	GBVorgang.#Adresse as [#Adresse],
	GBVorgang.#Dokument as [#Dokument],
	'Rechnung' as [Kontext]
	FROM (SELECT ID FROM " + tableNameResultsRechnung + @" GROUP BY " + columnNameId + @" HAVING " + havingMaxColumnsHaveValue + @") as adresseResults
	inner join GBRechnung on GBRechnung.ID = adresseResults.ID
	left join GBVorgang
		on GBVorgang.ID = GBRechnung.#Vorgang
	ORDER BY GBRechnung.ID DESC
) AS Rechnungen

UNION ALL

-- letzte Zeile nur für die Anzahl der gefundenen Zeilen, damit die UI anzeigen kann, ob es zu viele Ergebnisse gibt

SELECT NULL as [#Auftrag],
	NULL as [#Rechnung],
	NULL as [#Vorgang],
	NULL as [#Adresse],
	NULL as [#Dokument],
	NULL as [Kontext],
	MAX(AnzahlZeilen) AS " + columnNameRowNumber + @"
FROM (
	SELECT COUNT(ID) AS AnzahlZeilen FROM "+ tableNameResultsAuftrag +@"
	UNION ALL
	SELECT COUNT(ID) FROM "+ tableNameResultsAdresse + @"
	UNION ALL
	SELECT COUNT(ID) FROM "+ tableNameResultsRechnung + @"
	UNION ALL
	SELECT COUNT(ID) FROM "+ tableNameResultsVorgang + @"
	UNION ALL
	SELECT COUNT(ID) FROM "+ tableNameResultsDokument + @"
) AS Counts
;
";
        }

        #endregion

        #region Add FTS Matches Inserts

        public void AddFTSMatchesInsert()
        {
            // Appends one INSERT ... SELECT per indexed table, in the same order the FTS tables
            // were created.
            foreach (var tableName in tableNamesFTS)
            {
                AddFTSMatchesInsert(tableName);
            }
        }

        private void AddFTSMatchesInsert(string tableName)
        {
            var ftsMatchesTableName = GetFTSMatchesTableName(tableName);

            // One CASE expression per term, kept in term order, so position i feeds column _(i+1).
            var containsConditions = GetContainsConditions(tableName);

            var columnDefinition = GetFTSMatchesColumnDefinition(containsConditions);

            // The target columns are ID first, then _1.._n, which matches the select list built
            // below.
            var columnNames = new[] {columnNameId}.Concat(matchedColumnNames).ToArray();
            var query = new Query()
                .SelectRaw(tableName + ".ID");
            // With no terms the select holds only the ID, which matches the single ID target
            // column.
            if (!string.IsNullOrEmpty(columnDefinition))
                query.SelectRaw(columnDefinition);

            AddFromForFulltextIndex(query, tableName);

            // The filters are applied to the source select for this table before it is wrapped as
            // the insert source.
            queryFilterGenerator.AddQueryFilters(query, tableName);

            var insertQuery = new Query(ftsMatchesTableName)
                .AsInsert(columnNames, query);

            Sql += insertQuery.Compile().RawSql + ";\n\n";
        }

        private string GetFTSMatchesColumnDefinition(string[] ftsMatchesColumns)
        {
            var columnDefinitions = new List<string>();

            for (int i = 0; i < ftsMatchesColumns.Length; i++)
            {
                // The i-th CASE expression is aliased to the i-th flag column, so index 0 becomes
                // [_1].
                var columnName = matchedColumnNames.ElementAt(i);
                columnDefinitions.Add(ftsMatchesColumns[i] + " AS [" + columnName + "]");
            }            

            var columnDefinition = string.Join(",", columnDefinitions);
            return columnDefinition;
        }

        private string[] GetContainsConditions(string tableName)
        {
            // Each term is matched as a prefix, and the flag is 1 when the row matches. For
            // example, the term Haus yields CONTAINS(T.*,'"Haus*"').
            return suchbegriffeFTS.Select((sb) => "CASE WHEN CONTAINS(" + tableName + ".*,'\"" + EscapeSqlLiteral(sb) + "*\"') then 1 else 0 end").ToArray();
        }

        /// <summary>
        /// Doubles single quotes so the term stays inside the SQL literal, turning it's into it''s;
        /// a null term stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value) => value?.Replace("'", "''");

        private void AddFromForFulltextIndex(Query query, string tableName)
        {
            var noSuchbegriffe = suchbegriffeFTS?.Count() == 0;
            if (noSuchbegriffe) //kann vorkommen, wenn die Suchbegriff für die Vollteilindizierung zu klein sind (bswp <3 Zeichen)
            {
                // Without terms, every row of the table that passes the filters becomes a source
                // row carrying only its ID.
                query.From(tableName);
                return;
            }

            // The terms are ORed, so a row matching any one term is found; the per-term flags and
            // the HAVING step then require all terms. For example, haus and weg give "haus*" OR
            // "weg*".
            var searchableTerm = string.Join(" OR ", suchbegriffeFTS.Select((sb) => $"\"{EscapeSqlLiteral(sb)}*\""));
            var resultsTableAlias = $"{tableName}_Results";
            // The top_n argument of CONTAINSTABLE caps the ranked hits per table at
            // SearchLimitPerContext. Its KEY column is joined back to the table's ID to reach the
            // matched row.
            query
                .FromRaw(@"
CONTAINSTABLE("+ tableName + ",*,'" + searchableTerm+ "'," + SearchLimitPerContext + ") as "+resultsTableAlias+@"
")
                .Join(tableName, j =>
                    j.On(tableName + ".ID", resultsTableAlias + ".KEY"), "inner join");
        }

        #endregion

        /// <summary>
        /// This value is shared by every builder and also read by the repository's limit check, so
        /// the SQL caps and the exceeded flag use the same number.
        /// </summary>
        public static int SearchLimitPerContext = 50;
    }
}
