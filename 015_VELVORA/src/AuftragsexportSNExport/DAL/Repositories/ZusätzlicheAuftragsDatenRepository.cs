/*
 * Loads an order's additional-data row into a DataTable and manages the columns behind it in
 * dbo.GBAuftragUserdaten. Eight column names come from the Parameter configuration and fall back
 * to fixed names when a setting is blank; the ninth, #AuftragsAnlass#P_Auftrags_Anlass, is fixed.
 * After loading, columns absent from the result are added to the in-memory table only, so callers
 * can use them before the database has them. AllColumnsExist asks the database schema, and
 * CreateZusätzlicheAuftragsdaten adds the lookup table and whichever columns are missing.
 */
using VELVORA.AuftragsexportSNExport.Config;
using VELVORA.AuftragsexportSNExport.DAL.Queries;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;

namespace VELVORA.AuftragsexportSNExport.DAL.Repositories
{
    /// <summary>
    /// Relies on the base class for connector, DataTable and the OnLoaded hook.
    /// </summary>
    public class ZusätzlicheAuftragsDatenRepository : DataTableRepository
    {
        /// <summary>
        /// Source of the configurable column names, read on every load, check and create call; a
        /// null value would throw in each of them.
        /// </summary>
        private readonly Parameter parameter;
        public ZusätzlicheAuftragsDatenRepository(IDbConnector connector, ZusätzlicheDatenQuery select, Parameter parameter) : base(connector, select)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// base.OnLoaded runs first, then the missing columns are appended to whatever schema the
        /// load produced.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Add explicit missing column(s)
            AddRequiredMissingColumns();
        }

        /// <summary>
        /// CLR types follow the SQL types in GetCreateQuery: DATETIME to DateTime, BIT to bool,
        /// TEXT and NVARCHAR(MAX) to string, INT to int. A column added here or there also has to
        /// go into GetExistsQuery, whose count of 9 must match.
        /// </summary>
        private void AddRequiredMissingColumns()
        {
            // Add each expected column if missing.
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt"), typeof(DateTime));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf"), typeof(bool));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt"), typeof(bool));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung"), typeof(bool));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt"), typeof(bool));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt"), typeof(string));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis"), typeof(string));
            AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis"), typeof(string));
            // Fixed name, not taken from Parameter, matching the literal in both SQL scripts.
            AddColumnIfMissing("#AuftragsAnlass#P_Auftrags_Anlass", typeof(int));
        }

        /// <summary>
        /// A column the load already returned keeps its database type even if it differs from
        /// columnType. New columns allow DBNull, so rows already loaded hold DBNull in them.
        /// </summary>
        private void AddColumnIfMissing(string columnName, Type columnType)
        {
            if (DataTable.Columns.Contains(columnName))
            {
                return;
            }

            var column = new DataColumn(columnName, columnType)
            {
                AllowDBNull = true
            };
            DataTable.Columns.Add(column);
        }

        /// <summary>
        /// Null, empty or whitespace-only settings give fallbackName; any other value, such as '
        /// X', is returned unchanged, spaces included.
        /// </summary>
        private string GetColumnName(string columnName, string fallbackName)
        {
            if (string.IsNullOrWhiteSpace(columnName))
            {
                return fallbackName;
            }

            return columnName;
        }

        /// <summary>
        /// For use inside N'...' literals; each single quote doubles, so a'b becomes a''b. In
        /// GetCreateQuery the result also passes through QUOTENAME, which brackets it as the
        /// identifier in the ALTER statement.
        /// </summary>
        private string GetSqlColumnName(string columnName, string fallbackName)
        {
            return GetColumnName(columnName, fallbackName).Replace("'", "''");
        }

        /// <summary>
        /// Checks the database, not the in-memory DataTable that OnLoaded may have extended, so it
        /// can be false while the loaded table shows all columns.
        /// </summary>
        public bool AllColumnsExist()
        {
            var value = connector.ExecuteScalar<bool>(GetExistsQuery());
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Runs the lookup-table script first, then the column script, as two commands. Both check
        /// before creating, so a second call once everything exists changes nothing.
        /// </summary>
        public void CreateZusätzlicheAuftragsdaten()
        {
            connector.ExecuteNonQuery(createEnumColumnsQuery);
            connector.ExecuteNonQuery(GetCreateQuery());
        }

        /// <summary>
        /// The first loaded row; null when the order has no row of additional data.
        /// </summary>
        public DataRow GetDataRow()
        {
            return DataTable.Rows.Count > 0 ? DataTable.Rows[0] : null;
        }

        /// <summary>
        /// sys.columns holds one row per column name per table, so the count reaches 9 only when
        /// all nine names differ and exist. If two settings name the same column, fewer distinct
        /// names are listed and the result stays 0; a missing table makes OBJECT_ID NULL and the
        /// count 0.
        /// </summary>
        private string GetExistsQuery()
        {
            return $@"
SELECT CASE 
    WHEN (
        SELECT COUNT(*) FROM sys.columns 
    WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') 
    AND name IN (
						N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}', N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}', 
						N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}', N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}',
						N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}',
									N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}',
									N'#AuftragsAnlass#P_Auftrags_Anlass',
						N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}',
						N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}'
								)
						) = 9
    THEN 1 
    ELSE 0 
