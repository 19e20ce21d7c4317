/*
 * Registers a chain of database schema and data migrations in an ordered dictionary. Each step is
 * keyed by a fixed GUID string and built on demand by a factory that receives that Guid. Most
 * steps hand arrays of SQL statements to SQLMigrationItem. One step instead runs C# code that
 * splits each appointment's resource list into rows of GBTerminressource. The registration order
 * carries dependencies: the OutlookID and ReminderInfo columns are added before the copy step
 * writes them, and the GBTermin source columns are dropped only after that copy.
 */
using System;
using System.Linq;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	internal class Migration_4_0_1 : IMigration
	{
		#region IMigration Members

		/// <summary>
		/// Keys are added in execution order; steps further down that read or drop columns rely on
		/// the steps registered before them.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("AB288337-9342-4847-B458-F53EC359F184", AddPunktToDokumenttyp);
			dictionary.Add("BD54DCAC-2EB7-4EF1-A368-9220A2ABA724", AddGrenzterminMitarbeiterSpalte);
			dictionary.Add("4C5ADE58-49CC-47E1-903A-AEC76273BFBE", KonvertiereEinstellungDokumentAblage);
			dictionary.Add("01028614-4821-483A-BEE2-71283933CD5A", AddVerstecktUndKonfliktVermeiden);
			dictionary.Add("79241D13-426F-48D2-AB1A-65FB3D9FC0D0", LöscheTerminartPriorität);
			dictionary.Add("072C13A8-821B-4405-BFD8-E3FB789CC54A", DeleteTerminResourceRows);
			dictionary.Add("9B940D05-2047-48FD-9E8E-3EBF4C72C31D", AddOutlookID);
			dictionary.Add("E8DCEC11-F1DB-4943-84BE-34B01DFD7440", AddRowsTerminressource);
			dictionary.Add("1E8815D4-D10F-41EC-8F58-4B7ACCFA47F5", DeleteResourceIDUndOutlookID);
			dictionary.Add("036EACC0-DCAA-46A1-89A9-977E83427820", ErstelleTätigkeitsartSpalte);
			dictionary.Add("38B4EE5B-C739-4402-8A24-293545DBE75D", ErteileAufrufenRechtFürUpdateSuche);
			dictionary.Add("FB901109-C458-466F-AC93-F38E0F4EB140", TruppSpalteZuTerminenHinzufügen);
			dictionary.Add("4535046A-8EF2-47F4-BA3F-5DFEA17A27C3", SortierenSpalteZuRessourcen);
		}

		/// <summary>
		/// Ändert den String der als Einstellungs-XML-TextFeld wegen 2005/2008-Kompatibilität
		/// als DokumenteInDatenbank Ja2008 bzw Ja aufwies in DokumenteInDatenbank true bzw false
		/// </summary>
		private MigrationItem KonvertiereEinstellungDokumentAblage(Guid guid)
		{
			// The subquery reads the same single GBEinstellungen row, and the cast to varchar(max)
			// lets REPLACE work on the stored value. Whole tags are matched, so the first REPLACE
			// for 'Ja' cannot touch '<DokumenteInDatenbank>Ja2008</DokumenteInDatenbank>'; that
			// tag survives it and becomes 'true' in the second REPLACE.
			const string sql = @"
UPDATE GBParameter
SET Wert = (
select 
REPLACE(
REPLACE(
REPLACE(cast(Wert as varchar(max))
,'<DokumenteInDatenbank>Ja</DokumenteInDatenbank>','<DokumenteInDatenbank>true</DokumenteInDatenbank>') 
,'<DokumenteInDatenbank>Ja2008</DokumenteInDatenbank>','<DokumenteInDatenbank>true</DokumenteInDatenbank>')
,'<DokumenteInDatenbank>Nein</DokumenteInDatenbank>','<DokumenteInDatenbank>false</DokumenteInDatenbank>')
from gbparameter where name = 'GBEinstellungen')
WHERE name = 'GBEinstellungen'";
			return new SQLMigrationItem(guid, "GEObüro-Einstellungen korrigieren.", new[] { sql }, null, null);
		}

		private MigrationItem AddPunktToDokumenttyp(Guid guid)
		{
			// There is no WHERE clause, so every row is prefixed; for example 'pdf' becomes
			// '.pdf'. A NULL Dokumenttyp stays NULL under default null concatenation.
			const string sql = @"update GBDokument set Dokumenttyp='.' + Dokumenttyp;";
			return new SQLMigrationItem(guid, "Dokumenttyp für Volltextsuche anpassen.", new[] { sql }, null, null);
		}
		private MigrationItem AddGrenzterminMitarbeiterSpalte(Guid guid)
		{
			// The new column references GBMitarbeiter. The update fills it for existing orders
			// from #Mitarbeiter#verantwortlich, so it can only run once the ALTER has created the
			// column.
			const string sql1 = @"ALTER TABLE GBAuftrag ADD [#Mitarbeiter#VorOrtTermin] int foreign key references GBMitarbeiter (ID);";
			const string sql2 = @"UPDATE GBAuftrag SET #Mitarbeiter#VorOrtTermin=#Mitarbeiter#verantwortlich;";
			return new SQLMigrationItem(guid, "Hinzufügen einer neuen Spalte '#Mitarbeiter#VorOrtTermin' zur GBAuftrag Tabelle.", new[] { sql1 }, new[] { sql2 }, null);
		}

		private MigrationItem AddVerstecktUndKonfliktVermeiden(Guid guid)
		{
			// Each added column is NOT NULL with default 0, so existing rows get 0 during the
			// ALTER. The five inserts come after the ALTER that creates #Terminarttyp and embed
			// the enum values as integer literals.
			return new SQLMigrationItem(guid, "Hinzufügen der Spalten 'Versteckt','KeinKonflikt' und 'Terminarttyp' zur GBTerminart Tabelle.",
				new[]
				{
					"alter table gbterminart add [#Terminarttyp] int not null default 0;",
					"alter table gbterminart add [Versteckt] Bit not null DEFAULT 0;",
					"alter table gbterminart add [Kein_Konflikt] bit not null Default 0;",
					"insert into gbterminart (Kurzname,Name,#Terminarttyp) values ('XXEU','XXErholungsurlaub'," + (int) Terminart.TerminartTyp.Urlaub + ");",
					"insert into gbterminart (Kurzname,Name,#Terminarttyp) values ('XXSU','XXSonderurlaub'," + (int) Terminart.TerminartTyp.Sonderurlaub + ");",
					"insert into gbterminart (Kurzname, Name,#Terminarttyp) values ('XXKR','XXKrankheit'," + (int) Terminart.TerminartTyp.Krankheit + ");",
					"insert into gbterminart (Kurzname, Name,#Terminarttyp) values ('XXFT','XXFeiertag'," + (int) Terminart.TerminartTyp.Feiertag + ");",
					"insert into gbterminart (Kurzname, Name, #Terminarttyp) values ('XXGT','XXGeburtstag'," + (int) Terminart.TerminartTyp.Geburtstag + ");"
				}, null, null);
		}

		private MigrationItem DeleteTerminResourceRows(Guid guid)
		{
			// This runs before the copy step. That step inserts new rows with bestätigt = 0, but
			// only where no row for the same appointment and resource exists.
			const string sql = "Delete from gbterminressource where bestätigt =0";
			return new SQLMigrationItem(guid, "Löschen der unbestätigten Zeilen aus der Tabele GBTerminRessource", new[] { sql }, null, null);
		}
		private MigrationItem AddOutlookID(Guid guid)
		{
			// These are the columns that KonvertiereGBTerminRessource writes, which is why this
			// step is registered ahead of AddRowsTerminressource.
			return new SQLMigrationItem(guid, "Hinzufügen der Spalten OutlookID und ReminderInfo zur Tabelle GBTerminRessource",
				new[]
				{
					"Alter table gbterminressource add [OutlookID] nvarchar(256) ",
					"Alter table gbterminressource add [ReminderInfo] ntext"
				}, null, null);

		}
		private MigrationItem AddRowsTerminressource(Guid guid)
		{
			return new DefaultMigrationItem(guid, "Ressourcen-spezifische Felder konvertieren", item => KonvertiereGBTerminRessource());
		}

		/// <summary>
		/// Reads every GBTermin row and parses its RessourceIds, treating a NULL value as an empty
		/// string. For each resource ID it inserts one GBTerminressource row unless a row for that
		/// appointment and resource already exists.
		/// </summary>
		private void KonvertiereGBTerminRessource()
		{
			var sql = "";
			//hole alle Termine
			using (var adap = GBDB.Instance.CreateDataAdapter("select id,RessourceIds,OutlookId, ReminderInfo from GBTermin"))
			{
				var tbl = new System.Data.DataTable();
				adap.Fill(tbl);
				foreach (System.Data.DataRow dr in tbl.Rows)
				{
					var ressourceIDList =
						RessourceHelper.CreateRessourceIdList(dr.IsNull("RessourceIds") ? "" : (string)dr["RessourceIds"]).ToList();
					//setze es nur für 1er termine: nur für die ist die OUtlookID gültig
					bool setOutlkID = (ressourceIDList.Count == 1);
					foreach (var trID in ressourceIDList)
					{
						// A NULL or empty ReminderInfo is stored as DBNull rather than as an empty
						// string.
						object reminder = dr.IsNull("ReminderInfo") || string.IsNullOrEmpty(dr["ReminderInfo"].ToString()) ? (object)DBNull.Value
						               	: dr["ReminderInfo"].ToString();
						object outlook = setOutlkID ? (dr.IsNull("OutlookID") ? (object)DBNull.Value : dr["OutlookID"].ToString())
						              	: DBNull.Value;
						// Appointment and resource IDs are concatenated into the SQL text. Outlook
						// and reminder are bound through positional '?' OLE DB parameters, so the
						// two Parameters.Add calls must stay in the order in which the markers
						// appear.
						sql =
							"If not exists (select * from gbTerminressource where #Termin= " + dr["id"] + " and #Ressource = " +
							trID.ToString() + ") Insert into GBTerminressource (#Termin, #Ressource, bestätigt, outlookID, ReminderInfo) values (" +
							dr["id"] + ", " + trID.ToString() + ",0,? ,? )";
						using (var cmd = GBDB.Instance.CreateCommand(sql))
						{
							cmd.Parameters.Add("?", System.Data.OleDb.OleDbType.VarWChar).Value = outlook;
							cmd.Parameters.Add("?", System.Data.OleDb.OleDbType.LongVarWChar).Value = reminder;
							cmd.ExecuteScalar();
						}
					}
				}
			}
		}

		private MigrationItem DeleteResourceIDUndOutlookID(Guid guid)
		{
			// Drops the per-appointment columns that the copy step read. It is registered after
			// AddRowsTerminressource, so their values are already in GBTerminressource.
			return new SQLMigrationItem(guid, "Löschen der Resourcen-spezifischen informationen aus den Terminen",
				new[]
				{
					"Alter Table GBTermin drop column OutlookID; ",
					"Alter Table GBTermin drop column RessourceIDs",
					"Alter table GBTermin drop column ReminderInfo"
				}, null, null);
		}

		private MigrationItem LöscheTerminartPriorität(Guid guid)
		{
			const string sql = "alter table GBTerminart drop column Priorität";
			return new SQLMigrationItem(guid, "Entfernen der Spalte Priorität aus der Tabelle GBTerminart.", new[] { sql }, null, null);
		}
		private MigrationItem ErstelleTätigkeitsartSpalte(Guid guid)
		{
			// Adds a Tätigkeitsart reference, then folds the old Terminart types 1 to 3 into type
			// 6 and keeps the old number as the Tätigkeitsart. Example: a row with #terminarttyp 2
			// ends with #terminarttyp 6 and #Tätigkeitsart 2. Because 6 matches none of the WHERE
			// clauses, no row is changed twice.
			const string sql =
				"alter table gbterminart add #Tätigkeitsart int foreign key references gbtätigkeitsart(id)";
			const string sql2 =
				"update gbterminart set #terminarttyp = 6, #Tätigkeitsart = 1 where #terminarttyp = 1";
			const string sql3 =
				"update gbterminart set #terminarttyp = 6, #Tätigkeitsart = 2 where #terminarttyp = 2";
			const string sql4 =
				"update gbterminart set #terminarttyp = 6, #Tätigkeitsart = 3 where #terminarttyp = 3";
			return new SQLMigrationItem(guid, "Hinzufügen einer Tätigkeitsart-Spalte in GBTerminart.", new[] { sql, sql2, sql3, sql4 }, null, null);
		}

		private MigrationItem ErteileAufrufenRechtFürUpdateSuche(Guid guid)
		{
            return new UpdateZugriffsrechtMigrationItem(guid, "UpdateSuche") {Aufrufen = true};
		}

		private MigrationItem TruppSpalteZuTerminenHinzufügen(Guid guid)
		{
			// The update copies a Trupp ID onto each appointment whose farbe matches a Trupp's
			// farbe, so it must run before farbe is dropped. Appointments with no matching colour
			// keep a NULL #Trupp.
			const string sql1 =
				"alter table gbtermin add #Trupp int foreign key references GBTrupp(ID)";
			const string sql2 =
				"update gbtermin set #trupp = gbtrupp.id from gbtermin join GBTrupp on gbtrupp.farbe = gbtermin.farbe";
			const string sql3 =
				"alter table gbtermin drop column farbe";
			return new SQLMigrationItem(guid, "Truppspalte zu Terminen hinzufügen", new[] { sql1, sql2, sql3 }, null, null);
		}

		private MigrationItem SortierenSpalteZuRessourcen(Guid guid)
		{
			// The column is nullable and has no default, so existing resources get NULL.
			const string sql =
				"alter table gbressource add sortierung int";
			return new SQLMigrationItem(guid, "Sortierungsspalte zu Ressourcen hinzufügen", new[] { sql }, null, null);
		}

		#endregion
	}
}
