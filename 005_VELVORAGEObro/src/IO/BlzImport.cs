/*
 * Reads a fixed-width bank code file and merges it into the GBBLZ table. Process shows a wait
 * cursor and runs Import. Import reads the file into an in-memory table and loads the stored rows
 * through an OleDb adapter. It then applies three joins on the integer ID: Name and BIC are copied
 * onto matching rows, unknown IDs are added, and stored IDs missing from the file are flagged
 * Veraltet. SaveBlzData writes everything in one adapter Update at the end, so nothing reaches the
 * database before the whole file has been read and merged.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.IO
{
	/// <summary>
	/// Importiert die BLZ Datei von der Bundesbank in die Datenbank
	/// </summary>
	public class BlzImport
	{
		/// <summary>
		/// Path of the fixed-width file, opened by GetNewBlzData each time Import runs.
		/// </summary>
		private readonly string fileName;

		/// <summary>
		/// Importiert die angegebene BLZ Datei in die GB Datenbank.
		/// </summary>
		/// <param name="fileName">Dateiname der Datei der Bundesbank</param>
		public BlzImport(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        ///     Importiert die Datei in die GB-Datenbank.
        /// </summary>
        public void Process()
        {
            try
            {
                // The cursor is reset in both the success and the failure branch, so it does not
                // stay on the wait cursor after an error.
                Cursor.Current = Cursors.WaitCursor;

                Import();

                Cursor.Current = Cursors.Arrow;
            }
            catch (Exception e)
            {
                Cursor.Current = Cursors.Arrow;
                // Any failure is rethrown with a localized message, and the original exception is
                // kept as the inner exception.
                throw new Exception(ml.ml_string(4524, "Beim Importieren trat ein Fehler auf. Es wurden keine Daten importiert."), e);
            }
        }

		private void Import()
		{
			// The file is read before the database, so a malformed line fails before any adapter
			// is opened.
			DataTable fromTable = GetNewBlzData();
			DataTable toTable = GetBlzData();
			// AktualisiereDaten copies only Name and BIC, so a row already marked Veraltet keeps
			// that flag even when its ID appears in the file again.
			AktualisiereDaten(fromTable, toTable);
			AddNeueBlz(fromTable, toTable);
			// New rows added just before this call come from the file, so the anti-join here never
			// flags them.
			SetBlzVeraltet(fromTable, toTable);
			SaveBlzData(toTable);
		}

		private void SaveBlzData(DataTable table)
		{
			using (OleDbDataAdapter da = GetDataAdapter())
			{
				// Update sends only rows whose state is Added or Modified; rows left untouched by
				// the merge are not written.
				da.Update(table);
			}
		}

		private void AktualisiereDaten(DataTable fromTable, DataTable toTable)
		{
			// The inner join pairs file rows and stored rows that have the same integer ID; stored
			// rows without a partner are left unchanged here.
			var a = from fromRow in fromTable.AsEnumerable()
				join toRow in toTable.AsEnumerable() on fromRow.Field<int>("ID") equals toRow.Field<int>("ID")
				select new
				{
					Name = fromRow["Name"],
					BIC = fromRow["BIC"],
					toRow
				};

			foreach (var item in a)
			{
				item.toRow["Name"] = item.Name;
				item.toRow["BIC"] = item.BIC;
			}
		}

		private void AddNeueBlz(DataTable fromTable, DataTable toTable)
		{
			// Left join followed by a null filter: only file rows with no stored row of the same
			// ID pass, and each becomes a new row.
			var a = from fromRow in fromTable.AsEnumerable()
				join toRow in toTable.AsEnumerable() on fromRow.Field<int>("ID") equals toRow.Field<int>("ID") into g
				from fromRowSub in g.DefaultIfEmpty()
				where fromRowSub == null
					select new
					{
						ID = fromRow["ID"],
						Name = fromRow["Name"],
						BIC = fromRow["BIC"]
					};

			foreach (var item in a)
			{
				DataRow row = toTable.NewRow();
				row["ID"] = item.ID;
				row["Name"] = item.Name;
				row["BIC"] = item.BIC;
				// DataTable column lookup falls back to a case-insensitive match, so "veraltet"
				// resolves to the Veraltet column that the SELECT loads.
				row["veraltet"] = false;
				toTable.Rows.Add(row);
			}
		}

		private void SetBlzVeraltet(DataTable fromTable, DataTable toTable)
		{
			// Mirror of AddNeueBlz: the stored rows whose ID does not occur in the file are
			// selected.
			var a = from toRow in toTable.AsEnumerable()
				join fromRow in fromTable.AsEnumerable() on toRow.Field<int>("ID") equals fromRow.Field<int>("ID") into g
				from fromRowSub in g.DefaultIfEmpty()
				where fromRowSub == null
				select toRow;

			foreach (var item in a)
			{
				// Outdated codes are only flagged, never deleted, so records that point to them
				// keep a valid target.
				item["Veraltet"] = true;
			}
		}

		private OleDbDataAdapter GetDataAdapter()
		{
			string command = "SELECT ID, Name, BIC, Veraltet FROM GBBLZ;";
			OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(command, initDataAdapter: d =>
			{
				new CommandBuilder(d, true, false);
			});

			// AddWithKey makes Fill also load the primary key into the table schema.
			da.MissingSchemaAction = MissingSchemaAction.AddWithKey;

			return da;
		}

		private DataTable GetBlzData()
		{
			DataTable result = new DataTable();

			using (OleDbDataAdapter da = GetDataAdapter())
			{
				da.Fill(result);
			}

			return result;
		}

		private DataTable CreateBlzTable()
		{
			// ID is typed int, so assigning the 8-character code string converts it; for example
			// "10010010" becomes 10010010, and a non-numeric code throws.
			return new DataTable()
			{
				Columns =
				{
					{ "ID", typeof(int) },
					{ "Name", typeof(string) },
					{ "BIC", typeof(string) }
				}
			};
		}

		private DataTable GetNewBlzData()
		{
			DataTable table = CreateBlzTable();
			string lastID = null;
			// Encoding.Default decodes with the system ANSI code page.
			using (StreamReader sr = new StreamReader(fileName, Encoding.Default))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					// Fixed columns: code at 0–7, name at 107–133, BIC at 139–149; a line shorter
					// than 150 characters makes Substring throw.
					string id = line.Substring(0, 8);
					string name = line.Substring(107, 27).Trim();
					string bic = line.Substring(139, 11).Trim();
					// Only the previous line is compared, so a run of consecutive lines with the
					// same code yields one row that holds the first line's name and BIC.
					if (id != lastID)
					{
						lastID = id;
						DataRow row = table.NewRow();
						row["ID"] = id;
						row["Name"] = name;
						row["BIC"] = bic;
						table.Rows.Add(row);
					}
				}

				return table;
			}
		}
	}
}
