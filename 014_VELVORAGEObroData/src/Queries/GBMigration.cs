/*
 * Deletes the GBMigration row with one fixed Guid, but only while the current database's
 * GBDOKUMENT table still has a Daten column.
 */
using System;

namespace VELVORA.GEObüro.Data.Queries
{
  public class GBMigration
  {
		public static string RecreateDatenFsDatenTransfer()
		{
			return $@"
declare @db Varchar(255);
set @db = (select db_name());

IF exists(select * from Information_schema.columns where TABLE_CATALOG = @db and TABLE_NAME = 'GBDOKUMENT' and COLUMN_NAME = 'Daten')
	delete from GBMigration where Guid = 'F61C70FE-CE57-46D2-8F92-0348E1DB6EAA';";
		}
	}
}
