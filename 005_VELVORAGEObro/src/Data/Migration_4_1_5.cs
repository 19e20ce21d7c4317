/*
 * Registers the 4.1.5 migration steps that prepare GBRechnung for a rule that an invoice number
 * may occur only once per firm, plus one unrelated column for GBVorgangsart. Each fixed GUID
 * string is paired with a factory that turns a Guid into a MigrationItem. The steps are added in
 * an order where each depends on the one before: the columns #Firma and _Nummer are created, then
 * filled, and only then covered by the unique index AK_Nummer_Firma, with the insert and update
 * triggers recreated afterwards.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_4_1_5 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("8CBE6BAB-5613-4213-A49A-7885CDB8730B", CreateRechnungFieldFirmaForUnique);
            dictionary.Add("6CDC168F-586B-4569-B56E-33C844DCADAC", CreateRechnungFieldNummerForUnique);
            dictionary.Add("AA6C79F5-C1F0-446D-85F6-6984BA9BACBC", PresetRechnungsnummernFromOld);
            dictionary.Add("BDDABA06-AB60-4FB7-B8DC-AF27111BE888", PresetRechnungsnummernRenewed);
            dictionary.Add("E1836758-389C-44F0-9C8D-AD2ACB946CB5", PresetRechnungsfirmen);
            dictionary.Add("0AFF8E34-4951-4C95-AB47-1094BC72D8A9", CreateRechnungsFirmaNummerUniqueConstraint);
            // Migration_4_3 looks up the two trigger factories by these exact key strings to
            // register them again, so these keys must not change.
            dictionary.Add("B6553BA4-9A1F-410F-99C2-4909DBB47DD9", CreateRechnungInsteadOfInsertTrigger);
            dictionary.Add("5A56AC9B-E5F6-4124-9F56-0CE61864E741", CreateRechnungInsteadOfUpdateTrigger);
            dictionary.Add("DD4CD8D5-B1F9-4E07-8FB7-3EA0E3938C2D", AddPlanbarToAuftragsart);
        }


        private MigrationItem AddPlanbarToAuftragsart(Guid guid)
        {
            // The column is first added as nullable, every existing row is then set to 1, and only
            // then is it tightened to NOT NULL, so the last ALTER never meets a NULL value.
            return new SQLMigrationItem(guid, "Spalte 'planbar' zu GBVorgangsart hinzufügen",
                @"
ALTER TABLE GBVorgangsart
ADD planbar bit null DEFAULT 1;
",@"
UPDATE GBVorgangsart
SET planbar=1;
",@"
ALTER TABLE GBVorgangsart
ALTER COLUMN planbar BIT NOT NULL;
");
        }

        private MigrationItem CreateRechnungFieldFirmaForUnique(Guid guid)
        {
            // The column stays nullable because it is filled later from GBBuchung, and invoices
            // with no matching booking keep NULL.
            return new SQLMigrationItem(guid, "Spalte #Firma zu GBRechnung hinzufügen",
                @"
				ALTER TABLE GBRechnung
				ADD #Firma int null");
        }

        private MigrationItem CreateRechnungFieldNummerForUnique(Guid guid)
        {
            // NOT NULL with default 0 gives every existing row a value at once; the next two steps
            // overwrite it.
            return new SQLMigrationItem(guid, "Spalte _Nummer zu GBRechnung hinzufügen",
                @"
				ALTER TABLE GBRechnung
				ADD _Nummer nvarchar(30) not null default 0");
        }



        private MigrationItem PresetRechnungsnummernFromOld(Guid guid)
        {
            // Every row gets its old Nummer as text, so rows whose number is unique already hold
            // their final _Nummer value.
            return new SQLMigrationItem(guid, "Die Spalte _Nummer mit alten Rechnungsnummern vorbelegen.",
                @"
				UPDATE GBRechnung
				SET _Nummer = SUBSTRING(cast(Nummer as nvarchar(max)),0,30)");
        }

        private MigrationItem PresetRechnungsnummernRenewed(Guid guid)
        {
            // The cursor visits only rows whose Nummer occurs more than once, sorted by Nummer
            // then ID, and the counter restarts at 1 whenever Nummer changes. For example, rows
            // with IDs 4, 9 and 12 that all have Nummer 17 become 17_1, 17_2 and 17_3.
            // @LetzteNummer starts one below the smallest Nummer, so the first row always differs
            // from it and the counter is set before it is first used.
            return new SQLMigrationItem(guid, "Bei doppelten Rechnungsnummern wird ein inkrementeller Postfix _X angehängt.",
                @"
				DECLARE @RechnungId int
				DECLARE @LetzteNummer int
				DECLARE @PostfixCounter int
				SET @LetzteNummer = (Select min(CAST(ISNULL(Nummer,0) as int))-1 from GBRechnung)

				DECLARE contact_cursor CURSOR FOR
					select ID from GBRechnung
					where Nummer in (select Nummer from GBRechnung group by Nummer having COUNT(*)>1)
					ORDER BY Nummer,ID;

				OPEN contact_cursor;
				FETCH NEXT FROM contact_cursor
					INTO @RechnungId;

				WHILE @@FETCH_STATUS = 0
				BEGIN
					declare @Rechnungsnummer int
					set @Rechnungsnummer = (SELECT Nummer FROM GBRechnung where ID = @RechnungId)

					 IF (@Rechnungsnummer != @LetzteNummer)
					 BEGIN
					SET @PostfixCounter = 1
					 END

					 UPDATE GBRechnung
					SET _Nummer = Cast(Nummer as varchar) + '_' + Cast(@PostfixCounter as varchar)
					WHERE ID = @RechnungId
	 
					 SET @LetzteNummer = @Rechnungsnummer   
					 SET @PostfixCounter = @PostfixCounter +1
					 FETCH NEXT FROM contact_cursor into @RechnungId;
				END
				CLOSE contact_cursor;
				DEALLOCATE contact_cursor;");
        }

        private MigrationItem PresetRechnungsfirmen(Guid guid)
        {
            // Takes #Firma from the GBBuchung rows whose #Rechnung points at the invoice's ID.
            return new SQLMigrationItem(guid, "Die Spalte #Firma mit zugeordneten Daten aus GBBuchung belegen.",
                @"
				UPDATE GBRechnung
				SET GBRechnung.#Firma = GBBuchung.#Firma
				FROM GBBuchung WHERE GBBuchung.#Rechnung = GBRechnung.ID");
        }

        private MigrationItem CreateRechnungsFirmaNummerUniqueConstraint(Guid guid)
        {
            // This index can only be created once the duplicate numbers carry their postfixes and
            // #Firma has been filled.
            return new SQLMigrationItem(guid, "Für die Kombination aus _Nummer und #Firma wird ein Unique Constraint angelegt",
@"
				CREATE UNIQUE INDEX AK_Nummer_Firma ON GBRechnung (_Nummer,#Firma)");
        }

        private MigrationItem CreateRechnungInsteadOfInsertTrigger(Guid guid)
        {
            return new InsteadOfInsertGBRechnungMigrationItem(guid, "InsteadOfInsert-Trigger für GBRechnung für GBRechnung neu erstellen.");
        }

        private MigrationItem CreateRechnungInsteadOfUpdateTrigger(Guid guid)
        {
            return new InsteadOfUpdateGBRechnungMigrationItem(guid, "InsteadOfUpdate-Trigger für GBRechnung neu erstellen.");
        }


    }
}
