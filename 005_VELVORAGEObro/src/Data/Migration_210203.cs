/*
 * Registers five migration steps under fixed GUID-string keys in an ordered dictionary. Three
 * steps prepare, export and reset per-user list settings for a fixed set of base tables, and one
 * adds a start-page column to GBBenutzer. The export and reset steps both receive tabellenNamen.
 * AskForMigration also feeds the same names into a static list that Migration_210712 appends to as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data {
	class Migration_210203 : IMigration {
		/// <summary>
		/// Names of the base tables whose list settings are exported and then reset; the same array
		/// goes to both steps.
		/// </summary>
		private readonly string[] tabellenNamen = new[] {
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
			"Vorgangsart"
		};
		
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary) {
			dictionary.Add("8952DE3D-7E82-4D31-947B-8B111966F81C", AskForMigration);
			// Migration_210712 also writes a factory under this key.
			dictionary.Add(Migration_210712.AskGuid, AskForMigration);
			dictionary.Add("A6B8FF59-F495-4441-A541-777561CE3D20", LogBenutzereinstellungen);
			dictionary.Add("C351E78D-0E41-47DD-92ED-D4C6623EC4E4", RemoveBenutzereinstellungen);
			dictionary.Add("8B6941F4-7978-4F05-BAF0-46079BD97B5B", AddStartPageInGBBenutzer);
		}

		private MigrationItem AddStartPageInGBBenutzer(Guid guid) {
			string[] s = {
				@"
ALTER TABLE GBBenutzer
ADD _StartpageGuid uniqueidentifier;
"
			};
			return new GEObüro.Data.OleDb.SQLMigrationItem(guid, "Spalte Startpage in GBBEnutzer einfügen.", s, null, null);
		}

		private MigrationItem AskForMigration(Guid guid) {
			// The names are appended only when the factory runs, not when it is registered. They
			// join whatever Migration_210712 appends to the same static list, and the returned
			// item itself performs no action.
			AskForMigrationBenutzereinstellungenMigrationItem.TabellenNamen.AddRange(tabellenNamen);
			return new DefaultMigrationItem(guid, "Vorbereitung Benutzereinstellungsmigration", i => { });
		}

		private MigrationItem LogBenutzereinstellungen(Guid guid) {
			return new LogBenutzereinstellungenMigrationItem(guid, "Export Basislisteneinstellungen", tabellenNamen);
		}

		private MigrationItem RemoveBenutzereinstellungen(Guid guid) {
			return new RemoveBenutzereinstellungenMigrationItem(guid,
				"Benutzereinstellungen für neue Listen zurücksetzen.", tabellenNamen);
		}

	}
}
