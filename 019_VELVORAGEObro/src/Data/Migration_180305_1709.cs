/*
 * Registers one migration that renames a GBKonto column through sp_rename.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	class Migration_180305_1709 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("8B63FFD0-2BD2-46BF-9326-62D10A92953B", guid => RenameBuSchlüssel(guid));
		}

		private MigrationItem RenameBuSchlüssel(Guid guid)
		{
			// The 'COLUMN' argument makes sp_rename treat the bracketed table-qualified name as a
			// column; the new name is given without the table prefix.
			string[] processSql = new string[] {
				@"
EXEC sp_RENAME 'GBKonto.[BUSchlüssel_ausgeben]', 'BU_Schlüssel_ausgeben', 'COLUMN';
				"
			};
			return new SQLMigrationItem(guid, "Umbenennen der Spalte BU_Schlüssel_ausgeben", processSql);
		}
	}
}
