/*
 * Registers one SQL migration that widens both value columns of GBAdresseKommunikation to
 * varchar(max).
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
	public class Migration_180509_1800 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("F62B253E-054D-46E3-9D12-95CB74804A1D", guid => SetAdresseKommunikationsWertToMaxLength(guid));
		}

		private MigrationItem SetAdresseKommunikationsWertToMaxLength(Guid guid)
		{
			// Each statement alters one column in the same way, so Wert and _Wert keep the same
			// type, and varchar(max) lifts the fixed length limit on both.
			string[] processSql = new string[] {
				"ALTER TABLE [GBAdresseKommunikation] ALTER COLUMN [Wert] varchar(max)",
				"ALTER TABLE [GBAdresseKommunikation] ALTER COLUMN [_Wert] varchar(max)"
			};

			return new SQLMigrationItem(guid, "Wert-Spalten der Kommunikationstabelle erhalten die maximale Feldlänge.", processSql);
		}
	}
}
