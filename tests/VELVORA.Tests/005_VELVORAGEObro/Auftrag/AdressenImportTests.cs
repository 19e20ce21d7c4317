using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using VELVORA.GEObüro;
using Xunit;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The import turns the address data read from a file into the GBAdresse row that Save writes.
    /// The constructor loads the table's schema from the database, so the test hands the import a
    /// table built like that schema and calls the mapping of Save.
    /// </summary>
    public class AdressenImportTests
    {
        private static DataRow Zeile(AdressenImport.Adressdaten adresse)
        {
            var table = new DataTable("GBAdresse");
            var id = table.Columns.Add("ID", typeof(int));
            id.AutoIncrement = true;
            id.AutoIncrementSeed = -1;
            id.AutoIncrementStep = -1;
            foreach (var name in new[] { "Firma", "Nachname", "Strasse", "PLZ", "Ort" })
                table.Columns.Add(name, typeof(string));
            table.Columns.Add("#PAnrede", typeof(int));
            table.Columns.Add("#PAnrede#PAnrede2", typeof(int));
            table.Columns.Add("Anonym", typeof(bool)).AllowDBNull = false;
            table.Columns.Add("Datum_angelegt", typeof(DateTime)).ReadOnly = true;

            var import = (AdressenImport)FormatterServices.GetUninitializedObject(typeof(AdressenImport));
            GC.SuppressFinalize(import);
            typeof(AdressenImport).GetField("table", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, table);
            var createDataRow = typeof(AdressenImport).GetMethod("createDataRow", BindingFlags.NonPublic | BindingFlags.Instance);
            return (DataRow)createDataRow.Invoke(import, new object[] { adresse });
        }

        [Fact]
        public void Import_LegtDieGelesenenAdressdatenAlsNeueAdresszeileAn()
        {
            var row = Zeile(new AdressenImport.Adressdaten
            {
                Firma = "Vermessungsbüro Kern",
                Nachname = "Kern",
                PLZ = "79098",
                Ort = "Freiburg",
                PAnrede = 1,
                PAnrede2 = 2,
            });

            Assert.Single(row.Table.Rows);
            Assert.True((int)row["ID"] < 0);
            Assert.Equal("Vermessungsbüro Kern", row["Firma"]);
            Assert.Equal("79098", row["PLZ"]);
            // a column is matched to the field named after its last '#'
            Assert.Equal(1, row["#PAnrede"]);
            Assert.Equal(2, row["#PAnrede#PAnrede2"]);
            // an empty field leaves the column empty, a column that needs a value gets 0
            Assert.Equal(DBNull.Value, row["Strasse"]);
            Assert.Equal(false, row["Anonym"]);
            Assert.Equal(DBNull.Value, row["Datum_angelegt"]);
        }
    }
}
