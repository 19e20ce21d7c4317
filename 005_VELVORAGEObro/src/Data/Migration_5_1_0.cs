/*
 * Registers two column additions for accounting data. One adds Kostenstelle and Sachkonto to
 * GBReiseart. The other adds the Datev_Automatikkonto flag to GBKonto. The flag is later replaced
 * by a renamed, inverted column in Migration_5_1_0_0_2.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_5_1_0 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("5F2C3A5F-C240-4758-98B9-FA3DD3670EF3", AddKostenstelleUndSachkonto);
            dictionary.Add("CB7C1477-08E3-4362-8B89-B26D4A234E83", AddDatevAutoKontoColumn);
        }

        /// <summary>
        /// The NOT NULL DEFAULT 0 clause creates a default constraint and sets 0 for existing
        /// accounts. RenameAutoKontoToBuSchlüssel later has to drop that constraint before it can
        /// drop the column.
        /// </summary>
        private MigrationItem AddDatevAutoKontoColumn(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Spalte Datev_Automatikkonto hinzufügen.",
                new[]
                {
                    @"
ALTER TABLE dbo.GBKonto
ADD [Datev_Automatikkonto] BIT NOT NULL DEFAULT 0;
"
                },
                null,
                null);
        }

        /// <summary>
        /// Both columns are added in one ALTER statement and stay NULL for existing Reiseart rows.
        /// </summary>
        private MigrationItem AddKostenstelleUndSachkonto(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Spalten Kostenstelle und Sachkonto werden zu Reiseart hinzugefügt.",
                new[]
                {
                    @"
ALTER TABLE dbo.GBReiseart
ADD Kostenstelle varchar(20) NULL,
Sachkonto varchar(20) NULL;
"
                },
                null,
                null);
        }
    }
}
