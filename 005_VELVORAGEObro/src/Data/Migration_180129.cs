/*
 * Registers one migration whose SQLMigrationItem inserts a single GBTerminart row with a fixed
 * Kurzname, Name and the type values 6 and 5. The method name and the description both stand as
 * written; the statement is the only thing the item carries.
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
	internal class Migration_180129 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("816A1272-2BFD-47D3-A327-67AF992108FF", new Func<Guid, MigrationItem>(CleanAbschnittLagerorte));
		}

		#endregion

		private MigrationItem CleanAbschnittLagerorte(Guid guid)
		{
			return new SQLMigrationItem(guid,
			                            "Terminart für 'Abgleich Stollstunden' anlegen.",
			                            new string[] {
			                            	"\r\nInsert into GBTerminart([Kurzname], [Name], [#Terminarttyp],[#Tätigkeitsart])\r\n  Values ('XXDF','XXAbgleich Sollstunden',6,5)\r\n"
			                            },
			                            null,
			                            null);
		}
	}
}
