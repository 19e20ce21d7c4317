using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
	/// <summary>
	/// Stellt Funktionen für die Überprüfung von <see cref="RechnungsdatenTableHelper"/> zur Verfügung.
	/// </summary>
	internal class DataTableAuswahlAnalyser
	{
		/// <summary>
		/// Gibt eine Meldung zurück, falls Zeile(n) im 
		/// <see cref="RechnungsdatenTableHelper"/>
		/// nicht zugewiesen sind. Falls alle Zeilen zugewiesen sind wird null zurückgegeben.
		/// </summary>
		public string GetMessage(RechnungsdatenTableHelper tableHelper, string name)
		{
			DataTable auswahlTable = tableHelper.DataTable;
			// Only rows with Auswahl false are counted. Rows whose Auswahl is NULL are left out of
			// both the count and the total.
			DataRow[] rows = this.GetNichtZugewieseneRowsFrom(auswahlTable);
			int anzahl = rows.Count();
			if (anzahl > 0)
			{
				string colBetrag = GetColumnNameBetragFrom(auswahlTable);
				string colAnzahl = this.GetColumnNameAnzahlFrom(auswahlTable);

				decimal betrag = tableHelper.GetBetragFrom(rows);
				// The plural suffix depends on the count: 1 row gives "wurde 1 ...zeile", 3 rows
				// give "wurden 3 ...zeilen".
				string s = anzahl > 1 ? "n" : "";
				// {4:C} formats the total as currency in the current culture.
				return string.Format("Es wurde{0} {1} {2}zeile{3} mit einem Wert von {4:C} nicht zugewiesen.{5}",
						   s,
						   anzahl,
						   name,
						   s,
						   betrag,
						   Environment.NewLine);
			}
			return null;
		}

		private string GetColumnNameBetragFrom(DataTable table)
		{
			if (table.Columns.Contains("Betrag"))
			{
				return "Betrag";
			}
			else
			{
				return "_Kosten";
			}
		}

		private string GetColumnNameAnzahlFrom(DataTable table)
		{
			if (table.Columns.Contains("Anzahl"))
			{
				return "Anzahl";
			}
			else
			{
				return "Soll#Dauer";
			}
		}

		private DataRow[] GetNichtZugewieseneRowsFrom(DataTable table)
		{
			return table.Select("Auswahl=0");
		}
	}
}
