/*
 * Registers five GUID-keyed migration steps, each as a factory that turns the step's Guid into a
 * MigrationItem. Three of the steps are driven by tabellenNamen. The preparation step appends
 * these names to the static TabellenNamen list of
 * AskForMigrationBenutzereinstellungenMigrationItem and returns an item whose action does nothing.
 * The log and reset steps receive the same array. A fifth step adds a start-page column to
 * GBBenutzer.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Data
{
    internal class Migration_210203_1611 : IMigration
    {
        /// <summary>
        /// List names whose stored user settings are exported and then reset; the same array
        /// instance is passed to both item types below.
        /// </summary>
        private readonly string[] tabellenNamen = new string[]
        {
            "Abteilung",
            "Adresstyp",
            "Auslagenart",
            "BeginnEndeOrt",
            "Bemerkungsart",
            "Blz",
            "Computer",
            "DokumentBemerkung",
            "Erlösart",
            "Firma",
            "Funktion",
            "Instrument",
            "KfzEinsatz",
            "Konto",
            "Kostenstelle",
            "Kraftfahrzeug",
            "Log",
            "Mitarbeitergruppe",
            "Namenszusatz",
            "Nebenkostenart",
            "Nebenkostengruppe",
            "PkwKm",
            "Projekt",
            "StatistikKurzname",
            "Suche",
            "Tagebuch",
            "Tagegeldtarif",
            "Tätigkeitsart",
            "Terminart",
            "Titel",
            "Vorgangsart",
        };

        public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
        {
            dictionary.Add("8952DE3D-7E82-4D31-947B-8B111966F81C", AskForMigration);
            // Same key that Migration_210712_1724 fills by indexer assignment instead of Add with
            // its own preparation factory.
            dictionary.Add(Migration_210712_1724.AskGuid, AskForMigration);
            dictionary.Add("A6B8FF59-F495-4441-A541-777561CE3D20", LogBenutzereinstellungen);
            dictionary.Add("C351E78D-0E41-47DD-92ED-D4C6623EC4E4", RemoveBenutzereinstellungen);
            dictionary.Add("8B6941F4-7978-4F05-BAF0-46079BD97B5B", AddStartPageInGBBenutzer);
        }

        private MigrationItem AddStartPageInGBBenutzer(Guid guid)
        {
            return new SQLMigrationItem(guid, "Spalte Startpage in GBBEnutzer einfügen.", new string[]
            {
                @"
ALTER TABLE GBBenutzer
ADD _StartpageGuid uniqueidentifier;
"
            });
        }

        /// <summary>
        /// Runs for both keys registered with it, and every call appends the whole name array to
        /// the static list again, so repeated calls leave duplicate names.
        /// </summary>
        private MigrationItem AskForMigration(Guid guid)
        {
            AskForMigrationBenutzereinstellungenMigrationItem.TabellenNamen.AddRange(tabellenNamen);
            
            return new DefaultMigrationItem(guid, "Vorbereitung Benutzereinstellungsmigration", (i) => { });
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
