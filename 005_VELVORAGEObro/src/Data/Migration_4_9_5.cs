/*
 * Adds one step, keyed by its GUID, that extends GBGemarkungsGemeinde with a nullable Schlüssel
 * column of up to 8 characters. The method reference is stored as the factory, so the SQL item is
 * only built when the caller invokes it with the Guid.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Data
{
    public class Migration_4_9_5 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("96EEA427-1878-43F8-95EB-B6F396250680", AddGemeindeSchlüssel);
        }

        /// <summary>
        /// A NULL-able column with no default leaves every existing Gemeinde row at NULL until a
        /// value is written.
        /// </summary>
        private MigrationItem AddGemeindeSchlüssel(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Anlegen der Schlüssel-Spalte in der Gemeinde-Tabelle.",
                new[]
                {
                    @"
ALTER TABLE dbo.GBGemarkungsGemeinde
ADD [Schlüssel] varchar(8) NULL;
"
                },
                null,
                null);
        }
    }
}
