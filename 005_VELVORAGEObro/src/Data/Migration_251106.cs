/*
 * Registers a batch of database migration steps into an ordered dictionary, each under a fixed
 * GUID string, with a factory that builds the step's MigrationItem from a Guid. Most steps return
 * a SQLMigrationItem holding T-SQL text, written inline or built with the Table.AddColumn and
 * Table.AlterColumn helpers. Others hand over to a dedicated item class or run C# code inside a
 * DefaultMigrationItem. The dictionary keeps the order of the Add calls, and one step is added
 * only when the license manager reports a user license.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Lizenzen;
using ML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Data;

public class Migration_251106 : IMigration
{
	public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
	{
		// Step F5606F58-5A30-45D0-90F8-D11EDD7B4A3A ("MigrateDokumenttypenEinstellung") is not
		// registered: its class is in no part, and what it changed in the Dokumenttypen setting
		// cannot be read from the callers. Left unregistered, it is not recorded as done, so the
		// step can be added under the same key once its class is found.
		dictionary.Add("1857C64D-B15E-4114-BD0A-B450583BAFF4", AddFkToGBAngebot);
		dictionary.Add("AD9EDE5E-A1FA-4F4E-8010-33D0A026FF9A", DropDoubleConstraintOfGBRessourceTerminGruppe);
		dictionary.Add("FD075595-F23A-4BE7-A2AC-C7699E855612", AddBenutzerToGBBuchung);
		dictionary.Add("D41A0867-683A-405C-B37C-58BFAD9E78F0", MigrateErinnerungsUpdateIntervallToMinutes);
		dictionary.Add("B8FE46EC-6E29-4555-8210-6FCD411D9DE3", MigrateTerminkalenderToDateTime2);
		dictionary.Add("1CEEECC3-A06D-44B8-9524-0EFDFC2085DF", AddLizenzToBenutzer);
		dictionary.Add("976D3AD3-869A-457E-84F9-A23A6E2AFFAB", AddBenutzerLizenz);
		dictionary.Add("EB10A6ED-9D92-448F-9529-FD628A9ABF43", MigrateKonfigColumnInGBRechtegruppeToXml);
		dictionary.Add("79177BE8-7818-4D7A-9A4C-147D615387AD", guid => new BasispfadMigrationsItem(guid));
		dictionary.Add("50DF899F-8C27-4C3C-A8DB-6E6DE97EF0CF", RenameVelvoraStandardToGbStandard);
		dictionary.Add("98EF10B8-D561-47AE-B0CA-A7C58491DD4A", SetCompatibiltyLevelToMax);

		// The Kostenordnungen step depends on GBDB.LizenzManager.IsBenutzerLizenz at the moment
		// the dictionary is filled; when that is false, its key is not in the dictionary at all.
		if (GBDB.LizenzManager.IsBenutzerLizenz)
		{
			dictionary.Add("2FE993F5-C2E2-4952-8059-D2D0EDA497D4", guid => new MigrateAboAktiveKostenordnungen(guid));
		}
	}

	private MigrationItem SetCompatibiltyLevelToMax(Guid guid)
	{
		// Only engine editions below 5 get the ALTER. The highest level is the major version times
		// ten, so major version 16 gives COMPATIBILITY_LEVEL 160. Dynamic SQL is used because
		// ALTER DATABASE cannot take the name or level from variables, and QUOTENAME brackets the
		// current database name.
		string version = @"
/* Darf nur bei on-prem DB Servern ausgeführt werden */
IF CAST(SERVERPROPERTY('EngineEdition') AS int) < 5
BEGIN

	DECLARE @MaxCompatLevel int = CAST(SERVERPROPERTY('ProductMajorVersion') AS int) * 10;
	DECLARE @DatabaseName sysname = DB_NAME();
	DECLARE @sql nvarchar(max);

	SET @sql = N'ALTER DATABASE ' + QUOTENAME(@DatabaseName) + N' SET COMPATIBILITY_LEVEL = ' + CAST(@MaxCompatLevel AS nvarchar(10));

	PRINT @sql;
	EXEC sp_executesql @sql;

