/*
 * Registers five SQL migrations on accounting and address tables: a cost-centre link on bookings,
 * rounding of unpaid bookings, an Auftragsart–Vorgangsart link table, when-and-who anonymisation
 * columns on addresses, and a computed Anonym flag built from them. The flag entry is added after
 * the columns it reads, and it fails if run before them.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	class Migration_180226_1036 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("57636235-E16F-4536-AE96-168BA7E64885", guid => EingangsrechnungBuchungenKostenstelle(guid));
			dictionary.Add("FBC8BAB7-5897-4F3A-9BE0-4A1C35A10673", guid => RundeOffeneBuchungen(guid));
			dictionary.Add("B2402A4C-7089-42FE-8D7F-7BD3D17A0C1B", guid => AddKoppeltabelleAuftragsartVorgangsart(guid));
			dictionary.Add("96C1465D-A2B3-467D-B069-B12D262856D3", guid => AddAnonymisiertAmDurch(guid));
			dictionary.Add("3D93E34F-AED4-4003-A784-AEB1CDAB8FDD", guid => EnableAnonymisierung(guid));
		}

		private MigrationItem EingangsrechnungBuchungenKostenstelle(Guid guid)
		{
			// The column is nullable, so existing bookings pass WITH CHECK; the foreign key gets a
			// server-generated name.
			string[] processSql = new string[] {@"
ALTER TABLE dbo.GBBuchung
ADD [#Kostenstelle] [int] NULL;
",@"
ALTER TABLE dbo.GBBuchung WITH CHECK ADD FOREIGN KEY([#Kostenstelle])
REFERENCES [dbo].[GBKostenstelle] ([ID])
"};
			return new SQLMigrationItem(guid, "'Kostenstelle' für Buchungen von Eingangsrechnungen anlegen.", processSql);
		}

		private MigrationItem RundeOffeneBuchungen(Guid guid)
		{
			// A booking is rounded only if no row with the same RechnungsNr has #Buchungsart -1
			// and its float text shows more than two characters after the '.'. For example, 1.2345
			// gives len 6 minus charindex 2 = 4, so it becomes 1.23; 12.5 gives 4 − 3 = 1 and is
			// left as is.
			string[] processSql = new string[] {
				@"
  UPDATE GBBuchung 
  set Betrag = Round(cast(GBBuchung.Betrag as float),2) from gbbuchung
	where (select count(id) from gbbuchung gezahlt where gezahlt.RechnungsNr = gbbuchung.RechnungsNr and #Buchungsart = -1) = 0
		and (len(cast(GBBuchung.Betrag as float)) - charindex('.',cast(GBBuchung.Betrag as float)) > 2);
"};
			return new SQLMigrationItem(guid, "offene Buchungen werden auf 2 Nachkommastellen gerundet.", processSql);
		}

		private MigrationItem EnableAnonymisierung(Guid guid)
		{
			// COL_LENGTH is NULL when the column is missing, so the drop runs only for an existing
			// Anonym column and the script can be repeated. The computed flag is 1 when either the
			// anonymisation date or user is set, else 0.
			string[] processSql = new string[] {
				@"
IF COL_LENGTH('GBAdresse','Anonym') IS NOT NULL
 BEGIN
    ALTER TABLE GBAdresse
		DROP COLUMN Anonym;
 END;
",@"
ALTER TABLE dbo.GBAdresse
ADD [Anonym] as cast((CASE WHEN Datum_anonymisiert is not null OR #Benutzer_#anonymisiert is not null THEN 1 ELSE 0 END) as bit);
"};
			return new SQLMigrationItem(guid, "Anonymisieren Flag in Adresse anlegen.", processSql);
		}

		private MigrationItem AddKoppeltabelleAuftragsartVorgangsart(Guid guid)
		{
			string[] processSql = new string[] {@"
CREATE TABLE [dbo].[GBAuftragsartVorgangsart](
	[#Auftragsart] [int] NOT NULL,
	[#Vorgangsart] [int] NOT NULL
)",@"
ALTER TABLE [dbo].[GBAuftragsartVorgangsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartVorgangsart_GBAuftragsart] FOREIGN KEY([#Auftragsart])
REFERENCES [dbo].[GBAuftragsart] ([ID])",@"
ALTER TABLE [dbo].[GBAuftragsartVorgangsart]  WITH CHECK ADD  CONSTRAINT [FK_GBAuftragsartVorgangsart_GBVorgangsart] FOREIGN KEY([#Vorgangsart])
REFERENCES [dbo].[GBVorgangsart] ([ID])
"};
			return new SQLMigrationItem(guid, "'GBAuftragsartVorgangsart' anlegen.", processSql);
		}

		private MigrationItem AddAnonymisiertAmDurch(Guid guid)
		{
			string[] processSql = new string[] {@"
ALTER TABLE dbo.GBAdresse
ADD [Datum_anonymisiert] [smalldatetime] NULL;
",@"
ALTER TABLE dbo.GBAdresse
ADD [#Benutzer_#anonymisiert] [int] NULL;
",@"
ALTER TABLE [dbo].[GBAdresse]  WITH CHECK ADD  CONSTRAINT [FK_GBAdresse_BenutzerAnonymisiert] FOREIGN KEY([#Benutzer_#anonymisiert])
REFERENCES [dbo].[GBBenutzer] ([ID])
"};
			return new SQLMigrationItem(guid, "'Datum_anonymisiert' und '#Benutzer_#anonymisiert' in GBAdresse anlegen.", processSql);
		}
	}
}
