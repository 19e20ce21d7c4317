/*
 * Loads the flagged wage entries through LohndatenQuery and turns them into three outputs:
 * fixed-width import lines, a pivot table with one row per employee, and the billing period stored
 * in an entry without an employee. GetNummer maps each wage type id to a target number, a value
 * type and a unit flag. Ids it does not map are left out of both the lines and the pivot columns.
 * UpdateBuchenFlag clears the flag in the database table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace VELVORA.GEObüro.Lohndaten.DAL
{
	public class LohndatenRepository : DataTableRepository
	{
		/// <summary>
		/// Fixed trailer appended unchanged to every import line after the two amount fields.
		/// </summary>
		private const string ende = "                    +00000000.000                              ";
		
		
		public LohndatenRepository(IDbConnector connector, LohndatenQuery query) : base(connector, query)
		{
		}



		#region LohnImport

		/// <summary>
		/// Resets every flagged row, so the next load through LohndatenQuery returns none of them.
		/// Returns the number of rows changed.
		/// </summary>
		public int UpdateBuchenFlag()
		{
			return connector.CreateCommand("UPDATE GBLohnexport SET Buchen = 0 WHERE Buchen = 1").ExecuteNonQuery();
		}

		/// <summary>
		/// One line per entry with an employee: the 6-digit personnel number, the period start
		/// twice, then the wage block. Datum must be set. Entries whose wage type GetNummer does not
		/// map are skipped.
		/// </summary>
		public string[] GetLoImpLines()
		{
			List<string> export = new List<string>();
			foreach (DataRow row in DataTable.Rows)
			{
				// MItarbeiter muss vorhanden sein
				if (row["#Mitarbeiter"] is DBNull) continue;
				Lohnnummer nr = GetNummer((int)row["_LohnartID"]);
				if (nr == null) continue;

				StringBuilder line = new StringBuilder();
				// A PersonalNr of 42 becomes "000042". A Datum in month 3 of year Y becomes Y
				// followed by "0301", once for each of the two date fields.
				line.Append(CreatePersNr(row["PersonalNr"].ToString()));
				line.Append(CreateDatum((DateTime)row["Datum"]));
				line.Append(CreateDatum((DateTime)row["Datum"]));

				export.Add(line.ToString() + CreateZeile(nr, row["Menge"]));
			}
			return export.ToArray();
		}

		/// <summary>
		/// Ids 13 and 17 to 20, like any other unlisted id, return null. Ids 10 to 12 reuse numbers
		/// 52, 53 and 56 but set the unit flag, so CreateZeile gives them the "000" layout.
		/// </summary>
		private Lohnnummer GetNummer(int lohnart)
		{
			switch (lohnart)
			{
				case 1: return new Lohnnummer(49, typeof(double), false);				//Stunden
				case 2: return new Lohnnummer(50, typeof(double), false);				//Überstunden
				case 3: return new Lohnnummer(51, typeof(decimal), false);				//Vergütung
				case 4: return new Lohnnummer(52, typeof(decimal), false);				//Weihnachtsgeld
				case 5: return new Lohnnummer(53, typeof(decimal), false);				//Urlaubsgeld
				case 6: return new Lohnnummer(54, typeof(decimal), false);				//Beteiligung
				case 7: return new Lohnnummer(572, typeof(decimal), false);				//Reisekosten
				case 8: return new Lohnnummer(170, typeof(decimal), false);				//Netto-Vorschuss
				case 9: return new Lohnnummer(540, typeof(decimal), false);				//Schichtzulage
				case 10: return new Lohnnummer(52, typeof(double), true);				//Anz. Weihnachtsgeld
				case 11: return new Lohnnummer(53, typeof(double), true);				//Anz. Urlaubsgeld
				case 12: return new Lohnnummer(56, typeof(double), true);				//Anz. Beteiligung
				case 14: return new Lohnnummer(710, typeof(double), false);				//Arbeitstage -> Etage 1 (Lohnart "P")
				case 15: return new Lohnnummer(0, typeof(double), false);				//Etage 2 (Lohnart "R")
				case 16: return new Lohnnummer(0, typeof(double), false);				//Etage 3 (Lohnart "S")
				case 21: return new Lohnnummer(0, typeof(double), false);				//Etage 4 (Lohnart "T")
				case 22: return new Lohnnummer(0, typeof(double), false);				//Etage 5 (Lohnart "U")
				default: return null;
			}
		}

		/// <summary>
		/// In the non-unit layout, a double value fills the quantity field. A decimal value instead
		/// becomes the second amount, behind a zero quantity and a zero first amount. For example,
		/// number 51 with value 12.5 gives "05100" + "+00000000.000" + "+00000000.00" +
		/// "+00000012.50" + ende.
		/// </summary>
		private string CreateZeile(Lohnnummer nr, object wert)
		{
			if (nr != null && !nr._isEinheit)
			{
				string result = FillNulls(nr._artNr.ToString(), 3, true) + (nr._artNr == 49 ? "99" : "00");
				if (nr._datentyp == typeof(double))
				{
					result += CreateEinheit(Convert.ToDouble(wert))
							+ CreateBetrag(decimal.Zero)
							+ CreateBetrag(decimal.Zero)
							+ ende;
				}
				else
				{
					result += CreateEinheit(0)
							+ CreateBetrag(decimal.Zero)
							+ CreateBetrag(Convert.ToDecimal(wert))
							+ ende;
				}
				return result;
			}
			// The unit layout is "000" plus a two-digit number, for example "00052", followed by
			// the quantity and two zero amounts.
			return ("000" + FillNulls(nr._artNr.ToString(), 2, true) +
					CreateEinheit(Convert.ToDouble(wert)) +
					CreateBetrag(decimal.Zero) +
					CreateBetrag(decimal.Zero) + ende);
		}

		/// <summary>
		/// Front filling only left-pads with zeros and never shortens: "7" with length 6 gives
		/// "000007". Back filling first cuts to length, then right-pads: "5" with length 3 gives
		/// "500", and "345" with length 2 gives "34".
		/// </summary>
		private string FillNulls(string wert, int length, bool vorneFüllen)
		{
			if (vorneFüllen)
			{
				for (int i = wert.Length; i < length; i++)
					wert = wert.Insert(0, "0");
			}
			else
			{
				if (wert.Length > length)
					wert = wert.Remove(length, wert.Length - length);
				for (int i = wert.Length; i < length; i++)
					wert = wert.Insert(i, "0");
			}
			return wert;
		}

		private string CreatePersNr(string nr)
		{
			return FillNulls(nr, 6, true);
		}

		/// <summary>
		/// Always yields the first day of the month as yyyyMM01, with a single-digit month padded
		/// to two digits.
		/// </summary>
		private string CreateDatum(DateTime dat)
		{
			if (dat.Month < 10)
				return dat.Year.ToString() + "0" + dat.Month.ToString() + "01";
			else
				return dat.Year.ToString() + dat.Month.ToString() + "01";
		}

		/// <summary>
		/// ToString("f2") rounds to two decimals, so the third decimal digit is always a padded 0.
		/// For example, -3.456 gives "3.46", which becomes "-00000003.460". Splitting on both ','
		/// and '.' handles either decimal separator.
		/// </summary>
		private string CreateEinheit(double wert)
		{
			string s;
			string[] f;
			string z;
			if (wert >= 0)
			{
				z = "+";
			}
			else
			{
				wert = -wert;
				z = "-";
			}
			f = wert.ToString("f2").Split(",.".ToCharArray());
			if (f.Length == 2)
			{
				s = FillNulls(f[0], 8, true) +
					"." +
					FillNulls(f[1], 3, false);
			}
			else
			{
				s = FillNulls(wert.ToString(), 8, true) +
					".000";
			}
			return z + s;
		}

		/// <summary>
		/// Fractions beyond two digits are cut off rather than rounded: 12.345 gives
		/// "+00000012.34". A value with no fraction, such as zero, gets ".00" added.
		/// </summary>
		private string CreateBetrag(decimal wert)
		{
			string s;
			string[] f;
			f = Math.Abs(wert).ToString().Split(",.".ToCharArray());
			if (f.Length == 2)
			{
				s = FillNulls(f[0], 8, true) +
					"." +
					FillNulls(f[1], 2, false);
			}
			else
			{
				s = FillNulls(Math.Abs(wert).ToString(), 8, true) +
					".00";
			}
			if (wert >= 0)
				return "+" + s;
			return "-" + s;
		}
		#endregion

		/// <summary>
		/// Returns the Menge text of the last row that has no employee, a wage type equal to the
		/// billing-period id and a non-null quantity. Returns null if no row matches.
		/// </summary>
		public string GetAbrechnungszeitraum()
		{
			string result = null;
			var lohnart = new IO.LohnExport.Lohnart(connector);
			foreach (DataRow row in DataTable.Rows)
			{
				if (row["#Mitarbeiter"] is DBNull && (int)row["_LohnartID"] == lohnart.Abrechnungszeitraum
					&& !(row["Menge"] is DBNull))
				{
					result = row["Menge"].ToString();
				}
			}
			return result;
		}

		public DataTable GetPapierExportTable()
		{
			// Struktur des Ziel-Datenpool
			// ------------------------------------
			// Index: #Mitarbeiter:int
			// MitarbeiterLohndatenTabelle: Personalnr, Lohnarten (Namen der Lohnarten)[decimal,double]

			// Lohnarten ermitteln
			DataTable result = new DataTable();
			DataColumn mitarbeiterId = new DataColumn("#Mitarbeiter", typeof(int));
			result.Columns.Add(mitarbeiterId);
			// The primary key lets Rows.Find merge all entries of one employee into a single row.
			result.PrimaryKey = new DataColumn[] { mitarbeiterId };
			DataColumn personalnr = new DataColumn("PersonalNr", typeof(int));
			result.Columns.Add(personalnr);
			// Column 0 of GBLohnart is read as the id and column 1 as the name. Only types mapped
			// by GetNummer get a column, typed double or decimal, including those mapped to number
			// 0.
			using (System.Data.OleDb.OleDbDataReader reader = connector.CreateCommand("select * from GBLohnart").ExecuteReader())
			{
				while (reader.Read())
				{
					Lohnnummer ln = GetNummer(reader.GetInt32(0));
					if (ln != null)
						result.Columns.Add(reader.GetString(1), ln._datentyp);
				}
			}
			foreach (DataRow row in DataTable.Rows)
			{
				// MItarbeiter muss vorhanden sein
				if (row["#Mitarbeiter"] is DBNull) continue;
				DataRow mitarbeiterRow = result.Rows.Find(row["#Mitarbeiter"]);
				if (mitarbeiterRow == null)
				{
					mitarbeiterRow = result.NewRow();
					mitarbeiterRow["#Mitarbeiter"] = row["#Mitarbeiter"];
					mitarbeiterRow["PersonalNr"] = row["PersonalNr"];
					result.Rows.Add(mitarbeiterRow);
				}
				// Entries whose type name has no column are dropped. A later entry of the same
				// type for the same employee overwrites the earlier one.
				if (mitarbeiterRow.Table.Columns.Contains(row["Lohnart"].ToString()))
					mitarbeiterRow[row["Lohnart"].ToString()] = row["Menge"];
			}

			// Alle Spalten löschen, die nur null enthalten
			foreach (DataColumn column in result.Columns)
			{
				bool delete = true;
				foreach (DataRow mitarbeiterRow in result.Rows)
				{
					if (!mitarbeiterRow.IsNull(column))
					{
						delete = false;
						break;
					}
				}
				// Renaming instead of removing leaves the column collection unchanged while it is
				// being enumerated. With no rows at all, every column, including #Mitarbeiter,
				// gets the underscore prefix.
				if (delete)
					column.ColumnName = "_" + column.ColumnName;
			}

			// Tabelle wieder zurückgeben
			return result;
		}

		/// <summary>
		/// The target wage number, the value type (double fills the quantity field, decimal fills
		/// the amount field) and whether the entry uses the "000" unit layout.
		/// </summary>
		private class Lohnnummer
		{
			public int _artNr;
			public Type _datentyp;
			public bool _isEinheit;
			public Lohnnummer(int artNr, Type datentyp, bool isEinheit)
			{
				_artNr = artNr;
				_datentyp = datentyp;
				_isEinheit = isEinheit;
			}
		}
	}
}
