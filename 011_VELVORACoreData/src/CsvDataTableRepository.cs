/*
 * Reads and writes CSV files as DataTables, using the system default encoding in both directions.
 * Loading lets FileHelpers build the table and then copies the header names into the column
 * captions. Writing emits the captions as the header row and formats each value through
 * CsvOptions' non-public ValueToString method, obtained by reflection.
 */
using System;
using System.Data;
using System.Reflection;
using System.Linq;
using System.IO;
using System.Text;
using FileHelpers;
using FileHelpers.Options;

namespace VELVORA.Core.Data
{
    public class CsvDataTableRepository
    {
        public DataTable LoadCSV(string fileName)
        {
            // An empty file makes First throw InvalidOperationException.
            var headerLine = File.ReadLines(fileName, Encoding.Default).First();
            // A semicolon anywhere in the header selects ';', otherwise ','; e.g. "Name;Ort,PLZ"
            // is split on ';' into "Name" and "Ort,PLZ".
            var delimiter = headerLine.Contains(";") ? ';' : ',';
            var result = CommonEngine.CsvToDataTable(fileName, "Import", delimiter, true);
            var names = headerLine.Split(delimiter);
            
            for (var i = 0; i < names.Length; i++)
            {
                // This assumes the table has at least as many columns as there are header names;
                // the names become captions exactly as written.
                result.Columns[i].Caption = names[i];  
            }
            return result;
        }

        public void WriteTo(DataTable table, string fileName)
        {
            DataTableToCsv(table, fileName, ';');
        }

        private void DataTableToCsv(DataTable dt, string filename, char delimeter)
        {
            var options = new CsvOptions(string.Empty, delimeter, -1);
            var method = typeof(CsvOptions).GetMethod("ValueToString", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod);

            using (var sw = new StreamWriter(filename, false, Encoding.Default))
            {
                // HEADER
                for (var i = 0; i < dt.Columns.Count; i++)
                {
                    if (i > 0) sw.Write(delimeter);
                    sw.Write(dt.Columns[i].Caption.Replace("_", " "));
                }
                sw.WriteLine();

                // BODY
                foreach (DataRow row in dt.Rows)
                {
                    object[] values = row.ItemArray;
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Add separator if this isn't the first value
                        if (i > 0)
                            sw.Write(delimeter);

                        object value = values[i];
                        if (value is string field && (field.Contains(Environment.NewLine) || field.IndexOf(delimeter) >= 0 || field.Contains("\"")))
                        {
                            // Values that contain a line break, the delimiter or a quote are quoted,
                            // with inner quotes doubled.
                            value = "\"" + field.Replace("\"", "\"\"") + "\"";
                        }
                        // Every value, quoted above or not, still goes through ValueToString, so
                        // its formatting applies after the quoting.
                        sw.Write(method.Invoke(options, new object[] { value }));
                    }
                    // Each row ends with Environment.NewLine, the same terminator WriteLine wrote
                    // after the header.
                    sw.Write(Environment.NewLine);
                }
            }
        }
    }
}
