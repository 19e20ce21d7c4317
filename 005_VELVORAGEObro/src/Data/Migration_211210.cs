/*
 * Registers one migration that always applies and five that are added only when the licence
 * manager's BSREISE module flag is set; without the flag, those keys never enter the dictionary.
 * Four of the five are SQLMigrationItems from the methods below, and the last is built by a lambda
 * as a Dienstreise2022MigrationsItem.
 */
using System;

using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    class Migration_211210 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<String, Func<Guid, MigrationItem>> dictionary)
        {
            // General Release Migrations
            dictionary.Add("B46421DD-EFF8-42BC-B751-2F251EA2B653", this.AddArtColumnToFahrzeug);

            // Dienstreisen specific migrations
            if (GEObüroMain.LizenzManager.Module.BSREISE)
            {
                dictionary.Add("6555DF58-BBA2-480A-9063-7C8A44712A83", this.AddVersionColumnToDienstreise);
                dictionary.Add("C86FC5EF-A2B1-4C95-8652-E3F6A3D19208", this.AddErheblichesDienstlichesInteresseColumnToDienstreise);
                dictionary.Add("D4A11E57-9C7A-45D7-9F15-EF32F153A51D", this.AddUnbefestigteStraßenColumnToDienstreise);
                dictionary.Add("0F76EB7A-E1CD-4BE9-94FA-7CFA6A23DD68", this.AddTagegeldtarif);
                dictionary.Add("CFB30B44-FB5D-47E8-B685-85824C71C387", (guid) => new Dienstreise2022MigrationsItem(guid));
            }
        }


        #region Dienstreisen 2022

        private MigrationItem AddVersionColumnToDienstreise(Guid guid)
        {
            // Kept as two command texts, since in one batch SQL Server would reject an UPDATE
            // naming a column that does not exist yet. The NOT NULL DEFAULT 1 fills existing rows
            // with 1, and the UPDATE then sets them all to 0, so only rows inserted later without
            // a value get 1.
            return new SQLMigrationItem(guid, "Versions Spalte zu GBDienstreise hinzufügen", new string[] { @"
ALTER TABLE [dbo].[GBDienstreise]
ADD [Version] INT NOT NULL DEFAULT 1;
				"
                , @"
UPDATE [dbo].[GBDienstreise]
SET [Version] = 0
				" }, null, null);

        }

        private MigrationItem AddErheblichesDienstlichesInteresseColumnToDienstreise(Guid guid)
        {
            return new SQLMigrationItem(guid, "Erhebliches dienstliches Interesse Spalte zu GBDienstreise hinzufügen", new string[] { @"
ALTER TABLE [dbo].[GBDienstreise]
ADD [erhebliches_dienstliches_Interesse] BIT NOT NULL DEFAULT 0;
				" }, null, null);
        }
        private MigrationItem AddUnbefestigteStraßenColumnToDienstreise(Guid guid)
        {
            // DEFAULT null on a nullable INT adds nothing beyond a plain nullable column: existing
            // and new rows in both tables get NULL.
            return new SQLMigrationItem(guid, "Unbefestigte Straßen Spalte zu GBDienstreise hinzufügen", new string[] { @"
ALTER TABLE [dbo].[GBDienstreise]
ADD [km_unbefestigte_Straßen] INT DEFAULT null;
				", @"
ALTER TABLE [dbo].[GBDienstreiseMitarbeiter]
ADD [km_unbefestigte_Straßen] INT DEFAULT null;
				" }, null, null);
        }

        private MigrationItem AddTagegeldtarif(Guid guid)
        {
            return new SQLMigrationItem(guid, "GBTagegeldtarif wird um einen Eintrag für Dienstreisen 2022 erweitert", new string[] { @"
INSERT INTO [dbo].[GBTagegeldtarif] ([Name],[Formel])
VALUES
	('DR21','8:6,00€ 14:12,00€'),
	('DR22','8,01:6,00€ 14.01:12,00€');
				" }, null, null);

        }

        #endregion


        #region General Release Migrations
        private MigrationItem AddArtColumnToFahrzeug(Guid guid)
        {
            // NOT NULL DEFAULT 0 fills every existing vehicle row with 0, so the ALTER succeeds on
            // a non-empty table.
            return new SQLMigrationItem(guid, "Fahrzeugart Spalte zu GBKraftfahrzeug hinzufügen", new string[] { @"
ALTER TABLE [dbo].[GBKraftfahrzeug]
ADD [#Fahrzeugart] INT NOT NULL DEFAULT 0;
				" }, null, null);
        }
        #endregion
    }

}
