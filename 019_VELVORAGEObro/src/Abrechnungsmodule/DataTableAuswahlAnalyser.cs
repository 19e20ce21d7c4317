/*
 * Builds a localized warning about rows whose Auswahl column is 0. It filters the helper's
 * DataTable, sums those rows through the helper's overridable GetBetragFrom and returns the text,
 * or null when no row matches.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
    class DataTableAuswahlAnalyser
    {
        public string GetMessage(RechnungsdatenTableHelper tableHelper, string name)
        {
            var table = tableHelper.DataTable;
            var rows = GetNichtZugewieseneRowsFrom(table);
            var count = rows.Count();
            if (count > 0)
            {
                var columnNameBetrag = GetColumnNameBetragFrom(table);
                var columnNameAnzahl = GetColumnNameAnzahlFrom(table);
                
                var betrag = tableHelper.GetBetragFrom(rows);

                // {3} adds the plural "n" when count exceeds 1: 1 row gives "wurde … zeile", 3
                // rows give "wurden … zeilen"; {4:C} formats the sum as currency; {2} appends a
                // line break.
                var result = string.Format(
                    ml.ml_string(4578, "Es wurde{3} {0} {1}zeile{3} mit einem Wert von {4:C} nicht zugewiesen.{2}"),
                    count, name, Environment.NewLine, count > 1 ? "n" : "", betrag);
                return result;
            }
            return null;
        }

        private string GetColumnNameBetragFrom(DataTable table)
        {
            if (table.Columns.Contains("Betrag"))
                return "Betrag";
            return "_Kosten";
        }

        private string GetColumnNameAnzahlFrom(DataTable table)
        {
            if (table.Columns.Contains("Anzahl"))
                return "Anzahl";
            return "Soll#Dauer";
        }

        private DataRow[] GetNichtZugewieseneRowsFrom(DataTable table)
        {
            // DataTable.Select filter expression; it returns an empty array when no row matches.
            return table.Select("Auswahl=0");
        }
    }
}
