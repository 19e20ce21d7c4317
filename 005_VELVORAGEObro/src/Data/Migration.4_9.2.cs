/*
 * Registers four 4.9.2 steps: GBComputer.TapiAddress is widened to varchar(128), MakMigrationItem
 * entries are added for the RECHRTF and GEORTF files, and GBKonto gets a gesperrt flag.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    class Migration_4_9_2 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("345DB096-6C13-4355-845A-60AD61460816", TapiAdressFeldVergroesserung);
            dictionary.Add("788494EE-3EA9-4FB8-B785-88951976BF50", guid => new MakMigrationItem(guid, MakMigrationItem.MakFile.RECHRTF,true));
            dictionary.Add("055B6236-1570-4398-BC41-83D706F6AAE0", guid => new MakMigrationItem(guid, MakMigrationItem.MakFile.GEORTF,true));
            dictionary.Add("8529C2A3-F6D8-4766-A5B9-29587B74C242", KontoGesperrtFeldHinzufügen);
        }

        private MigrationItem TapiAdressFeldVergroesserung(Guid guid)
        {
            return new SQLMigrationItem(guid, "Tapi-Adresse wird von 50 auf 128 Zeichen erhöht", new[] {
@"
ALTER TABLE GBComputer
ALTER COLUMN [TapiAddress] [varchar](128) NULL
" });
        }

        private MigrationItem KontoGesperrtFeldHinzufügen(Guid guid)
        {
            // Because the column is NOT NULL with Default 0, SQL Server fills existing accounts
            // with 0, so unlike a nullable column no separate UPDATE is needed.
            return new SQLMigrationItem(guid, "Konten erhalten das 'gesperrt'-Feld", new[] {
@"
ALTER TABLE GBKonto
ADD [gesperrt] [bit] NOT NULL Default 0
" });
        }

    }
}
