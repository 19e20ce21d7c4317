using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Xunit;
using Einstellungen = VELVORA.GEObüro.Parameter.GEObüroEinstellungen;

namespace VELVORA.Tests.GEObuero.Auftrag
{
    /// <summary>
    /// The calculator reads the program's settings through GEObüroMain; the tests that set them run
    /// apart from all others.
    /// </summary>
    [CollectionDefinition(nameof(ProgrammEinstellungen), DisableParallelization = true)]
    public class ProgrammEinstellungen
    {
    }

    /// <summary>
    /// A business trip's costs: the allowance from its tax-free and taxable parts, and the mileage
    /// of a private vehicle at the rates of the trip's version (before 2022 or from 2022).
    /// </summary>
    [Collection(nameof(ProgrammEinstellungen))]
    public class DienstreiseTests
    {
        private static DataTable Reisen()
        {
            var table = new DataTable();
            foreach (var name in new[] { "#Mitarbeiter", "#Mitarbeiter#Mitfahrer", "_dienstadr", "_wohnadr", "Version", "km_privat", "km_Mitfahrer", "km_unbefestigte_Straßen", "_fahrzeugArt" })
                table.Columns.Add(name, typeof(int));
            foreach (var name in new[] { "_privat", "Fahrer", "_zugelassen", "Gepäck", "erhebliches_dienstliches_Interesse" })
                table.Columns.Add(name, typeof(bool));
            foreach (var name in new[] { "Dienstreise#Datum", "Abfahrt", "Rückkehr" })
                table.Columns.Add(name, typeof(DateTime));
            foreach (var name in new[] { "Tagegeld", "TGsteuerfrei", "TGsteuerpflichtig", "Fahrtkosten" })
                table.Columns.Add(name, typeof(decimal));
            table.Columns.Add("Beginn", typeof(float));
            table.Columns.Add("Ende", typeof(float));
            table.Columns.Add("_faktor", typeof(float));
            table.Columns.Add("_Gemeinde", typeof(string));
            return table;
        }

        private static DataRow Reise(DataTable table, DienstreiseVersion version, float faktor, decimal steuerfrei, decimal steuerpflichtig)
        {
            var row = table.NewRow();
            row["#Mitarbeiter"] = 3;
            row["Version"] = (int)version;
            row["_faktor"] = faktor;
            row["TGsteuerfrei"] = steuerfrei;
            row["TGsteuerpflichtig"] = steuerpflichtig;
            row["_privat"] = true;
            row["Fahrer"] = true;
            row["erhebliches_dienstliches_Interesse"] = false;
            table.Rows.Add(row);
            return row;
        }

        [Fact]
        public void Dienstreise_BerechnetTagegeldUndFahrtkostenNachDerVersionDerReise()
        {
            var table = Reisen();
            var reise2021 = Reise(table, DienstreiseVersion.Before2022, 1f, 14m, 6m);
            reise2021["_zugelassen"] = true;
            reise2021["Gepäck"] = true;
            reise2021["km_privat"] = 100;
            reise2021["km_Mitfahrer"] = 100;
            var reise2022 = Reise(table, DienstreiseVersion.From2022, 0.5f, 28m, 0m);
            reise2022["km_privat"] = 100;
            reise2022["km_unbefestigte_Straßen"] = 10;
            var mitfahrer = Reise(table, DienstreiseVersion.Before2022, 1f, 10m, 0m);
            mitfahrer["#Mitarbeiter#Mitfahrer"] = 5;
            mitfahrer["km_privat"] = 80;
            mitfahrer["km_Mitfahrer"] = 50;

            // The settings' defaults read the database (the old VAT rate), which is not here; the
            // trip settings set their own defaults.
            GEObüroMain.GBEinstellungenStatic = new Einstellungen(false);
            try
            {
                new ReisekostenCalculator().Calculate(table);
            }
            finally
            {
                GEObüroMain.GBEinstellungenStatic = null;
            }

            // (14 + 6) x 1; 100 km at 0.35 + 0.02 for luggage, 100 passenger km at 0.02
            Assert.Equal(20m, reise2021["Tagegeld"]);
            Assert.Equal(39m, reise2021["Fahrtkosten"]);
            // (28 + 0) x 0.5; (100 km at 0.30 + 10 km unpaved at 0.05) x 0.5
            Assert.Equal(14m, reise2022["Tagegeld"]);
            Assert.Equal(15.25m, reise2022["Fahrtkosten"]);
            // a passenger gets only the passenger kilometres, no allowance of his own
            Assert.Equal(0m, mitfahrer["Tagegeld"]);
            Assert.Equal(1m, mitfahrer["Fahrtkosten"]);
            Assert.Equal(DBNull.Value, mitfahrer["km_privat"]);
        }

