/*
 * Moves document contents from the GBDokument.Daten column into the _fsdaten column and then drops
 * Daten. The step is registered only when GBDB.IsFilestreamRdy is true at registration time. The
 * migration item first checks that Daten still exists and asks the user for confirmation when
 * documents remain. It then copies each document row by row with a progress box and finally
 * removes the column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	public class Migration_4_1_1 : IMigration
	{
		#region IMigration Members
		public void FillMigrationDictionary(OrderedDictionary<string, Func<Guid, MigrationItem>> dictionary)
		{
			if (GBDB.IsFilestreamRdy)
			{
				dictionary.Add("F61C70FE-CE57-46D2-8F92-0348E1DB6EAA", DokumenteAuslagern);
			}
		}

		private MigrationItem DokumenteAuslagern(Guid guid)
		{
			return new DokumentMigrationsItem(guid);
		}


		#endregion

		public class DokumentMigrationsItem : MigrationItem
		{
			#region Constructors

			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Ctor of Migration")]
			public DokumentMigrationsItem(Guid guid)
				: base(guid, "Migrieren der Dokumente zum Filestream des SQL Server 2008")
			{
			}

			#endregion

			protected override void ProcessMigration()
			{
				DokumenteVon2005DBZu2008Filestream();
			}

			private void DokumenteVon2005DBZu2008Filestream()
			{
				bool columnExists = false;
				//Abfragen der Datum-Spalte -> sie kann ggf nicht mehr vorhanden sein
				using (var cmd = GBDB.Instance.CreateCommand("SELECT COL_LENGTH('dbo.GBDokument', 'Daten');"))
				{
					// COL_LENGTH returns NULL for a missing column, so once Daten has been dropped
					// a rerun does nothing.
					columnExists = !(cmd.ExecuteScalar() is DBNull);
				}
				//Wenn noch die Spalte Daten vorhanden ist migrieren
				if (columnExists)
				{
					// Declining throws CancelMigrationItemException before any data moves.
					// Otherwise the column is dropped only after every document has been moved.
					VerifyDokumenteAuslagernErlaubt();
					MoveDataFromColumnToFilestream();
					RemoveDatenColumn();
				}
			}

			private static void RemoveDatenColumn()
			{
				//Entferne die Spalte Daten aus der Tabelle Dokument
				GBDB.Instance.CreateCommand("alter table gbdokument drop column daten").ExecuteNonQuery();
			}

			private void MoveDataFromColumnToFilestream()
			{
				//hole alle Dokumenten-IDs mit Inhalt 'daten'
				List<int> dokumentIDs = new List<int>();
				// All IDs are read and the reader is disposed before any update runs, so no update
				// executes while the reader is open.
				using (var reader = GBDB.Instance.CreateCommand("select id from gbdokument where daten is not null").ExecuteReader())
				{
					while (reader.Read())
					{
						dokumentIDs.Add(reader.GetInt32(0));
					}
				}
				//für jede dokument-id: kopiere aus daten nach _fsdaten, lösche daten
				using (var progressBox = new ProgressBox(dokumentIDs.Count))
				{
					progressBox.Show();
					foreach (var id in dokumentIDs)
					{
						// Setting daten to NULL in the same statement means an interrupted run
						// leaves only the unmoved documents for the next 'daten is not null'
						// query.
						string command = string.Format(@"
	update gbdokument
	set _fsdaten = daten
	, daten = null
	where id = {0}", id);
						GBDB.Instance.CreateCommand(command).ExecuteNonQuery();
						progressBox.PerformStep();
					}
					progressBox.Close();
				}
			}

			private void VerifyDokumenteAuslagernErlaubt()
			{
				//checke ob darf: wenn es überhaupt welche gibt zu migrieren
				int numDaten = (int)GBDB.Instance.CreateCommand("select count(id) from gbdokument where daten is not null").ExecuteScalar();
				if (numDaten != 0)
				{
					if (!AskUserForMigration(numDaten))
					{
						throw new CancelMigrationItemException(this);
					}
				}
			}

			/// <summary>
			/// Returns true only when the user clicks Yes; the document count fills the {0}
			/// placeholder.
			/// </summary>
			private bool AskUserForMigration(int anzahlDaten)
			{
				return MessageBox.Show(String.Format(@"Während der folgenden Datenmigration werden alle {0} Dokumente, die sich nicht in der Zip-Ablage befinden auf den Filestream des SQL Server 2008 R2 migriert.

	Dieser einmalige Vorgang kann 
	bis zu einer Stunde in Anspruch nehmen.
	Möchten Sie den Vorgang jetzt starten?
	(Er kann bei jedem GEObüro-Start nachgeholt werden)", anzahlDaten), "Dokumente auslagern", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}
		}
		
	}
}
