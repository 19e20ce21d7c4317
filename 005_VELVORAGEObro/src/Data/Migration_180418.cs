/*
 * Gives the address links of Gemarkungen a Bemerkung text. First an ntext column is added to each
 * of the five Gemarkung address tables, then the GBLinkGemarkungAdresse view is redefined to
 * expose it. The view selects the columns the first step creates, so the two entries are
 * registered in that order.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration für Version 2018.8.6
	/// </summary>
	internal class Migration_180418 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("B0582210-74B4-42B2-AF93-C081129D79F2", new Func<Guid, MigrationItem>(AddAdressInfoToGemarkungen));
			dictionary.Add("E0EF90A9-E154-4EA5-952F-9AE8EEF0FA1A", new Func<Guid, MigrationItem>(AddGemarkungsInfoInLinkGemrkungAdresse));
		}

		#endregion

		private MigrationItem AddAdressInfoToGemarkungen(Guid guid)
		{
			// One ALTER for each level table: Gemarkung, Bezirk, Gemeinde, Kreis and Land. Each
			// column is nullable, so existing links stay valid.
			return new SQLMigrationItem(
				guid,
				"Info-Spalte wird in Gemarkungen hinzugefügt.",
				new string[] {
					"\r\nALTER TABLE GBGemarkungAdresse\r\n" +
						"ADD [Bemerkung] [ntext] NULL;\r\n\t\t\t\t",
					"\r\nALTER TABLE GBGemarkungsBezirkAdresse\r\n" +
						"ADD [Bemerkung] [ntext] NULL;\r\n\t\t\t\t",
					"\r\nALTER TABLE GBGemarkungsGemeindeAdresse\r\n" +
						"ADD [Bemerkung] [ntext] NULL;\r\n\t\t\t\t",
					"\r\nALTER TABLE GBGemarkungsKreisAdresse\r\n" +
						"ADD [Bemerkung] [ntext] NULL;\r\n\t\t\t\t",
					"\r\nALTER TABLE GBGemarkungsLandAdresse\r\n" +
						"ADD [Bemerkung] [ntext] NULL;\r\n\t\t\t\t"
				},
				null,
				null);
		}

		private MigrationItem AddGemarkungsInfoInLinkGemrkungAdresse(Guid guid)
		{
			// The view unions the five address tables, each joined to GBGemarkungsLinks on its own
			// level key, and returns the link's #Gemarkung. An address attached to a Land, Bezirk,
			// Kreis or Gemeinde therefore appears for every Gemarkung linked to it. Bemerkung is
			// cast to nvarchar(max) because UNION removes duplicates and ntext cannot be compared.
			// Only the first SELECT names the column, and that name holds for the whole union.
			return new SQLMigrationItem(
				guid,
				"GBLinkGemarkungAdresse erhält die Bemerkung der Gemarkungsadressen.",
				new string[] {
					"\r\nALTER VIEW [dbo].[GBLinkGemarkungAdresse] AS\r\n" +
						"select GBGemarkungsLinks.#Gemarkung\r\n" +
						", #Adresse\r\n" +
						", #Adresstyp\r\n" +
						", cast(Bemerkung as nvarchar(max)) Bemerkung\r\n" +
						"from GBGemarkungsLinks\r\n" +
						"join GBGemarkungsLandAdresse on GBGemarkungsLandAdresse.#GemarkungsLand = GBGemarkungsLinks.#GemarkungsLand\r\n" +
						"\r\nunion\r\n\r\n" +
						"select GBGemarkungsLinks.#Gemarkung\r\n" +
						", #Adresse\r\n" +
						", #Adresstyp\r\n" +
						", cast(Bemerkung as nvarchar(max))\r\n" +
						"from GBGemarkungsLinks\r\n" +
						"join GBGemarkungsBezirkAdresse on GBGemarkungsBezirkAdresse.#GemarkungsBezirk = GBGemarkungsLinks.#GemarkungsBezirk\r\n" +
						"\r\nunion\r\n\r\n" +
						"select GBGemarkungsLinks.#Gemarkung\r\n" +
						", #Adresse\r\n" +
						", #Adresstyp\r\n" +
						", cast(Bemerkung as nvarchar(max))\r\n" +
						"from GBGemarkungsLinks\r\n" +
						"join GBGemarkungsKreisAdresse on GBGemarkungsKreisAdresse.#GemarkungsKreis = GBGemarkungsLinks.#GemarkungsKreis\r\n" +
						"\r\nunion\r\n\r\n" +
						"select GBGemarkungsLinks.#Gemarkung\r\n" +
						", #Adresse\r\n" +
						", #Adresstyp\r\n" +
						", cast(Bemerkung as nvarchar(max))\r\n" +
						"from GBGemarkungsLinks\r\n" +
						"join GBGemarkungsGemeindeAdresse on GBGemarkungsGemeindeAdresse.#GemarkungsGemeinde = GBGemarkungsLinks.#GemarkungsGemeinde\r\n" +
						"\r\nunion\r\n\r\n" +
						"select GBGemarkungsLinks.#Gemarkung\r\n" +
						", #Adresse\r\n" +
						", #Adresstyp\r\n" +
						", cast(Bemerkung as nvarchar(max))\r\n" +
						"from GBGemarkungsLinks\r\n" +
						"join GBGemarkungAdresse on GBGemarkungAdresse.#Gemarkung = GBGemarkungsLinks.#Gemarkung;\r\n\t\t\t\t"
				},
				null,
				null);
		}
	}
}
