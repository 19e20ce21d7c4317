/*
 * Registers four 4.9 steps. GBAuftragsart gets a reference to itself for Abschnitt planning, and
 * GBVorgangsart gets two editable flags with matching write-protection rows. GBBuchung.Belegnr
 * becomes text, and stored TerminForm user settings are deleted.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    class Migration_4_9 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("6CBF7B64-1EDC-426F-95D5-F72B42E90A92", AddAbschnittsAuftragsart);
            dictionary.Add("0ED968D7-6B52-48FA-8077-408A475A3CBB", AddVorgangsartColumnsEditierbar);
            dictionary.Add("48D4246C-10B6-4899-9E98-BA083B495591", KontoauszügeBelegNrToString);
            dictionary.Add("5E629A11-DAB2-4C9A-8063-15512B70A60C", TerminFormSettingsLöschen);
        }
        
        private MigrationItem AddAbschnittsAuftragsart(Guid guid)
        {
            // The foreign key is a separate statement issued after the column exists; WITH NOCHECK
            // skips validating existing rows against it.
            return new SQLMigrationItem(guid, "Auftragsart zur Abschnittsplanung in Auftragsarten hinzufügen.", new[] {
@"
  ALTER TABLE GBAuftragsart
  ADD #Auftragsart#Abschnitt int NULL
", 
@"
	ALTER TABLE [dbo].[GBAuftragsart]  WITH NOCHECK ADD FOREIGN KEY([#Auftragsart#Abschnitt])
  REFERENCES [dbo].[GBAuftragsart] ([ID])" });
        }
        
        private MigrationItem AddVorgangsartColumnsEditierbar(Guid guid)
        {
            // For every GBSchreibschutz row of table GBVorgangsart, the INSERT adds one copy with
            // AuftragEditierbar and one with AdresseEditierbar in the second column. Two protected
            // rows therefore yield four new rows, and UNION collapses any duplicates.
            return new SQLMigrationItem(guid, "'AuftragEditierbar' und 'AdresseEditierbar' zu Vorgangsart hinzufügen.", new[] {
@"
  ALTER TABLE GBVorgangsart
ADD AuftragEditierbar bit NOT NULL default(0),
AdresseEditierbar bit NOT NULL default(0)",
@"
  INSERT INTO GBSchreibschutz
  select Tabelle, 'AuftragEditierbar', Zeile from GBSchreibschutz where Tabelle = 'GBVorgangsart'
  union  
  select Tabelle, 'AdresseEditierbar', Zeile from GBSchreibschutz where Tabelle = 'GBVorgangsart'" });
        }
        
        private MigrationItem KontoauszügeBelegNrToString(Guid guid)
        {
            return new SQLMigrationItem(guid, "Kontoauszüge->Belegnummer wird in Zeichenkette umgewandelt.", new[] {
@"
ALTER TABLE GBBuchung
ALTER COLUMN [Belegnr] [varchar](20) NULL
" });
        }

        private MigrationItem TerminFormSettingsLöschen(Guid guid)
        {
            return new SQLMigrationItem(guid, "Benutzereinstellungen des TerminForm werden zurückgesetzt.", new[] {
@"
  delete from GBBenutzereinstellungenDetails
  where Name = 'TerminForm';
",
@"
delete from GBBenutzereinstellungen
where Name = 'TerminForm';
			" });
        }
    }
}
