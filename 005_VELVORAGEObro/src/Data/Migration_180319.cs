/*
 * Registers four migrations: a Pause column on GBTagezeile, a MakMigrationItem for
 * MakFile.RECHRTF, a copy of a statistics SQL file from the Demo folder, and a nullable #Adresse
 * foreign key on GBTermin. Two of the factories are lambdas rather than method groups, so they can
 * pass arguments besides the Guid.
 */
using System;
using System.IO;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Migration für Version 2018.8.3
	/// </summary>
	internal class Migration_180319 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("66CE6311-43CB-42C6-9E29-7F1E3D34A2DC", new Func<Guid, MigrationItem>(AddPausenSpalte));
			dictionary.Add("6A02B5D9-3BBB-4348-846A-A9D25503FF99", guid => new MakMigrationItem(guid, MakMigrationItem.MakFile.RECHRTF));
			dictionary.Add("474EF5DD-C380-45A2-9B45-5F24EF48E814", guid => CopyStatistikFromDemo(guid, "'Adressen anonymisieren - Nachweis'-Statistik kopieren.", "Adressen anonymisieren - Nachweis.sql"));
			dictionary.Add("FB8C3465-5713-4964-888A-014DDA786EDF", new Func<Guid, MigrationItem>(AddAdresseToTerminSpalte));
		}

		#endregion

		private MigrationItem AddAdresseToTerminSpalte(Guid guid)
		{
			// The column is nullable, so existing appointments hold NULL and satisfy the foreign
			// key.
			return new SQLMigrationItem(
				guid,
				"Adressspalte GBTermin hinzufügen",
				new string[] {
					"\r\nALTER TABLE GBTermin\r\nADD #Adresse int foreign key references GBAdresse (ID);\r\n\t\t\t\t"
				},
				null,
				null);
		}

		private MigrationItem AddPausenSpalte(Guid guid)
		{
			return new SQLMigrationItem(
				guid,
				"Pausenspalte hinzufügen",
				new string[] {
					"\r\nALTER TABLE GBTagezeile\r\nADD Pause real;\r\n\t\t\t\t"
				},
				null,
				null);
		}

		/// <summary>
		/// The action copies fileName from Demo\Statistik under the application base directory into
		/// Statistik there, overwriting any existing target. File.Copy throws if the source file or
		/// the target folder is missing.
		/// </summary>
		private MigrationItem CopyStatistikFromDemo(Guid guid, string migrationTitle, string fileName)
		{
			return new DefaultMigrationItem(guid, migrationTitle, (item) => {
					string sourceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Demo\\Statistik", fileName);
					string targetFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Statistik", fileName);
					File.Copy(sourceFile, targetFile, true);
				});
		}
	}
}