END
";

		// Unlike most steps here, the script goes in the second string array and the first is left
		// empty.
		return new SQLMigrationItem(guid, "Kompatibilitätslevel der Datenbankauf Maximum setzen.", [], [version]);
	}
	private MigrationItem RenameVelvoraStandardToGbStandard(Guid guid)
	{
		// Data is cast to nvarchar(max) for both the LIKE filter and the REPLACE, so only rows
		// containing the text are written, and every occurrence inside such a row is renamed.
		string version = "UPDATE GBBenutzereinstellungenDetails\r\nSET Data = REPLACE(cast(Data as nvarchar(max)), 'VELVORA-Standard', 'GB-Standard')\r\nfrom GBBenutzereinstellungenDetails\r\nwhere cast(Data as nvarchar(max)) like '%VELVORA-Standard%'";

		return new SQLMigrationItem(guid, "<VELVORA-Standard> umbenannt in <GB-Standard>", [version]);
	}
	private MigrationItem MigrateKonfigColumnInGBRechtegruppeToXml(Guid guid)
	{
		return new MigrateRechtegruppeKonfigMigrationItem(guid);
	}

	private MigrationItem AddBenutzerLizenz(Guid guid)
	{
		// The work is C# rather than SQL: the delegate builds a BenutzerLizenzManager and saves
		// it. The Lazy wrapper delays building DbApplicationName until the manager first reads it.
		var migrationItem = new DefaultMigrationItem(guid, "Aktiviere Lizenzüberwachung", m =>
		{
			var applicationNameLazy = new Lazy<DbApplicationName>(() => new DbApplicationName(GBDB.LizenzManager, new SystemInfo(), null));
			var benutzerlizenzmanager = new BenutzerLizenzManager(GBDB.Instance, GBDB.LizenzManager, applicationNameLazy);
			benutzerlizenzmanager.Save();
		});
		return migrationItem;
	}
	private MigrationItem AddLizenzToBenutzer(Guid guid)
	{
		// The column is first made a nullable BIT, then every existing NULL is set to 0, so
		// afterwards no row has gesperrt NULL.
		string[] version = new string[]
        {
            Table.AlterColumn("GBBenutzer", "gesperrt", "BIT NULL"),
            "UPDATE GBBenutzer SET gesperrt = 0 WHERE gesperrt IS NULL"
        };

		return new SQLMigrationItem(guid, "Benutzer: Lizenzzuweisung", version);
	}

	private MigrationItem MigrateTerminkalenderToDateTime2(Guid guid)
	{
		// Both bounds of the appointment range become DATETIME2 NOT NULL, which widens the
		// storable range from DATETIME's lower limit of 1753 down to year 0001.
		string[] version = new string[]
		{
			Table.AlterColumn("GBTermin", "Datum_von", "DATETIME2 NOT NULL"),
			Table.AlterColumn("GBTermin", "Datum_bis", "DATETIME2 NOT NULL")
		};

		return new SQLMigrationItem(guid, "Terminkalender: Datumsbereich vergrößert", version);
	}

	private MigrationItem MigrateErinnerungsUpdateIntervallToMinutes(Guid guid)
	{
		// Only the first UpdateIntervall node is replaced, and its value is divided by 60 and
		// rounded up with a minimum of 1. For example, 90 gives 2, 30 gives 1 and 0 gives 1. Rows
		// without the element are skipped by the exist filter.
		string version = @"
UPDATE [dbo].[GBBenutzereinstellungenDetails]
SET Data.modify('
    replace value of (/FormAbfragenSettings/UpdateIntervall/text())[1]
    with 
    (
        let $minutes := ceiling(xs:integer((/FormAbfragenSettings/UpdateIntervall)[1]) div 60)
        return if ($minutes = 0) then 1 else $minutes
    )
')
WHERE Data.exist('/FormAbfragenSettings/UpdateIntervall') = 1;
";

		return new SQLMigrationItem(guid, "Erinnerungen: Sekunden in Minuten umrechnen", [version]);
	}

	private MigrationItem AddBenutzerToGBBuchung(Guid guid)
	{
		// The new #Benutzer column is nullable, so existing bookings need no value, and any value
		// set later must match a GBBenutzer ID.
		string version = Table.AddColumn("GBBuchung", "#Benutzer", "INT NULL REFERENCES GBBenutzer(ID)");

		return new SQLMigrationItem(guid, "GBBuchung: Benutzer hinzufügen", [version]);
	}

	private MigrationItem DropDoubleConstraintOfGBRessourceTerminGruppe(Guid guid)
	{
		// Counts the foreign keys from dbo.GBRessourceTerminGruppe to GBRessource and drops
		// FK_RessourceTerminGruppe_Ressource only when exactly two exist. A database with a single
		// key keeps it, and running the script again after the drop does nothing.
		string version = @"
DECLARE @cnt int;
SELECT @cnt=count(fk.name)
FROM sys.foreign_keys fk
JOIN sys.tables parent ON fk.parent_object_id = parent.object_id
JOIN sys.schemas sch ON parent.schema_id = sch.schema_id
JOIN sys.tables referenced_tbl ON fk.referenced_object_id = referenced_tbl.object_id
WHERE sch.name = 'dbo'
  AND parent.name = 'GBRessourceTerminGruppe'
AND referenced_tbl.name = 'GBRessource';

IF (@cnt = 2)
BEGIN
	alter table dbo.GBRessourceTerminGruppe 
	drop constraint FK_RessourceTerminGruppe_Ressource;
END
";
		return new SQLMigrationItem(guid, $"GBRessourceTerminGruppe: entferne doppelten Fremdschlüssel", [version]);
	}

	private MigrationItem AddFkToGBAngebot(Guid guid)
	{
		// Runs only when no foreign key from GBAngebot to GBAuftrag exists yet. First it repairs
		// offers whose #Auftrag matches no GBAuftrag row, including rows where #Auftrag is NULL,
		// because the left join leaves them unmatched too. The first repair takes the order from
		// GBVorgang through #Vorgang. The second re-selects the still unmatched offers and takes
		// the order from GBRechnungsdaten through #Rechnungsdaten. ADD CONSTRAINT checks existing
		// rows by default, so a non-null #Auftrag still without a match stops the step there.
		string version1 = @"
DECLARE @cnt int;
SELECT @cnt=count(fk.name)
FROM sys.foreign_keys fk
JOIN sys.tables parent ON fk.parent_object_id = parent.object_id
JOIN sys.schemas sch ON parent.schema_id = sch.schema_id
JOIN sys.tables referenced_tbl ON fk.referenced_object_id = referenced_tbl.object_id
WHERE sch.name = 'dbo'
  AND parent.name = 'GBAngebot'
AND referenced_tbl.name = 'GBAuftrag';

IF (@cnt = 0)
BEGIN

	/* UPDATE mittels GBVorgang */
	UPDATE GBAngebot
	SET #Auftrag= f.#Auftrag
	FROM GBAngebot
	JOIN 
	(
		SELECT v.ID, GBVorgang.#Auftrag
		FROM GBVorgang
		JOIN (

			/* Nur die Angebote deren Auftrag nicht mehr existiert */
			SELECT GBAngebot.ID, GBAngebot.#Vorgang
			FROM [GBAngebot]
			left join gbauftrag on gbauftrag.id=[GBAngebot].#Auftrag
			where gbauftrag.ID IS NULL

		) v on v.#Vorgang=GBVorgang.ID
	) f on f.ID=GBAngebot.ID;

	/* UPDATE mittels Ansatz */
	UPDATE GBAngebot
	SET #Auftrag= f.#Auftrag
	FROM GBAngebot
	JOIN 
	(
		SELECT v.ID, GBRechnungsdaten.#Auftrag
		FROM GBRechnungsdaten
		JOIN (

			/* Nur die Angebote deren Auftrag nicht mehr existiert */
			SELECT GBAngebot.ID, GBAngebot.#Rechnungsdaten
			FROM [GBAngebot]
			left join gbauftrag on gbauftrag.id=[GBAngebot].#Auftrag
			where gbauftrag.ID IS NULL

		) v on v.#Rechnungsdaten=GBRechnungsdaten.ID
	) f on f.ID=GBAngebot.ID;


	ALTER TABLE GBAngebot
	ADD CONSTRAINT fk_Angebot_Auftrag
	FOREIGN KEY (#Auftrag)
	REFERENCES GBAuftrag (ID);
END
";

		string[] versions = new string[]
			{
				version1
			};

		return new SQLMigrationItem(guid, "GBAngebot: Fremdschlüsselbeziehung zu GBAuftrag hinzufügen", versions);
	}

}