END AS AllColumnsExist;";
        }

        private string GetCreateQuery()
        {
            return $@"
DECLARE @sql NVARCHAR(MAX) = N'';
DECLARE @sep NVARCHAR(10) = N';' + CHAR(13) + CHAR(10);

DECLARE @alterPrefix NVARCHAR(200) = N'ALTER TABLE dbo.GBAuftragUserdaten ADD ';

-- auftragsAnlass
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'#AuftragsAnlass#P_Auftrags_Anlass')
    SET @sql += @alterPrefix + QUOTENAME(N'#AuftragsAnlass#P_Auftrags_Anlass') + N' INT' + @sep;

-- angabenVerwaltungsaktType
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}') + N' DATETIME' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}') + N' BIT DEFAULT 0' + @sep;

-- auftragsGebiet
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}') + N' TEXT' + @sep;

-- auftragshinweis
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}') + N' NVARCHAR(MAX)' + @sep;

-- katasterfehlerhinweis
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetSqlColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}') + N' NVARCHAR(MAX)' + @sep;

-- Execute if needed
IF LEN(@sql) > 0
BEGIN
    EXEC sp_executesql @sql;
END";
        }

        /// <summary>
        /// Creates dbo.GBAuftragsAnlass with ids 1 to 23 only when the table is absent; if it
        /// exists, nothing is inserted or updated. No foreign key ties it to the INT column that
        /// GetCreateQuery adds.
        /// </summary>
        string createEnumColumnsQuery = @"
-- Create GBAuftragsAnlass table if not exists
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'GBAuftragsAnlass' AND schema_id = SCHEMA_ID('dbo'))
BEGIN
    CREATE TABLE dbo.GBAuftragsAnlass (
        id INT PRIMARY KEY,
        name NVARCHAR(100) NOT NULL
    );
    
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (1, 'Aufnahme der Nutzung von Flurstücken');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (2, 'Berichtigung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (3, 'Erneute Abmarkung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (4, 'Flurstücksbildung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (5, 'Gebäudeaufnahme');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (6, 'Grenzwiederherstellung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (7, 'Langgestreckte Anlage');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (8, 'Nachholung der Abmarkung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (9, 'Sicherung von Grenzmarken');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (10, 'Sonderung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (11, 'Sonstiges');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (12, 'Aktualisierung Gebäude');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (13, 'Aktualisierung Nutzung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (14, 'Berechnung Vermessungskoordinaten');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (15, 'Bestimmung von Passpunkten');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (16, 'Bodenordnungsverfahren');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (17, 'Landesgrenze');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (18, 'Revisionsvermessung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (19, 'Rücknahme Verschmelzung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (20, 'Umgemarkung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (21, 'Verbesserung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (22, 'Verschmelzung');
    INSERT INTO dbo.GBAuftragsAnlass (id, name) VALUES (23, 'Übernahme von Daten anderer Stellen');
END
";
    }
}
