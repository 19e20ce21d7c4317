/*
 * Writes a two-column table through CsvDataTableRepository and checks the lines: a header of
 * column names, then values joined by semicolons. A value containing a semicolon or a quote is
 * wrapped in quotes, with each inner quote doubled.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using VELVORA.Core.Data;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class CsvDataTableRepositoryTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name gives each test instance its own file; Dispose removes it if it was
        /// written.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "velvora011-" + Guid.NewGuid() + ".dat");

        public void Dispose()
        {
            if (File.Exists(file))
                File.Delete(file);
        }

        [Fact]
        public void WriteTo_QuotesValuesWithSemicolonOrQuotes()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Ort", typeof(string));
            table.Rows.Add("Müller; Meier", "Stuttgart");
            table.Rows.Add("Büro \"Berg\"", "Esslingen");

            new CsvDataTableRepository().WriteTo(table, file);

            // The file is read back with Encoding.Default, so the umlauts compare equal only if
            // the writer uses that same encoding.
            Assert.Equal(new[] { "Name;Ort", "\"Müller; Meier\";Stuttgart", "\"Büro \"\"Berg\"\"\";Esslingen" }, File.ReadAllLines(file, Encoding.Default));
        }
    }
}
