/*
 * Registers seven schema and data migrations under fixed GUID keys, each as a factory that builds
 * its item from a Guid. Five are plain SQL statement lists. Two are MigrationItem subclasses with
 * their own ProcessMigration: one rewrites stored permission configurations row by row through an
 * OleDb adapter, the other seeds supplier accounts and retypes 'Diverse' accounts with T-SQL
 * loops.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;
using System.Data;
using System.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Data
{
	class MigrationV4 : IMigration
	{
		/// <summary>
		/// Entries are added in sequence. Convert170 renames the Vorlage column that Convert162
		/// adds, and Convert171 renames the column Convert163 adds, so these pairs depend on their
		/// order.
		/// </summary>
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			dictionary.Add("E6761108-F61E-4469-84B6-6118CCF43612", Convert162);
			dictionary.Add("9A195E86-497A-4D42-A3BC-1FD6BAB65B31", Convert163);
			dictionary.Add("0EE215E8-7603-4DC0-BBEB-55C93A690B9B", Convert170);
			dictionary.Add("51A5011D-BD0A-4A88-9633-05B819F39FAB", Convert171);
			dictionary.Add("14D78BFC-F5A8-4D06-8200-2EA677A8E34C", Convert172);
			dictionary.Add("71952488-C50F-492C-A22A-D39EBC116C56", Convert173);
			dictionary.Add("A93147DE-7D3B-4F7C-9674-C47F50C15141", Convert174);

		}
		private MigrationItem Convert162(Guid guid)
		{
			// Makes datum nullable; the update turns empty-string Bemerkung values into NULL and
			// leaves other values untouched.
			string[] processSql = new string[] {
					"ALTER TABLE GBAuftragsart ADD Vorlage TEXT NULL;",
					"ALTER TABLE GBVorgang ADD Geplant smalldatetime;",
					"ALTER TABLE GBVorgang ALTER COLUMN datum smalldatetime NULL;",
					"update GBVorgang set Bemerkung=null where Bemerkung like '';"
			};
			return new SQLMigrationItem(guid, "U.a. Reparatur von leeren Bemerkungen in Vorgängen.", processSql);
		}
		private MigrationItem Convert163(Guid guid)
		{
			string[] processSql = new string[] { "ALTER TABLE GBAuftragGemarkung ADD Flurstückinfo INTEGER" };
			return new SQLMigrationItem(guid, "Flurstücksinfo Spalte der Tabelle GBAuftragGemarkung hinzugefügt.", processSql);
		}
		private MigrationItem Convert170(Guid guid)
		{
			string[] processSql = new string[] {
				"exec sp_rename 'GBAuftragsart.Vorlage','Planung'"
			};
			return new SQLMigrationItem(guid, "Spaltenname Vorlage in GBAuftragsart nach Planung umbenannt.", processSql);
		}

		private MigrationItem Convert171(Guid guid)
		{
			// The three inserts get IDs 1, 2 and 3 from IDENTITY(1,1) on the new table. The old
			// column is renamed and each non-null value is raised by one, so stored 0, 1 and 2
			// become 1, 2 and 3. The foreign key is added last, and creating it fails if any
			// raised value has no matching ID.
			string[] processSql = new string[] {
				@"Create Table dbo.GBFlurstücksinfo(
	ID INTEGER IDENTITY(1,1) Primary KEY,
	Kurzname varchar(4) unique not null,
	Name varchar(64) unique not null);",
				"INSERT INTO GBFlurstücksinfo values ('AF','altes Flurstück');",
				"INSERT INTO GBFlurstücksinfo values ('NF','neues Flurstück');",
				"INSERT INTO GBFlurstücksinfo values ('BF','beauftragtes Flurstück');",
				"exec sp_rename 'GBAuftragGemarkung.Flurstückinfo','#Flurstücksinfo';",
				"Update GBAuftragGemarkung set #Flurstücksinfo = #Flurstücksinfo+1 where #Flurstücksinfo is not null;",
				"ALTER TABLE GBAuftragGemarkung add FOREIGN KEY(#Flurstücksinfo) REFERENCES GBFlurstücksinfo(ID);"
			};
			return new SQLMigrationItem(guid, "Flurstücksinfo Tabelle erstellt.", processSql);
		}

		public class Convert172MigrationItem : MigrationItem
		{
			public Convert172MigrationItem(Guid guid) : base(guid, "Korrigieren der Rechtegruppen für Vorgang und Vorgangsetzen.")
			{ }
			protected override void ProcessMigration()
			{
				DataTable table = new DataTable();
				using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter("select ID,Konfig from GBRechtegruppe", new Action<OleDbDataAdapter>(builder =>
				{
					OleDbCommandBuilder oleBuilder = new OleDbCommandBuilder(builder);
					// CompareAllSearchableValues puts every searchable original value into the
					// WHERE clause, so a row changed elsewhere since the fill makes Update throw a
					// concurrency error. SetAllValues false writes only changed columns.
					oleBuilder.ConflictOption = ConflictOption.CompareAllSearchableValues;
					oleBuilder.SetAllValues = false;
				})))
				{
					adapter.Fill(table);

					foreach (DataRow row in table.Rows)
					{
						GBRechtegruppe.Rechtekonfiguration config = GBRechtegruppe.createRechtekonfigObjekt(row["Konfig"].ToString());
						GBZugriffsrecht vorgangsSetzen = null;
						GBZugriffsrecht vorgang = null;
						foreach (GBZugriffsrecht right in config.Zugriffsrechte)
						{
							if (right.ClassName == "Vorgangsetzen")
								vorgangsSetzen = right;

							if (right.ClassName == "Vorgang")
								vorgang = right;
						}
						// Groups lacking either right are left unchanged. For the rest, Vorgang's
						// Neu flag is copied from Vorgangsetzen and the configuration is
						// serialised back into Konfig, which marks the row modified.
						if (vorgangsSetzen != null && vorgang != null)
						{
							vorgang.Neu = vorgangsSetzen.Neu;
							row["Konfig"] = GBRechtegruppe.createRechtekonfigString(config);
						}
					}
					// Update sends only rows whose Konfig was assigned above; unchanged rows are
					// skipped.
					adapter.Update(table);
				}
			}
		}

		public class Convert174MigrationItem : MigrationItem
		{
			public Convert174MigrationItem(Guid guid) : base(guid, "Korrigieren der Kontos für Lieferanten Ä/Ü/Ö und des Kontentyps für Diverse Ä/Ü/Ö.")
			{ }
			protected override void ProcessMigration()
			{
				object count = GBDB.Instance.CreateCommand("select count(ID) from GBKonto where Kontonummer > 70000").ExecuteScalar();
				// Seeds accounts only when no Kontonummer above 70000 exists yet, so a rerun adds
				// no duplicates; a non-int scalar skips everything.
				if (count is int && (int)count == 0)
				{
					// The loop runs 26 times, with @nummer going 70100, 70200 … 72600 while
					// @buchstabe steps from 'A' to 'Z' by ASCII code. Thus 70100 gets Kurzname 'L'
					// plus 'A' and Name 'Lieferanten A', and 72600 gets Z. Ä, Ö and Ü follow at
					// 72700, 72800 and 72900.
					string processSql = @"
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
					processSql = string.Format(processSql, 5);
					GBDB.Instance.CreateCommand(processSql).ExecuteNonQuery();

					// The retyping below runs only when exactly one #Kontotyp column is found on
					// GBKonto.
					processSql = @"SELECT count(TABLE_CATALOG) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'GBKonto' AND COLUMN_NAME = '#Kontotyp'";
					int anz = Convert.ToInt32(GBDB.Instance.CreateCommand(processSql).ExecuteScalar());
					if (Equals(1, anz))
					{
						// This is the same 26-step walk over A to Z and 70100 to 72600, plus Ä, Ö
						// and Ü at 72700 to 72900. It sets #kontotyp to 8 only on rows whose
						// number, Kurzname and 'Diverse ' name all match.
						processSql = @"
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
						GBDB.Instance.CreateCommand(processSql).ExecuteNonQuery();
					}
				}
			}
		}

		private MigrationItem Convert172(Guid guid)
		{
			return new Convert172MigrationItem(guid);
		}

		private MigrationItem Convert173(Guid guid)
		{
			string[] processSql = new string[] {
				"ALTER TABLE GBVorgangsart ADD VorOrtTermin BIT DEFAULT 0;",
				"UPDATE GBVorgangsart SET VorOrtTermin = 1 WHERE ID = 257;",
				"UPDATE GBVorgangsart SET VorOrtTermin = 0 WHERE ID <> 257;"
			};
			return new SQLMigrationItem(guid, "Anpassung Vorgangsart an VorOrtTermin", processSql);
		}

		private MigrationItem Convert174(Guid guid)
		{
			return new Convert174MigrationItem(guid);
		}
	}
}
