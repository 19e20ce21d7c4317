/*
 * Registers six SQL steps. Three write-protect Vorgangsart columns for fixed ID lists through one
 * shared builder. One redefines the GBSchnellStart search view. Two replace the GBKonto flag from
 * Migration_5_1_0 in two stages. The last rename works on the column that
 * RenameAutoKontoToBuSchlüssel creates, so it is registered after it. Each entry builds its item
 * only when its factory is called with the Guid.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_5_1_0_0_2 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            // The three protection entries share the IDs 1 to 10, 256 and 10001 to 10003. Only the
            // VorOrtTermin list also contains 10000.
            dictionary.Add("78E2CFD3-ED7F-47F2-97BF-A57D5627D01C", (guid) => AddVorgangsartSchreibschutzTo(guid, "VorOrtTermin", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 256, 10000, 10001, 10002, 10003));
            dictionary.Add("88219656-8E19-4CF2-9F9E-95BCD36ABFAE", (guid) => AddVorgangsartSchreibschutzTo(guid, "gesperrt", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 256, 10001, 10002, 10003));
            dictionary.Add("D5CCE171-C2E3-4915-BFC6-79A56C1811FF", (guid) => AddVorgangsartSchreibschutzTo(guid, "planbar", 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 256, 10001, 10002, 10003));
            // Expects the Datev_Automatikkonto column created by AddDatevAutoKontoColumn in
            // Migration_5_1_0.
            dictionary.Add("39DE7EC2-8DFE-492E-B37D-0EE5E6E89F69", RenameAutoKontoToBuSchlüssel);
            dictionary.Add("0D757B90-8B8D-4D0F-95D7-713347032C39", AddAngebotAndRechnungToSchnellstartSearch);
            // Renames the BU-Schlüssel_ausgeben column, which exists only after
            // RenameAutoKontoToBuSchlüssel has run.
            dictionary.Add("3762958A-1827-42B6-A9CB-1FF29C6546B3", RenameBuSchlüssel);
        }

        /// <summary>
        /// The view unions seven selects, one each for Auftrag and Adresse and a Rechnung/Angebot
        /// mix for the other five. Each select yields Caption, SearchText, TableName, TableId and
        /// #Firma. '-' + NULL yields NULL, so ISNULL drops the separator when Abschnitt is empty.
        /// Auftrag 123 with Abschnitt 2 gives 123-2, and without an Abschnitt it gives 123.
        /// Rechnung 45 on that Auftrag gives Caption R45 and SearchText #45#123/2. Adresse rows
        /// carry a NULL #Firma. The two Ansatz selects include only rows with #Rechnungsdaten set
        /// and point to GBAbrechnungsmodule.
        /// </summary>
        private MigrationItem AddAngebotAndRechnungToSchnellstartSearch(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Schnellstart-View erweitern.",
                new[]
                {
                    @"
ALTER VIEW [dbo].[GBSchnellStart]
AS
SELECT        Caption, SearchText, TableName, TableId, [#Firma]
FROM            (SELECT        Nummer + ISNULL('-' + CAST(Abschnitt AS varchar(10)), '') AS Caption, '' AS SearchText, 'GBAuftrag' AS TableName, CAST(ID AS int) AS TableId, [#Firma]
                          FROM            dbo.GBAuftrag
                          UNION ALL
                          SELECT        Kurzname AS Caption, '' AS SearchText, 'GBAdresse' AS TableName, CAST(ID AS int) AS TableId, NULL AS #Firma
                          FROM            dbo.GBAdresse
                          WHERE        (Kurzname IS NOT NULL)
                          UNION ALL
                          SELECT        'R' + CAST(dbo.GBRechnung.Nummer AS varchar(20)) AS Caption, '#' + CAST(dbo.GBRechnung.Nummer AS varchar(20)) + '#' + GBAuftrag_4.Nummer + ISNULL('/' + CAST(GBAuftrag_4.Abschnitt AS varchar(10)), '') 
                                                   AS SearchText, 'GBRechnung' AS TableName, CAST(dbo.GBRechnung.ID AS int) AS TableId, GBAuftrag_4.[#Firma]
                          FROM            dbo.GBRechnung INNER JOIN
                                                   dbo.GBAuftrag AS GBAuftrag_4 ON dbo.GBRechnung.[#Auftrag] = GBAuftrag_4.ID
                          UNION ALL
                          SELECT        'A' + CAST(dbo.GBAngebot.Nummer AS varchar(20)) + '(Ansatz)' AS Caption, '#' + GBAuftrag_5.Nummer + ISNULL('/' + CAST(GBAuftrag_5.Abschnitt AS varchar(10)), '') 
                                                   + '#' + CAST(dbo.GBAngebot.Nummer AS varchar(20)) AS SearchText, 'GBAbrechnungsmodule' AS TableName, CAST(dbo.GBAngebot.[#Rechnungsdaten] AS int) AS TableId, GBAuftrag_5.[#Firma]
                          FROM            dbo.GBAngebot INNER JOIN
                                                   dbo.GBAuftrag AS GBAuftrag_5 ON dbo.GBAngebot.[#Auftrag] = GBAuftrag_5.ID
                          WHERE        (dbo.GBAngebot.[#Rechnungsdaten] IS NOT NULL)
                          UNION ALL
                          SELECT        'A' + CAST(GBAngebot_1.Nummer AS varchar(20)) + ' (' + GBAuftrag_1.Nummer + ISNULL('/' + CAST(GBAuftrag_1.Abschnitt AS varchar(10)), '') + ')' AS Caption, '#' + CAST(GBAngebot_1.Nummer AS varchar(20)) 
                                                   AS SearchText, 'GBAuftrag' AS TableName, CAST(GBAngebot_1.[#Auftrag] AS int) AS TableId, GBAuftrag_1.[#Firma]
                          FROM            dbo.GBAngebot AS GBAngebot_1 INNER JOIN
                                                   dbo.GBAuftrag AS GBAuftrag_1 ON GBAngebot_1.[#Auftrag] = GBAuftrag_1.ID
                          UNION ALL
                          SELECT        'R' + CAST(GBRechnung_1.Nummer AS varchar(20)) + ' (' + GBAuftrag_2.Nummer + ISNULL('/' + CAST(GBAuftrag_2.Abschnitt AS varchar(10)), '') + ')' AS Caption, '#' + CAST(GBRechnung_1.Nummer AS varchar(20)) 
                                                   AS SearchText, 'GBAuftrag' AS TableName, CAST(GBRechnung_1.[#Auftrag] AS int) AS TableId, GBAuftrag_2.[#Firma]
                          FROM            dbo.GBRechnung AS GBRechnung_1 INNER JOIN
                                                   dbo.GBAuftrag AS GBAuftrag_2 ON GBRechnung_1.[#Auftrag] = GBAuftrag_2.ID
                          UNION ALL
                          SELECT        'R' + CAST(GBRechnung_2.Nummer AS varchar(20)) + ' (Ansatz)' AS Caption, '#' + CAST(GBRechnung_2.Nummer AS varchar(20)) + '#' + GBAuftrag_3.Nummer + ISNULL('/' + CAST(GBAuftrag_3.Abschnitt AS varchar(10)),
                                                    '') AS SearchText, 'GBAbrechnungsmodule' AS TableName, CAST(GBRechnung_2.[#Rechnungsdaten] AS int) AS TableId, GBAuftrag_3.[#Firma]
                          FROM            dbo.GBRechnung AS GBRechnung_2 INNER JOIN
                                                   dbo.GBAuftrag AS GBAuftrag_3 ON GBRechnung_2.[#Auftrag] = GBAuftrag_3.ID
                          WHERE        (GBRechnung_2.[#Rechnungsdaten] IS NOT NULL)) AS a
"
                },
                null,
                null);
        }

        /// <summary>
        /// The order of the four statements matters. The new column is added with default 1. It is
        /// then filled with the old value XOR 1, so 0 becomes 1 and 1 becomes 0. Next the old
        /// column's default constraint is dropped, because SQL Server refuses to drop a column that
        /// still has one. Only then is the column itself dropped.
        /// </summary>
        private MigrationItem RenameAutoKontoToBuSchlüssel(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Umbenennen der Spalte Datev_Automatikkonto in BU-Schlüssel_ausgeben",
                new[]
                {
@"
ALTER TABLE dbo.GBKonto
ADD [BU-Schlüssel_ausgeben] BIT NOT NULL DEFAULT 1;
				",
@"
UPDATE dbo.GBKonto
SET [BU-Schlüssel_ausgeben]=[Datev_Automatikkonto] ^ 1;
",
Constraint.Drop(Constraint.ConstraintType.DEFAULT, "GBKonto", "Datev_Automatikkonto", false),
@"
ALTER TABLE dbo.GBKonto
DROP COLUMN [Datev_Automatikkonto];
"
                },
                null,
                null);
        }

        /// <summary>
        /// For each listed ID, the insert copies only the existing GBSchreibschutz rows that
        /// protect Name in GBVorgangsart and writes them with the given field as Spalte. IDs
        /// without a Name entry therefore gain no protection. The update then sets that field to 0
        /// for all listed IDs. The IDs are joined with commas, so 1, 2, 256 becomes in (1,2,256).
        /// The field name is inserted unescaped into both the literal and the bracketed column
        /// name.
        /// </summary>
        private MigrationItem AddVorgangsartSchreibschutzTo(Guid guid, string vorgangsartField, params int[] vorgangsartIds)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                $"Spalte '{vorgangsartField}' in Vorgangsarten schreibschützen.", 
                new[]
                {
$@"
   Insert Into GBSchreibschutz (Tabelle, Spalte, Zeile)  
  select Tabelle, '{vorgangsartField}', Zeile from GBSchreibschutz where Tabelle = 'GBVorgangsart' and Spalte = 'Name'
  and Zeile in ({string.Join(",", vorgangsartIds)})
",
$@"
	UPDATE GBVorgangsart Set GBVorgangsart.[{vorgangsartField}] = 0 where ID in ({string.Join(",", vorgangsartIds)})
"
                },
                null,
                null);
        }
        
        /// <summary>
        /// sp_rename changes only the column name, from the hyphenated form to
        /// BUSchlüssel_ausgeben, and keeps its data and default.
        /// </summary>
        private MigrationItem RenameBuSchlüssel(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                $"Umbenennen der Spalte BUSchlüssel_ausgeben",
                new[]
                {
$@"
EXEC sp_RENAME 'GBKonto.[BU-Schlüssel_ausgeben]', 'BUSchlüssel_ausgeben', 'COLUMN';
				"
                },
                null,
                null);
        }
    }
}
