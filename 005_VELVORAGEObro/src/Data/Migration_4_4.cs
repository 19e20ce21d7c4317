/*
 * Registers the 4.4 schema and data migrations. FillMigrationDictionary maps GUID strings to
 * factories, and most of them build an SQLMigrationItem from a description and an array of T-SQL
 * statements. Two entries construct custom MigrationItem subclasses instead, so
 * ArtikelToArtikelstammItem runs code in ProcessMigration rather than SQL. None of the methods
 * touches the database when called; they only return items that carry the work. Several statement
 * arrays depend on their internal order, because later statements read, constrain or drop columns
 * that earlier ones add or fill.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
	class Migration_4_4 : IMigration
	{
		#region IMigration Members

		/// <summary>
		/// Keys are GUID strings. Each value is a factory that takes a Guid and returns the
		/// MigrationItem, either as a method group below or as a lambda for the custom item
		/// classes.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("2F81E0A7-0BF1-4488-B943-1288D760D551", AddLVErlöskonto);
			dictionary.Add("7A217E2A-0EBE-4D60-9A90-412DA8491B17", AddArtikelstammSpalten);
			dictionary.Add("75B8CD9A-68B9-4E7C-9828-419FE7E010E0", DropAusblendenFromArtikelstamm);
			dictionary.Add("CB80C7E4-25CD-4ABF-AE55-0D2838A7E094", guid => new ArtikelToArtikelstammItem(guid));
			dictionary.Add("9A051F4A-C71C-4538-B5EF-97EF8027FD07", AddMissingSepaFields);
			dictionary.Add("A0D0DECA-C1AD-422A-933D-26BC804C242D", AddAusführungSepaField);
			dictionary.Add("870F971B-3676-4CFF-9882-33A883AF5EA0", AddIdToGBBenutzereinstellungen);
			dictionary.Add("F2A62BF1-F9CC-43E0-B995-CDE6902083F5", AddParagraphToRechnungsdaten);
			dictionary.Add("D6FD375E-F1A9-4325-806B-E59CAA99F81D", StundensätzeMitarbeitergruppen);
			dictionary.Add("006AACE9-A940-44BC-844B-F2A3E91C707D", FelderFürAlkisDaten);
			dictionary.Add("C5E01A74-531D-4D46-9A65-1ABA76215CF4", DropFullTextIndexFromGBDokument);
			dictionary.Add("0631D3BB-8E4E-4D5C-972E-66F91C519366", FelderFürD3Dms);
			dictionary.Add("1D016F75-FDAC-442A-A702-9361E63A6AF3", LöscheLeereLeistungsAnzeigeNamen);
			dictionary.Add("99E112F6-285A-460B-8A1E-A1B3AC1D3B7F", guid => new DefaultDokumentAblageMigrationsItem(guid));
			dictionary.Add("B5F9664A-5040-412C-97FD-683E38515D37", ÄndereLängeLeistungsDetailName);
		}
		#endregion

		/// <summary>
		/// C5E01A74-531D-4D46-9A65-1ABA76215CF4
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		MigrationItem DropFullTextIndexFromGBDokument(Guid guid)
		{
			// The OBJECTPROPERTY check turns the statement into a no-op when GBDokument has no
			// active full-text index, so sp_fulltext_table is only called when there is an index
			// to drop.
			var queries = new[]
			{
				@"
IF OBJECTPROPERTY ( object_id('GBDokument'),'TableHasActiveFulltextIndex') = 1
BEGIN
	EXEC sp_fulltext_table 'GBDokument', 'drop'
END
"
			};

			return new SQLMigrationItem(guid, "Volltextindex von GBDokument entfernen.", new string[] { }, queries, null);
		}

		MigrationItem ÄndereLängeLeistungsDetailName(Guid guid)
		{
			// Widening the column to varchar(80) leaves existing names unchanged and only raises
			// the allowed maximum length.
			var queries = new[]
			{
				@"
			alter table GBRechnungsdatenArtikelstamm alter column Name varchar(80);
"
			};

			return new SQLMigrationItem(guid, "Leistungsdetailnamen können nun 80 Zeichen lang sein.", queries, null);
		}

		MigrationItem LöscheLeereLeistungsAnzeigeNamen(Guid guid)
		{
			// Turns empty names into NULL. SQL Server pads strings with trailing spaces when
			// comparing them, so Name='' also matches names made only of spaces, and those become
			// NULL too.
			var queries = new[]
			{
				@"
UPDATE GBRechnungsdatenartikelstamm
SET NAME = NULL
WHERE Name='';
"
			};

			return new SQLMigrationItem(guid, "Löschen leerer Leistungs-Anzeigenamen.", queries, null);
		}

		MigrationItem FelderFürD3Dms(Guid guid)
		{
			var statements = new[]
			{
				@"
ALTER TABLE GBDokument
ADD D3_doc_id NVARCHAR(20);"
			};

			return new SQLMigrationItem(guid, "Hinzufügen der Felder für D3-Dokumente.", statements, null);
		}

		MigrationItem FelderFürAlkisDaten(Guid guid)
		{
			// All new columns are nullable, so existing GBAuftragGemarkung rows stay valid and
			// hold NULL until they are filled.
			var statements = new[]
			{
				@"
ALTER TABLE GBAuftragGemarkung
ADD Buchfläche INT
, Flurstückslage NVARCHAR(500)
, Buchungsblattkennzeichen NVARCHAR(50)
, Rechtswert FLOAT
, Hochwert FLOAT
, BaulastNr NVARCHAR(500)
, Nutzungsart NVARCHAR(500);
"
			};

			return new SQLMigrationItem(guid, "Felder für Alkis-Daten in GBAuftragGemarkung hinzufügen.", statements, null);
		}

		/// <summary>
		/// Moves the hourly rate from GBMitarbeitergruppe into named rate sets with separate inside
		/// and outside values, and splits each estimate into an inside row and an outside row.
		/// </summary>
		MigrationItem StundensätzeMitarbeitergruppen(Guid guid)
		{
			// The order matters. Rates are copied into GBMitarbeitergruppeStundensatz before
			// GBMitarbeitergruppe.Stundensatz is dropped. The unique constraint on
			// #Mitarbeitergruppe is replaced by one that includes Aussen before the estimates are
			// duplicated. GBAuftrag.#Stundensatz is added as nullable, filled with the 'Standard'
			// ID, and only then made NOT NULL. Example: a group with Stundensatz 80 gets Innen 80
			// and Aussen 80 under 'Standard'. An existing estimate takes Aussen=1 from the new
			// default, and its copy gets Aussen=0 and Dauer 0.
			var statements = new[]
			{
				@"
CREATE TABLE dbo.GBStundensatz(
ID int IDENTITY(1,1) NOT NULL,
[Name] [varchar](80) NULL UNIQUE,
PRIMARY KEY CLUSTERED (ID)
);
CREATE TABLE dbo.GBMitarbeitergruppeStundensatz(
#Mitarbeitergruppe int NOT NULL,
#Stundensatz int NOT NULL,
StundensatzInnen money NOT NULL,
StundensatzAussen money NOT NULL,
UNIQUE (#Mitarbeitergruppe,#Stundensatz),
CONSTRAINT [FK_GBMitarbeitergruppeStundensatz_GBMitarbeitergruppe_ID] FOREIGN KEY([#mitarbeitergruppe]) REFERENCES [dbo].[GBMitarbeitergruppe] ([ID]),
CONSTRAINT [FK_GBMitarbeitergruppeStundensatz_GBStundensatz_ID] FOREIGN KEY([#stundensatz]) REFERENCES [dbo].[GBStundensatz] ([ID])
);
ALTER TABLE dbo.GBSchätzung
ADD Aussen bit DEFAULT 1 NOT NULL;
",
@"
INSERT INTO GBStundensatz(Name)
VALUES('Standard');

INSERT INTO GBMitarbeitergruppeStundensatz(#Stundensatz,#Mitarbeitergruppe,StundensatzInnen,StundensatzAussen)
SELECT GBStundensatz.ID #Stundensatz,GBMitarbeitergruppe.ID #Mitarbeitergruppe,GBMitarbeitergruppe.Stundensatz Innen,GBMitarbeitergruppe.Stundensatz Aussen
FROM GBMitarbeitergruppe,GBStundensatz
WHERE GBStundensatz.Name='Standard';
",
				@"
ALTER TABLE GBMitarbeitergruppe
DROP COLUMN Stundensatz;
",
				Constraint.Drop(Constraint.ConstraintType.UNIQUE,"GBSchätzung","#Mitarbeitergruppe",false),
				@"
ALTER TABLE GBSchätzung
ADD CONSTRAINT UQ_GBSchätzung UNIQUE (#Auftrag,#Mitarbeitergruppe,Aussen);
",
@"
INSERT INTO gbschätzung(#Auftrag,#Mitarbeitergruppe, Stundensatz,Dauer, Bemerkung,Aussen)
SELECT #Auftrag,#Mitarbeitergruppe, Stundensatz,0 Dauer, Bemerkung,0 Aussen
from gbschätzung;
",
@"
ALTER TABLE GBAuftrag
ADD #Stundensatz int;

ALTER TABLE GBAuftrag
ADD CONSTRAINT FK_GBAuftrag_GBStundensatz_ID FOREIGN KEY([#stundensatz]) REFERENCES [dbo].[GBStundensatz] ([ID]);
",
@"
update GBAuftrag
SET #Stundensatz=(SELECT ID FROM GBStundensatz WHERE Name='Standard');
ALTER TABLE GBAuftrag
ALTER COLUMN #Stundensatz int NOT NULL;
"
			};

			return new SQLMigrationItem(guid, "Stundensätze der Mitarbeitergruppen für Innen und Außen.", statements, null);
		}

		MigrationItem AddParagraphToRechnungsdaten(Guid guid)
		{
			// The column is added in its own statement before the backfill runs. The backfill
			// copies each row's Paragraph from its GBArtikelstamm entry through #Artikelstamm;
			// rows with no matching article keep NULL.
			var statements = new[]
			{
				@"
ALTER TABLE GBRechnungsdatenArtikelstamm
ADD Paragraph varchar(20) NULL;
",
				@"
UPDATE GBRechnungsdatenArtikelstamm
SET Paragraph=GBArtikelstamm.Paragraph
FROM GBArtikelstamm
WHERE GBArtikelstamm.ID=GBRechnungsdatenArtikelstamm.#Artikelstamm;
"
			};

			return new SQLMigrationItem(guid, "Paragraph Spalte zu GBRechnungsdatenArtikelstamm hinzufügen.", statements, null);
		}

		/// <summary>
		/// Replaces the primary key of GBBenutzereinstellungen with an identity ID and enforces
		/// (#Benutzer, Name) uniqueness through a separate constraint. It also creates
		/// GBBenutzereinstellungenDetails, which is unique per (Identifier,
		/// #Benutzereinstellungen); its rows are removed through ON DELETE CASCADE when their
		/// settings row is deleted.
		/// </summary>
		MigrationItem AddIdToGBBenutzereinstellungen(Guid guid)
		{
			// The name of the current primary key is read from sysobjects and spliced into the
			// ALTER text. That key has to be dropped before ID can become the new clustered
			// primary key.
			var statements = new[]
			{
				@"
DECLARE @SQL VARCHAR(4000) SET @SQL = 'ALTER TABLE dbo.GBBenutzereinstellungen DROP CONSTRAINT |ConstraintName| ';
SET @SQL = REPLACE(@SQL, '|ConstraintName|', ( SELECT name FROM sysobjects WHERE xtype = 'PK' AND parent_obj = OBJECT_ID('GBBenutzereinstellungen')));
EXEC (@SQL);
",
				@"
ALTER TABLE GBBenutzereinstellungen
ADD ID int IDENTITY;

ALTER TABLE GBBenutzereinstellungen
ADD CONSTRAINT PK_GBBenutzereinstellungen PRIMARY KEY CLUSTERED (ID ASC) ;

ALTER TABLE GBBenutzereinstellungen
ADD CONSTRAINT UQ_GBBenutzereinstellungen UNIQUE(#Benutzer,Name);
"
, @"
CREATE TABLE [dbo].[GBBenutzereinstellungenDetails](
 [Identifier] [nvarchar](100) NOT NULL,
 [#Benutzereinstellungen] [int] NOT NULL,
 [Name] [nvarchar](50) NOT NULL,
 [Control] [nvarchar](100) NOT NULL,
 [DataType] [nvarchar](100) NOT NULL,
 [Data] [xml] NOT NULL,
 CONSTRAINT [UQ_GBControlSettings] UNIQUE ([Identifier],[#Benutzereinstellungen])
);
",
@"
ALTER TABLE [dbo].[GBBenutzereinstellungenDetails]  WITH CHECK 
ADD CONSTRAINT [FK_GBBenutzereinstellungenDetails_GBBenutzereinstellungen] FOREIGN KEY([#Benutzereinstellungen])
REFERENCES [dbo].[GBBenutzereinstellungen] ([ID])
ON DELETE CASCADE;
",
@"
ALTER TABLE gbbenutzereinstellungen
ALTER COLUMN name VARCHAR(60) NOT NULL"
};

			return new SQLMigrationItem(guid, "ID Spalte der Benutzereinstellungen hinzufügen.", statements, null);
		}

		private MigrationItem AddAusführungSepaField(Guid guid)
		{
			// The new execution date is nullable, so existing GBÜberweisung rows keep NULL.
			var statements = new[]
			{
				@"
ALTER TABLE GBÜberweisung
ADD AusführungsTermin DateTime;
"
			};

			return new SQLMigrationItem(guid, "Ausführungs-SEPA-Feld hinzufügen.", statements, null);
		}

		/// <summary>
		/// 9A051F4A-C71C-4538-B5EF-97EF8027FD07
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		MigrationItem AddMissingSepaFields(Guid guid)
		{
			// Both new columns are nullable, so existing addresses and transfers get NULL for B2B
			// and SEPASignature.
			var statements = new[]
			{
@"
ALTER TABLE GBAdresse
ADD B2B bit;
",
				@"
ALTER TABLE GBÜberweisung
ADD SEPASignature DateTime;
"
			};

			return new SQLMigrationItem(guid, "Fehlende SEPA-Felder hinzufügen.", statements, null);
		}

		MigrationItem DropAusblendenFromArtikelstamm(Guid guid)
		{
			// SQL Server will not drop a column that still has a default constraint, and that
			// constraint's name is not fixed. The name is therefore read from
			// sys.default_constraints by table and column, DROP CONSTRAINT runs only if one was
			// found, and then the column itself is dropped.
			var statements = new[]
			{
				@"
DECLARE @ConstraintName nvarchar(200)
SELECT @ConstraintName = Name 
FROM SYS.DEFAULT_CONSTRAINTS 
WHERE PARENT_OBJECT_ID = OBJECT_ID('GBArtikelstamm') 
AND PARENT_COLUMN_ID = (
	SELECT column_id 
	FROM sys.columns 
	WHERE NAME = N'Ausblenden' AND object_id = OBJECT_ID(N'GBArtikelstamm')
);

IF @ConstraintName IS NOT NULL
    EXEC('ALTER TABLE GBArtikelstamm DROP CONSTRAINT ' + @ConstraintName);
    
ALTER TABLE GBArtikelstamm
DROP COLUMN ausblenden;
"
			};

			return new SQLMigrationItem(guid, "'Ausblenden' Spalte vom Artikelstamm entfernen.", statements, null);
		}

		/// <summary>
		/// 2F81E0A7-0BF1-4488-B943-1288D760D551
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		MigrationItem AddLVErlöskonto(Guid guid)
		{
			// The LEFT JOIN with IS NULL inserts the row only when no GBErlöskonto row has this
			// Guid, so running the statement again adds nothing. The insert has no column list and
			// maps a.* by position, so the order Guid, Name, Buchungsart, #Konto must match the
			// column order of GBErlöskonto.
			var statements = new[]
			{
				@"
INSERT INTO GBErlöskonto
SELECT a.* 
FROM 
(select 'E930F0B7-C4A4-4593-B349-D922DE880D7A' [Guid], 'Leistungsverzeichnis' Name,1 Buchungsart, NULL [#Konto]) a
LEFT JOIN GBErlöskonto ON GBErlöskonto.Guid=a.Guid
WHERE GBErlöskonto.Guid IS NULL;
"
			};

			return new SQLMigrationItem(guid, "Erlöskonto hinzufügen.", statements, null);
		}

		/// <summary>
		/// 7A217E2A-0EBE-4D60-9A90-412DA8491B17
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		MigrationItem AddArtikelstammSpalten(Guid guid)
		{
			// #Konto and Buchungsart are nullable, and Ausblenden is NOT NULL with a default of 0,
			// so existing GBRechnungsmodul and GBErlöskonto rows receive 0 without a separate
			// update. FK_GBKonto_ID ties #Konto to GBKonto.ID.
			var statements = new[]
			{
				@"
ALTER TABLE GBRechnungsmodul
ADD #Konto int null, Buchungsart int null, Ausblenden bit default(0) not null
, CONSTRAINT FK_GBKonto_ID FOREIGN KEY (#Konto) REFERENCES GBKonto (ID);

ALTER TABLE GBErlöskonto
ADD Ausblenden bit default(0) not null
"
			};

			return new SQLMigrationItem(guid, "Konto, Buchungsart, Ausblenden in GBRechnungsmodul hinzufügen.", statements, null);
		}

		/// <summary>
		/// Migrates data in code rather than SQL. ProcessMigration reads the Leistungsverzeichnisse
		/// through a LeistungsVerzeichnisMigrator built on the shared GBDB instance.
		/// </summary>
		class ArtikelToArtikelstammItem : MigrationItem
		{
			public ArtikelToArtikelstammItem(Guid guid) : base(guid, "Leistungsverzeichnisübernahme.")
			{
			}

			protected override void ProcessMigration()
			{
				var migrator = new LeistungsVerzeichnisMigrator(OleDb.GBDB.Instance);

				var leistungsverzeichnisse = migrator.GetLeistungsVerzeichnisse();

				foreach (var leistungsverzeichnis in leistungsverzeichnisse)
				{
					// A new Abrechnungsmodul is created for each Leistungsverzeichnis before
					// Migrate is called with both, so every list is paired with its own module.
					var abrechnungsmodul = migrator.CreateAbrechnungsModul(leistungsverzeichnis);
					migrator.Migrate(leistungsverzeichnis, abrechnungsmodul);
				}
			}
		}
	}
}
