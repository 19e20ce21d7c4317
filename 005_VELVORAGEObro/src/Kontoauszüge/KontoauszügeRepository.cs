/*
 * Imports bank statement rows from a CSV file into the repository's DataTable and links each row
 * to invoices found in the database. LoadFromCsv calls the inherited Load, clears the table and
 * adds one row per CSV line with text, amount and date. Six-digit numbers in the text are looked
 * up as invoice numbers; each hit fills order, address and target amount through the lookup
 * methods and may add further rows that split an overpayment. Columns are writable during the
 * import, and five are made read-only afterwards. Verify and CopyRow then work on the loaded rows.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Kontoauszüge
{
	public class KontoauszügeRepository : DataTableRepository
	{
		readonly string csvFileName;
		/// <summary>
		/// Turns csvFileName into a DataTable whose columns are read by GetText, GetBetrag and
		/// GetDatum.
		/// </summary>
		CsvDataTableRepository repository = new CsvDataTableRepository();
		#region ctors
		public KontoauszügeRepository(IDbConnector connector, string csvFileName) : base(connector, new KontoauszügeQuery())
		{
			this.csvFileName = csvFileName;
		}
		#endregion

        public void LoadFromCsv()
		{
			Load();
			//The 'Nr' column in the DataTable must be set as read-only AFTER populating
			//the table, otherwise the autoincrement feature cannot be used with this column.
			DataColumn col;
			// Nr is created as an auto-increment int only when Load did not supply it; in both
			// cases the seed is set to 1 before any CSV row is added.
			if (!DataTable.Columns.Contains("Nr"))
			{
				col = DataTable.Columns.Add("Nr", typeof(int));
				col.AutoIncrement = true;
				col.AutoIncrementStep = 1;
			}
			else
			{
				col = DataTable.Columns["Nr"];
			}
			col.AutoIncrementSeed = 1;
			// Every column is unlocked so the import and SetRechnungsFieldsIn can write to it;
			// SetColumnsReadonly(true) locks five of them again at the end.
			foreach (DataColumn column in DataTable.Columns)
			{
				column.ReadOnly = false;
			}

			var dataTable = repository.LoadCSV(csvFileName);
			DataTable.Clear();
			foreach (DataRow csvRow in dataTable.Rows)
			{
				DataRow newRow = DataTable.NewRow();
				var text = GetText(csvRow);
				newRow["Text"] = text;
				newRow["Ist"] = GetBetrag(csvRow);
				newRow["Datum"] = GetDatum(csvRow);
				// Snapshot of text, amount and date taken before the row is added, so extra rows
				// for further invoices start from the same CSV values.
				var textbackup = newRow.ItemArray;
				DataTable.Rows.Add(newRow);
				string[] rechnungsnummern = GetRechnungsNummernFrom(text);
				if (rechnungsnummern.Length > 0)
				{
					DataRow prevRow =null;
					for (int i = 0; i < rechnungsnummern.Length; i++)
					{
						var rechnungsid = GetRechnungsIdFrom(rechnungsnummern[i]);
						// Numbers without a matching invoice return DBNull and are skipped; the
						// first hit reuses the row already added, later hits get a fresh row from
						// the snapshot.
						if (rechnungsid is int) // gefunden!?
						{
							if (newRow == null)
							{
								newRow = DataTable.NewRow();
								newRow.ItemArray = textbackup;
							}
							newRow["#Rechnung"] = rechnungsid;
							SetRechnungsFieldsIn(newRow);
							///when a overpayment is given for the first of multiple invoices.
							///we adjust the system bookings to the invoice amount and
							///create a further booking with the overpayment.
							if (newRow.RowState == DataRowState.Detached)
							{
								DataTable.Rows.Add(newRow);
							}
							// Example: Ist 150, first invoice Soll 100. The first row's Ist
							// becomes 100 and the second row gets 50. If the previous row was not
							// overpaid, the new row gets 0.
							if (prevRow != null)
							{
								var prevsoll = prevRow["Soll"] as decimal?;
								var previst=(decimal)prevRow["Ist"];
								if (prevsoll.HasValue && previst>prevsoll.Value)
								{
									prevRow["Ist"] = prevsoll.Value;
									newRow["Ist"] = previst - prevsoll.Value;
								}
								else
								{
									newRow["Ist"] = 0m;
								}
							}
							prevRow = newRow; //remember me for comparison with next invoice.
							// A null newRow makes the next matched number build a new row instead
							// of overwriting this one.
							newRow = null; // that we create a new csv row if we process further invoice numbers.
						}
					}// for

				} // if rechnungsnummer
			} // foauszug
			SetColumnsReadonly(true);
		}

		public void SetColumnsReadonly(bool @readonly)
		{
			DataTable.Columns["#Auftrag"].ReadOnly = @readonly;
			DataTable.Columns["#Adresse"].ReadOnly = @readonly;
			DataTable.Columns["Soll"].ReadOnly = @readonly;
			DataTable.Columns["Nr"].ReadOnly = @readonly;
			DataTable.Columns["Datum"].ReadOnly = @readonly;
		}

		/// <summary>
		/// Derives order, address and Soll from #Rechnung; any non-int value, such as DBNull,
		/// clears all three.
		/// </summary>
		public void SetRechnungsFieldsIn(DataRow row)
		{
			var rechnungsid = row["#Rechnung"];
			if (rechnungsid is int)
			{
				int rid = (int)rechnungsid;
				row["#Auftrag"] = GetAuftragsIdFrom(rid);
				row["#Adresse"] = GetAdressIdFrom(rid);
				row["Soll"] = GetSollFrom(rid);
			}
			else
			{
				row["#Auftrag"] = DBNull.Value;
				row["#Adresse"] = DBNull.Value;
				row["Soll"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Only all-digit strings reach the concatenated query; other input, or no matching
		/// invoice, returns DBNull.
		/// </summary>
		private object GetRechnungsIdFrom(string nummer)
		{
			if (nummer == null || !Regex.IsMatch(nummer, "^[0-9]+$"))
			{
				return DBNull.Value;
			}
			var sql = @"
SELECT GBRechnung.ID
FROM GBRechnung 
WHERE Nummer=" + nummer;
			var cmd = connector.CreateCommand(sql);
			var rechnungsId = cmd.ExecuteScalar();
			if (!(rechnungsId is DBNull) && (rechnungsId != null))
			{
				return Convert.ToInt32(rechnungsId);
			}
			return DBNull.Value;
		}

		public object GetAuftragsIdFrom(int rechnungsId)
		{
			var sql = $@"
SELECT #Auftrag
FROM GBRechnung 
WHERE ID={rechnungsId}";
			var cmd = connector.CreateCommand(sql);
			var auftragsId = cmd.ExecuteScalar();
			if (!(auftragsId is DBNull) && (auftragsId != null))
			{
				return Convert.ToInt32(auftragsId);
			}
			return DBNull.Value;
		}

		public object GetAdressIdFrom(int rechnungsId)
		{
			var sql = $@"
SELECT #Adresse
FROM GBRechnung
join GBVorgang ON GBVorgang.ID=#Vorgang 
WHERE GBRechnung.ID={rechnungsId}";
			var cmd = connector.CreateCommand(sql);
			var adressId = cmd.ExecuteScalar();
			if (!(adressId is DBNull) && (adressId != null))
			{
				return Convert.ToInt32(adressId);
			}
			return DBNull.Value;
		}
		/// <summary>
		/// SUM over no bookings yields NULL, which is returned as DBNull; a null result is not
		/// DBNull and converts to 0.
		/// </summary>
		public object GetSollFrom(int rechnungsId)
		{
			var sql = $@"
SELECT Sum(Betrag)
FROM GBBuchung 
WHERE #rechnung={rechnungsId}";
			var cmd = connector.CreateCommand(sql);
			var soll = cmd.ExecuteScalar();
			if (!(soll is DBNull))
			{
				return Convert.ToDecimal(soll);
			}
			return soll;
		}

		private string[] GetRechnungsNummernFrom(string text)
		{
			// Stripping the tags joins the text around them, e.g. "12<br>3456" becomes "123456".
			text = text.Replace("<BR>", "").Replace("<br>", "");
			Regex rxnum = new Regex("[0-9]+");
			var matches = rxnum.Matches(text);
			
			List<string> nummern = new List<string>();
			//get all 6-digits. As long foreign number does not reach this number...
			foreach (Match match in matches)
			{
				// Keeps distinct runs of exactly six digits in order of appearance; a longer run
				// counts as one match and is ignored whole.
				if (match.Value.Length == 6)
					if (!nummern.Contains(match.Value))
					{
						nummern.Add(match.Value);
					}
			}
			return nummern.ToArray();
		}
				
		private DateTime GetDatum(DataRow row)
		{
			// The CSV layout decides the date column; quotes are stripped and the text is parsed
			// with the current culture.
			var valutaFieldName = row.Table.Columns.Contains("Buchung") ? "Buchung" : "Saldo_Valutatag";
			var valutaText= row[valutaFieldName].ToString().Replace("\"", ""); //like „02/11/2020“
			return DateTime.Parse(valutaText);
		}

		private decimal GetBetrag(DataRow row)
		{
			string text = row["Betrag"].ToString().Replace("EUR", "").Trim();
			// A dot third from the end is taken as the decimal point and turned into a comma, e.g.
			// "1234.56" becomes "1234,56" before the currency-style parse.
			if (text[text.Length - 3] == '.')
			{
				text = text.Replace(".", ",");
			}
			return decimal.Parse(text, System.Globalization.NumberStyles.Currency);
		}

		private string GetText(DataRow row)
		{
			// When the CSV has a Text column, the Bankreferenz field is read; otherwise
			// Verwendungszweck.
			string field = row.Table.Columns.Contains("Text") ? "Bankreferenz" : "Verwendungszweck";
			string text = row[field].ToString();
			return RemoveStartEndBrTag(text);
		}

		private string RemoveStartEndBrTag(string text)
		{
			// The $ anchor limits removal to a run of br tags at the end of the text, in any
			// letter case.
			Regex removeBrStart =
							new Regex(
								@"(?:\<br[^>]*\>)*$",
								RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant
							);
			return removeBrStart.Replace(text, string.Empty);

		}

		public bool Verify()
		{
			var verified = false;
			foreach (DataRow row in DataTable.Rows)
			{
				// Clearing first drops stale errors from an earlier Verify run.
				row.RowError = "";
				if (!(row["#Rechnung"] is int) && !(row["#konto#Gegenkonto"] is int)&& !(row["#Eingangsrechnung"] is int))
				{
					row.RowError = "Sie müssen entweder eine Rechnung oder ein Gegenkonto definieren.";
					verified = true;
				}
			}
			// Returns false when at least one row has neither an invoice, a counter-account nor an
			// incoming invoice.
			return !verified;
		}

		public void CopyRow(DataRow row)
		{
			// The copy is inserted at the source row's index, so it appears directly before the
			// original with all values copied.
			int pos = DataTable.Rows.IndexOf(row);
			var newRow=DataTable.NewRow();
			newRow.ItemArray = row.ItemArray;
			DataTable.Rows.InsertAt(newRow, pos);
		}
	}
}
