/*
 * Registers four independent SQL steps for this release. They touch the address word index,
 * several GBAdresse text columns, GBTätigkeitsart and GBAuftragsart. Each factory returns an
 * SQLMigrationItem holding only its statement list. None of the steps depends on another.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro.Data
{
    public class Migration_5_0_2 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("B9FB4268-AF9B-4149-910F-E58D94BE37AF", ConvertCToKInAdresswortIndex);
            dictionary.Add("F5E6372F-0D23-4545-B850-4451F07206DF", ConvertAdressFelderIntoNvarchar);
            dictionary.Add("FEAF3027-D99C-416E-BD90-561F9D83F705", AddTruppSpalteToTätigkeitsart);
            dictionary.Add("324F8DB5-738A-4FD9-869E-4F55B576AB27", Auftragsart60Zeichen);
        }

        /// <summary>
        /// Rewrites every row of the word index with no WHERE clause. Replace substitutes each 'c'
        /// in Wort, so Schmidt becomes Skhmidt.
        /// </summary>
        private MigrationItem ConvertCToKInAdresswortIndex(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Adresswort-Index wird für 'c' angepasst",
                new[]
                {
@"
UPDATE GBAdresseWortIndex SET Wort = Replace(Wort, 'c', 'k');
"
                },
                null,
                null);
        }

        /// <summary>
        /// Each column becomes nvarchar, which stores Unicode characters, in its own ALTER
        /// statement. Strasse is limited to 48 characters and Briefanrede to 128; the others are
        /// limited to 64.
        /// </summary>
        private MigrationItem ConvertAdressFelderIntoNvarchar(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Lasse in weiteren Adress-Feldern Sonderzeichen zu",
                new[]
                {
@"ALTER TABLE GBAdresse ALTER COLUMN Abteilung nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Vorname nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Vorname2 nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Nachname nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Nachname2 nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Strasse nvarchar(48);",
@"ALTER TABLE GBAdresse ALTER COLUMN Ort nvarchar(64);",
@"ALTER TABLE GBAdresse ALTER COLUMN Briefanrede nvarchar(128);"
                },
                null,
                null);
        }

        /// <summary>
        /// NOT NULL with default(1) sets Trupp to 1 for every existing Tätigkeitsart row.
        /// </summary>
        private MigrationItem AddTruppSpalteToTätigkeitsart(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Trupp-Spalte wird zu Tätigkeitsarten hinzugefügt",
                new[]
                {
                    @"ALTER TABLE GBTätigkeitsart ADD Trupp bit NOT NULL default(1);"
                },
                null,
                null);
        }

        /// <summary>
        /// Name is redefined as varchar(60). ALTER COLUMN fails if an existing value does not fit.
        /// </summary>
        private MigrationItem Auftragsart60Zeichen(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Auftragsarten fassen 60 Zeichen",
                new[]
                {
                    @"ALTER TABLE GBAuftragsart ALTER COLUMN Name varchar(60);"
                },
                null,
                null);
        }
    }
}