        [Theory]
        [InlineData(true, 35)]     // licensed vehicle without luggage
        [InlineData(false, 25)]    // vehicle not licensed
        public void Fahrtkosten2013_NachZulassung(bool zugelassen, double fahrtkosten)
        {
            var row = Reisen().Rows.Add();
            row["_zugelassen"] = zugelassen;
            row["Gepäck"] = false;
            row["km_privat"] = 100;
            row["_faktor"] = 1f;

            Assert.Equal((decimal)fahrtkosten, new FahrtkostenCalculator2013(new DienstreiseSettingsBefore2022()).GetFahrtkosten(row));
        }

        [Theory]
        [InlineData(null, 35)]     // considerable official interest
        [InlineData(1, 25)]        // a bicycle keeps its rate
        public void Fahrtkosten2022_MitErheblichemDienstlichemInteresse(int? fahrzeugArt, double fahrtkosten)
        {
            var row = Reisen().Rows.Add();
            row["erhebliches_dienstliches_Interesse"] = true;
            row["_fahrzeugArt"] = (object)fahrzeugArt ?? DBNull.Value;
            row["km_privat"] = 100;
            row["_faktor"] = 1f;

            Assert.Equal((decimal)fahrtkosten, new FahrtkostenCalculator2022(new DienstreiseSettingsFrom2022()).GetFahrtkosten(row));
        }

        /// <summary>
        /// The travel expenses file (GBSummenListe) splits a person's name into first name and
        /// surname at the last blank; a person with a salutation but no name has neither.
        /// </summary>
        [Theory]
        [InlineData("Anna Maria Schulz", "Anna Maria", "Schulz")]
        [InlineData("", "", "")]
        public void Reisekostendatei_TeiltDenNamenAmLetztenLeerzeichen(string name, string vorname, string zuname)
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("_Anrede", typeof(string));
            var row = table.Rows.Add(name, "Frau");
            var liste = (GBSummenListe)FormatterServices.GetUninitializedObject(typeof(GBSummenListe));
            GC.SuppressFinalize(liste);
            var args = new object[] { row, null, null };

            typeof(GBSummenListe).GetMethod("vorZunameAusAdr", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(liste, args);

            Assert.Equal(vorname, args[1]);
            Assert.Equal(zuname, args[2]);
        }

