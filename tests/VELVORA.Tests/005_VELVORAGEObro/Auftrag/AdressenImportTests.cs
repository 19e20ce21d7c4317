using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEOgraf.Data;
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

        /// <summary>
        /// The parcel import of an order (GBAuftrag, from a GEOgraf file) writes one
        /// GBAuftragGemarkung row per parcel and owner. An owner deleted in the import dialog is
        /// left out, and importing the file again adds no second row.
        /// </summary>
        [Fact]
        public void Flurstücksimport_SchreibtJeFlurstückUndEigentümerEineZeile()
        {
            var daten = new FlurstücksDataSet();
            var flurstück = daten.Flurstück.NewRow();
            flurstück["ID"] = 1;
            flurstück["__Gemarkung"] = 12;
            flurstück["Flur"] = "3";
            flurstück["Flurstück"] = "17/2";
            daten.Flurstück.Rows.Add(flurstück);
            foreach (var (id, adresse) in new[] { (1, 40), (2, 41) })
            {
                var eigentümer = daten.Adressen.NewRow();
                eigentümer["ID"] = id;
                eigentümer["__Adresse"] = adresse;
                daten.Adressen.Rows.Add(eigentümer);
                daten.AdressenFlurstück.Rows.Add(id, 1, "1");
            }
            daten.AcceptChanges();
            daten.Adressen.Rows.Find(2).Delete();

            var gemarkungen = new DataTable("GBAuftragGemarkung");
            gemarkungen.Columns.Add("ID", typeof(int)).AutoIncrement = true;
            foreach (var name in new[] { "#Auftrag", "#Gemarkung", "#Adresse" })
                gemarkungen.Columns.Add(name, typeof(int));
            foreach (var name in new[] { "Flur", "Flurstück", "Flurstückslage", "Buchungsblattkennzeichen", "BaulastNr", "Nutzungsart" })
                gemarkungen.Columns.Add(name, typeof(string));
            foreach (var name in new[] { "Buchfläche", "Rechtswert", "Hochwert" })
                gemarkungen.Columns.Add(name, typeof(double));

            var auftrag = (GBAuftrag)FormatterServices.GetUninitializedObject(typeof(GBAuftrag));
            GC.SuppressFinalize(auftrag);
            var mitEigentümer = typeof(GBAuftrag).GetMethod("AddFlurstückeMitEigentümer", BindingFlags.NonPublic | BindingFlags.Instance);
            mitEigentümer.Invoke(auftrag, new object[] { daten.Flurstück, daten.Adressen, gemarkungen, 7 });
            mitEigentümer.Invoke(auftrag, new object[] { daten.Flurstück, daten.Adressen, gemarkungen, 7 });

            var zeile = Assert.Single(gemarkungen.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { 7, 12, 40, "3", "17/2" },
                new[] { zeile["#Auftrag"], zeile["#Gemarkung"], zeile["#Adresse"], zeile["Flur"], zeile["Flurstück"] });
        }
    }
}
