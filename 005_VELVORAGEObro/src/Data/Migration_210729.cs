/*
 * Registers one step that converts the stored AbgabeartAusgeben setting through MigrateValue, and
 * defines a step that creates a date index on GBVorgang.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data {
	class Migration_210729 : IMigration {
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("0CC91B49-4A10-4FF7-A01A-BD7527FA7072", o => new GEObüroEinstellungenElementMigrationsItem(o, "AbgabeartAusgeben", MigrateValue));
		}

		string MigrateValue(string value)
		{
			// The comparison ignores case, so "True" becomes "Bezeichnung" while "false" or any
			// other text is returned unchanged; a null value throws from ToLower.
			return value.ToLower() == "true" ? "Bezeichnung" : value;
		}

		/// <summary>
		/// IndexProperty yields NULL while the index is absent, so the CREATE runs only once and
		/// rerunning the step leaves things unchanged.
		/// </summary>
		MigrationItem CreateGBVorgangDatumIndex(Guid guid) {
			string[] cmds = {
				@"
If IndexProperty(Object_Id('GBVorgang'), 'GBVorgang_Datum_idx', 'IndexID') Is Null
BEGIN
	CREATE NONCLUSTERED INDEX GBVorgang_Datum_idx
	ON [dbo].[GBVorgang] ([Datum])
	INCLUDE ([ID],[#Vorgangsart]);
END
"
			};
			return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Index für Datum in GBVorgang erstellen.", cmds);
		}
	}
}
