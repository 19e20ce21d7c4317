/*
 * Migration step that imports current bank codes and BICs from Demo\Daten\BLZ.txt below the
 * application base directory through BlzImport.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.IO;
using System;
using System.IO;

namespace VELVORA.GEObüro.Data
{
	public class ImportBlzItem : MigrationItem
	{
		public ImportBlzItem(Guid guid) : base(guid, "Importieren der aktuellen Bankleitzahlen und BIC.")
		{
		}

		protected override void ProcessMigration()
		{
			BlzImport import = new BlzImport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Demo\\Daten\\BLZ.txt"));
			import.Process();
		}
	}
}
