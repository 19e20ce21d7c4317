/*
 * Registers one migration that renames the GBKonto column BUSchlüssel_ausgeben to
 * BU_Schlüssel_ausgeben via sp_rename, keeping the column's data.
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
	internal class Migration_180305 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("8B63FFD0-2BD2-46BF-9326-62D10A92953B", new Func<Guid, MigrationItem>(RenameBuSchlüssel));
		}

		#endregion

		private MigrationItem RenameBuSchlüssel(Guid guid)
		{
			// The 'COLUMN' argument makes sp_rename treat the first name as a table.column pair;
			// the new name is given without the table prefix.
			return new SQLMigrationItem(
				guid,
				"Umbenennen der Spalte BU_Schlüssel_ausgeben",
				new string[] {
					"\r\nEXEC sp_RENAME 'GBKonto.[BUSchlüssel_ausgeben]', 'BU_Schlüssel_ausgeben', 'COLUMN';\r\n\t\t\t\t"
				},
				null,
				null);
		}
	}
}
