/*
 * Registers five schema changes for daily entries, document remark names and order numbering, each
 * under a fixed GUID key with a factory that wraps its ALTER statements in a SQLMigrationItem.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using System;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_180831_BW_1 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("2065F622-3CAE-4A53-A3E2-9945E85A6858", AddBeifahrerColumn);
			dictionary.Add("C8ED4451-A43A-40ED-8F4F-02DC5183D387", SetBemerkungsnamenCheck);
			dictionary.Add("9E8A5F28-893E-4333-968A-C5B1A63CDCC5", SetAuftragsnummerLengthTo20);
			dictionary.Add("AA7C6E47-F27B-417A-9E58-227820F87663", SetIncrementLengthTo20);
			dictionary.Add("77F061F1-C3AB-4E94-BEF8-506F4B4E6359", SetGBAuftragsartAuftragsnummerLengthTo20);
		}

		private MigrationItem AddBeifahrerColumn(Guid guid)
		{
			// Beifahrer is added as nullable, so existing GBTagezeile rows simply get NULL.
			var sqls = new[]
			{
				@"
ALTER TABLE GBTagezeile
ADD Beifahrer INT;"
			};

			return new SQLMigrationItem(guid, "Spalte Beifahrer zu Tagezeile hinzufügen", sqls);
		}

		private MigrationItem SetBemerkungsnamenCheck(Guid guid)
		{
			// The UPDATE must come before the ALTER: switching to NOT NULL fails while any row
			// still has a NULL name, so such rows first get the placeholder 'OHNE BEMERKUNG'.
			var sqls = new[]
			{
				@"
UPDATE GBDokumentBemerkung
SET Name='OHNE BEMERKUNG'
WHERE Name IS NULL;

ALTER TABLE GBDokumentBemerkung
ALTER COLUMN NAME nvarchar(500) NOT NULL;"
			};

			return new SQLMigrationItem(guid, "Constraint für Spalte 'Name' in GBDokumentBemerkung hinzufügen", sqls);
		}

		private MigrationItem SetAuftragsnummerLengthTo20(Guid guid)
		{
			// ALTER COLUMN replaces the whole column definition, so NOT NULL is restated here; an
			// existing number longer than 20 characters would make the statement fail.
			var sqls = new[]
			{
				"ALTER TABLE [GBAuftrag] ALTER COLUMN [Nummer] [varchar](20) NOT NULL"
			};

			return new SQLMigrationItem(guid, "Spalte 'Nummer' in GBAuftrag wird auf die Länge 20 erweitert", sqls);
		}

		private MigrationItem SetIncrementLengthTo20(Guid guid)
		{
			var sqls = new[]
			{
				"ALTER TABLE [GBAuftragsart] ALTER COLUMN [Inkrement_je_Auftrag] [varchar](20)",
				"ALTER TABLE [GBAuftragsart] ALTER COLUMN [Inkrement_je_Jahr] [varchar](20)"
			};

			return new SQLMigrationItem(guid, "Inkrement in GBAuftragsart wird auf die Länge 20 erweitert", sqls);
		}

		private MigrationItem SetGBAuftragsartAuftragsnummerLengthTo20(Guid guid)
		{
			// Each column is altered separately with NULL stated explicitly, so next, first and
			// last numbers may stay empty after widening.
			var sqls = new[]
			{
				"ALTER TABLE [GBAuftragsart] ALTER COLUMN [nächste_Nummer] [varchar](20) NULL",
				"ALTER TABLE [GBAuftragsart] ALTER COLUMN [erste_Nummer] [varchar](20) NULL",
				"ALTER TABLE [GBAuftragsart] ALTER COLUMN [letzte_Nummer] [varchar](20) NULL"
			};

			return new SQLMigrationItem(guid, "Auftragsnummern in GBAuftragsart werden auf die Länge 20 erweitert", sqls);
		}
	}
}
