/*
 * Registers five further migrations that add task tables, extend GBVorgangsart and add address
 * columns for electronic invoices. Each GUID key maps to a factory returning a SQLMigrationItem
 * built from plain T-SQL or from query helpers. CreateAufgabenTables adds Auftragsübersicht as a
 * nullable column, and ErweitereVorgangsartFürAuftragsübersicht later tightens it to NOT NULL. The
 * second therefore needs the first to have run before it.
 */
using DevExpress.DashboardCommon.Native;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.Domain;
using System;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_240522 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("EFF44979-4E8A-46A7-A539-F103157496A2", CreateAufgabenTables);
			dictionary.Add("09485F6F-C658-473D-971D-5C7418C4E9FF", ErweitereVorgangsartFürAuftragsübersicht);
			dictionary.Add("4457D278-595B-4EE1-99F3-B84DD689EA38", AddZugferdVorgangsart);
			dictionary.Add("A90E55D3-EFBD-4F44-BBD4-D960E9072CB1", XRechnungAdressFelderAnlegen);
			dictionary.Add("D935C5DF-FADB-41E0-A46D-992D653A220E", XRechnungBT22);
		}

		/// <summary>
		/// Adds two nullable text columns to GBAdresse, so existing addresses need no values.
		/// </summary>
		private MigrationItem XRechnungBT22(Guid guid)
		{
			return new SQLMigrationItem(guid, "ERechnungsfelder erweitern für BT-22.", new string[]
			{
				@"
ALTER TABLE GBAdresse
Add Geschäftsführer nvarchar(200) NULL;
ALTER TABLE GBAdresse
Add Handelsregister nvarchar(100) NULL;
",
			});
		}

		private MigrationItem XRechnungAdressFelderAnlegen(Guid guid)
		{
			return new SQLMigrationItem(guid, "Geschäftsprozesstyp der Adresse hinzufügen.", new string[]
			{
				@"
ALTER TABLE GBAdresse
Add Geschäftsprozesstyp nvarchar(100) NULL;
"
			});
		}

		private MigrationItem AddZugferdVorgangsart(Guid guid)
		{
			// Move is called with the same ID, 10006, that Insert then uses, and Reseed comes
			// last, after the explicit ID has been written.
			return new SQLMigrationItem(guid, "Vorgangsart ZUGFeRD hinzufügen.",
			new[] {
				Queries.GBVorgangsart.Move(10006),
				Queries.GBVorgangsart.Insert(10006, "XZFD", "ZUGFeRD"),
				Queries.GBVorgangsart.Reseed()
			});
		}

		private MigrationItem ErweitereVorgangsartFürAuftragsübersicht(Guid guid)
		{
			// The NULLs are set to 0 first because ALTER COLUMN to NOT NULL fails while any NULL
			// remains. The second statement adds a NOT NULL column with DEFAULT(0), which gives
			// existing rows the value 0.
			return new SQLMigrationItem(guid, "Auftragsübersicht erweitern", 
			new[] {
				@"
UPDATE GBVorgangsart
SET Auftragsübersicht=0
WHERE Auftragsübersicht IS NULL;

ALTER TABLE GBVorgangsart
ALTER COLUMN Auftragsübersicht BIT NOT NULL;

ALTER TABLE GBVorgangsart
ADD  CONSTRAINT Auftragsübersicht_DF DEFAULT (0) FOR [Auftragsübersicht];
",
				@"
ALTER TABLE GBVorgangsart
ADD Vorgang_blendet_Auftrag_in_Auftragsübersicht_aus BIT NOT NULL DEFAULT(0);
"
			});
		}

		private MigrationItem CreateAufgabenTables(Guid guid)
		{
			return new SQLMigrationItem(guid, "Aufgaben Tabellen anlegen", new[] {
				@"
CREATE TABLE dbo.GBAufgabenGruppe(
	ID INT IDENTITY(1,1) PRIMARY KEY CLUSTERED,
	Name varchar(100) NOT NULL Unique,
	Sortierung INT NOT NULL Default(0),
	Farbe int
);
",
				@"
CREATE TABLE dbo.GBAufgabenStatus(
	ID INT IDENTITY(1,1) PRIMARY KEY CLUSTERED,
	Name VarChar(200) NOT NULL,
	Sortierung int,	
	Farbe int
);
",
			  @"
CREATE TABLE dbo.GBAufgabe(
	ID INT IDENTITY(1,1) PRIMARY KEY CLUSTERED,
	#AufgabenGruppe INT NOT NULL REFERENCES GBAufgabenGruppe(ID),
	#AufgabenStatus INT REFERENCES GBAufgabenStatus(ID),
	Name VarChar(200) NOT NULL,
	Beschreibung NVarchar(max),
	#Benutzer#Bearbeiter INT REFERENCES GBBenutzer(ID),
	#Firma int REFERENCES GBFirma(ID),
	Fällig_am DateTime,	
	Erstellt_am DateTime DEFAULT(getdate()) NOT NULL,
	#Benutzer#Erstellt_von INT REFERENCES GBBenutzer(ID) NOT NULL,
	Bearbeitet_am DateTime,
	#Benutzer#Bearbeitet_von INT REFERENCES GBBenutzer(ID),
	TableName varchar(200),
	TableId int,
	Parameter varchar(max),
	Sortierung int,
	Farbe int
);
",
			  @"
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES('GBAufgabenGruppe','Sortierung',1);
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES('GBAufgabenGruppe','Sortierung',2);",
			  @"
  INSERT INTO GBAufgabenGruppe(Name, Sortierung)
  VALUES('ToDo',0)

    INSERT INTO GBAufgabenGruppe(Name, Sortierung)
  VALUES('Fertig',100000)
",
				@"
ALTER TABLE GBVorgangsart
ADD Auftragsübersicht BIT;
",
				@"
ALTER TABLE GBVorgangsart
ADD SortierungAuftragsübersicht INT;
"
			});
		}
	}
}
