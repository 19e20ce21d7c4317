/*
 * Registers five migrations under fixed GUID keys, each built as a SQLMigrationItem with inline or
 * generated T-SQL. They create the task tables with a status table, two default groups and write
 * protection, make the Auftragsübersicht flag of GBVorgangsart non-null with a default, and add a
 * ZUGFeRD Vorgangsart. They also add nullable business-process, managing-director and
 * commercial-register columns to GBAdresse. The sequence matters: the second item reads the
 * Auftragsübersicht column that the first item adds.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using System;

namespace VELVORA.GEObüro.Data
{
  class Migration_240522 : IMigration
  {
    public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
    {
      dictionary.Add("EFF44979-4E8A-46A7-A539-F103157496A2", CreateAufgabenTables);
      // This item relies on the Auftragsübersicht column that CreateAufgabenTables adds as
      // nullable.
      dictionary.Add("09485F6F-C658-473D-971D-5C7418C4E9FF", ErweitereVorgangsartFürAuftragsübersicht);
      dictionary.Add("4457D278-595B-4EE1-99F3-B84DD689EA38", AddZugferdVorgangsart);
      dictionary.Add("A90E55D3-EFBD-4F44-BBD4-D960E9072CB1", XRechnungAdressFelderAnlegen);
      dictionary.Add("D935C5DF-FADB-41E0-A46D-992D653A220E", XRechnungBT22);
    }

    private MigrationItem XRechnungBT22(Guid guid)
    {
      var description = $"ERechnungsfelder erweitern für BT-22.";

      var sql = @"
ALTER TABLE GBAdresse
Add Geschäftsführer nvarchar(200) NULL;
ALTER TABLE GBAdresse
Add Handelsregister nvarchar(100) NULL;
";

      return new SQLMigrationItem(guid, description, new[] { sql }, null, null);
    }

    private MigrationItem XRechnungAdressFelderAnlegen(Guid guid)
    {
      var description = $"Geschäftsprozesstyp der Adresse hinzufügen.";

      var sql = @"
ALTER TABLE GBAdresse
Add Geschäftsprozesstyp nvarchar(100) NULL;
";

      return new SQLMigrationItem(guid, description, new[] { sql }, null, null);
    }

    private MigrationItem AddZugferdVorgangsart(Guid guid)
    {
      var description = $"Vorgangsart ZUGFeRD hinzufügen.";

      // Move runs first for the same number 10006 that Insert then uses, and Reseed comes last.
      var sqlMoveVorgangsart = Queries.GBVorgangsart.Move(10006);
      var sqlInsertVorgangsart = Queries.GBVorgangsart.Insert(10006, "XZFD", "ZUGFeRD");
      var sqlReseedVorgangsart = Queries.GBVorgangsart.Reseed();

      return new SQLMigrationItem(guid, description, new[] { sqlMoveVorgangsart, sqlInsertVorgangsart, sqlReseedVorgangsart }, null, null);
    }

    private MigrationItem ErweitereVorgangsartFürAuftragsübersicht(Guid guid)
    {
      var description = $"Auftragsübersicht erweitern";

      // NULLs are set to 0 before ALTER COLUMN makes the column NOT NULL, because that statement
      // fails while any NULL remains. The named default then fills the column for new rows.
      var sql = $@"
UPDATE GBVorgangsart
SET Auftragsübersicht=0
WHERE Auftragsübersicht IS NULL;

ALTER TABLE GBVorgangsart
ALTER COLUMN Auftragsübersicht BIT NOT NULL;

ALTER TABLE GBVorgangsart
ADD  CONSTRAINT Auftragsübersicht_DF DEFAULT (0) FOR [Auftragsübersicht];
";
      // A NOT NULL column added with DEFAULT(0) gets 0 in every existing row.
      var sqlBlendeAuftragsübersichtAus = $@"
ALTER TABLE GBVorgangsart
ADD Vorgang_blendet_Auftrag_in_Auftragsübersicht_aus BIT NOT NULL DEFAULT(0);
";

      return new SQLMigrationItem(guid, description, new[] { sql, sqlBlendeAuftragsübersichtAus }, null, null);
    }

    private MigrationItem CreateAufgabenTables(Guid guid)
    {
      var description = $"Aufgaben Tabellen anlegen";
      // GBAufgabenGruppe and GBAufgabenStatus are created before GBAufgabe, whose foreign keys
      // reference them.
      var sql = @"
CREATE TABLE dbo.GBAufgabenGruppe(
	ID INT IDENTITY(1,1) PRIMARY KEY CLUSTERED,
	Name varchar(100) NOT NULL Unique,
	Sortierung INT NOT NULL Default(0),
	Farbe int
);
";
      var sqlTableGBAufgabenstatus = @"
CREATE TABLE dbo.GBAufgabenStatus(
	ID INT IDENTITY(1,1) PRIMARY KEY CLUSTERED,
	Name VarChar(200) NOT NULL,
	Sortierung int,	
	Farbe int
);
";

      var sqlTableGBAufgabe = @"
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
";

      var sqlWriteProtectSortierung = @"
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES('GBAufgabenGruppe','Sortierung',1);
INSERT INTO GBSchreibschutz(Tabelle,Spalte,Zeile)
VALUES('GBAufgabenGruppe','Sortierung',2);";

      var sqlWriteStandardgroup =
          @"
  INSERT INTO GBAufgabenGruppe(Name, Sortierung)
  VALUES('ToDo',0)

    INSERT INTO GBAufgabenGruppe(Name, Sortierung)
  VALUES('Fertig',100000)
";
      // Adds Auftragsübersicht as a nullable BIT, which ErweitereVorgangsartFürAuftragsübersicht
      // later turns into NOT NULL.
      var sqlWriteProtectFinished = @"
ALTER TABLE GBVorgangsart
ADD Auftragsübersicht BIT;
";
      var sqlWriteProtectFinished2 = @"
ALTER TABLE GBVorgangsart
ADD SortierungAuftragsübersicht INT;
";
      return new SQLMigrationItem(guid, description,
        new[]
        {
          sql,
          sqlTableGBAufgabenstatus,
          sqlTableGBAufgabe,
          sqlWriteProtectSortierung,
          sqlWriteStandardgroup,
          sqlWriteProtectFinished,
          sqlWriteProtectFinished2
        }, null, null);
    }
  }
}
