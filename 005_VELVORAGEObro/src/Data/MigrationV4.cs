/*
 * Registers seven schema and data migrations, each keyed by a fixed GUID string, into an ordered
 * dictionary of factories that build a MigrationItem for a Guid. Most factories return a
 * SQLMigrationItem holding a description and an array of SQL statements. Two return the nested
 * MigrationItem subclasses, whose ProcessMigration works on the database directly through
 * GBDB.Instance. Later steps build on earlier ones: Convert170 renames the column Convert162 adds,
 * and Convert171 renames and re-keys the column Convert163 adds, and the entries are added in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;

using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms;
using System.Runtime.Remoting.Lifetime;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Version 1.6.2
	/// </summary>
	internal class MigrationV4 : IMigration
	{
		#region IMigration Members

		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("E6761108-F61E-4469-84B6-6118CCF43612", new Func<Guid, MigrationItem>(Convert162));
			dictionary.Add("9A195E86-497A-4D42-A3BC-1FD6BAB65B31", new Func<Guid, MigrationItem>(Convert163));
			dictionary.Add("0EE215E8-7603-4DC0-BBEB-55C93A690B9B", new Func<Guid, MigrationItem>(Convert170));
			dictionary.Add("51A5011D-BD0A-4A88-9633-05B819F39FAB", new Func<Guid, MigrationItem>(Convert171));
			dictionary.Add("14D78BFC-F5A8-4D06-8200-2EA677A8E34C", new Func<Guid, MigrationItem>(Convert172));
			dictionary.Add("71952488-C50F-492C-A22A-D39EBC116C56", new Func<Guid, MigrationItem>(Convert173));
			dictionary.Add("A93147DE-7D3B-4F7C-9674-C47F50C15141", new Func<Guid, MigrationItem>(Convert174));
		}

		#endregion

		private MigrationItem Convert162(Guid guid)
		{
			// Adds the Vorlage column that Convert170 later renames to Planung, adds a Geplant
			// date, makes datum nullable and turns empty Bemerkung texts into NULL.
			string[] sqlString = new string[]
			                     	{
			                     		"ALTER TABLE GBAuftragsart ADD Vorlage TEXT NULL;", 
			                     		"ALTER TABLE GBVorgang ADD Geplant smalldatetime;",
			                     		"ALTER TABLE GBVorgang ALTER COLUMN datum smalldatetime NULL;",
			                     		"update GBVorgang set Bemerkung=null where Bemerkung like '';"
			                     	};

			return new SQLMigrationItem(guid,
			                            "U.a. Reparatur von leeren Bemerkungen in Vorgängen.",
			                            sqlString,
			                            null, null);
		}

		private MigrationItem Convert163(Guid guid)
		{
			// Adds the integer column that Convert171 later renames and ties to GBFlurstücksinfo
			// by a foreign key.
			string[] sqlString = new string[] { "ALTER TABLE GBAuftragGemarkung ADD Flurstückinfo INTEGER" };

			return new SQLMigrationItem(
				guid,
				"Flurstücksinfo Spalte der Tabelle GBAuftragGemarkung hinzugefügt.",
				sqlString,
				null, null);
		}

		private MigrationItem Convert170(Guid guid)
		{
			// sp_rename with a 'table.column' name renames the column in place and keeps its data.
			string[] sqlArray = new string[] { "exec sp_rename 'GBAuftragsart.Vorlage','Planung'" };

			return new SQLMigrationItem(guid,
			                            "Spaltenname Vorlage in GBAuftragsart nach Planung umbenannt.",
			                            sqlArray, null,
			                            null);
		}

		private MigrationItem Convert171(Guid guid)
		{
			// The identity starts at 1, so AF, NF and BF get IDs 1, 2 and 3. Shifting the old
			// values up by one maps 0 to AF, 1 to NF and 2 to BF. An old value above 2 would point
			// at a missing ID and make the foreign key statement fail, so existing data must lie
			// in 0..2; NULLs stay NULL.
			string[] sqlArray = new string[] {
			                                 	"Create Table dbo.GBFlurstücksinfo(\r\n" +
				                                 "\tID INTEGER IDENTITY(1,1) Primary KEY,\r\n" +
				                                 "\tKurzname varchar(4) unique not null,\r\n" +
				                                 "\tName varchar(64) unique not null);",
			                                 	"INSERT INTO GBFlurstücksinfo values ('AF','altes Flurstück');",
			                                 	"INSERT INTO GBFlurstücksinfo values ('NF','neues Flurstück');",
			                                 	"INSERT INTO GBFlurstücksinfo values ('BF','beauftragtes Flurstück');",
			                                 	"exec sp_rename 'GBAuftragGemarkung.Flurstückinfo','#Flurstücksinfo';",
			                                 	"Update GBAuftragGemarkung set #Flurstücksinfo = #Flurstücksinfo+1 where #Flurstücksinfo is not null;",
			                                 	"ALTER TABLE GBAuftragGemarkung add FOREIGN KEY(#Flurstücksinfo) REFERENCES GBFlurstücksinfo(ID);"
			                                 };

			return new SQLMigrationItem(guid, "Flurstücksinfo Tabelle erstellt.", sqlArray, null, null);
		}

		private MigrationItem Convert172(Guid guid)
		{
			return new Convert172MigrationItem(guid);
		}

		private MigrationItem Convert173(Guid guid)
		{
			// A DEFAULT on a new nullable column leaves existing rows NULL, which is why both
			// updates set the flag explicitly: 1 for ID 257 and 0 for every other row.
			string[] sqlArray = new string[] {
			                                 	"ALTER TABLE GBVorgangsart ADD VorOrtTermin BIT DEFAULT 0;",
			                                 	"UPDATE GBVorgangsart SET VorOrtTermin = 1 WHERE ID = 257;",
			                                 	"UPDATE GBVorgangsart SET VorOrtTermin = 0 WHERE ID <> 257;"
			                                 };

			return new SQLMigrationItem(guid,
			                            "Anpassung Vorgangsart an VorOrtTermin",
			                            sqlArray, null, null);
		}

		private MigrationItem Convert174(Guid guid)
		{
			return new Convert174MigrationItem(guid);
		}

		public class Convert172MigrationItem : MigrationItem
		{
			public Convert172MigrationItem(Guid guid) : base(guid, "Korrigieren der Rechtegruppen für Vorgang und Vorgangsetzen.") { }

			/// <summary>
			/// Rewrites every stored rights configuration so that the Neu value of its Vorgang
			/// entry equals that of its Vorgangsetzen entry.
			/// </summary>
			protected override void ProcessMigration()
			{
				using (DataTable table = new DataTable()) {
					// The command builder derives the UPDATE from this select.
					// CompareAllSearchableValues makes each update's WHERE clause compare all
					// searchable original values, and SetAllValues = false writes only the columns
					// that changed.
					using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter("select ID,Konfig from GBRechtegruppe", d =>
						{
							OleDbCommandBuilder builder = new OleDbCommandBuilder(d);
							builder.ConflictOption = ConflictOption.CompareAllSearchableValues;
							builder.SetAllValues = false;
						})) {
						adapter.Fill(table);

						RechtekonfigurationsFactory factory = new RechtekonfigurationsFactory(
							() => GBForm.GEObüroParameter, GBDB.Instance, CoreFactory.CreateUserCommunicatorLazy());

						// Each Konfig text is deserialized and scanned; when a class name occurs
						// more than once, the last matching entry wins.
						foreach (DataRow row in table.Rows) {
							Rechtekonfiguration konfig = factory.CreateDeserializedRechtekonfiguration(row["Konfig"].ToString());
							GBZugriffsrecht vorgangsetzen = null;
							GBZugriffsrecht vorgang = null;

							foreach (GBZugriffsrecht zugriffsrecht in konfig.Zugriffsrechte) {
								if (zugriffsrecht.ClassName == "Vorgangsetzen")
									vorgangsetzen = zugriffsrecht;

								if (zugriffsrecht.ClassName == "Vorgang")
									vorgang = zugriffsrecht;
							}

							// Rows lacking either entry are left unmodified, so adapter.Update
							// sends no statement for them.
							if (vorgangsetzen != null && vorgang != null) {
								vorgang.Neu = vorgangsetzen.Neu;
								row["Konfig"] = factory.CreateRechtekonfigString(konfig);
							}
						}

						adapter.Update(table);
					}
				}
			}
		}

		public class Convert174MigrationItem : MigrationItem
		{
			public Convert174MigrationItem(Guid guid) : base(guid, "Korrigieren der Kontos für Lieferanten Ä/Ü/Ö und des Kontentyps für Diverse Ä/Ü/Ö.") { }

			protected override void ProcessMigration()
			{
				// The whole migration runs only when no account number above 70000 exists; a
				// scalar that is not an int also skips it.
				Object anzahlWerte =
					GBDB.Instance
						.CreateCommand("select count(ID) from GBKonto where Kontonummer > 70000")
						.ExecuteScalar();

				if (anzahlWerte is int && (int) anzahlWerte == 0) {
					// The loop inserts 26 supplier accounts, raising the number by 100 and the
					// letter by one ASCII code each pass: 70100 gets LA, 70200 gets LB, up to
					// 72600 with LZ. Kontonummer_alt repeats the number, and the three umlaut
					// accounts follow at 72700, 72800 and 72900.
					string query = @"
DECLARE @buchstabe char(4);
DECLARE @asciiStelle int;
DECLARE @nummer int;
SET @buchstabe = 'A'; 
SET @nummer = '70100';
while @nummer < '72700' 
BEGIN
SET @asciiStelle = Ascii(@buchstabe);
insert GBKonto (Kontonummer,Kurzname,Name,Kontonummer_alt) VALUES (@nummer,'L'+@buchstabe,'Lieferanten ' + @buchstabe,@nummer);
Set @nummer = @nummer + 100 Set @buchstabe = CHAR(@asciiStelle + 1);
END
insert GBKonto (Kontonummer,Kurzname,Name,Kontonummer_alt) VALUES ('72700','LÄ','Lieferanten Ä','72700');
insert GBKonto (Kontonummer,Kurzname,Name,Kontonummer_alt) VALUES ('72800','LÖ','Lieferanten Ö','72800');
insert GBKonto (Kontonummer,Kurzname,Name,Kontonummer_alt) VALUES ('72900','LÜ','Lieferanten Ü','72900');";

					string sql = string.Format(query, 5);

					GBDB.Instance.CreateCommand(sql).ExecuteNonQuery();

					// Counts GBKonto columns named #Kontotyp; the second update runs only when
					// exactly one such column exists.
					query = @"SELECT count(TABLE_CATALOG) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'GBKonto' AND COLUMN_NAME = '#Kontotyp'";

					int anzahlKolumnen = Convert.ToInt32(
						GBDB.Instance
							.CreateCommand(query)
							.ExecuteScalar());

					if (Object.Equals(1, anzahlKolumnen)) {
						// Walks the same numbering as the insert loop, from 70100 with A until the
						// letter passes Z. It sets #kontotyp to 8 only on rows whose Kurzname is
						// the bare letter and whose Name is 'Diverse ' plus that letter; the
						// umlaut rows at 72700 to 72900 are updated separately.
						query = @"
	DECLARE @buchstabe char(4);
	DECLARE @asciiStelle int;
	DECLARE @nummer int;
	SET @buchstabe = 'A'; 
	SET @nummer = '70100'; 
	while Ascii(@buchstabe) < Ascii('A')+26 
	BEGIN 
		SET @asciiStelle = Ascii(@buchstabe);
		update GBKonto 
		set	#kontotyp = 8
		where kontonummer = @nummer and Kurzname = @buchstabe and Name = 'Diverse ' + @buchstabe;
		Set @nummer = @nummer + 100;
		Set @buchstabe = CHAR(@asciiStelle + 1);
	END 
	UPDATE GBKonto set #kontotyp = 8 where kontonummer = 72700 and Kurzname = 'Ä' and Name = 'Diverse Ä';
	UPDATE GBKonto set #kontotyp = 8 where kontonummer = 72800 and Kurzname = 'Ö' and Name = 'Diverse Ö';
	UPDATE GBKonto set #kontotyp = 8 where kontonummer = 72900 and Kurzname = 'Ü' and Name = 'Diverse Ü';
";
						GBDB.Instance.CreateCommand(query).ExecuteNonQuery();
					}
				}
			}
		}
	}
}
