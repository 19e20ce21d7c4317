/*
 * Registers four migration steps in order: converting GBRechnungsdaten.Konfig to an XML column,
 * rewriting two automatic-fee flags inside that XML, changing GBTermin.geändert to datetime, and
 * adding one Flurstücksinfo entry. The flag rewrite uses the xml type's modify and value methods,
 * so it depends on the column conversion registered before it.
 */
using System;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	public class Migration_4_1_0 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("8CC0CB33-4C1E-4A8E-B9C6-C29429D24292", ÄndereRechnungsdatenKonfigColumnTypeToXML);
			dictionary.Add("4982EA91-413F-4D61-BC49-15EDECB7603F", ÄndereUnterlagenÜbernahmeAnsatzdaten);
			dictionary.Add("12441BE3-57B5-431A-91E7-92A715644332", GeändertDatumAufDateTime);
			dictionary.Add("90047273-D8AA-4F7F-B4EA-D879E7E3C715", BetroffenesFlurstück);
		}
		private MigrationItem ÄndereRechnungsdatenKonfigColumnTypeToXML(Guid guid)
		{
			return new TextToXmlMigrationItem(guid, "Ändere Datentyp der Spalte Konfig in Tabelle Rechnungsdaten", "GBRechnungsdaten", "Konfig");
		}

		/// <summary>
		/// Ändert das ÜbernahmegebührenAutomatik bzw Unterlagen-Automatik Tag:
		/// Dieser wird in den Ansätzen neu als 'Kostenordnung' statt 'true' hinterlegt.
		/// Dazu wird vorübergehend ein Tag UnterlagenAutomatik2 bzw ÜbernahmegebührenAutomatik2
		/// mit dem Wert Kostenordnung angefügt und danach wieder entfernt.
		/// </summary>
		private MigrationItem ÄndereUnterlagenÜbernahmeAnsatzdaten(Guid guid)
		{
			// Trace for one row holding <UnterlagenAutomatik>true</UnterlagenAutomatik>. First it
			// gets a sibling <UnterlagenAutomatik2>Kostenordnung</UnterlagenAutomatik2>. Next,
			// every UnterlagenAutomatik element is deleted in all non-null rows, whatever its
			// value. UnterlagenAutomatik is then re-added as Kostenordnung only where the
			// temporary tag exists, and finally the temporary tag is removed. A row that held
			// 'false' therefore ends with no UnterlagenAutomatik element. The inserts must come
			// before the deletes, or the 'true' information would be lost.
			const string sql = @"
UPDATE GBRechnungsdaten
set Konfig.modify('insert <ÜbernahmegebührenAutomatik2>Kostenordnung</ÜbernahmegebührenAutomatik2>
into (/AnsatzKonfigurationen)[1]')
where konfig is not null AND konfig.value('(/AnsatzKonfigurationen/ÜbernahmegebührenAutomatik)[1]','nvarchar(max)') like 'true';

UPDATE GBRechnungsdaten
set Konfig.modify('insert <UnterlagenAutomatik2>Kostenordnung</UnterlagenAutomatik2>
into (/AnsatzKonfigurationen)[1]')
where konfig is not null AND konfig.value('(/AnsatzKonfigurationen/UnterlagenAutomatik)[1]','nvarchar(max)') like 'true';

UPDATE GBRechnungsdaten
set Konfig.modify('delete /AnsatzKonfigurationen/UnterlagenAutomatik')
WHERE konfig is not null;

UPDATE GBRechnungsdaten
set Konfig.modify('delete /AnsatzKonfigurationen/ÜbernahmegebührenAutomatik')
WHERE konfig is not null;

UPDATE GBRechnungsdaten
set Konfig.modify('insert <UnterlagenAutomatik>Kostenordnung</UnterlagenAutomatik>
into (/AnsatzKonfigurationen)[1]')
where konfig is not null AND konfig.value('(/AnsatzKonfigurationen/UnterlagenAutomatik2)[1]','nvarchar(max)') like 'Kostenordnung';

UPDATE GBRechnungsdaten
set Konfig.modify('insert <ÜbernahmegebührenAutomatik>Kostenordnung</ÜbernahmegebührenAutomatik>
into (/AnsatzKonfigurationen)[1]')
where konfig is not null AND konfig.value('(/AnsatzKonfigurationen/ÜbernahmegebührenAutomatik2)[1]','nvarchar(max)') like 'Kostenordnung';

UPDATE GBRechnungsdaten
set Konfig.modify('delete /AnsatzKonfigurationen/UnterlagenAutomatik2')
WHERE konfig is not null;

UPDATE GBRechnungsdaten
set Konfig.modify('delete /AnsatzKonfigurationen/ÜbernahmegebührenAutomatik2')
WHERE konfig is not null;
";
			return new SQLMigrationItem(guid, "Ändern der Ansatzwerte für Übernahme-/Unterlageautomatik.", new[] { sql }, null, null);
		}
		private MigrationItem GeändertDatumAufDateTime(Guid guid)
		{
			// SQL Server converts the existing values during ALTER COLUMN; any value it cannot
			// convert makes the statement fail.
			const string sql =
				"alter table gbtermin alter column geändert datetime";

			return new SQLMigrationItem(guid, "Ändern des Datumsformats der geändert-Spalte für Termine", new[] { sql }, null, null);
		}
		private MigrationItem BetroffenesFlurstück(Guid guid)
		{
			// Inserts exactly one row; columns other than Kurzname and Name take their defaults.
			const string sql =
				"insert into gbflurstücksinfo (Kurzname, Name) values ('BTF','betroffenes Flurstück')";
			return new SQLMigrationItem(guid, "Hinzufügen von 'betroffenes Flurstück' zu Flurstücksinfo", new[] { sql }, null, null);
		}

		#endregion
	}
}
