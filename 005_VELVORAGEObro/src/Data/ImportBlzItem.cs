/*
 * Migration step that imports bank codes and BICs from Demo\Daten\BLZ.txt below the application's
 * base directory by running BlzImport on that file.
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
            var importer = new BlzImport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Demo\\Daten\\BLZ.txt"));
            importer.Process();
        }
    }
}
