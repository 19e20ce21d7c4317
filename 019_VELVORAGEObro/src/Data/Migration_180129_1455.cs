/*
 * Registers one migration that adds a single GBTerminart row through a plain SQL statement.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	class Migration_180129_1455 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("816A1272-2BFD-47D3-A327-67AF992108FF", guid => CleanAbschnittLagerorte(guid));
		}

		private MigrationItem CleanAbschnittLagerorte(Guid guid)
		{
			// Inserts Kurzname 'XXDF', name 'XXAbgleich Sollstunden', #Terminarttyp 6 and
			// #Tätigkeitsart 5.
			string[] processSql = new string[] {
				@"
Insert into GBTerminart([Kurzname], [Name], [#Terminarttyp],[#Tätigkeitsart])
  Values ('XXDF','XXAbgleich Sollstunden',6,5)
"};
			return new SQLMigrationItem(guid, "Terminart für 'Abgleich Stollstunden' anlegen.", processSql);
		}

	}
}
