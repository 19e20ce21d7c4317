/*
 * Copies each user's saved reminder names from the Erinnerungen settings into a
 * GBBenutzereinstellungenDetails row. For every settings record, Migrate reads the names,
 * serializes them to XML and inserts them. A failure while writing sets a flag instead of
 * throwing, and ProcessMigration shows a single warning after the base run if any user failed.
 */
using System;
using System.Collections;
using System.Text;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Data
{
	public class ErinnerungenMigrationsItem : BenutzereinstellungenMigrationsItem
	{
		private bool userShouldCheckErinnerungsEinstellungen;

		public ErinnerungenMigrationsItem(Guid guid, string name)
			: base(guid, name, "Erinnerungen")
		{
		}

		protected override void ProcessMigration()
		{
			base.ProcessMigration();

			if (userShouldCheckErinnerungsEinstellungen)
			{
				CoreFactory.CreateUserCommunicator(null).Warning(
					"Erinnerungsmigration",
					"Bei der Migration der Benutzereinstellungen für die Erinnerungen kam es zu einem Fehler.\r\n" +
					"Alle Benutzer sollten ihre Erinnerungseinstellungen prüfen.");
			}
		}

		protected override void Migrate(int benutzerEinstellungenId, Hashtable hashtable)
		{
			var objektErinnerungen = hashtable["Erinnerungen.ObjektErinnerungen"] as object[];
			// Users without this key, or whose value is not an object array, are skipped.
			if (objektErinnerungen == null) return;

			var namen = GetNamen(objektErinnerungen);

			if (namen == null || namen.Length == 0) return;

			try
			{
				WriteNamen(benutzerEinstellungenId, namen);
			}
			catch (Exception)
			{
				// The error is swallowed so the remaining users are still migrated.
				userShouldCheckErinnerungsEinstellungen = true;
			}
		}

		// ersten String[] extrahieren
		private string[] GetNamen(object[] o)
		{
			// Accepts either a string array directly or a two-element array whose first item is
			// one. For example, {names, x} yields names, and any other shape yields null.
			string[] namen = o as string[];
			if (namen == null && o != null && o.Length == 2)
			{
				namen = o[0] as string[];
			}

			return namen;
		}

		private void WriteNamen(int benutzerEinstellungenId, string[] namen)
		{
			// The type stored with the row is the array's full type name, System.String[].
			var namenText = Serializer.ToXml(namen, false, Encoding.Unicode, Encoding.Unicode, null);

			var (insertSql, parameter) = GBBenutzereinstellungen.InsertIntoGBBenutzereinstellungenDetails(
				"4EEFC762-7791-48B7-8DDC-73E4033FD8AC",
				benutzerEinstellungenId,
				"Abfragen bei GBStart",
				"gridControl1",
				namen.GetType().FullName,
				namenText);

			GBDB.Instance.ExecuteNonQuery(insertSql, parameter);
		}
	}
}
