/*
 * Builds a district export in memory, writes it with its schema to a temporary file and hands the
 * read-back DataSet to GemarkungsImport through its non-public field dataSet, as Process would
 * have read it. The import's non-public steps are then called by name through reflection. The
 * exception from inside a step is rethrown, so each test asserts on that step's own exception type
 * and message. Each test gets its own file name, and Dispose deletes it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using VELVORA.GEObüro.IO;
using Xunit;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The land district import reads a file that the district export wrote (the levels of one
    /// Land, with schema). Process writes through the database in one transaction, so these tests
    /// run its steps before the first write: the checks of the file and the rewriting of its ids.
    /// </summary>
    public class GemarkungsImportTests : IDisposable
    {
        private readonly string datei = Path.Combine(Path.GetTempPath(), "velvora-orte-" + Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            File.Delete(datei);
        }

        private static DataTable Table(DataSet dataSet, string name, params string[] intColumns)
        {
            var table = dataSet.Tables.Add(name);
            table.Columns.Add("ID", typeof(int));
            foreach (var column in intColumns)
                table.Columns.Add(column, typeof(int));
            table.Columns.Add("Name", typeof(string));
            return table;
        }

        /// <summary>Writes the file as GemarkungsExportForm does and reads it as Process does.</summary>
        private GemarkungsImport Import(string[] länder, params (string name, string schlüssel)[] gemarkungen)
        {
            var export = new DataSet();
            var land = Table(export, "GBGemarkungsLand");
            foreach (var name in länder)
                land.Rows.Add(land.Rows.Count + 1, name);
            // Fixed ids for the levels below Land: Bezirk 10 and Kreis 20 point at Land 1,
            // Gemarkung ids start at 30 under Kreis 20, and address row 40 links Gemarkung 30 to
            // address 7 with a null name.
            Table(export, "GBGemarkungsBezirk", "#GemarkungsLand").Rows.Add(10, 1, "Braunschweig");
            Table(export, "GBGemarkungsKreis", "#GemarkungsLand", "#GemarkungsBezirk").Rows.Add(20, 1, 10, "Peine");
            var gemarkung = Table(export, "GBGemarkung", "#GemarkungsKreis");
            gemarkung.Columns.Add("Schlüssel", typeof(string));
            foreach (var (name, schlüssel) in gemarkungen)
                gemarkung.Rows.Add(30 + gemarkung.Rows.Count, 20, name, schlüssel);
            Table(export, "GBGemarkungAdresse", "#Gemarkung", "#Adresse").Rows.Add(40, 30, 7, null);
            // With the schema written, ReadXml gives the int columns back as int, which the casts
            // in the tests rely on.
            export.WriteXml(datei, XmlWriteMode.WriteSchema);

            var import = new GemarkungsImport(datei, true);
            var dataSet = new DataSet();
            dataSet.ReadXml(datei);
            // The import's own reading is skipped: the DataSet read here goes straight into its
            // non-public field, which the steps below work on.
            typeof(GemarkungsImport).GetField("dataSet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(import, dataSet);
            return import;
        }

        private static DataSet DataSet(GemarkungsImport import) =>
            (DataSet)typeof(GemarkungsImport).GetField("dataSet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import);

        private static void Schritt(GemarkungsImport import, string name, params object[] args)
        {
            try
            {
                typeof(GemarkungsImport).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(import, args);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps what the step throws; rethrowing the inner exception lets
                // Assert.Throws match ApplicationException or SyntaxErrorException directly.
                throw e.InnerException;
            }
        }

        [Fact]
        public void TheFilesIdsTurnNegativeAndFollowTheNewDatabaseIds()
        {
            var import = Import(new[] { "Niedersachsen" }, ("Peine", "031234"), ("Vöhrum", "031235"));

            // Every id and every foreign key turns negative, the address reference included:
            // Bezirk 10 becomes -10 and address 7 becomes -7.
            Schritt(import, "SetIdentityColumnsToNegative");
            // As ImportLand and ImportKreis do once the database gave their rows new ids.
            Schritt(import, "UpdateTables", "GemarkungsLand", -1, 501);
            Schritt(import, "UpdateTables", "GemarkungsKreis", -20, 520);

            var dataSet = DataSet(import);
            var bezirk = dataSet.Tables["GBGemarkungsBezirk"].Rows[0];
            Assert.Equal((-10, 501), ((int)bezirk["ID"], (int)bezirk["#GemarkungsLand"]));
            Assert.Equal(new[] { (-30, 520), (-31, 520) },
                dataSet.Tables["GBGemarkung"].Rows.Cast<DataRow>().Select(r => ((int)r["ID"], (int)r["#GemarkungsKreis"])));
            var adresse = dataSet.Tables["GBGemarkungAdresse"].Rows[0];
            Assert.Equal((-30, -7), ((int)adresse["#Gemarkung"], (int)adresse["#Adresse"]));
        }

        [Theory]
        [InlineData("Niedersachsen;Bremen", "031234", "Gemarkungsdatei enthält Gemarkungsdaten mehrerer Länder")]
        [InlineData("Niedersachsen", "1234", "Gemarkungsdatei enthält für 'Niedersachsen' keinen Länderschlüssel")]
        public void AFileOfSeveralLänderOrWithoutLandKey_IsRefused(string länder, string schlüssel, string meldung)
        {
            var import = Import(länder.Split(';'), ("Peine", schlüssel));

            var error = Assert.Throws<ApplicationException>(() => Schritt(import, "UpdateExistingGemarkungsschlüssel"));
            Assert.Equal(meldung, error.Message);
        }

        [Fact]
        public void KeysTooShortForALandKey_AreRefusedWithTheFirstFiveNames()
        {
            // Six names with the one-digit key "3" come before Peine's valid key; the message
            // names only the first five and ends with "...".
            var import = Import(new[] { "Niedersachsen" },
                new[] { "A", "B", "C", "D", "E", "F" }.Select(name => (name, "3")).Append(("Peine", "031234")).ToArray());

            var error = Assert.Throws<SyntaxErrorException>(() => Schritt(import, "ImportGemarkung"));
            Assert.Equal("Folgende Gemarkungen haben einen zu kurzen Schlüssel:\n\nA,\nB,\nC,\nD,\nE,\n...", error.Message);
        }
    }
}
