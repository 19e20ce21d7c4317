/*
 * Registers eight migrations, Convert170 to Convert177, each returning an SQLMigrationItem that
 * runs a fixed list of SQL statements. They add a DATEV XML column to GBFirma, create
 * GBKostenstelle and link invoices to it, adjust GBBuchungsart rows, replace the Bankkonto flag of
 * GBKonto with a #Kontotyp value and extend GBEingangsrechnung. Several depend on earlier ones:
 * Convert172 needs the table from Convert171, and Convert175 fills the column added by Convert174.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    // Migrationen

    public class MigrationGTU : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("AED34897-EE22-45a0-BD4F-2F0962F05C4A", Convert170);
            dictionary.Add("D4210943-4D8D-4321-BBE8-ADC50244126A", Convert171);
            dictionary.Add("E68987C4-302C-4ce0-842D-1C2091A7B2FC", Convert172);
            dictionary.Add("106AA3FA-0129-474e-9DD8-E8FB92173A55", Convert173);
            dictionary.Add("288BDD3D-8269-4a0a-B3A3-2CEC04E0D17B", Convert174);
            dictionary.Add("AC57BEBB-3099-4d8d-923E-958BCA3D18BB", Convert175);
            dictionary.Add("E54990A6-643B-42b2-8A05-254D27A52A8C", Convert176);
            dictionary.Add("13BADF3D-88CD-42f6-97AB-CBD1425FD1A9", Convert177);
        }

        private MigrationItem Convert170(Guid guid)
        {
            string convert = "alter table dbo.GBFirma add _datevXML XML";

            return new SQLMigrationItem(guid,
                "Datev-Spalte der Tabelle GBFirma hinzufügen.",
                new[] { convert }, null, null);
        }

        private MigrationItem Convert171(Guid guid)
        {
            string kostenstelle = @"
CREATE TABLE dbo.GBKostenstelle(
ID int not null identity(1,1) Primary Key, 
Nummer int not null,
Kurzname Varchar(5), 
Name Varchar(50), 
Beschreibung Varchar(200))";

            return new SQLMigrationItem(guid,
                "GBKostenstelle erstellen.",
                new[] { kostenstelle }, null, null);
        }

        private MigrationItem Convert172(Guid guid)
        {
            // Both foreign keys need GBKostenstelle from Convert171. The new columns are nullable,
            // so existing invoices stay without a cost centre.
            var statements = new[] {
                "ALTER TABLE GBRechnung ADD #Kostenstelle int foreign key references GBKostenstelle (id)",
                "ALTER TABLE GBEingangsrechnung ADD #Kostenstelle int foreign key references GBKostenstelle (id)" };

            return new SQLMigrationItem(guid,
                "Kostenstellen-Spalten der Tabelle GBRechnung und GBEingangsrechnung hinzufügen.", statements, null, null);
        }

        private MigrationItem Convert173(Guid guid)
        {
            var statements = new[] {
                "UPDATE GBBuchungsart set Name = 'Zahlungsbewegung' where ID = -1",
                "DELETE GBBuchungsart where ID = -11" };

            return new SQLMigrationItem(guid,
                "GBBuchungsart aktualisieren.", statements, null, null);
        }

        private MigrationItem Convert174(Guid guid)
        {
            // The column is added as NULL so the ALTER succeeds on a table that already has rows;
            // Convert175 fills it.
            var statements = new[] { "ALTER TABLE GBKonto Add #Kontotyp int NULL" };

            return new SQLMigrationItem(guid,
                "Kontotyp der Tabelle GBKonto hinzufügen.", statements, null, null);
        }

        private MigrationItem Convert175(Guid guid)
        {
            var Einstellungen = 6;
            var Bankkonto = 2;
            // The order of these statements matters. Bank accounts get Kontotyp 2 while the
            // Bankkonto column still exists. The default constraint on Bankkonto has its name
            // looked up in sys.default_constraints and must be dropped before SQL Server allows
            // dropping the column. The loop then marks the 'Diverse' accounts with Kontotyp 6:
            // @nummer starts at 10100 and rises by 100 per letter, so A is 10100 and Z is 10100 +
            // 25·100 = 12600. Ä, Ö and Ü continue at 12700, 12800 and 12900.
            var statements = new[] {
                "UPDATE GBKonto SET #Kontotyp = " + Bankkonto.ToString() + " WHERE Bankkonto=1;",
                @"
declare @default varchar(256) 
select @default = name from sys.default_constraints 
where parent_object_id = object_id('GBKonto') 
and col_name(parent_object_id, parent_column_id) = 'Bankkonto';
exec('ALTER TABLE GBKonto DROP CONSTRAINT '+@default);",
                "ALTER TABLE GBKonto DROP COLUMN Bankkonto",
                "DECLARE @buchstabe char(4) DECLARE @asciiStelle int DECLARE @nummer int SET @buchstabe = 'A' SET @nummer = '10100' while Ascii(@buchstabe) < Ascii('A')+26 BEGIN SET @asciiStelle = Ascii(@buchstabe) update GBKonto set #kontotyp = " + Einstellungen.ToString() + " where kontonummer = @nummer and Kurzname = @buchstabe and Name = 'Diverse ' + @buchstabe Set @nummer = @nummer + 100 Set @buchstabe = CHAR(@asciiStelle + 1) END;",
                "UPDATE GBKonto set #kontotyp = " + Einstellungen.ToString() + " where kontonummer = 12700 and Kurzname = 'Ä' and Name = 'Diverse Ä';",
                "UPDATE GBKonto set #kontotyp = " + Einstellungen.ToString() + " where kontonummer = 12800 and Kurzname = 'Ö' and Name = 'Diverse Ö';",
                "UPDATE GBKonto set #kontotyp = " + Einstellungen.ToString() + " where kontonummer = 12900 and Kurzname = 'Ü' and Name = 'Diverse Ü'"};

            return new SQLMigrationItem(guid,
                "Kontotyp der Tabelle GBKonto aktualisieren.", statements, null, null);
        }

        private MigrationItem Convert176(Guid guid)
        {
            // Only one table per session may have IDENTITY_INSERT on, so each statement switches
            // it off again. Row 211 is always inserted, while row -3 is inserted only if it is
            // absent.
            var statements = new[] {
                "set identity_insert gbbuchungsart on;\r\nINSERT INTO GBBuchungsart (ID,Name) values (211,'Ausbuchung Aufwand');\r\nset identity_insert gbbuchungsart off;",
                "if not exists(select ID from GBBuchungsart where ID = -3)\r\nbegin \r\n\tset identity_insert gbbuchungsart on;\r\n\tinsert into GBBuchungsart (ID,Name) values (-3,'Umbuchung');\r\n\tset identity_insert gbbuchungsart off;\r\nend " };

            return new SQLMigrationItem(guid,
                "Buchungsart aktualisieren.", statements, null, null);
        }

        private MigrationItem Convert177(Guid guid)
        {
            // On SQL Server, a default on an added nullable column is not applied to existing
            // rows, so the UPDATE sets Lastschrift to 0 for them.
            var statements = new[] { 
                "ALTER TABLE GBEingangsrechnung ADD Lastschrift bit default 0",
                "UPDATE GBEingangsrechnung SET Lastschrift = 0",
                "ALTER TABLE GBEingangsrechnung Add angewiesen_am smalldatetime" };

            return new SQLMigrationItem(guid,
                "GBEingangsrechnung aktualisieren.", statements, null, null);
        }
    }
}
