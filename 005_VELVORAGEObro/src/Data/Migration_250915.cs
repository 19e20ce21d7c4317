/*
 * Registers three GBAdresse migrations: one adds KennungVerkäufer, one moves GlobaleNummer values
 * into it, and one adds Adresszusatz. The transfer's UPDATE writes KennungVerkäufer, so its entry
 * is added after the entry that creates the column.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	class Migration_250915 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, System.Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("8EE0690A-C02D-4D6F-B718-20F6E060FAD6", AddKennungVerkäuferToGBAdresse);
			dictionary.Add("46DD7328-84B4-42BB-B443-80F5FC4954E7", TransferKennungVerkäuferFromGlobaleNummer);
			dictionary.Add("540519BF-E2A5-4764-B739-BEB6AD908653", AddAdresszusatzToGBAdresse);
		}

		private MigrationItem AddAdresszusatzToGBAdresse(Guid guid)
		{
			// The column is nullable, so existing addresses start with a NULL Adresszusatz.
			return new SQLMigrationItem(guid, "GBAdresse: Adresszusatz (BT-51) hinzufügen",
			[
				Table.AddColumn("GBAdresse", "Adresszusatz", "NVARCHAR(150) NULL")
			]);
		}

		private MigrationItem AddKennungVerkäuferToGBAdresse(Guid guid)
		{
			return new SQLMigrationItem(guid, "GBAdresse: KennungVerkäufer hinzufügen",
			[
				Table.AddColumn("GBAdresse", "KennungVerkäufer", "NVARCHAR(22) NULL")
			]);
		}

		private MigrationItem TransferKennungVerkäuferFromGlobaleNummer(Guid guid)
		{
			// The recursive CTE starts at every address that GBFirma references and walks down
			// #Adresse#übergeordnet, so a firm address 1 with child 5 covers both rows. For those
			// rows GlobaleNummer is copied into KennungVerkäufer and then cleared. SQL Server
			// evaluates both SET expressions against the pre-update row, so the copy is not lost.
			// Addresses outside every firm's tree keep their GlobaleNummer.
			return new SQLMigrationItem(guid, "GBAdresse: GlobalerNummer nach KennungVerkäufer übertragen",
			[
				@"WITH adr_untergeordnet(ID, #adresse) AS (
	SELECT GBAdresse.ID, GBAdresse.ID AS Expr1
	FROM dbo.GBAdresse
	inner join GBFirma on GBFirma.#Adresse = GBAdresse.ID
	UNION ALL
	SELECT d.ID, a.ID AS Expr1
  FROM dbo.GBAdresse AS a INNER JOIN
  adr_untergeordnet AS d ON a.[#Adresse#übergeordnet] = d.[#adresse]
)

UPDATE GBAdresse SET 
GBAdresse.KennungVerkäufer = GBAdresse.GlobaleNummer,
GBAdresse.GlobaleNummer = NULL
FROM GBAdresse
inner join adr_untergeordnet on adr_untergeordnet.#Adresse = GBAdresse.ID;"
			]);
		}
	}
}
