/*
 * Registers four migrations. Two add nullable columns to GBTermin and GBTagezeile by SQL, one
 * builds a MakMigrationItem, and one copies a statistics file from the application's Demo folder
 * into its Statistik folder through a DefaultMigrationItem callback.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;
using System.IO;

namespace VELVORA.GEObüro.Data
{
	class Migration_180319_1328 : IMigration
	{
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("66CE6311-43CB-42C6-9E29-7F1E3D34A2DC", guid => AddPausenSpalte(guid));

			dictionary.Add("6A02B5D9-3BBB-4348-846A-A9D25503FF99", guid => new MakMigrationItem(guid, MakMigrationItem.MakFile.RECHRTF, true));

			dictionary.Add("474EF5DD-C380-45A2-9B45-5F24EF48E814", guid => CopyStatistikFromDemo(guid, "'Adressen anonymisieren - Nachweis'-Statistik kopieren.", "Adressen anonymisieren - Nachweis.sql"));

			dictionary.Add("FB8C3465-5713-4964-888A-014DDA786EDF", guid => AddAdresseToTerminSpalte(guid));
		}

		private MigrationItem AddAdresseToTerminSpalte(Guid guid)
		{
			// The new #Adresse column is nullable and its foreign key to GBAdresse gets a
			// server-generated name.
			string[] processSql = new string[] {
				@"
ALTER TABLE GBTermin
ADD #Adresse int foreign key references GBAdresse (ID);
				"
			};
			return new SQLMigrationItem(guid, "Adressspalte GBTermin hinzufügen", processSql);
		}

		private MigrationItem AddPausenSpalte(Guid guid)
		{
			string[] processSql = new string[] {
				@"
ALTER TABLE GBTagezeile
ADD Pause real;
				"
			};
			return new SQLMigrationItem(guid, "Pausenspalte hinzufügen", processSql);
		}

		private MigrationItem CopyStatistikFromDemo(Guid guid, string migrationTitle, string fileName)
		{
			return new DefaultMigrationItem(guid, migrationTitle, item =>
			{
				// Both paths sit under the application base directory; File.Copy overwrites an
				// existing target and throws if the source file or the target folder is missing.
				string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Demo\Statistik", fileName);
				string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Statistik", fileName);
				File.Copy(source, target, true);
			});
		}
	}
}
