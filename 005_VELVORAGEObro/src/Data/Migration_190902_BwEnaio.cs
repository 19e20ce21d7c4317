/*
 * Adds the BW enaio link tables only when the licence manager reports the BSPORTBW module; without
 * it the GUID is never registered, so the step is skipped.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using GEObüroMain = VELVORA.GEObüro.Windows.Forms.GEObüroMain;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_190902_BwEnaio : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            if (GEObüroMain.LizenzManager.Module.BSPORTBW)
            {
                dictionary.Add("F1883DE0-87A3-4548-9F02-F276CE48CFEC", AddBwEnaioColumns);
            }
        }

        private MigrationItem AddBwEnaioColumns(Guid guid)
        {
            // Each table maps one GEObüro row to an external integer id; the UNIQUE constraint on
            // the foreign key allows at most one id per row, and ON DELETE CASCADE removes the
            // mapping together with its row. Addresses store BwProzessId instead of BwEnaioId.
            var sqls = new[]
            {
                @"CREATE TABLE [BwEnaioAuftrag](
	[#Auftrag] [int] NOT NULL FOREIGN KEY REFERENCES GBAuftrag(ID) ON DELETE CASCADE,
	[BwEnaioId] [int] NOT NULL,
	CONSTRAINT UQ_Auftrag UNIQUE([#Auftrag]))",

                @"CREATE TABLE [BwEnaioAuftragGemarkung](
	[#AuftragGemarkung] [int] NOT NULL FOREIGN KEY REFERENCES GBAuftragGemarkung(ID) ON DELETE CASCADE,
	[BwEnaioId] [int] NOT NULL,
	CONSTRAINT UQ_AuftragGemarkung UNIQUE([#AuftragGemarkung]))",

                @"CREATE TABLE [BwEnaioAdresse](
	[#Adresse] [int] NOT NULL FOREIGN KEY REFERENCES GBAdresse(ID) ON DELETE CASCADE,
	[BwProzessId] [int] NOT NULL,
	CONSTRAINT UQ_Adresse UNIQUE([#Adresse]))",

                @"CREATE TABLE [BwEnaioVorgang](
	[#Vorgang] [int] NOT NULL FOREIGN KEY REFERENCES GBVorgang(ID) ON DELETE CASCADE,
	[BwEnaioId] [int] NOT NULL,
	CONSTRAINT UQ_Vorgang UNIQUE([#Vorgang]))",
            };

            return new SQLMigrationItem(guid, "BwEnaioId-Spalten in GBAuftrag, GBAdresse, GBAuftragGemarkung und GBVorgang hinzufügen.", sqls);
        }
    }
}
