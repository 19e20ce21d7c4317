/*
 * Registers two SQL migrations: the first adds a nullable ntext Bemerkung column to the five
 * Gemarkung address tables, the second redefines the GBLinkGemarkungAdresse view to return it. The
 * view reads the new columns, so the first entry must run before the second.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	class Migration_180418_1323 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("B0582210-74B4-42B2-AF93-C081129D79F2", guid => AddAdressInfoToGemarkungen(guid));
			dictionary.Add("E0EF90A9-E154-4EA5-952F-9AE8EEF0FA1A", guid => AddGemarkungsInfoInLinkGemrkungAdresse(guid));
		}

		private MigrationItem AddAdressInfoToGemarkungen(Guid guid)
		{
			// The new columns are nullable, so existing rows need no value.
			string[] processSql = new string[] {
				@"
ALTER TABLE GBGemarkungAdresse
ADD [Bemerkung] [ntext] NULL;
				",
				@"
ALTER TABLE GBGemarkungsBezirkAdresse
ADD [Bemerkung] [ntext] NULL;
				",
				@"
ALTER TABLE GBGemarkungsGemeindeAdresse
ADD [Bemerkung] [ntext] NULL;
				",
				@"
ALTER TABLE GBGemarkungsKreisAdresse
ADD [Bemerkung] [ntext] NULL;
				",
				@"
ALTER TABLE GBGemarkungsLandAdresse
ADD [Bemerkung] [ntext] NULL;
				"

			};
			return new SQLMigrationItem(guid, "Info-Spalte wird in Gemarkungen hinzugefügt.", processSql);
		}

		private MigrationItem AddGemarkungsInfoInLinkGemrkungAdresse(Guid guid)
		{
			// Each branch joins GBGemarkungsLinks to one level table (Land, Bezirk, Kreis,
			// Gemeinde, Gemarkung) on that level's key. Bemerkung is cast from ntext to
			// nvarchar(max) because UNION removes duplicates and SQL Server can't compare ntext;
			// the column name comes from the first branch. An address linked at two levels with
			// the same type and remark therefore appears once.
			string[] processSql = new string[] {
				@"
ALTER VIEW [dbo].[GBLinkGemarkungAdresse] AS
select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
, cast(Bemerkung as nvarchar(max)) Bemerkung
from GBGemarkungsLinks
join GBGemarkungsLandAdresse on GBGemarkungsLandAdresse.#GemarkungsLand = GBGemarkungsLinks.#GemarkungsLand

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
, cast(Bemerkung as nvarchar(max))
from GBGemarkungsLinks
join GBGemarkungsBezirkAdresse on GBGemarkungsBezirkAdresse.#GemarkungsBezirk = GBGemarkungsLinks.#GemarkungsBezirk

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
, cast(Bemerkung as nvarchar(max))
from GBGemarkungsLinks
join GBGemarkungsKreisAdresse on GBGemarkungsKreisAdresse.#GemarkungsKreis = GBGemarkungsLinks.#GemarkungsKreis

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
, cast(Bemerkung as nvarchar(max))
from GBGemarkungsLinks
join GBGemarkungsGemeindeAdresse on GBGemarkungsGemeindeAdresse.#GemarkungsGemeinde = GBGemarkungsLinks.#GemarkungsGemeinde

union

select GBGemarkungsLinks.#Gemarkung
, #Adresse
, #Adresstyp
, cast(Bemerkung as nvarchar(max))
from GBGemarkungsLinks
join GBGemarkungAdresse on GBGemarkungAdresse.#Gemarkung = GBGemarkungsLinks.#Gemarkung;
				"
			};
			return new SQLMigrationItem(guid, "GBLinkGemarkungAdresse erhält die Bemerkung der Gemarkungsadressen.", processSql);
		}




	}
}
