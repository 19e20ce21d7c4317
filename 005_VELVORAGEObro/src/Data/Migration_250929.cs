/*
 * Registers eight schema changes to GBAdresse, GBAuftrag, GBAuftragAdresseInfo, GBArtikelstamm,
 * GBTätigkeitsart, GBVorgangsart and GBMigration, each under a fixed GUID string key. Most add,
 * rename or alter a single column. One also creates the GBAuftragsübersichtAnsicht table.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	class Migration_250929 : IMigration
	{
		/// <summary>
		/// Entries are added in this sequence, which differs from the order in which the methods
		/// are declared below.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, System.Func<Guid, MigrationItem>> dictionary){
			dictionary.Add("82D36C88-27EA-4C9A-8246-AFEABFAA383D", ExtendGBAdresseLeitwegId);
			dictionary.Add("004CE3E2-63EB-42F1-ABB6-AFC7F3467FC6", AddGBMigrationTimestamp);
			dictionary.Add("C5D026EA-B0FD-4EC4-B9E6-B732295F3BA6", AddAuftragsübersichtAnsicht);
			dictionary.Add("4A01298F-6B95-4BA8-96DC-2677C407A3F4", AddInfoToTätigkeitsart);
			dictionary.Add("EB1D8A9A-C8CD-4A2A-A683-9BBAD316A7DF", AddGBArtikelstammERechnungsEinheit);
			dictionary.Add("6B5F6EB9-575D-40F8-8B58-D12D220B0B70", AddGBAuftragAdresseVertreter);
			dictionary.Add("A1257EBF-7509-4112-BC8A-1B90459EE49B", ChangeAdresseSchätzungName);
			dictionary.Add("96A38E72-E0B3-4FDA-9765-38AC25210198", AlterAdresseSteuernummer);
		}

		private MigrationItem ChangeAdresseSchätzungName(Guid guid)
		{
			return new SQLMigrationItem(guid, "GBAuftrag: Name ändern #AdresseSchätzung",
			[
				Table.Rename("GBAuftrag", "#AdresseSchätzung", "#Adresse#Schätzung")
			]);
		}

		private MigrationItem AlterAdresseSteuernummer(Guid guid)
		{
			return new SQLMigrationItem(guid, "GBAdresse: Steuernummer länge nun 20 Zeichen",
			[
				Table.AlterColumn("GBAdresse", "Steuernummer", "VARCHAR(20) NULL")
			]);
		}

		private MigrationItem AddGBAuftragAdresseVertreter(Guid guid)
		{
			// REFERENCES makes the new column a foreign key, so it accepts only NULL or an
			// existing GBAdresse ID.
			return new SQLMigrationItem(guid, "GBAuftragAdresseInfo: Spalte für Vertreter hinzufügen",
			[
				Table.AddColumn("GBAuftragAdresseInfo", "#Adresse#Vertreter", "int NULL REFERENCES GBAdresse(ID)")
			]);
		}

		private MigrationItem AddGBArtikelstammERechnungsEinheit(Guid guid)
		{
			return new SQLMigrationItem(guid, "GBArtikelstamm: E-RechnungsEinheit hinzufügen",
			[
				Table.AddColumn("GBArtikelstamm", "#UnitCode#ERechnungsEinheit", "int")
			]);
		}

		private MigrationItem AddGBMigrationTimestamp(Guid guid)
		{
			// The default fills in Datum for rows inserted without one. Smalldatetime stores that
			// time to the minute.
			return new SQLMigrationItem(guid, "GBMigration: TimeStamp hinzufügen",
			[
				Table.AddColumn("GBMigration", "Datum", "SmallDatetime Default(getdate())")
			]);
		}

		private MigrationItem AddAuftragsübersichtAnsicht(Guid guid)
		{
			// This item runs two steps. CREATE TABLE has no existence check, so it fails if the
			// table is already present. UNIQUE on Name lets at most one row hold NULL. The
			// GBVorgangsart column is varchar(MAX) with no REFERENCES clause, so no foreign key
			// ties it to the new table's ID.
			return new SQLMigrationItem(guid, "GBAuftragsübersichtAnsicht: Ansicht für Auftragsübersicht erstellen",
			[
				@"
CREATE TABLE dbo.GBAuftragsübersichtAnsicht(
ID int IDENTITY(1,1) NOT NULL,
[Name] [varchar](80) NULL UNIQUE,
PRIMARY KEY CLUSTERED (ID)
);
",
				Table.AddColumn("GBVorgangsart", "_#AuftragsübersichtAnsicht", "varchar(MAX)")
			]);
		}

		private MigrationItem AddInfoToTätigkeitsart(Guid guid)
		{
			// NOT NULL with DEFAULT 0 fills existing GBTätigkeitsart rows with 0.
			return new SQLMigrationItem(guid, "GBTätigkeitsart: Info Spalte hinzufügen",
			[
				Table.AddColumn("GBTätigkeitsart", "Info", "BIT NOT NULL DEFAULT 0")
			]);
		}

		private MigrationItem ExtendGBAdresseLeitwegId(Guid guid)
		{
			return new SQLMigrationItem(guid, "GBAdresse: LeitwegId auf 100 Zeichen erweitern",
			[
				Table.AlterColumn("GBAdresse", "LeitwegId", "NVARCHAR(100) NULL")
			]);
		}
	}
}
