/*
 * Builds SQL around GBDokumentInfo: a signature update, the _Exist_FsDaten flag, views and table
 * functions that list document and document-info IDs whose flag is 1, and a trigger that keeps the
 * flag and Dokumenttyp_FI in step with _FsDaten, Compressed and Dokumenttyp. The views read the
 * flag and the functions read the views. One SET clause serves both the trigger and bulk updates.
 */
namespace VELVORA.GEObüro.Data.Queries
{
	public class GBDokumentInfo
	{
		/// <summary>
		/// Wird auch inm Code automatisch bei Änderungen in GBDokumentInfo aufgerufen
		/// </summary>
		public static string UpdateSignature(int id)
		{
			// Signatur stays a positional ? for the caller to bind, while the id is inlined as an
			// integer.
			return $@"
Update GBDokumentInfo 
SET Signatur=?
where id={id}
";
		}

		#region FsDaten

		public static string DropDokumentIdsWhereFsDatenExistView()
		{
			return $@"
IF EXISTS(select 1 from sys.views where name='DokumentIdsWhereFsDatenExistView' and type='v')
drop view DokumentIdsWhereFsDatenExistView;
";
		}

		public static string CreateDokumentIdsWhereFsDatenExistView()
		{
			return $@"
CREATE VIEW DokumentIdsWhereFsDatenExistView
AS
	SELECT #Dokument
  from dbo.gbdokumentInfo d WITH (NOLOCK)
	WHERE _exist_fsdaten=1
	GROUP BY #Dokument;
";
		}

		public static string DropDokumentInfoIdsWhereFsDatenExistView()
		{
			return $@"
IF EXISTS(select 1 from sys.views where name='DokumentInfoIdsWhereFsDatenExistView' and type='v')
drop view DokumentInfoIdsWhereFsDatenExistView;
";
		}

		public static string CreateDokumentInfoIdsWhereFsDatenExistView()
		{
			return $@"
CREATE VIEW DokumentInfoIdsWhereFsDatenExistView
AS
	SELECT ID AS [#DokumentInfo]
	FROM dbo.GBDokumentInfo WITH (NOLOCK)
	WHERE _exist_fsdaten=1;
";
		}
		public static string DropFunctionDokumentInfoIdsWhereFsDatenExist()
		{
			return $@"DROP FUNCTION [dbo].[DokumentInfoIdsWhereFsDatenExist]";
		}

		public static string DropFunctionDokumentIdsWhereFsDatenExist()
		{
			return $@"DROP FUNCTION [dbo].[DokumentIdsWhereFsDatenExist]";
		}

		public static string FunctionDokumentInfoIdsWhereFsDatenExist()
		{
			return $@"
 FUNCTION [dbo].[DokumentInfoIdsWhereFsDatenExist]()
RETURNS TABLE AS RETURN(   
  SELECT [#DokumentInfo]
  FROM DokumentInfoIdsWhereFsDatenExistView
);
";
		}

		public static string FunctionDokumentIdsWhereFsDatenExist()
		{
			return $@"
FUNCTION [dbo].[DokumentIdsWhereFsDatenExist]()
RETURNS TABLE AS RETURN(   
  SELECT #Dokument
  FROM DokumentIdsWhereFsDatenExistView
);
";
		}

		/// <summary>
		/// An existing column is dropped along with its values before it is added again, so the
		/// flag is NULL on every row until an update built by ExecuteTriggerForAllRows fills it.
		/// </summary>
		public static string Add_Exist_FsDaten()
		{
			return $@"
IF COL_LENGTH('dbo.gbdokumentInfo', '_Exist_FsDaten') IS NOT NULL
BEGIN
	ALTER TABLE dbo.gbdokumentInfo
	DROP COLUMN _Exist_FsDaten;
END

ALTER TABLE dbo.gbdokumentInfo
ADD _Exist_FsDaten BIT;";
		}

		#endregion

		#region Trigger erstellen

		/// <param name="onlyUpdateDokumenttypFI">choose this if you want to use the function in a UPDATE-command which sets Dokumenttyp_FI directly</param>
		/// <param name="onlyUpdateExistFsDaten">choose this if you want to use the function in a UPDATE-command which sets only _Exist_FsDaten directly</param>
		public static string ExecuteTriggerForAllRows(string? aliasForFilter = null, bool onlyUpdateDokumenttypFI = false, bool onlyUpdateExistFsDaten = false)
		{
			// With an alias such as "t", every column in the CASE expressions gets the prefix
			// "t."; without one, the columns refer to the updated table directly.
			if (aliasForFilter is null)
				aliasForFilter = string.Empty;
			else
				aliasForFilter = $"{aliasForFilter}.";

			bool bothUpdates = !onlyUpdateDokumenttypFI && !onlyUpdateExistFsDaten;

			string existFsDatenFilter;
			string existFsDatenUpdate;
			// When only Dokumenttyp_FI is being set, the stored flag serves as the filter;
			// otherwise the flag itself is recomputed from _FsDaten.
			if (onlyUpdateDokumenttypFI)
			{
				existFsDatenFilter = aliasForFilter + "_Exist_FsDaten = 1";
				existFsDatenUpdate = string.Empty;
			}
			else
			{
				existFsDatenFilter = aliasForFilter + "_FsDaten IS NOT NULL";
				existFsDatenUpdate = "_Exist_FsDaten=CASE WHEN " + existFsDatenFilter + " THEN 1 ELSE 0 END";
			}

			string updateFIDokumenttyp = onlyUpdateExistFsDaten ? string.Empty : "Dokumenttyp_FI = CASE WHEN " + aliasForFilter + "Compressed = 0 AND " + existFsDatenFilter + " THEN " + aliasForFilter + "Dokumenttyp ELSE NULL END";

			string comma = bothUpdates ? "," : string.Empty;

			// For alias "t" and no flags, _Exist_FsDaten becomes 1 when t._FsDaten is not NULL and
			// 0 otherwise. Dokumenttyp_FI becomes t.Dokumenttyp when, in addition, t.Compressed =
			// 0, and NULL otherwise. The text has no FROM or WHERE, so without an alias it updates
			// every row; with an alias the caller appends a FROM that defines it.
			return $@"
UPDATE GBDokumentInfo
SET
	{existFsDatenUpdate}
	{comma}
	{updateFIDokumenttyp}
";
		}

		/// <summary>
		/// The join on inserted limits the update to the rows touched by the triggering statement.
		/// </summary>
		public static string CreateTrigger()
		{
			return $@"
CREATE OR ALTER TRIGGER {FulltextIndex.TriggerName}
ON GBDokumentInfo
AFTER INSERT,UPDATE
AS
BEGIN
   set nocount on;

	{ExecuteTriggerForAllRows("t")}
   from  GBDokumentInfo t WITH (NOLOCK)
   inner join inserted i on t.ID=i.ID;
END
";
		}


		#endregion

	}
}
