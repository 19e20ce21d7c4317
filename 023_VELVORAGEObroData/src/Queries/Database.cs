/*
 * Builds T-SQL text for database-level queries on top of the Core Database class. The private
 * fragments below are spliced into both connection queries, so both read sys.sysprocesses the same
 * way and split program_name the same way.
 */
using VELVORA.Core.Data.Queries;

namespace VELVORA.GEObüro.Data.Queries
{
    public class Database : VELVORA.Core.Data.Queries.Database
    {
        /// <summary>
        /// Keeps only connections to the current database whose program name contains '#', leaving
        /// out those starting with PrintManager; the '#' and '_' splits below depend on this
        /// filter.
        /// </summary>
        const string from = @"
	FROM sys.sysprocesses
	WHERE dbid=db_id() AND Program_Name like '%#%' AND Program_Name NOT like 'PrintManager%'
";
        const string appName = "substring(program_name, 0, CHARINDEX('#',program_name)-1)";
        /// <summary>
        /// Everything after the first '#', up to 255 characters; for 'App#Client' CHARINDEX gives
        /// 4, so the text starts at position 5 and yields 'Client'.
        /// </summary>
        const string client = "substring(program_name, CHARINDEX('#',program_name)+1,255)";
        const string clientName = "substring(program_name, CHARINDEX('_',program_name)+1,255)";
        /// <summary>
        /// DISTINCT lists each client and client-name pair once, however many connections it holds.
        /// </summary>
        public static readonly string SelectComputerList = $@"
SELECT DISTINCT
	{client} Name,
	{clientName} ClientName

	{from}

";

        public static string SelectFirmenName()
        {
            // Top 1 without ORDER BY returns no defined row when GBFirma holds more than one.
            return @"Select Top 1 Name From GBFirma";
        }

        public static string SelectTableHasActiveFulltextIndex()
        {
            // OBJECTPROPERTY returns 1 or 0, and NULL when no GBDokument table exists.
            return @"
Select OBJECTPROPERTY (object_id('GBDokument'),'TableHasActiveFulltextIndex')";
        }


        /// <summary>
        /// Eine Spalte (Anlage im FILESTREAM) zur Tabelle GBDokumentInfo anlegen (je nach Datenbank-Install FILESTREAM/nicht)
        /// </summary>
        /// <returns></returns>
        public static string AddFilestreamColumn()
        {
            // Running this a second time fails, because the column then already exists.
            return @"ALTER TABLE GBDokumentInfo
						ADD[_FSDaten][varbinary](max) FILESTREAM NULL";
        }

        public static string GetSelectForConnectionInfos()
        {
            // Groups by status, login, host and the full program_name, so the count is the number
            // of connections in each such group.
            return $@"
SELECT
		Status, 
    COUNT(dbid) as 'Anzahl der Verbindungen',
    rtrim(loginame) as LoginName,
		rtrim(hostname) as HostName,
		{appName} as Programm,
		{clientName} Client

	{from}

GROUP BY 
    status, loginame, hostname, program_name;";
        }
    }
}
