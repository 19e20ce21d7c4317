/*
 * Splits a CSV data file into single-row files, one row at a time. For each row the same path is
 * overwritten with only that row, and then the row's ID is yielded. Because the iterator is lazy,
 * the file holds a given row only until the caller advances.
 */
using VELVORA.GEObüro.IO;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class SerienbriefData : ISerienbriefData
    {
        public int CountAdressen(string datFileToSplit)
        {
            var repository = new CsvDataTableRepository();
            var table = repository.LoadCSV(datFileToSplit);

            return table.Rows.Count;
        }

        public IEnumerator<int?> GenerateFileForLinesFrom(string datFileToSplit)
        {
            var repository = new CsvDataTableRepository();
            var table = repository.LoadCSV(datFileToSplit);
            // Clone copies the schema without rows, so copy starts empty and holds one imported
            // row per pass.
            var copy = table.Clone();

            var anzahl = table.Rows.Count;

            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < anzahl; i++)
                {
                    var row = table.Rows[i];

                    copy.ImportRow(row);

                    repository.WriteTo(copy, datFileToSplit);
                    //Liste leeren
                    copy.Clear();

                    // The ID column must convert to an int.
                    yield return Convert.ToInt32(row["ID"]);
                }
            }
        }

        private string[] ReadLines(string datFileToSplit)
        {
            return File.ReadAllLines(datFileToSplit, Encoding.Default);
        }
    }
}
