/*
 * Registers further migrations keyed by GUID strings. Most are SQL items that clean up HOAI module
 * accounts, add a money column, add an account column with a foreign key, correct one article's
 * tax field and create two tables for article labels. One settings item instead reads an account
 * number from GBErlösart through GBDB and writes it into the XML configuration document.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_7_2 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("1c4ee4b6-cfea-411e-af9a-668f4c46696b", ClearHoai);
			dictionary.Add("67e95e7b-2a52-4031-9dc0-4dda9b769415", guid => new SetKontoKatasteramtsgebührenMigrationItem(guid));
			dictionary.Add("84ea06b4-f670-49cb-b262-14b51aecd155", AddNormalherstellungskosten);
			dictionary.Add("c684e5f5-5394-4d2e-a40b-148f293e0cd6", AddAbschlagskonto);
			dictionary.Add("70fbff94-009b-4c30-8fcd-681ca00ff84e", EditTst16Ust);
			dictionary.Add("21127CE0-2308-4202-8CE1-1092BCA12B9F", CreateArtikelstammFavoriten);
		}
		/// <summary>
		/// GBArtikelLabel is created in the first statement because the second table's foreign key
		/// on #ArtikelLabel references it; label names must be unique.
		/// </summary>
		private MigrationItem CreateArtikelstammFavoriten(Guid guid)
		{
			return new SQLMigrationItem(guid, "Tabellen für Artikel Favoriten erstellen",
				new[] {
				"""
				
				CREATE TABLE dbo.GBArtikelLabel(
				ID int IDENTITY(1,1) NOT NULL,
				[Name] [varchar](80) NULL UNIQUE,
				PRIMARY KEY CLUSTERED (ID)
				);
				""",
				"""
				
				CREATE TABLE dbo.GBArtikelstammArtikelLabel(
				ID int IDENTITY(1,1) NOT NULL,
				#ArtikelLabel int NULL,
				#Artikelstamm int NOT NULL,
				Sort int,
				PRIMARY KEY CLUSTERED (ID),
				CONSTRAINT [FK_GBArtikelstammFavorit_GBArtikelLabel_ID] FOREIGN KEY([#ArtikelLabel]) REFERENCES [dbo].[GBArtikelLabel] ([ID])
				);
				
				""" }, null, null);
		}

		/// <summary>
		/// Clears account and booking type only on HOAI module rows that still carry #Konto 86 and
		/// Buchungsart 1; rows with other values keep theirs.
		/// </summary>
		private MigrationItem ClearHoai(Guid guid)
		{
			return new SQLMigrationItem(guid, "HOAI1308 bereinigen.",
				new[] { (@"
UPDATE GBRechnungsmodul
SET #KONTO = NULL, Buchungsart = NULL
WHERE _Klassenname = 'VELVORA.GEObüro.Abrechnungsmodule.HO1308.HoaiAbrechnungsmodul'
	AND #Konto = 86
	AND Buchungsart = 1
"
				) }, null, null);
		}

		private MigrationItem AddNormalherstellungskosten(Guid guid)
		{
			return new SQLMigrationItem(guid, "Normalherstellungskosten zu Aufträgen hinzufügen.",
				new[] { (@"
ALTER TABLE GBAuftrag
ADD Normalherstellungskosten money NULL
") }, null, null);
		}

		/// <summary>
		/// The column is added first, then the checked foreign key to GBKonto.ID in a separate
		/// statement; WITH CHECK validates existing rows, which are all NULL at that point and
		/// therefore pass.
		/// </summary>
		private MigrationItem AddAbschlagskonto(Guid guid)
		{
			return new SQLMigrationItem(guid, "Abschlagskonten zu Abrechnungsmodulen hinzufügen.",
				new[] { (@"
ALTER TABLE GBRechnungsmodul
ADD [#Abschlagskonto] int NULL
"),(@"
ALTER TABLE [dbo].[GBRechnungsmodul]  WITH CHECK ADD CONSTRAINT [FK_Abschlagskonto_GBKonto_ID] FOREIGN KEY([#Abschlagskonto])
REFERENCES [dbo].[GBKonto] ([ID])
") }, null, null);
		}

		/// <summary>
		/// Targets a single article by its Guid; if no row matches, the update changes nothing.
		/// </summary>
		private MigrationItem EditTst16Ust(Guid guid)
		{
			return new SQLMigrationItem(guid, "UST-Satz für Tst. 16 in NS1205 korrigieren.",
				new[] { (@"
UPDATE GBArtikelstamm
SET [Umsatzsteuer] = 1
where Guid = '66b55dc4-3960-4672-9bd1-bf2618126513'
") }, null, null);
		}

		public class SetKontoKatasteramtsgebührenMigrationItem : GEObüroEinstellungenMigrationsItem
		{
			public SetKontoKatasteramtsgebührenMigrationItem(Guid guid) : base(guid, "Setzen des \"Konto für Katasteramtsgebühren\" in den GEObüro-Einstellungen.")
			{
			}

			/// <summary>
			/// Base processing runs before the element is appended. When the query yields no value,
			/// no KontoKatasteramtsgebühren element is written.
			/// </summary>
			protected override void ProcessKonfiguration(XDocument doc)
			{
				base.ProcessKonfiguration(doc);
				var kontoKatasteramtsgebühren = GetKontoKatasteramtsgebührenFromErlösarten();
				if (kontoKatasteramtsgebühren.HasValue)
				{
					GetRootElement(doc).Add(new XElement("KontoKatasteramtsgebühren",
					  new XElement("_nummer", kontoKatasteramtsgebühren)));
				}
			}

			/// <summary>
			/// ExecuteScalar returns the first column of the first row, or null when there is no
			/// row. The 'as int?' conversion turns null and DBNull into null, and if several rows
			/// match, whichever comes first is used.
			/// </summary>
			private int? GetKontoKatasteramtsgebührenFromErlösarten()
			{
				string sql = $"""

							select [#Konto]
							from GBErlösart
							where Kapitel = 'BR' AND geoKonto = 35
					""";
				return GBDB.Instance.CreateCommand(sql).ExecuteScalar() as int?;
			}
		}
	}
}
