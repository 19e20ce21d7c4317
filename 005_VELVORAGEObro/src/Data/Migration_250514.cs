/*
 * Registers one migration, keyed by a fixed GUID string, that gives GBAuftrag a free-text
 * XRechnungBemerkung column.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	class Migration_250514 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, System.Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("2F333688-C734-4677-B916-16FBA52F3410", AddXRechnungBemerkungToAuftrag);
		}

		private MigrationItem AddXRechnungBemerkungToAuftrag(Guid guid)
		{
			// NVARCHAR(max) NULL sets no length limit on the text and leaves existing orders at
			// NULL.
			return new SQLMigrationItem(guid, "GBAuftrag: XRechnungBemerkung hinzufügen",
			[
				Table.AddColumn("GBAuftrag", "XRechnungBemerkung", "NVARCHAR(max) NULL")
			]);
		}
	}
}
