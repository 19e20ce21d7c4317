/*
 * Registers three steps that prepare, export and reset per-user settings for eight more lists,
 * using the same item types as Migration_210203. Its prepare step is stored under the fixed
 * AskGuid key, which Migration_210203 also registers.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data {
	class Migration_210712 : IMigration {
		private string[] tabellenNamen = new[] {
			"Adressliste",
			"Auftragsliste",
			"Begründung",
			"Druckliste",
			"Lohndaten",
			"Reiseart",
			"Schriftverkehr",
			"Überstunden"
		};

		//Die AskGuid darf durch spätere Änderungen nicht geändert werden. 
		//Ansonsten wird die für die Migration hinterlegte Einstellung Guid verändert und löst für den Nutzer Irritationen aus
		public static string AskGuid { get; private set; } = "F2DC1275-EAE3-456B-9BFC-043869979E1C";
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary) {
			// Assigned through the indexer instead of Add because Migration_210203 also uses this
			// key.
			dictionary[AskGuid] = AskForMigration;
			dictionary.Add("F6B9815F-EF06-480E-B886-349D7DDCD377", LogBenutzereinstellungen);
			dictionary.Add("A7896E44-025C-457B-97A6-19D925F05E68", RemoveBenutzereinstellungen);
		}

		private MigrationItem AskForMigration(Guid guid) {
			// Appends on every call, so these names add to, rather than replace, the names
			// Migration_210203 put into the same static list.
			AskForMigrationBenutzereinstellungenMigrationItem.TabellenNamen.AddRange(tabellenNamen);
			return new AskForMigrationBenutzereinstellungenMigrationItem(guid);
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
