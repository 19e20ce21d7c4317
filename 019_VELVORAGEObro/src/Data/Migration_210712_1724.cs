/*
 * Registers a second round of the user-settings steps for eight further list tables, with the same
 * preparation, export and reset pattern built on one shared name array.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_210712_1724 : IMigration
    {
        private string[] tabellenNamen = new string[]
        {
            "Adressliste",
            "Auftragsliste",
            "Begründung",
            "Druckliste",
            "Lohndaten",
            "Reiseart",
            "Schriftverkehr",
            "Überstunden",
        };
        /// <summary>
        /// Shared key for the preparation step, also registered by Migration_210203_1611.
        /// </summary>
        public static string AskGuid { get; private set; } = "F2DC1275-EAE3-456B-9BFC-043869979E1C";

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            // Indexer assignment rather than Add, because this key may already hold the factory
            // from Migration_210203_1611; the last assignment decides which factory the key runs.
            dictionary[AskGuid] = AskForMigration;
            dictionary.Add("F6B9815F-EF06-480E-B886-349D7DDCD377", LogBenutzereinstellungen);
            dictionary.Add("A7896E44-025C-457B-97A6-19D925F05E68", RemoveBenutzereinstellungen);
        }

        private MigrationItem AskForMigration(Guid guid)
        {
            // The list is static, so the names from each preparation call build up in one list.
            AskForMigrationBenutzereinstellungenMigrationItem.TabellenNamen.AddRange(tabellenNamen);

            return new AskForMigrationBenutzereinstellungenMigrationItem(guid);
        }

        private MigrationItem LogBenutzereinstellungen(Guid guid)
        {
            return new LogBenutzereinstellungenMigrationItem(guid, "Export Basislisteneinstellungen", tabellenNamen);
        }

        private MigrationItem RemoveBenutzereinstellungen(Guid guid)
        {
            return new RemoveBenutzereinstellungenMigrationItem(guid, "Benutzereinstellungen für neue Listen zurücksetzen.", tabellenNamen);
        }
    }
}
