/*
 * Registers one migration that widens the Wert and _Wert columns of GBAdresseKommunikation to
 * varchar(max), so stored communication values are no longer limited by a fixed length.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration für Version 2018.8.8
	/// </summary>
	public class Migration_180509 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("F62B253E-054D-46E3-9D12-95CB74804A1D", new Func<Guid, MigrationItem>(SetAdresseKommunikationsWertToMaxLength));
		}

		#endregion

		/// <summary>
		/// Both columns get the same type, and widening to max cannot truncate any existing value.
		/// </summary>
		private MigrationItem SetAdresseKommunikationsWertToMaxLength(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Wert-Spalten der Kommunikationstabelle erhalten die maximale Feldlänge.",
				new string[] {
					"ALTER TABLE [GBAdresseKommunikation] ALTER COLUMN [Wert] varchar(max)",
					"ALTER TABLE [GBAdresseKommunikation] ALTER COLUMN [_Wert] varchar(max)"
				},
				null,
				null);
		}
	}
}
