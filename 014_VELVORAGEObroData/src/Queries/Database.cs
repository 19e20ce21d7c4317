/*
 * Extends the core query set with SQL Server texts that list client connections to the current
 * database from sys.sysprocesses, read the company name, test for an active full-text index on
 * GBDokument and add a FILESTREAM data column to GBDokumentInfo. Each member only returns SQL
 * text.
 */
namespace VELVORA.GEObüro.Data.Queries
{
	public class Database : VELVORA.Core.Data.Queries.Database
	{
		/// <summary>
		/// Splits program_name at its first '#' and first '_': for "App#PC_1" Name becomes "PC_1"
		/// and ClientName "1". The inner filter keeps only sessions of the current database whose
		/// name contains '#', and drops names with a second '#' followed by '-' and names starting
		/// with PrintManager.
		/// </summary>
		public static readonly string SelectComputerList  = @"
SELECT DISTINCT
	substring(program_name, CHARINDEX('#',program_name)+1,255) Name,
	substring(program_name, CHARINDEX('_',program_name)+1,255) ClientName,
	program_name

FROM
	(
		SELECT
			Status, 
			dbid,
			loginame,
			hostname,
			/* Hinter dem program_name kommen einige Leerzeichen */
			TRIM(program_name) as program_name
		FROM sys.sysprocesses
		WHERE
			dbid=db_id()
		AND
			Program_Name like '%#%'
		AND
			Program_Name not like '%#%#-%'
		AND
			Program_Name NOT like 'PrintManager%'
	) z

";

		public static string SelectFirmenName()
		{
			// Top 1 without ORDER BY returns one arbitrary row when GBFirma holds several.
			return $@"Select Top 1 Name From GBFirma";
		}

		/// <summary>
		/// OBJECTPROPERTY returns 1 when GBDokument has an active full-text index, 0 when not, and
		/// NULL when the table does not exist.
		/// </summary>
		public static string SelectTableHasActiveFulltextIndex()
		{
			return @"
Select OBJECTPROPERTY (object_id('GBDokument'),'TableHasActiveFulltextIndex')";
		}

		public static string AddFilestreamColumn()
		{
			var query = $@"ALTER TABLE GBDokumentInfo
						ADD[_FSDaten][varbinary](max) FILESTREAM NULL";
			return query;
		}

		/// <summary>
		/// Counts connections per status, login, host and full program_name; for "App#PC_1"
		/// Programm is "App", because SUBSTRING starting at 0 with length 4 yields only the three
		/// characters before '#'.
		/// </summary>
		public static string GetSelectForConnectionInfos()
		{
return
@"
SELECT
		Status, 
    COUNT(dbid) as 'Anzahl der Verbindungen',
    rtrim(loginame) as LoginName,
		rtrim(hostname) as HostName,
		substring(program_name, 0, CHARINDEX('#',program_name)) as Programm,
		substring(program_name, CHARINDEX('_',program_name)+1,255) Client

FROM
	(
		SELECT
			Status, 
			dbid,
			loginame,
			hostname,
			/* Hinter dem program_name kommen einige Leerzeichen */
			TRIM(program_name) as program_name
		FROM sys.sysprocesses
		WHERE
			dbid=db_id()
		AND
			Program_Name like '%#%'
		AND
			Program_Name not like '%#%#-%'
		AND
			Program_Name NOT like 'PrintManager%'
	) z

GROUP BY 
    status, loginame, hostname, program_name;";
		}
	}
}
