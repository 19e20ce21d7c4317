/*
 * Provides T-SQL for GBDokumentInfo's FILESTREAM data and for the _Exist_FsDaten flag derived from
 * it. Add_Exist_FsDaten recreates the flag column empty, Select_All_Exist_FsDaten fills it once,
 * and the trigger keeps it current after later inserts and updates. The views and table functions
 * list the IDs whose flag is 1, so they return nothing until the flag has been filled.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBDokumentInfo
    {
        public static string SelectFsDatenFrom(int id)
        {
            return $@"
SELECT _FSDaten
from GBDokumentInfo
where ID = {id}
";
        }

        public static string UpdateSignature(int id)
        {
            // The signature value is bound to the positional ? by the caller, while id is written
            // in as an integer.
            return $@"
Update GBDokumentInfo 
SET Signatur=?
where id={id}
";

        }

        public static string UpdateDecompressedFSDaten(int id)
        {
            // Writing the decompressed bytes also resets Compressed to 0, so the flag matches the
            // stored data.
            return $@"
UPDATE GBDokumentInfo 
SET _FSDaten=?, Compressed=0
where ID={id};
";
        }

        public static string DropDokumentIdsWhereFsDatenExistView()
        {
            // The IF EXISTS guard lets this run when the view is missing, while the DROP FUNCTION
            // statements below have no guard and fail if their function does not exist.
            return @"
IF EXISTS(select 1 from sys.views where name='DokumentIdsWhereFsDatenExistView' and type='v')
drop view DokumentIdsWhereFsDatenExistView;
";
        }

        public static string CreateDokumentIdsWhereFsDatenExistView()
        {
            return @"
CREATE VIEW DokumentIdsWhereFsDatenExistView
AS
	SELECT #Dokument
  from dbo.gbdokumentInfo d
	WHERE _exist_fsdaten=1
	GROUP BY #Dokument;
";
        }

        public static string DropDokumentInfoIdsWhereFsDatenExistView()
        {
            return @"
IF EXISTS(select 1 from sys.views where name='DokumentInfoIdsWhereFsDatenExistView' and type='v')
drop view DokumentInfoIdsWhereFsDatenExistView;
";
        }


        public static string CreateDokumentInfoIdsWhereFsDatenExistView()
        {
            return @"
CREATE VIEW DokumentInfoIdsWhereFsDatenExistView
AS
	SELECT ID AS [#DokumentInfo]
	FROM dbo.GBDokumentInfo
	WHERE _exist_fsdaten=1;
";
        }

        public static string DropFunctionDokumentInfoIdsWhereFsDatenExist()
        {
            return @"DROP FUNCTION [dbo].[DokumentInfoIdsWhereFsDatenExist]";
        }

        public static string DropFunctionDokumentIdsWhereFsDatenExist()
        {
            return @"DROP FUNCTION [dbo].[DokumentIdsWhereFsDatenExist]";
        }

        public static string FunctionDokumentInfoIdsWhereFsDatenExist()
        {
            // The text starts at FUNCTION, with no CREATE or ALTER verb in front of it.
            return @"
 FUNCTION [dbo].[DokumentInfoIdsWhereFsDatenExist]()
RETURNS TABLE AS RETURN(   
  SELECT [#DokumentInfo]
  FROM DokumentInfoIdsWhereFsDatenExistView
);
";
        }

        public static string FunctionDokumentIdsWhereFsDatenExist()
        {
            return @"
FUNCTION [dbo].[DokumentIdsWhereFsDatenExist]()
RETURNS TABLE AS RETURN(   
  SELECT #Dokument
  FROM DokumentIdsWhereFsDatenExistView
);
";
        }

        public static string Add_Exist_FsDaten()
        {
            // Drops any existing column first so the statement can be rerun; the new column starts
            // with NULL in every row.
            return @"
IF COL_LENGTH('dbo.gbdokumentInfo', '_Exist_FsDaten') IS NOT NULL
BEGIN
	ALTER TABLE dbo.gbdokumentInfo
	DROP COLUMN _Exist_FsDaten;
END

ALTER TABLE dbo.gbdokumentInfo
ADD _Exist_FsDaten BIT;";
        }

        public static string Select_All_Exist_FsDaten()
        {
            // Rows with data get 1 and rows with NULL _FsDaten get 0, so no NULL is left after it
            // runs.
            return @"
UPDATE dbo.GBDokumentInfo
SET _Exist_FsDaten=CASE WHEN _FsDaten IS NULL THEN 0 ELSE 1 END;
";
        }

        public static string CreateTrigger_For_Exist_FsDaten()
        {
            string triggerName = "tr_Exist_FsDaten";
            // CREATE TRIGGER is wrapped in EXEC because it has to start its own batch. If a
            // trigger with this name already exists, its old body is kept. The inner join on
            // inserted limits the update to the rows just written.
            return @"
IF NOT EXISTS (SELECT 1 FROM sys.triggers 
           WHERE Name = '" + triggerName + @"')
BEGIN

EXEC('
CREATE TRIGGER " + triggerName + @"
ON GBDokumentInfo
AFTER INSERT,UPDATE
AS
BEGIN
   set nocount on;
   update GBDokumentInfo 
   set _Exist_FsDaten=CASE WHEN t._FsDaten IS NULL THEN 0 ELSE 1 END
   from  GBDokumentInfo t 
   inner join inserted i on t.ID=i.ID
END
')
END
";
        }
    }
}
