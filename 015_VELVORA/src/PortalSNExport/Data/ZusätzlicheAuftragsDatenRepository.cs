/*
 * Loads an order's additional data from dbo.GBAuftragUserdaten, checks for nine extra columns
 * there, and can create them along with a lookup table of order reasons. Eight of the column names
 * come from the Parameter object, and each one falls back to a fixed default when blank. The
 * ninth, '#AuftragsAnlass#P_Auftrags_Anlass', is fixed. The existence query, the create batch and
 * OnLoaded all resolve names through GetColumnName, so they refer to the same columns.
 * AllColumnsExist reports whether the database already has all nine, and
 * CreateZusätzlicheAuftragsdaten adds whichever are missing. After a load, OnLoaded pads the
 * in-memory table, so every column can be addressed by name even if the database lacks it.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.AuftragsexportSN;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.PortalSnExport.Data
{
	public class ZusätzlicheAuftragsDatenRepository : DataTableRepository
	{
		/// <summary>
		/// Source of the eight configurable column names. It is read again each time a query string
		/// is built or OnLoaded runs.
		/// </summary>
		private readonly Parameter parameter;
		/// <summary>
		/// Builds a one-row query whose AllColumnsExist is 1 only when sys.columns lists every name
		/// in the IN list for dbo.GBAuftragUserdaten. For example, if the table has eight of them,
		/// COUNT(*) is 8 and the result is 0.
		/// </summary>
		private string GetExistsQuery()
		{
			return $@"
SELECT CASE 
    WHEN (
        SELECT COUNT(*) FROM sys.columns 
    WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') 
    AND name IN (
						N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt,
				"ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}', N'{GetColumnName(
				parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf,
				"ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}', 
						N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt,
				"ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}', N'{GetColumnName(
				parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung,
				"ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}',
						N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt,
				"ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}',
									N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}',
									N'#AuftragsAnlass#P_Auftrags_Anlass',
						N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}',
						N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}'
								)
						) = 9
    THEN 1 
    ELSE 0 
END AS AllColumnsExist;";
		}

		private string GetCreateQuery()
		{
			// QUOTENAME brackets each name so that names containing '#' work as identifiers. The
			// SQL types line up with the .NET types OnLoaded uses for the same columns: DATETIME
			// to DateTime, BIT to bool, TEXT and NVARCHAR(MAX) to string, INT to int. Only the
			// KeinVerwaltungsakt BIT column gets DEFAULT 0.
			return $@"
DECLARE @sql NVARCHAR(MAX) = N'';
DECLARE @sep NVARCHAR(10) = N';' + CHAR(13) + CHAR(10);

DECLARE @alterPrefix NVARCHAR(200) = N'ALTER TABLE dbo.GBAuftragUserdaten ADD ';

-- auftragsAnlass
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'#AuftragsAnlass#P_Auftrags_Anlass')
    SET @sql += @alterPrefix + QUOTENAME(N'#AuftragsAnlass#P_Auftrags_Anlass') + N' INT' + @sep;

-- angabenVerwaltungsaktType
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt")}') + N' DATETIME' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung")}') + N' BIT' + @sep;

IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt")}') + N' BIT DEFAULT 0' + @sep;

-- auftragsGebiet
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt")}') + N' TEXT' + @sep;

-- auftragshinweis
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis")}') + N' NVARCHAR(MAX)' + @sep;

-- katasterfehlerhinweis
IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE object_id = OBJECT_ID(N'dbo.GBAuftragUserdaten') AND name = N'{
				GetColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}')
		SET @sql += @alterPrefix + QUOTENAME(N'{GetColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis")}') + N' NVARCHAR(MAX)' + @sep;

-- Execute if needed
IF LEN(@sql) > 0
BEGIN
    EXEC sp_executesql @sql;
END";
		}

		/// <summary>
		/// Creates dbo.GBAuftragsAnlass with ids 1 to 23 and their names, but only when the table
		/// does not exist yet. An existing table keeps its rows unchanged, even if they differ from
		/// this list.
		/// </summary>
		private string createEnumColumnsQuery = @"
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

		/// <summary>
		/// The connector and select query go to the base repository. The parameter is kept for
		/// resolving column names.
		/// </summary>
		public ZusätzlicheAuftragsDatenRepository(IDbConnector connector, ZusätzlicheDatenQuery select, Parameter parameter) : base(connector, select)
		{
			this.parameter = parameter;
		}

		/// <summary>
		/// Extends the base load step by adding, after base.OnLoaded, each of the nine columns the
		/// loaded table lacks, typed to match its SQL counterpart. Code that reads these columns by
		/// name then finds them even before CreateZusätzlicheAuftragsdaten has run. Rows already in
		/// the table hold DBNull in an added column.
		/// </summary>
		protected override void OnLoaded()
		{
			base.OnLoaded();
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktBestandskraftVerwaltungsakt"), typeof(DateTime));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktVerzichtAufRechtsbehelf"), typeof(bool));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktRechtsbehelfEingelegt"), typeof(bool));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktOffenlegung"), typeof(bool));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt, "ZusätzlicheAuftragsDatenAngabenVerwaltungsaktKeinVerwaltungsakt"), typeof(bool));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragsGebietWkt, "ZusätzlicheAuftragsDatenAuftragsGebietWkt"), typeof(string));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenAuftragshinweis, "ZusätzlicheAuftragsDatenAuftragshinweis"), typeof(string));
			AddColumnIfMissing(GetColumnName(parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, "ZusätzlicheAuftragsDatenKatasterfehlerHinweis"), typeof(string));
			// This name is fixed rather than taken from the parameter, and it matches the fixed
			// name in both SQL builders.
			AddColumnIfMissing("#AuftragsAnlass#P_Auftrags_Anlass", typeof(int));
			
		}

		/// <summary>
		/// Adds a nullable column only when no column of that name exists, so columns loaded from
		/// the database keep their own type and data.
		/// </summary>
		private void AddColumnIfMissing(string columnName, Type columnType)
		{
			if (DataTable.Columns.Contains(columnName)) return;
			DataColumn column = new DataColumn(columnName, columnType)
			{
				AllowDBNull = true // Nullable column
			};
			DataTable.Columns.Add(column);
		}

		/// <summary>
		/// A null, empty or whitespace-only name yields the default; for example, a blank
		/// ZusätzlicheAuftragsDatenAuftragshinweis gives 'ZusätzlicheAuftragsDatenAuftragshinweis'.
		/// Any other name is returned unchanged, surrounding spaces included.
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
		/// Runs the existence query and is true when it yields 1. The answer covers the names
		/// resolved at call time, so changing the parameter afterwards can change it.
		/// </summary>
		public bool AllColumnsExist()
		{
			return Convert.ToBoolean(connector.ExecuteScalar<bool>(GetExistsQuery()));
		}

		/// <summary>
		/// Runs the lookup-table batch first and then the column batch, as two separate commands.
		/// Each step in both is guarded by an existence check, so repeating the call only adds what
		/// is still missing.
		/// </summary>
		public void CreateZusätzlicheAuftragsdaten()
		{
			connector.ExecuteNonQuery(createEnumColumnsQuery);
			connector.ExecuteNonQuery(GetCreateQuery());
		}

		/// <summary>
		/// Null when the order has no row of additional data. If there are several rows, only the
		/// first is used.
		/// </summary>
		public DataRow GetDataRow()
		{
			return DataTable.Rows.Count > 0 ? DataTable.Rows[0] : null;
		}
	}
}
