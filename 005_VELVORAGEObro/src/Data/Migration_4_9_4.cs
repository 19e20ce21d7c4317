/*
 * Registers two schema steps, each under a fixed GUID key with a factory that builds the step from
 * its Guid. The first resets the stored user setting 'Combobox-Tabellen'. The second adds a
 * nullable WMSName column to GBAuftrag, so existing rows keep NULL.
 */
using System;
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro.Data
{
    public class Migration_4_9_4 : IMigration
    {
        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            // The factory passes the Guid through unchanged, together with the step's description
            // and the name of the setting group to reset.
            dictionary.Add("BA01467D-8784-44E1-9448-B60DE566BF7E", (guid) =>
            {
                return new BenutzereinstellungenZurücksetzenMigrationItem(
                    guid, "Benutzereinstellungen 'Combobox-Tabellen' zurücksetzen", "Combobox-Tabellen");
            });

            dictionary.Add("455B6098-96C7-4265-BA98-6FAF220DA89D", AddWmsNameToAuftrag);
        }

        /// <summary>
        /// Because the column is NULL-able without a default, ALTER TABLE needs no values for
        /// existing rows.
        /// </summary>
        private MigrationItem AddWmsNameToAuftrag(Guid guid)
        {
            return new OleDb.SQLMigrationItem(
                guid,
                "Anlegen der WMSName-Spalte in der Auftrag-Tabelle.",
                new[]
                {
                    @"
ALTER TABLE dbo.GBAuftrag
ADD [WMSName] varchar(80) NULL;
"
                },
                null,
                null);
        }
    }
}
