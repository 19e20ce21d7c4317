using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.IO.SFibuExport;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The DATEV export of the invoice bookings: the program's DATEV settings give the header of
    /// the batch file, each booking becomes a batch line (gross amount, tax key, invoice number,
    /// cost centre, service date).
    /// </summary>
    public class DatevExportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-datev-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public DatevExportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>The booking rows as the invoice bookings query delivers them (its columns, in its order).</summary>
        private static DataTable Buchungen()
        {
            var table = new DataTable();
            foreach (var (name, typ) in new[] { ("Betrag", typeof(decimal)), ("Datum", typeof(DateTime)), ("Belegnr", typeof(string)),
                         ("debitorKontonummer", typeof(int)), ("Kontonummer", typeof(int)), ("USTSatz", typeof(float)), ("Nummer", typeof(long)),
                         ("buchungstext", typeof(string)), ("Kostenstelle", typeof(int)), ("#Eingangsrechnung", typeof(int)), ("storniert", typeof(long)),
                         ("BU_Schlüssel_ausgeben", typeof(bool)), ("BU_Schlüssel_ausgeben_Gegenkonto", typeof(bool)), ("Leistungsdatum", typeof(DateTime)),
                         ("Kurzname", typeof(string)), ("Name1", typeof(string)), ("Anrede", typeof(string)), ("#Buchungsart", typeof(int)),
                         ("buchen", typeof(bool)), ("ID", typeof(int)), ("Buchungszeichen", typeof(string)), ("Vorname", typeof(string)),
                         ("Nachname", typeof(string)), ("Firma", typeof(string)), ("Nicht_an_DATEV_übergeben", typeof(bool)) })
                table.Columns.Add(name, typ);
            return table;
        }

        private static void Zeile(DataTable table, decimal betrag, int tag, int debitor, int konto, float ust, long nummer, string text,
            object kostenstelle, object leistungsdatum, BuchungsArt art, bool nichtAnDatev = false) =>
            table.Rows.Add(betrag, new DateTime(2024, 1, tag), DBNull.Value, debitor, konto, ust, nummer, text, kostenstelle, DBNull.Value,
                DBNull.Value, true, true, leistungsdatum, "Berg", "Eva Berg", "Frau", (int)art, true, (int)nummer, "", "Eva", "Berg", "", nichtAnDatev);

        [Fact]
        public void Export_WritesTheHeaderOfTheSettingsAndOneBatchLinePerBookingOfTheInvoices()
        {
            var datev = new Datev { DatevBeraterNummer = "1234567", DatevMandantenNummer = "12345" };
            var parameter = Fake<IBuchungsExportParameter>.Of(("TempVerzeichnis", dir), ("FibuPfad", dir), ("BruttoBuchungen", true),
                ("KontoOffset", ""), ("Umnummerierung", ""), ("DatevOptions", datev), ("ExportArt", ExportArt.Rechnungen));
            var export = new DefaultBuchungsExport(new DateTime(2024, 1, 31), parameter, null, "RE");
            var info = new DatevExportInfo(export, true);
            // An invoice without a service date of its own takes the one of its order.
            var leistungsdatum = Fake<ILeistungsdatumProvider>.Of(("GetDateFrom", new DateTime(2024, 1, 18)));
            var writer = new DatevExportWriter(export, new DatevExportFormat(parameter, null, leistungsdatum), info);
            DataTable table = Buchungen();
            Zeile(table, 100m, 15, 10000, 8400, 19f, 4711, "Teilungsvermessung", 7, new DateTime(2024, 1, 10), BuchungsArt.Erlös);
            Zeile(table, 19m, 15, 10000, 1776, 0f, 4711, "Umsatzsteuer", 7, new DateTime(2024, 1, 10), BuchungsArt.Umsatzsteuer);
            Zeile(table, 50m, 20, 10001, 8300, 7f, 4712, "Lageplan", DBNull.Value, DBNull.Value, BuchungsArt.Erlös);
            Zeile(table, 30m, 22, 10001, 8200, 19f, 4713, "intern", DBNull.Value, DBNull.Value, BuchungsArt.Erlös, nichtAnDatev: true);

            foreach (DataRow row in table.Rows)
                writer.Write(new Buchung(row), table, false);
            writer.Close();

            Assert.Equal(Path.Combine(dir + "RE240131", "EXTF_voransicht.csv"), info.FileName);
            string[] lines = File.ReadAllLines(info.FileName, Encoding.Default);
            // Gross bookings: the VAT booking is in the gross amount, the last invoice is kept from DATEV.
            Assert.Equal(4, lines.Length);
            // Adviser, client, start of the fiscal year, account length (of the revenue accounts),
            // first booking date, day of the export.
            Assert.Equal(new[] { "1234567", "12345", "20240101", "4", "20240115", "20240131" }, lines[0].Split(';').Skip(10).Take(6));
            Assert.StartsWith("Umsatz;SollHabenKennzeichen;WKZUmsatz;", lines[1]);
            string[][] felder = lines.Skip(2).Select(line => line.Split(';')).ToArray();
            Assert.Equal(new[]
            {
                new[] { "119,00", "\"S\"", "10000", "8400", "\"03\"", "1501", "\"4711\"", "\"Teilungsvermessung\"", "\"7\"", "10012024" },
                new[] { "53,50", "\"S\"", "10001", "8300", "\"02\"", "2001", "\"4712\"", "\"Lageplan\"", "\"\"", "18012024" },
            }, felder.Select(f => new[] { f[0], f[1], f[6], f[7], f[8], f[9], f[10], f[13], f[36], f[114] }));
        }
    }
}
