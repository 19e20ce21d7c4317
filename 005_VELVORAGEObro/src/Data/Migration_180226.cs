/*
 * Registers five migrations for bookings and addresses: a #Kostenstelle foreign key on GBBuchung,
 * rounding of unpaid booking amounts, a GBAuftragsartVorgangsart link table, anonymisation date
 * and user columns on GBAdresse, and a computed Anonym flag. Each factory returns a
 * SQLMigrationItem with a description and ordered SQL statements. The Anonym column reads the two
 * columns added by AddAnonymisiertAmDurch, and its key is registered after that one.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration für Version 2018.8.2
	/// </summary>
	internal class Migration_180226 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("57636235-E16F-4536-AE96-168BA7E64885", new Func<Guid, MigrationItem>(EingangsrechnungBuchungenKostenstelle));
			dictionary.Add("FBC8BAB7-5897-4F3A-9BE0-4A1C35A10673", new Func<Guid, MigrationItem>(RundeOffeneBuchungen));
			dictionary.Add("B2402A4C-7089-42FE-8D7F-7BD3D17A0C1B", new Func<Guid, MigrationItem>(AddKoppeltabelleAuftragsartVorgangsart));
			dictionary.Add("96C1465D-A2B3-467D-B069-B12D262856D3", new Func<Guid, MigrationItem>(AddAnonymisiertAmDurch));
			dictionary.Add("3D93E34F-AED4-4003-A784-AEB1CDAB8FDD", new Func<Guid, MigrationItem>(EnableAnonymisierung));
		}

		#endregion

		private MigrationItem EingangsrechnungBuchungenKostenstelle(Guid guid)
		{
			// The column is added as nullable first so that existing bookings stay valid, and only
			// then constrained to GBKostenstelle. WITH CHECK validates existing rows, which are
			// all NULL at that point.
			return new SQLMigrationItem(guid,
			                            "'Kostenstelle' für Buchungen von Eingangsrechnungen anlegen.",
			                            new string[] {
			                            	"\r\nALTER TABLE dbo.GBBuchung\r\nADD [#Kostenstelle] [int] NULL;\r\n",
			                            	"\r\nALTER TABLE dbo.GBBuchung WITH CHECK ADD FOREIGN KEY([#Kostenstelle])\r\nREFERENCES [dbo].[GBKostenstelle] ([ID])\r\n"
			                            },
			                            null,
			                            null);
		}

		/// <summary>
		/// A booking is rounded only if no booking with the same RechnungsNr has #Buchungsart -1
		/// and the float's text form has more than two characters after its decimal point. For
		/// example, 12.345 gives length 6 minus point position 3, which is 3 &gt; 2, so it is
		/// rounded; 12.3 gives 4 - 3 = 1 and is kept. A whole number such as 123 also passes (3 - 0
		/// = 3), but rounding leaves it unchanged.
		/// </summary>
		private MigrationItem RundeOffeneBuchungen(Guid guid)
		{
			// Wir lassen alles runden, sonst gibt es ggfl. noch Probleme beim Auswerten von Rechnungen:

			return new SQLMigrationItem(guid,
			                            "offene Buchungen werden auf 2 Nachkommastellen gerundet.",
			                            new string[] {
			                            	"\r\n  UPDATE GBBuchung \r\n  set Betrag = Round(cast(GBBuchung.Betrag as float),2) from gbbuchung\r\n" +
			                            		"\twhere (select count(id) from gbbuchung gezahlt where gezahlt.RechnungsNr = gbbuchung.RechnungsNr and #Buchungsart = -1) = 0\r\n" +
			                            		"\t\tand (len(cast(GBBuchung.Betrag as float)) - charindex('.',cast(GBBuchung.Betrag as float)) > 2);\r\n"
			                            },
			                            null,
			                            null);
		}

		private MigrationItem EnableAnonymisierung(Guid guid)
		{
			// An existing Anonym column is dropped first so the ADD cannot collide with it;
			// COL_LENGTH is NULL when the column is absent. The new computed column yields bit 1
			// when either the anonymisation date or user is set, and 0 otherwise.
			return new SQLMigrationItem(
				guid,
				"Anonymisieren Flag in Adresse anlegen.",
				new string[] {
					"\r\nIF COL_LENGTH('GBAdresse','Anonym') IS NOT NULL\r\n" +
					" BEGIN\r\n" +
					"    ALTER TABLE GBAdresse\r\n" +
					"\t\tDROP COLUMN Anonym;\r\n" +
					" END;\r\n",
					"\r\nALTER TABLE dbo.GBAdresse\r\nADD [Anonym] as cast((CASE WHEN Datum_anonymisiert is not null OR #Benutzer_#anonymisiert is not null THEN 1 ELSE 0 END) as bit);\r\n"
				},
				null,
				null);
		}

		private MigrationItem AddKoppeltabelleAuftragsartVorgangsart(Guid guid)
		{
			// Creates the link table without a primary key. Both columns are required, and each
			// gets a checked foreign key to its parent table's ID.
			return new SQLMigrationItem(
				guid,
				"'GBAuftragsartVorgangsart' anlegen.",
				new string[] {
					"\r\nCREATE TABLE [dbo].[GBAuftragsartVorgangsart](\r\n" +
						"\t[#Auftragsart] [int] NOT NULL,\r\n" +
						"\t[#Vorgangsart] [int] NOT NULL\r\n" +
						")",
					"\r\nALTER TABLE [dbo].[GBAuftragsartVorgangsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartVorgangsart_GBAuftragsart] FOREIGN KEY([#Auftragsart])\r\n" +
						"REFERENCES [dbo].[GBAuftragsart] ([ID])",
					"\r\nALTER TABLE [dbo].[GBAuftragsartVorgangsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartVorgangsart_GBVorgangsart] FOREIGN KEY([#Vorgangsart])\r\n" +
						"REFERENCES [dbo].[GBVorgangsart] ([ID])\r\n"
				},
				null,
				null);
		}

		private MigrationItem AddAnonymisiertAmDurch(Guid guid)
		{
			// Both columns are nullable, so existing addresses need no values; the user column
			// then references GBBenutzer.
			return new SQLMigrationItem(
				guid,
				"'Datum_anonymisiert' und '#Benutzer_#anonymisiert' in GBAdresse anlegen.",
				new string[] {
					"\r\nALTER TABLE dbo.GBAdresse\r\nADD [Datum_anonymisiert] [smalldatetime] NULL;\r\n",
					"\r\nALTER TABLE dbo.GBAdresse\r\nADD [#Benutzer_#anonymisiert] [int] NULL;\r\n",
					"\r\nALTER TABLE [dbo].[GBAdresse]  WITH CHECK ADD  CONSTRAINT [FK_GBAdresse_BenutzerAnonymisiert] FOREIGN KEY([#Benutzer_#anonymisiert])\r\n" +
						"REFERENCES [dbo].[GBBenutzer] ([ID])\r\n"
				},
				null,
				null);
		}
	}
}
