/*
 * Migration step for the INSTEAD OF UPDATE trigger on GBRechnung, dropping any existing one before
 * creating it. The trigger rejects a change of #Firma with RAISERROR severity 15, treating a
 * change to or from null as a change as well, and then returns without updating. Otherwise it
 * writes Nummer and the {0} assignments. If Nummer is unchanged, _Nummer takes the supplied value;
 * if Nummer changes, _Nummer is reset to the new Nummer as nvarchar. For example, changing Nummer
 * from 100 to 101 sets _Nummer to '101'.
 */
using System;

namespace VELVORA.GEObüro.Data
{
    class InsteadOfUpdateGBRechnungMigrationItem : GBRechnungsTriggerItem
    {
        public InsteadOfUpdateGBRechnungMigrationItem(Guid guid, string name)
            : base
                (
                 guid,
                 name,
                 new string[] {
@"
IF OBJECT_ID ('InsteadOfUpdateGBRechnung', 'TR') IS NOT NULL
	 DROP TRIGGER InsteadOfUpdateGBRechnung;
"
                 ,
@"
				CREATE TRIGGER dbo.InsteadOfUpdateGBRechnung
						ON  dbo.GBRechnung
						INSTEAD OF UPDATE
				AS 
				BEGIN
					SET NOCOUNT ON;

					declare @firma int
					declare @formerFirma int
					declare @id int
					select @firma = inserted.#Firma, @id = inserted.ID from inserted
				
					set @formerFirma = (select #Firma from GBRechnung where GBRechnung.ID = @id)				

					/* Das Update muss zum einen gewährleisten, dass ein Update auf das Feld ""Firma"" fehl schlägt
					und zum anderen, dass die _Nummer eine Kopie von Nummer bleibt    */

					IF (@firma != @formerFirma) OR (@firma is null AND @formerFirma is not null) OR (@firma is not null AND @formerFirma is null)
					BEGIN
						RAISERROR (N'GBRechnung: Es wird versucht die Firmen-Zuordnung einer bestehenden Rechnung zu ändern. Vorgang abgebrochen.',15,1)
						RETURN
					END						
					
				UPDATE GBRechnung
				set 
					Nummer = inserted.Nummer
					,{0}
					, _Nummer = CASE WHEN (inserted.Nummer = GBRechnung.Nummer) 
									THEN inserted._Nummer 
									ELSE cast(inserted.Nummer as nvarchar) END
					from inserted	
					where GBRechnung.ID = inserted.ID
				END"
                 },
                false
            )
        {
        }
    }
}
