/*
 * Registers six migration steps for the document and bookkeeping schema, each under a fixed GUID
 * string key with a factory that builds a MigrationItem for the Guid it receives. The steps cover
 * a user confirmation, a ZipToDateiAblageMigrationsItem, removal of unreferenced GBDokument rows,
 * moving each document's file stream and file GUID into a new GBDokumentInfo table, two lookup
 * functions over that table, and a signature column on GBBuchung. The function step reads
 * GBDokumentInfo, so it is registered after the step that creates that table.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
	class Migration_180514_GoBD : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("2134585D-5299-47C7-B966-012C46A41729", AskForMigration);
			dictionary.Add("C3C787C0-1DAA-4951-B5E3-3C6EC7B35F4D", (guid) => { return new ZipToDateiAblageMigrationsItem(guid); });
			dictionary.Add("304E2209-BFE0-4A06-9952-C18E2BD54751", DeleteUnbenutzteDokumente);
			dictionary.Add("329A9581-F5EE-45F8-806E-11E9D91EF8A6", CreateDokumentInfo);
			dictionary.Add("94EAA234-65EC-4975-8A44-B1EAC6D0E793", CreateDokumentFsDatenFunction);
			dictionary.Add("B513899F-31FF-458E-836D-2408BAD9500C", AddSignatureToBuchung);
		}

		private MigrationItem CreateDokumentFsDatenFunction(Guid guid)
		{
			// Both table-valued functions scan every gbdokumentInfo row, turn rows without
			// _FSDaten into NULL and drop those. The first returns document ids grouped, so a
			// document with several stored versions appears once; the second returns one info id
			// per row with data. Example: info rows 1 and 2 of document 7 with data and row 3 of
			// document 8 without give {7} and {1, 2}.
			var sqls = new string[]
			{
				@"
CREATE FUNCTION DokumentIdsWhereFsDatenExist()
RETURNS @query TABLE (#Dokument int)
BEGIN
	DECLARE @temp TABLE
	(
		#Dokument int
	)

	INSERT @temp
	Select CASE WHEN d._FSDaten IS NULL THEN NULL ELSE d.#Dokument END #Dokument
	from dbo.gbdokumentInfo d;

	INSERT @query
	SELECT #Dokument
  FROM @temp
	WHERE #Dokument IS NOT NULL
	GROUP BY #Dokument;

	RETURN
END;
",

				@"
CREATE FUNCTION DokumentInfoIdsWhereFsDatenExist()
RETURNS @query TABLE (#DokumentInfo int)
BEGIN
	DECLARE @temp TABLE
	(
		#DokumentInfo int
	)

	INSERT @temp
	Select CASE WHEN d._FSDaten IS NULL THEN NULL ELSE d.ID END #DokumentInfo
	from dbo.gbdokumentInfo d;

	INSERT @query
	SELECT #DokumentInfo
  FROM @temp
	WHERE #DokumentInfo IS NOT NULL;

	RETURN
END;
"
			};
			return new SQLMigrationItem(
				guid,
				"Erstelle Function zum Erkennen von vorhandenen Dokumenten.",
				sqls);
		}

		private MigrationItem AskForMigration(Guid guid)
		{
			return new DefaultMigrationItem(guid, "Soll migriert werden?", item =>
			{
				string frage = "Zu dieser GEObüro SQL-Version haben wir für Sie ein paar wichtige Informationen zusammengestellt, welche Sie bitte unbedingt lesen sollten, bevor Sie fortfahren!\r\n" +
					"Der erste Start der Version kann sehr lange dauern. Ein Arbeiten mit GEObüro ist in dieser Zeit nicht möglich!\r\n" +
					"\r\n" +
					"<href=https://docs.example/geobuero/dokumentationen/wichtige_informationen_5100.pdf>Hinweise zur GEObüro-Version 5.1</href>\r\n" +
					"\r\n" +
					"Haben Sie diese Hinweise gelesen, verstanden und Ihre Datenbank mit dem <href=https://docs.example/geobuero/DBAdmin.zip>DBAdmin-Tool</href> geprüft?\r\n";

				// A negative answer throws instead of returning, which is how this step reports
				// that the user wants to stop.
				if (!CoreFactory.CreateUserCommunicator().Question("Migration", frage))
				{
					throw new Exception("Migrationsabbruch vom Benutzer gewünscht.");
				}
			});
		}

		private MigrationItem DeleteUnbenutzteDokumente(Guid guid)
		{
			// The left joins leave NULL ids only for documents that no gbdruckliste row and no
			// GBVorgang row points to, and exactly those are deleted. Example: a document used by
			// one Vorgang stays, one used by neither is removed.
			return new SQLMigrationItem(guid, "Lösche nicht referenzierte Dokumente", 
				"\r\n" +
				"DELETE GBDokument\r\n" +
				"from GBDokument\r\n" +
				"left join gbdruckliste on gbdruckliste.#dokument=GBDokument.ID\r\n" +
				"left join GBVorgang on GBVorgang.#dokument=GBDokument.ID\r\n" +
				"WHERE gbdruckliste.ID is null and gbvorgang.id is null;\r\n");
		}

		private MigrationItem AddSignatureToBuchung(Guid guid)
		{
			// A NOT NULL column with a DEFAULT fills every existing booking with
			// MissingSignatureValue; the value sits inside a quoted SQL literal, so it must not
			// contain a single quote.
			return new SQLMigrationItem(guid, "Hinzufügen der Signaturspalte zu GBBuchung", $@"
ALTER TABLE GBBuchung
ADD [Signatur] [nvarchar](500) NOT NULL DEFAULT ('{DAL.BuchungSigner.MissingSignatureValue}');
");
		}

		private MigrationItem CreateDokumentInfo(Guid guid)
		{
			// SQL Server requires a unique ROWGUIDCOL uniqueidentifier column on any table with a
			// FILESTREAM column, hence _FileGuid.
			var sqls = new string[]
			{
				$@"
CREATE TABLE [dbo].[GBDokumentInfo](
	[ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY CLUSTERED,
	[#Status] [int] NOT NULL,
	[Bemerkung] [nvarchar](500),
	[_FileGuid] [uniqueidentifier] ROWGUIDCOL  NOT NULL
			UNIQUE NONCLUSTERED
			CONSTRAINT DF_GBDokumentInfo_FileGuid DEFAULT (newId()),
	[_FSDaten] [varbinary](max) FILESTREAM  NULL,
	[Compressed] [BIT] NOT NULL DEFAULT(0),
	[Signatur] [nvarchar](500) NOT NULL DEFAULT ('{DAL.BuchungSigner.MissingSignatureValue}'),
	[Datum] [datetime] NOT NULL
		CONSTRAINT DF_GBDokumentInfo_Datum DEFAULT (CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')),
	[#Benutzer] [int] NOT NULL
		REFERENCES GBBenutzer(ID),
	[#Dokument] [int] NOT NULL
		REFERENCES GBDokument(ID),
)
ON [PRIMARY] 
FILESTREAM_ON [default];
				",
				$@"
INSERT INTO GBDokumentInfo(#Status,_FileGuid,_FSDaten,Signatur, Datum,#Benutzer,#Dokument)
SELECT 0, _FileGuid,_FSDaten,'{DAL.BuchungSigner.MissingSignatureValue}', ISNULL(b.Datum, ISNULL(a.Datum,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))) Datum, ISNULL(b.#Benutzer, ISNULL(a.#Benutzer,0)) #Benutzer, GBDokument.ID
FROM GBDokument
left join (

SELECT #Dokument,MAX(Datum) Datum, MAX(#Benutzer) #Benutzer
FROM GBDruckliste
group by #Dokument

) a on a.#Dokument=GBDokument.ID
left JOIN (

SELECT #Dokument, MAX(Datum) Datum, MAX(#Benutzer#Bearbeiter) #Benutzer
FROM GBVorgang
group by #Dokument

) b ON b.#Dokument = GBDokument.ID;
",
				Table.DropColumn("GBDokument","_FSDaten"),
				Constraint.Drop(Constraint.ConstraintType.DEFAULT,"GBDokument","_FileGUID"),
				Constraint.DropAllConstraints("GBDokument","_FileGUID"),
				Table.DropColumn("GBDokument", "_FileGUID")
			};

			// The statements are listed in dependency order: create the table, copy one status-0
			// row per GBDokument with its file GUID and data, then drop the old columns, removing
			// the constraints on _FileGUID before the column itself, since SQL Server won't drop a
			// constrained column. Datum and #Benutzer come from the GBVorgang aggregate, else
			// GBDruckliste, else now and 0.
			return new SQLMigrationItem(guid, "Erstelle DokumentInfo-Tabelle", sqls);
		}
	}
}
