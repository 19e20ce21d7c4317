/*
 * Registers the 4.4.1 migrations. FillMigrationDictionary pairs GUID strings with factories: five
 * methods that each wrap T-SQL text in an SQLMigrationItem, and two lambdas that construct custom
 * MigrationItem classes. The SQL items change a column type, reassign one article Guid, clean up
 * duplicate invoice rows, add an index and reset account fields on standard modules.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration von Datenbank Version 4.4 zu Version 4.4.1
	/// </summary>
	class Migration_4_4_1 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("BE10B0AD-D4B4-4F8E-BFC7-D8DC8CD1BCA4", guid => new KurznameAnzeigeFormatMigrationItem(guid));
			dictionary.Add("C556A018-C20F-45F6-B036-E4CA394A1CD0", GeburtsdatumAufDateÄndern);
			dictionary.Add("2C97B3AE-55E9-4043-8972-FB48E1A03BEA", NeueGuidFürIngenieurbauwerke);
			dictionary.Add("AABB5D0E-3146-4A11-8ED3-76427510E7E8", guid => new ChangeHoaiArtikelGuidsMigrationItem(guid));
			dictionary.Add("76D8FDEB-8D30-4EAD-82F6-B83780403346", UngültigeVorschüsseLöschen);
			dictionary.Add("CD667FF6-90B7-4ED0-8BD4-BB1079A77F6F", CreateAuftragGemarkungAuftragNrIndex);
			dictionary.Add("BF019134-5F94-4A11-B34D-801803F3589B", ResetKontoUndBuchungsartFromStandard);
		}

		#endregion

		MigrationItem NeueGuidFürIngenieurbauwerke(Guid guid)
		{
			// The subquery must yield at most one GBRechnungsmodul with Kurzname 'HO1308',
			// otherwise SQL Server rejects the = comparison. If none exists, no row matches and
			// nothing changes.
			var queries = new[]
			{
				@"
					UPDATE GBArtikelstamm 
					SET Guid = 'bd9dfd0c-912d-4b09-9547-54c409df4115'
					WHERE Kurzname = '43' and #Rechnungsmodul = (select ID from GBRechnungsmodul where Kurzname = 'HO1308')
				"
			};

			return new SQLMigrationItem(guid, "Neue Guid für Ingenieurbauwerke (HOAI) vergeben.", queries, null);
		}

		MigrationItem GeburtsdatumAufDateÄndern(Guid guid)
		{
			// DATE covers the years 1 through 9999 and stores no time of day.
			var queries = new[]
			{
				@"
ALTER TABLE gbadresse
ALTER COLUMN gebdatum DATE;
"
			};

			return new SQLMigrationItem(guid, "Geburtsdatum einer Adresse kann nun auch vor 1900 liegen.", queries, null);
		}

		MigrationItem UngültigeVorschüsseLöschen(Guid guid)
		{
			// String.Format puts the article Guid into {0}, and the doubled quotes in the verbatim
			// string become plain double quotes in the SQL. The inner query finds
			// (#Rechnungsdaten, #Artikelstamm) pairs that hold more than one row for that article.
			// Of those rows, only the ones whose XMLDaten text lacks the ArrayOfInt marker are
			// deleted. Example: a pair with three rows, one of them containing the marker, loses
			// the other two; a pair with a single row is never touched.
			var queries = String.Format(@"
delete GBRechnungsdatenArtikelstamm from GBRechnungsdatenArtikelstamm 
join (
	SELECT #Rechnungsdaten, #Artikelstamm
	FROM GBRechnungsdatenArtikelstamm
	Join gbartikelstamm on gbartikelstamm.id=GBRechnungsdatenArtikelstamm.#artikelstamm
	Where gbartikelstamm.Guid='{0}' 
	GROUP By #Rechnungsdaten, #Artikelstamm
	HAVING COUNT(#Rechnungsdaten) > 1
)  Abschläge ON Abschläge.#Rechnungsdaten=GBRechnungsdatenArtikelstamm.#Rechnungsdaten
AND Abschläge.#Artikelstamm=GBRechnungsdatenArtikelstamm.#Artikelstamm
WHERE NOT CAST(GBRechnungsdatenArtikelstamm.XMLDaten as varchar(max)) like '%</key><value><ArrayOfInt xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><int>%'"
				, "c8d24009-febd-4f6a-bcc3-66fe7b0fa671");

			return new SQLMigrationItem(guid, "Datenbereinigung in Zusammenhang mit Vorschüssen.", new[] { queries }, null);
		}

		MigrationItem CreateAuftragGemarkungAuftragNrIndex(Guid guid)
		{
			// A non-unique index on #Auftrag speeds up finding GBAuftragGemarkung rows by order.
			var queries = new[]
			{
				@"
				CREATE INDEX AuftragsNr ON GBAuftragGemarkung (#Auftrag)"
			};

			return new SQLMigrationItem(guid, "Für die Auftragsnummer wird ein Index angelegt", queries, null);
		}

		MigrationItem ResetKontoUndBuchungsartFromStandard(Guid guid)
		{
			// Rows are matched by the stored full class name, so only StandardAbrechnungsmodul
			// entries lose #Konto and Buchungsart. The string has to equal that full type name
			// exactly for a row to match.
			var queries = new[]
			{
					@"
					UPDATE GBRechnungsmodul SET #Konto = NULL, Buchungsart = NULL
					WHERE GBRechnungsmodul._Klassenname = 'VELVORA.GEObüro.Abrechnungsmodule.Standard.StandardAbrechnungsmodul'
			"
			};

			return new SQLMigrationItem(guid, "Buchungsart und Konto des Standardmoduls werden zurück gesetzt.", queries, null);
		}
	}
}
