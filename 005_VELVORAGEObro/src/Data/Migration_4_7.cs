/*
 * Registers this step's SQL migration items under fixed GUID strings in an ordered dictionary.
 * Several items split a schema change and the data fill that follows into separate scripts. SQL
 * Server compiles a whole batch before running it, so a column added in one batch can only be
 * referenced by a later batch. Other items add tables, a view and a fixed-id lookup row.
 */
using System.Collections.Generic;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_7 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, System.Func<System.Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("EC4C317B-232D-47B7-8F30-162EB4F411DE", DropTextVorlagen);
			dictionary.Add("449F8E82-D941-48CC-9F65-D5B66639AD20", ExtendAuftragObjekt);
			dictionary.Add("B5B81E48-52A0-4DEF-B560-FF15AD7BB9D3", AddBenutzerTapi);
			dictionary.Add("440FB6FB-F75B-4853-BF44-C1E3BB323127", CreateFavoritenTable);
			dictionary.Add("608AC8D8-4DFA-47E8-8C4F-861D67374C5F", CreateSchnellStartView);
			dictionary.Add("D1428D00-696F-4AB8-92F9-97511EFE7F50", FibuXLEingangsrechnungAnpassung);
			dictionary.Add("56275E31-E5C3-47D6-9548-AA6EC677E9D9", AddBelegnrPrefixToFirma);
			dictionary.Add("156180B1-08F9-4784-8912-A90F9B0AFE09", AddAbrechnungsartFremdleistungen);
		}

		/// <summary>
		/// The UPDATE sits in its own script because the new column only exists once the ALTER
		/// batch has run. Each firm's prefix becomes its own ID. An ID above 32767 does not fit
		/// smallint and makes the update fail.
		/// </summary>
		private MigrationItem AddBelegnrPrefixToFirma(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Belegnr zu Firma hinzufügen.",
				@"
ALTER TABLE GBFirma
ADD [Belegnr_Präfix] smallint;
",
@"
UPDATE GBFirma
SET [Belegnr_Präfix] = ID;
");
		}

		/// <summary>
		/// The second script backfills each incoming invoice from its bookings. Example: bookings
		/// with Rechnungsnr 'R1'/'R2' and Belegnr 7/5 yield Rechnungsnr 'R2' and Belegnr 5.
		/// Invoices without bookings keep NULL. Bookings with NULL #Eingangsrechnung form a group
		/// that matches no invoice.
		/// </summary>
		private MigrationItem FibuXLEingangsrechnungAnpassung(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Anpassung für FibuXL.",
				@"
ALTER TABLE GBBuchung
ALTER COLUMN Rechnungsnr varchar(20);

ALTER TABLE GBBuchung
ADD #Nebenkosten int foreign key references GBNebenkosten (ID);

ALTER TABLE GBEingangsrechnung
ADD Rechnungsnr varchar(20),
Belegnr int,
Datum smalldatetime;
",
@"
UPDATE GBEingangsrechnung
SET Rechnungsnr=a.RechnungsNr, Belegnr=a.Belegnr, Datum=a.Datum
from 
(
SELECT max(GBBuchung.RechnungsNr) Rechnungsnr, min(GBBuchung.Belegnr) Belegnr, min(gbbuchung.Datum) Datum, #Eingangsrechnung
FROM gbbuchung
group by GBBuchung.#Eingangsrechnung
) a
WHERE a.#Eingangsrechnung=GBEingangsrechnung.ID;
");
		}

		/// <summary>
		/// The view unions jobs, addresses and invoices into one caption list. Each branch casts
		/// its ID to int so the union columns share a type. A job caption is Nummer plus
		/// '-Abschnitt'. Concatenating with a NULL Abschnitt yields NULL, so ISNULL turns the
		/// suffix into ''. Example: 'A12' with 3 gives 'A12-3', and with NULL gives 'A12'.
		/// </summary>
		private MigrationItem CreateSchnellStartView(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Schnellstart-View erstellen.",
				@"
CREATE VIEW dbo.GBSchnellStart AS
SELECT Caption, SearchText, TableName, TableId
FROM (
SELECT Nummer + ISNULL('-' + CAST(Abschnitt as varchar(10)),'') Caption, '' SearchText, 'GBAuftrag' TableName, CAST(ID as int) TableId
FROM GBAuftrag

union all

SELECT Kurzname Caption, '' SearchText, 'GBAdresse' TableName, CAST(ID as int) TableId
FROM GBAdresse

union all

SELECT cast(GBRechnung.Nummer as varchar(20)) Caption, '' SearchText, 'GBRechnung' TableName, CAST(ID as int) TableId
FROM GBRechnung

) a
");
		}

		/// <summary>
		/// Each bookmark points at a record through TableName and TableId, the same pair the
		/// GBSchnellStart view exposes. #Benutzer must reference an existing GBBenutzer ID or be
		/// NULL.
		/// </summary>
		private MigrationItem CreateFavoritenTable(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Favoritentabelle erstellen.",
				@"
CREATE TABLE dbo.GBBookmark (ID int not null identity(1,1) PRIMARY KEY
, Name varchar(400)
, TableName varchar(40)
, TableId int
, Priorität int default(0)
, #Benutzer int foreign key references GBBenutzer (ID)
);
				");
		}

		/// <summary>
		/// Dropping this column removes the data that NullEmptyStringsInArtikelstamm cleaned
		/// earlier. Any later script that names TextVorlagen fails.
		/// </summary>
		private MigrationItem DropTextVorlagen(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"TextVorlagen aus Datenbank entfernen.",
				@"
ALTER TABLE GBArtikelstamm
DROP COLUMN TextVorlagen
				");
		}

		/// <summary>
		/// Widening to varchar(200) keeps existing values.
		/// </summary>
		private MigrationItem ExtendAuftragObjekt(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Feld 'Objekt' in Auftrag auf 200 Zeichen verlängern.",
				@"
ALTER TABLE GBAuftrag
ALTER COLUMN Objekt varchar(200) NULL
				");
		}

		private MigrationItem AddBenutzerTapi(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Feld 'TapiAddress' für Benutzer anlegen.",
				@"
ALTER TABLE GBBenutzer
ADD TapiAddress varchar(50) NULL
				");
		}

		/// <summary>
		/// Writing the explicit id 5 into an identity column requires IDENTITY_INSERT ON for
		/// GBAbrechnungsart. The setting is switched off again afterwards. The insert fails if id 5
		/// already exists.
		/// </summary>
		private MigrationItem AddAbrechnungsartFremdleistungen(System.Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Abrechnungsart 'Fremdleistungen' anlegen.",
				"SET IDENTITY_INSERT GBAbrechnungsart ON",
				@"
						Insert into GBAbrechnungsart(id, name)
						values (5, 'Fremdleistung')",
				"SET IDENTITY_INSERT GBAbrechnungsart OFF"
			);
		}
	}
}
