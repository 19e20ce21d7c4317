/*
 * Migration step for the INSTEAD OF INSERT trigger on GBRechnung. The first script drops an
 * existing trigger of that name so the second can create it anew. The new trigger inserts each
 * incoming row with _Nummer set to a copy of Nummer, so the two columns start out equal. {0} is a
 * format slot in the column lists, shared by the INSERT and the SELECT.
 */
using System;

namespace VELVORA.GEObüro.Data
{
    class InsteadOfInsertGBRechnungMigrationItem : GBRechnungsTriggerItem
    {
        public InsteadOfInsertGBRechnungMigrationItem(Guid guid, string name)
            : base
                (
                 guid,
                 name,
                 new string[]{
@"
IF OBJECT_ID ('InsteadOfInsertGBRechnung', 'TR') IS NOT NULL
	 DROP TRIGGER InsteadOfInsertGBRechnung;
"
                ,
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
                },
                true
            )
        {
        }
    }
}
