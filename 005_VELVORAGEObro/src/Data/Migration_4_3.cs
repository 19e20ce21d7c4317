/*
 * Registers the 4.3 migration steps. They add a storno reference to GBRechnung, replace
 * stornrtf.mak in the install folder, and run the 4.1.5 trigger factories again under new keys.
 * They also make the SEPA column changes, extend GBBlz, alter the update trigger and lift the
 * write protection for GBTagegeldtarif. Two entries read factories from the dictionary by their
 * 4.1.5 keys, so the 4.1.5 registrations must already be in the same dictionary when this runs.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using System.IO;
using System.Windows.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_4_3 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("3DEDC607-C13A-45F5-BB5F-53389EC44B79", AddStorniertSpalteToGBRechnung);
            dictionary.Add("38CF4B34-3682-406E-B891-C8248B028F0C", guid => new StornoRtfMakItem(guid));
            // Reuses the factory stored under the 4.1.5 insert trigger key, so the same trigger
            // creation runs once more as a separate step with its own Guid.
            dictionary.Add("F34177CA-5DCF-4465-88AF-F4D8960AEF7A", dictionary["B6553BA4-9A1F-410F-99C2-4909DBB47DD9"]);
            dictionary.Add("C84A67F7-BC49-4BC7-B6A9-F32AD53E07B3", dictionary["5A56AC9B-E5F6-4124-9F56-0CE61864E741"]);
            dictionary.Add("1567318E-43EA-4D65-86AC-29C8E4D07BE8", SepaAnpassung);
            dictionary.Add("7E84D10A-F27A-45D8-A91F-C59D31935FD9", AddBicUndVeraltertSpalteToGBBlz);
            dictionary.Add("8224B427-736B-4986-B89D-3291EFA81E02", ReconfigureGBRechnungUpdateTrigger);
            dictionary.Add("1B288032-8ECC-4B5B-9A24-E1314E4907A1", TagegeldTarifFormelÄnderbar);
        }

        private MigrationItem TagegeldTarifFormelÄnderbar(Guid guid)
        {
            // Removes every GBSchreibschutz row for the table GBTagegeldtarif, not just one entry.
            return new SQLMigrationItem(guid, "Tagegeldtarif FREI Schreibschutz aufheben.", @"
DELETE FROM GBSchreibschutz
WHERE Tabelle = 'GBTagegeldtarif';
");  
        }

        /// <summary>
        /// A file-based step that puts the demo copy of stornrtf.mak into the install folder.
        /// </summary>
        class StornoRtfMakItem : MigrationItem
        {
            public StornoRtfMakItem(Guid guid) : base(guid, "StornoRTF.MAK Datei aus dem Demo-Verzeichnis kopieren.")
            {}

            protected override void ProcessMigration()
            {
                var pathTarget = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"install\stornrtf.mak");

                if (File.Exists(pathTarget))
                {
                    // An existing file is kept by renaming it with ".bak." and a ten-digit stamp
                    // of year, month, day, hour and minute.
                    File.Move(pathTarget,$"{pathTarget}.bak.{(DateTime.Now.ToString("yyMMddHHmm"))}");
                }
                
                // This copy does not overwrite, so it relies on any existing target having just
                // been moved away.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"demo\install\stornrtf.mak"), pathTarget);
            }
        }

        private MigrationItem AddStorniertSpalteToGBRechnung(Guid guid)
        {
            // The column is a nullable self-reference, so it either holds the ID of another
            // GBRechnung row or stays NULL.
            return new SQLMigrationItem(guid, "Spalte '#Rechnung#storniert' in GBRechnung hinzufügen.",
@"
ALTER TABLE GBRechnung
ADD #Rechnung#storniert int foreign key references GBRechnung (ID);
;");
        }

        private MigrationItem SepaAnpassung(Guid guid)
        {
            // The five scripts run as separate batches. Only the changes to GBÜberweisung add a
            // foreign key, here from #Firma to GBFirma.
            return new SQLMigrationItem(guid, "SEPA Anpassungen.",
                @"
ALTER TABLE GBAdresse
ALTER COLUMN Kontonr varchar(22);
;",@"
ALTER TABLE GBAdresse
ADD SEPASignature smalldatetime;
",@"
ALTER TABLE GBÜberweisung
ALTER COLUMN BLZ varchar(11);
",@"
ALTER TABLE GBÜberweisung
ADD SequenceType varchar(4),
		B2B bit,
		#Firma int foreign key references GBFirma (ID);
",@"
ALTER TABLE GBFirma
ADD GläubigerID varchar(18);
");
        }

        private MigrationItem AddBicUndVeraltertSpalteToGBBlz(Guid guid)
        {
            // Because veraltet is NOT NULL, the default 0 is what gives existing rows a value. BIC
            // stays nullable and starts empty.
            return new SQLMigrationItem(guid, "Spalten 'BIC' und 'veraltet' in GBBlz hinzufügen.",
@"
ALTER TABLE GBBlz
ADD BIC varchar(11) null,
veraltet bit not null default 0;
;");
        }

        private MigrationItem ReconfigureGBRechnungUpdateTrigger(Guid guid)
        {
            // RAISERROR at severity 15 does not end the trigger, so a RETURN follows it;
            // _Nummer is always set from Nummer, which drops any duplicate postfix.
            return new SQLMigrationItem(guid, "Das Updaten bei GBRechnung für Rechnungen mit verschiedenen Firmen-Ids ermöglichen.", 
                    @"
			ALTER TRIGGER [InsteadOfUpdateGBRechnung]
					ON  [GBRechnung]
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
					,#Auftrag = inserted.#Auftrag
					,#Vorgang = inserted.#Vorgang
					,Datum = inserted.Datum
					,öffentlich_rechtlich = inserted.öffentlich_rechtlich
					,#Rechnung#angerechnet_in = inserted.#Rechnung#angerechnet_in
					,koDatum = inserted.koDatum
					,koLand = inserted.koLand
					,Buchungszeichen = inserted.Buchungszeichen
					,Rechnungsansatz = inserted.Rechnungsansatz
					,UstAlt = inserted.UstAlt
					,#Rechnungsdaten = inserted.#Rechnungsdaten
					,#Kostenstelle = inserted.#Kostenstelle
					,#Rechnung#storniert = inserted.#Rechnung#storniert
					, _Nummer = inserted.Nummer
				from inserted	
				where GBRechnung.ID = inserted.ID
			END
			;");        
        }
    }
}
