/*
 * Registers three migrations: link tables from Auftragsart to Tätigkeitsart and to
 * Mitarbeitergruppe, and a nullable außerorts bit on GBTagezeile. Each link migration is a
 * SQLMigrationItem that creates the table first and then adds checked foreign keys, since the
 * constraints need the table to exist.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration für Version 2018.9.2
	/// </summary>
	internal class Migration_180514 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("BE845103-F369-4DB6-853A-7D6D9044DE66", new Func<Guid, MigrationItem>(AddKoppeltabelleAuftragsartTätigkeitsart));
			dictionary.Add("BA173AB5-A637-4594-8A02-DF84DE52E58E", new Func<Guid, MigrationItem>(AddKoppeltabelleAuftragsartMitarbeitergruppe));
			dictionary.Add("B7550A64-18A2-4EAB-9DBE-5D1F21226E7C", new Func<Guid, MigrationItem>(AddAusserortsToTagezeile));
		}

		#endregion

		private MigrationItem AddKoppeltabelleAuftragsartTätigkeitsart(Guid guid)
		{
			// Two required int columns and no primary key, so the same pair can be stored more
			// than once. #Auftragsart references GBAuftragsart and #Tätigkeitsart references
			// GBTätigkeitsart.
			return new SQLMigrationItem(
				guid,
				"'GBAuftragsartTätigkeitsart' anlegen.",
				new string[] {
					"\r\nCREATE TABLE [dbo].[GBAuftragsartTätigkeitsart](\r\n" +
						"\t[#Auftragsart] [int] NOT NULL,\r\n" +
						"\t[#Tätigkeitsart] [int] NOT NULL\r\n" +
						")",
					"\r\nALTER TABLE [dbo].[GBAuftragsartTätigkeitsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartTätigkeitsart_GBAuftragsart] FOREIGN KEY([#Auftragsart])\r\n" +
						"REFERENCES [dbo].[GBAuftragsart] ([ID])",
					"\r\nALTER TABLE [dbo].[GBAuftragsartTätigkeitsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartTätigkeitsart_GBVorgangsart] FOREIGN KEY([#Tätigkeitsart])\r\n" +
						"REFERENCES [dbo].[GBTätigkeitsart] ([ID])\r\n"
				},
				null,
				null);
		}

		private MigrationItem AddKoppeltabelleAuftragsartMitarbeitergruppe(Guid guid)
		{
			// Built like the Tätigkeitsart link table, with #Mitarbeitergruppe referencing
			// GBMitarbeitergruppe by ID.
			return new SQLMigrationItem(
				guid,
				"'GBAuftragsartMitarbeitergruppe' anlegen.",
				new string[] {
					"\r\nCREATE TABLE [dbo].[GBAuftragsartMitarbeitergruppe](\r\n" +
						"\t[#Auftragsart] [int] NOT NULL,\r\n" +
						"\t[#Mitarbeitergruppe] [int] NOT NULL\r\n" +
						")",
					"\r\nALTER TABLE [dbo].[GBAuftragsartMitarbeitergruppe]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartMitarbeitergruppe_GBAuftragsart] FOREIGN KEY([#Auftragsart])\r\n" +
						"REFERENCES [dbo].[GBAuftragsart] ([ID])",
					"\r\nALTER TABLE [dbo].[GBAuftragsartMitarbeitergruppe]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartMitarbeitergruppe_GBVorgangsart] FOREIGN KEY([#Mitarbeitergruppe])\r\n" +
						"REFERENCES [dbo].[GBMitarbeitergruppe] ([ID])\r\n"
				},
				null,
				null);
		}

		private MigrationItem AddAusserortsToTagezeile(Guid guid)
		{
			// The bit column is nullable, so existing GBTagezeile rows hold NULL rather than 0
			// until a value is written.
			return new SQLMigrationItem(
				guid,
				"'außerorts' für Tagebuch anlegen.",
				new string[] {
					"\r\nALTER TABLE GBTagezeile\r\n" +
						"ADD [außerorts] [bit] NULL;\r\n"
				},
				null,
				null);
		}
	}
}
