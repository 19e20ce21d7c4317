/*
 * Hands GBRechnungsTriggerItem a script that drops any existing InsteadOfInsertGBRechnung trigger
 * and a script that creates it. The new trigger inserts each row with _Nummer copied from Nummer.
 * {0} is a format placeholder for further columns.
 */
using System;

namespace VELVORA.GEObüro.Data
{
	class InsteadOfInsertGBRechnungMigrationItem : GBRechnungsTriggerItem
	{
		public InsteadOfInsertGBRechnungMigrationItem(Guid guid, string name)
			: base(guid, name,
				  new[]
				  {
						@"
IF OBJECT_ID ('InsteadOfInsertGBRechnung', 'TR') IS NOT NULL
	 DROP TRIGGER InsteadOfInsertGBRechnung;
",
						@"
				CREATE TRIGGER dbo.InsteadOfInsertGBRechnung
						ON  dbo.GBRechnung
						INSTEAD OF INSERT
				AS 
				BEGIN
					SET NOCOUNT ON;

						INSERT INTO GBRechnung (Nummer
						, {0}
						, _Nummer	
						, #Firma)    

						select Nummer
						, {0}
						, Nummer	
						, #Firma 
					from inserted
				END"
				  }, true)
		{
		}
	}
}
