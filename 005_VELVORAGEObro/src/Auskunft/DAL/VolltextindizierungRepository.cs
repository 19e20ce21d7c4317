/*
 * Reads SQL Server full-text index state through the given connector. The constructor at once
 * queries the catalog views for tables with an enabled full-text index and keeps their names; Load
 * refreshes that list and ExistsVolltextindizierung checks it. The other public methods each run
 * one scalar query on demand. They return a progress text for unfinished crawls, whether all full
 * crawls in the catalog 'VolltextKatalog' have completed, and whether enabled indexes have a
 * current index version on newer servers.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auskunft.DAL;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class VolltextindizierungRepository
    {
        private readonly IDbConnector connector;

        /// <summary>
        /// Set by Load to a materialized list, so counting it repeatedly does not query the
        /// database again.
        /// </summary>
        public IEnumerable<string> VolltextindizierteTabellen { get; private set; }

        public bool ExistsVolltextindizierung()
        {
            return VolltextindizierteTabellen.Count() > 0;
        }

        /// <summary>
        /// The connection is already used here, so constructing the repository needs a reachable
        /// database.
        /// </summary>
        public VolltextindizierungRepository(IDbConnector connector)
        {
            this.connector = connector;

            Load();
        }

        public void Load()
        {
            VolltextindizierteTabellen = GetTabellenMitVolltextIndizierung();
        }

        private IEnumerable<string> GetTabellenMitVolltextIndizierung()
        {
            var query = GetTabellenVolltextIndexQuery();

            return GetTabellenMitVolltextindex(query);
        }

        private IEnumerable<string> GetTabellenMitVolltextindex(Query query)
        {
            List<string> list = new();

            // Names are collected into a list while the reader is open, so the result stays valid
            // after the command and reader are disposed.
            using (OleDbCommand command = connector.CreateCommand(query))
            {
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var tabellenname = reader["TableName"].ToString();

                        list.Add(tabellenname);
                    }

                    return list;
                }
            }
        }

        private Query GetTabellenVolltextIndexQuery()
        {
            Query query = new Query()
                .Select("t.name as TableName")
                .From("sys.fulltext_indexes as fti")
                .Join("sys.tables as t", "fti.object_id", "t.object_id")
                .WhereRaw("fti.is_enabled = 1");

            return query;
        }

        public string GetVolltextindizierungsStatistik()
        {
            // For each table in the catalog 'VolltextKatalog' whose crawl has not completed, the
            // percentage is completed ranges times 100 over all ranges; e.g. 3 of 4 gives 75.00
            // and the line "[GBAdresse] (75.00%)". A value of 100 is shown as 99 while the crawl
            // is still flagged incomplete. Tables with no population row or zero ranges get NULL
            // and are left out. The remaining lines are joined with CR LF into one text.
            string query = @"
SELECT STRING_AGG(Statistik, CHAR(13) + CHAR(10)) AS Statistik
FROM (
    SELECT
			Tabellenname
			+ ' ('
			+ CAST(
				(CASE WHEN [Prozent abgeschlossen] = 100 THEN 99 ELSE [Prozent abgeschlossen] END)
			AS varchar(8))
			+ '%)' AS Statistik
    FROM (
        SELECT
            QUOTENAME(OBJECT_NAME(fi.object_id)) AS Tabellenname, 
            fi.change_tracking_state_desc, 
            fi.crawl_start_date AS 'Beginn Durchsuchung', 
            fi.crawl_end_date AS 'Ende Durchsuchung', 
            fi.has_crawl_completed AS Abgeschlossen,
            p.range_count AS 'Bereiche gesamt',
            p.completed_range_count AS 'Bereiche fertig',
            CASE 
                    WHEN p.range_count IS NULL OR p.range_count = 0 THEN NULL
                    ELSE CAST(p.completed_range_count * 100.0 / p.range_count AS DECIMAL(5,2))
            END AS 'Prozent abgeschlossen'
        FROM sys.fulltext_indexes fi
        INNER JOIN sys.fulltext_catalogs fc
            ON fi.fulltext_catalog_id = fc.fulltext_catalog_id
        LEFT JOIN sys.dm_fts_index_population p
                ON p.table_id = fi.object_id
                AND p.database_id = DB_ID()
        WHERE
            fc.name = 'VolltextKatalog' 
        AND
            fi.has_crawl_completed = 0
    ) a
		WHERE a.[Prozent abgeschlossen] IS NOT NULL
) b
";
            return connector.ExecuteScalar<string>(query);
        }

        public bool IsVolltextIndizierungAbgeschlossen()
        {
            // Returns false while any full crawl (crawl_type 'F') in that catalog is unfinished; a
            // NULL result also maps to false through GetValueOrDefault.
            string query = @"
SELECT 
				CASE WHEN EXISTS (
						select sys.fulltext_indexes.object_id
						from sys.fulltext_indexes
						join sys.fulltext_catalogs
							on sys.fulltext_indexes.fulltext_catalog_id = sys.fulltext_catalogs.fulltext_catalog_id
						where sys.fulltext_catalogs.name = 'VolltextKatalog' 
							AND sys.fulltext_indexes.crawl_type = 'F'
							AND sys.fulltext_indexes.has_crawl_completed = 0
					)
				THEN 0
				ELSE 1
			END AS IsCompatible
";

            return connector.ExecuteScalar<bool?>(query).GetValueOrDefault();
        }

        public bool HasVolltextindexCorrectVersion()
        {
            int sqlServerVersion = GetSqlServerVersion();

            return HasVolltextindexCorrectVersion(sqlServerVersion);
        }

        // sollte nur intern aufgerufen werden, da für SQL-Server-Versionen kleiner 17  keine Attribute gesetzt werden können.
        private bool HasVolltextindexCorrectVersion(int sqlServerMajorVersion)
        {
            // Below major version 17 the check is skipped and the index counts as correct, so no
            // catalog query runs.
            if (sqlServerMajorVersion < 17)
                return true;

            // Any enabled index with index_version below 2 makes the result false.
            string query = @"
			SELECT 
				CASE WHEN EXISTS (
						SELECT 1 
						FROM sys.fulltext_indexes fti
						WHERE fti.is_enabled = 1 
						AND fti.index_version < 2
					)
				THEN 0
				ELSE 1
			END AS IsCompatible";

            return connector.ExecuteScalar<bool>(query);
        }

        private int GetSqlServerVersion()
        {
            // Die ersten beiden Ziffern der Versionsnummer des SQL Servers bilden die SQL-Server-Version ab 
            // z. B.: SQL Server 2022 hat die Versionsnummer 16.x
            // SQL Server 2025 hat die Versionsnummer 17.x
            string query = @"SELECT CAST(SERVERPROPERTY('ProductMajorVersion') AS INT) AS MajorVersion";
            // The property value is cast to INT on the server, e.g. 16 for a server whose version
            // starts with 16.
            return connector.ExecuteScalar<int>(query);
        }
    }
}
