/*
 * Inserts bookings into gbbuchung through OleDb for a caller-given, comma-separated column list.
 * Both insert paths build one positional INSERT from that list, append the current user id, and
 * sign each booking before binding it. The values are bound through parameter objects reused from
 * a dictionary, and the command is run with exactly one affected row required. Column names are
 * lower-cased and trimmed so that they match the dictionary keys and the switch cases in GetValue
 * and AssignToBuchung. Parameters are cleared after every execution so the same parameter objects
 * can be added again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL
{
	public class BuchungsStore
	{
		private readonly IDbConnector connector;
		private readonly IGEObüroParameter parameter;

        private Dictionary<string, OleDbParameter> dictionary = new Dictionary<string, OleDbParameter>();

		public BuchungsStore(IDbConnector connector, IGEObüroParameter parameter)
		{
			this.connector = connector;
			this.parameter = parameter;

			// One reusable parameter per supported lower-case column, created from a value of the
			// matching type. Value is overwritten before every insert. The keys must equal the
			// names produced by GetSpaltenNamen, or the dictionary lookup throws.
			dictionary.Add("#rechnung", connector.CreateParameter(0));
			dictionary.Add("datum", connector.CreateParameter(DateTime.Today));
			dictionary.Add("betrag", connector.CreateParameter(decimal.Zero));
			dictionary.Add("#konto", connector.CreateParameter(0));
			dictionary.Add("ustsatz", connector.CreateParameter((float)0));
			dictionary.Add("#buchungsart", connector.CreateParameter(0));
			dictionary.Add("buchen", connector.CreateParameter(true));
			dictionary.Add("#firma", connector.CreateParameter(0));
			dictionary.Add("signatur", connector.CreateParameter(""));
			dictionary.Add("belegnr", connector.CreateParameter(""));
			dictionary.Add("buchungstext", connector.CreateParameter(""));
			dictionary.Add("rechnungsnr", connector.CreateParameter(""));
			dictionary.Add("#konto#gegenkonto", connector.CreateParameter(0));
			dictionary.Add("#eingangsrechnung", connector.CreateParameter(0));
			dictionary.Add("#nebenkosten", connector.CreateParameter(0));
			dictionary.Add("#kostenstelle", connector.CreateParameter(0));
		}

		/// <summary>
		/// Runs the same insert once per table row: each row is copied into a fresh GBBuchung,
		/// signed, bound and executed. The finally block empties the command's parameters so the
		/// shared parameter objects can join it again for the next row.
		/// </summary>
		public void BulkBuchungen(string insertParameter, DataTable table)
		{
			string sqlStatement = CreateInsertStatement(insertParameter);
			string[] spaltenNamen = GetSpaltenNamen(insertParameter);
			using (OleDbCommand cmdInsert = connector.CreateCommand(sqlStatement))
			{
				foreach (DataRow row in table.Rows)
				{
					GBBuchung gbBuchung = new GBBuchung();
					AssignToBuchung(spaltenNamen, row, gbBuchung);
					BuchungSigner.Sign(gbBuchung);
					try
					{
						AddParameterToCommand(spaltenNamen, cmdInsert, gbBuchung);
						Execute(gbBuchung, cmdInsert);
					}
					finally
					{
						cmdInsert.Parameters.Clear();
					}
				}
			}
		}

		private string CreateInsertStatement(string insertParameter)
		{
			string parameterItems = GetParameterItems(insertParameter);

			// #Benutzer is filled by inlining the user id into the SQL text, not by a parameter.
			// The ? placeholders are positional, so their order follows insertParameter.
			return $@"
insert into gbbuchung ({insertParameter}, #Benutzer) 
VALUES ({parameterItems},{parameter.UserID});
";
		}

		private string GetParameterItems(string insertParameter)
		{
			// Counts commas to get the number of columns. "datum, betrag, #konto" has 2 commas, so
			// there are 3 placeholders: "???" becomes "?,?,?," and then "?,?,?" once the last
			// comma is cut.
			int anzahlParameter = insertParameter.Length - insertParameter.Replace(",", "").Length + 1;
			string parameterItems = new string('?', anzahlParameter).Replace("?", "?,");
			parameterItems = parameterItems.Substring(0, parameterItems.Length - 1);
			return parameterItems;
		}

		/// <summary>
		/// Single-booking version of BulkBuchungen for a booking that is already filled. Sign sets
		/// Signatur and may zero the seconds of Datum before the values are bound.
		/// </summary>
		public void SaveBuchung(GBBuchung buchung, string insertParameter)
		{
			string sqlStatement = CreateInsertStatement(insertParameter);
			string[] spaltenNamen = GetSpaltenNamen(insertParameter);
			using (OleDbCommand cmdInsert = connector.CreateCommand(sqlStatement))
			{
				BuchungSigner.Sign(buchung);
				try
				{
					AddParameterToCommand(spaltenNamen, cmdInsert, buchung);
					Execute(buchung, cmdInsert);
				}
				finally
				{
					cmdInsert.Parameters.Clear();
				}
			}
		}

		private string[] GetSpaltenNamen(string insertParameter)
		{
			// " Datum,#Konto" gives "datum" and "#konto", the form used by the dictionary keys and
			// by both switches.
			string[] spaltenNamen = insertParameter.ToLower().Split(",".ToCharArray());
			for (int i = 0; i < spaltenNamen.Length; i++)
			{
				spaltenNamen[i] = spaltenNamen[i].Trim();
			}
			return spaltenNamen;
		}

		private void Execute(GBBuchung buchung, OleDbCommand cmdInsert)
		{
			// Any affected-row count other than 1 raises an ApplicationException that names the
			// invoice id and number.
			if (cmdInsert.ExecuteNonQuery() != 1)
				throw new ApplicationException($"Buchung: Fehler bei Rechnung (ID: {buchung.C_Rechnung} / Nr: {buchung.RechnungsNr})");
		}

		private void AddParameterToCommand(string[] spaltenNamen, OleDbCommand cmdInsert, GBBuchung buchung)
		{
			foreach (string spaltenName in spaltenNamen)
			{
				// Parameters are added in column-list order, which matches the positional
				// placeholders. A null value is sent as DBNull.
				OleDbParameter param = dictionary[spaltenName];
				param.Value = GetValue(buchung, spaltenName) ?? DBNull.Value;
				cmdInsert.Parameters.Add(param);
			}
		}

		private object GetValue(GBBuchung buchung, string spaltenName)
		{
			object val;
			// Supports exactly the sixteen columns that have dictionary entries. Any other name
			// throws MissingFieldException before the insert runs.
			switch (spaltenName.Trim().ToLower())
			{
				case "#rechnung":
					val = buchung.C_Rechnung;
					break;
				case "datum":
					val = buchung.Datum;
					break;
				case "betrag":
					val = buchung.Betrag;
					break;
				case "#konto":
					val = buchung.C_Konto;
					break;
				case "ustsatz":
					val = buchung.UStSatz;
					break;
				case "#buchungsart":
					val = buchung.C_Buchungsart;
					break;
				case "buchen":
					val = buchung.buchen;
					break;
				case "#firma":
					val = buchung.C_Firma;
					break;
				case "belegnr":
					val = buchung.Belegnr;
					break;
				case "buchungstext":
					val = buchung.Buchungstext;
					break;
				case "rechnungsnr":
					val = buchung.RechnungsNr;
					break;
				case "#konto#gegenkonto":
					val = buchung.C_Konto_Gegenkonto;
					break;
				case "#eingangsrechnung":
					val = buchung.C_Eingangsrechnung;
					break;
				case "#nebenkosten":
					val = buchung.C_Nebenkosten;
					break;
				case "#kostenstelle":
					val = buchung.C_Kostenstelle;
					break;
				case "signatur":
					val = buchung.Signatur;
					break;
				default:
					throw new MissingFieldException($"Die Spalte {spaltenName} ist in Buchungsobjekt nicht definiert.");
			}
			return val;
		}

		private void AssignToBuchung(string[] spaltenNamen, DataRow row, GBBuchung buchung)
		{
			foreach (string spaltenName in spaltenNamen)
			{
				// The DataTable lookup by name falls back to a case-insensitive match, so the
				// lower-cased names still find mixed-case columns.
				object val = row[spaltenName];
				switch (spaltenName.Trim().ToLower())
				{
					case "#rechnung":
						// Nullable targets use as, so DBNull becomes null. Direct casts such as
						// (int)val throw InvalidCastException on DBNull or on a different type.
						buchung.C_Rechnung = val as int?;
						break;
					case "datum":
						buchung.Datum = (DateTime)val;
						break;
					case "betrag":
						buchung.Betrag = (decimal)val;
						break;
					case "#konto":
						buchung.C_Konto = (int)val;
						break;
					case "ustsatz":
						buchung.UStSatz = (float)val;
						break;
					case "#buchungsart":
						buchung.C_Buchungsart = (int)val;
						break;
					case "buchen":
						buchung.buchen = (bool)val;
						break;
					case "#firma":
						buchung.C_Firma = (int)val;
						break;
					case "belegnr":
						buchung.Belegnr = val as string;
						break;
					case "buchungstext":
						buchung.Buchungstext = val as string;
						break;
					case "rechnungsnr":
						buchung.RechnungsNr = val as string;
						break;
					case "#konto#gegenkonto":
						buchung.C_Konto_Gegenkonto = val as int?;
						break;
					case "#eingangsrechnung":
						buchung.C_Eingangsrechnung = val as int?;
						break;
					case "#nebenkosten":
						buchung.C_Nebenkosten = val as int?;
						break;
					case "#kostenstelle":
						buchung.C_Kostenstelle = val as int?;
						break;
					case "signatur":
						// An empty signature cell becomes the marker value, which Verify treats as
						// unsigned.
						buchung.Signatur = val as string ?? BuchungSigner.MissingSignatureValue;
						break;
					default:
						throw new MissingFieldException($"Die Spalte {spaltenName} ist in Buchungsobjekt nicht definiert.");
				}
			}
		}
	}
}