        /// <summary>
        /// The daily allowance certificate (GBTagegeldbescheinigung) merges the rows of a day; a
        /// line comes back once per cadastral district of its order, and counts once.
        /// </summary>
        [Fact]
        public void Tagegeldbescheinigung_ZähltBeifahrerkmEinerZeileEinmal()
        {
            var table = new DataTable();
            table.Columns.Add("#Mitarbeiter", typeof(int));
            table.Columns.Add("Datum", typeof(DateTime));
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("km", typeof(int));
            table.Columns.Add("Beifahrerkm", typeof(int));
            table.Columns.Add("gemarkung", typeof(string));
            table.Columns.Add("Entfernung", typeof(double));
            var tag = new DateTime(2024, 3, 4);
            table.Rows.Add(3, tag, 7, 40, 40, "Nord", 5.0);
            table.Rows.Add(3, tag, 7, 40, 40, "Süd", 8.0);
            table.Rows.Add(3, tag, 8, 10, 10, DBNull.Value, -1.0);
            table.AcceptChanges();   // as filled from the database
            var bescheinigung = (GBTagegeldbescheinigung)FormatterServices.GetUninitializedObject(typeof(GBTagegeldbescheinigung));
            GC.SuppressFinalize(bescheinigung);

            typeof(GBTagegeldbescheinigung).GetMethod("zusammenfassen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bescheinigung, new object[] { table });

            var row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal(50, row["km"]);
            Assert.Equal(50, row["Beifahrerkm"]);
        }

        /// <summary>A list that writes no grid into the report.</summary>
        private class Liste : GBBasisListe
        {
            public override bool WriteReport(ReportWriter rp) => true;
        }

        /// <summary>A grid on no form (Mono's grid would else look for its list again and again).</summary>
        private class Gitter : GBGrid
        {
            protected override void OnDataSourceChanged(EventArgs e) { }
        }

        /// <summary>
        /// The daily allowance certificate (GBTagegeldbescheinigung) names its totals of
        /// allowances and expenses with their own texts, also with the program's texts translated.
        /// </summary>
        [Fact]
        public void Tagegeldbescheinigung_BenenntZulagenUndAuslagenÜbersetztMitIhremText()
        {
            var table = new DataTable();
            table.Columns.Add("Datum", typeof(DateTime));
            table.Columns.Add("Stunden", typeof(double));
            foreach (var name in new[] { "TGsteuerfrei", "TGsteuerpflichtig", "Zulage1", "Zulage2", "Zulage3", "Auslagen" })
                table.Columns.Add(name, typeof(decimal));
            table.Columns.Add("km", typeof(int));
            table.Columns.Add("Formel", typeof(string));
            table.Rows.Add(new DateTime(2024, 3, 4), 9.0, 6m, 0m, 1m, 2m, 3m, 4m, 40, "8:6;14:12");
            var anzeige = new DataTable("Anzeige");
            anzeige.Columns.Add("Stunden", typeof(float));
            foreach (var name in new[] { "steuerfrei", "steuerpflichtig", "Zulage1", "Zulage2", "Zulage3", "Auslagen" })
                anzeige.Columns.Add(name, typeof(decimal));
            anzeige.Columns.Add("Privat Kfz(km)", typeof(int));
            anzeige.Rows.Add(9f, 6m, 0m, 1m, 2m, 3m, 4m, 40);
            var grid = new Gitter();
            grid.TableStyles.Add(new DataGridTableStyle { MappingName = "Anzeige" });
            foreach (DataColumn spalte in anzeige.Columns)
                grid.TableStyles[0].GridColumnStyles.Add(new CustomDataGridColumnStyle(new TextBox()) { MappingName = spalte.ColumnName });
            grid.BindingContext = new BindingContext();
            grid.DataSource = anzeige;
            var liste = (Liste)FormatterServices.GetUninitializedObject(typeof(Liste));
            var bescheinigung = (GBTagegeldbescheinigung)FormatterServices.GetUninitializedObject(typeof(GBTagegeldbescheinigung));
            GC.SuppressFinalize(liste);
            GC.SuppressFinalize(bescheinigung);
            typeof(GBBasisListe).GetField("Grid", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(liste, grid);
            var rp = (ReportWriter)FormatterServices.GetUninitializedObject(typeof(ReportWriter));
            var bericht = new MemoryStream();
            typeof(ReportWriter).GetField("writer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rp, new StreamWriter(bericht));
            typeof(ReportWriter).GetField("openTags", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rp, new Stack());
            var ml = typeof(GBTagegeldbescheinigung).Assembly.GetType("VELVORA.GEObüro.ML.ml");
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(ml.TypeHandle);
            var übersetzen = ml.GetField("translationActive", BindingFlags.NonPublic | BindingFlags.Static);
            var vorher = übersetzen.GetValue(null);
            // The settings' defaults read the database; the private car rate is set here.
            GEObüroMain.GBEinstellungenStatic = new Einstellungen(false) { Priv_Km = 0.3m };
            übersetzen.SetValue(null, true);
            try
            {
                typeof(GBTagegeldbescheinigung).GetMethod("writeAuswertungsEnde", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bescheinigung, new object[] { rp, liste, table, table.Rows[0] });
                rp.Writer.Flush();
            }
            finally
            {
                übersetzen.SetValue(null, vorher);
                GEObüroMain.GBEinstellungenStatic = null;
            }

            var text = Encoding.UTF8.GetString(bericht.ToArray());
            Assert.Single(Regex.Matches(text, "ohne Lohnsteuerabzug gezahltes Tagegeld:"));
        }
    }
}
