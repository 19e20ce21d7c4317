/*
 * Holds one saved search: its name, type, list of criteria and SQL text, plus the user id taken
 * from GBForm.UserID at construction. GetSQLStatement replaces each $MID$ in the SQL with the
 * current employee ID. getControlValue looks up the value of a criterion by its control name.
 */
using System;
using System.Collections;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class SuchAbfrage
	{
		public SuchAbfrage(string name, string typ, ArrayList kriterien, string sqlStatement, bool einfacheSucheActive)
		{
			AbfrageName = name;
			AbfrageTyp = typ;
			Kriterien = kriterien;
			UserID = GBForm.UserID;
			SQLStatement = sqlStatement;
			EinfacheSucheActive = einfacheSucheActive;
		}

		/// <summary>
		/// The parameterless constructor lets XmlSerializer create the object while reading the
		/// stored searches.
		/// </summary>
		public SuchAbfrage() { }

		public string AbfrageName { get; set; }

		public string AbfrageTyp { get; set; }

		public int UserID { get; set; }

		public ArrayList Kriterien { get; set; }

		public string SQLStatement { get; set; }

		public string GetSQLStatement()
		{
			return SQLStatement.Replace("$MID$", GEObüroMain.MitarbeiterID.ToString());
		}

		public string CalculatedSQLStatement { get; set; }

		public bool EinfacheSucheActive { get; set; }

		public object getControlValue(string controlName)
		{
			// Null entries are skipped, the first match wins, and no match returns null. Any
			// non-null entry that is not a Suchkriterium makes the cast throw.
			foreach (Suchkriterium kriterium in Kriterien)
			{
				if (kriterium?.ControlName == controlName)
					return kriterium.ControlValue;
			}

			return null;
		}

		public override string ToString()
		{
			return this.AbfrageName;
		}
	}
}
