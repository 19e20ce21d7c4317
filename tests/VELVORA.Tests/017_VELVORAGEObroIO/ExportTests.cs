/*
 * Runs the export jobs end to end and checks the files they write. Each test instance gets its own
 * temporary directory: the constructor creates it and Dispose deletes it with everything inside.
 * Inputs are DataTables built in place, and the parameter and data interfaces are Fake proxies
 * that answer named values. Outputs are compared as whole lines or at fixed character positions of
 * fixed-width records. For the SFibu jobs, CreateTable of the data fake supplies the rows to
 * export.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.IO.ERechnungen;
using s2industries.ZUGFeRD;
using Xunit;

namespace VELVORA.Tests.GEObueroIO
{
    /// <summary>
    /// The export jobs: a bookings export, an SFibu export and an e-invoice embedded in its PDF.
    /// </summary>
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" form, without hyphens, keeps the directories of tests that run side by
        /// side apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-io-" + Guid.NewGuid().ToString("N"));

        public ExportTests() => Directory.CreateDirectory(dir);

        /// <summary>
        /// Deleting recursively removes the export and report files the test left behind.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>The columns of a booking of an outgoing invoice, as the bookings query delivers them.</summary>
        internal static DataRow RechnungsBuchung(decimal betrag, float ustSatz, string rechnungsnr)
        {
            // The row has 25 untyped columns, because Buchung reads them by position. The row is
            // added to a table, so rechnung.Table is available for the writer.
            var table = new DataTable();
            for (int i = 0; i < 25; i++)
                table.Columns.Add("c" + i, typeof(object));
            // Positions used by these tests: 0 is the net amount, 1 the booking date, 3 and 4 the
            // accounts 10000 and 8400, 5 the tax rate, 6 the invoice number, 7 the text, 15 the
            // name, 17 the booking kind and 20 the booking mark.
            return table.Rows.Add(betrag, new DateTime(2024, 1, 15), null, 10000, 8400, ustSatz, rechnungsnr, "Vermessung", null, null, null,
                false, false, null, null, "Müller", null, (int)BuchungsArt.Erlös, true, 1, "", null, null, null, false);
        }

        [Fact]
        public void BookingsExport_WritesGrossInvoiceAndStornoLines()
        {
            var parameter = Fake<IBuchungsExportParameter>.Of(("FibuPfad", dir + Path.DirectorySeparatorChar),
                ("BruttoBuchungen", true), ("KontoOffset", ""), ("Umnummerierung", ""));
            var export = new DefaultBuchungsExport(new DateTime(2024, 1, 31), parameter, null, "R");
            var info = new RechnungsExportInfo(export, false);
            var writer = new BuchungsExportWriter(export, new VelvoraExportFormat(parameter), info);

            // Worked case: the invoice has 100 at 19 %, so the gross is 119.00, which is written
            // because BruttoBuchungen is true.
            DataRow rechnung = RechnungsBuchung(100m, 19f, "4711");
            // A leading "-" on the invoice number makes this row a cancellation: 50 at 19 % is
            // written as -59.50. The number loses its minus, and "STORNO " is put before the text.
            DataRow storno = RechnungsBuchung(50m, 19f, "-4712");
            writer.Write(new Buchung(rechnung), rechnung.Table, false);
            writer.Write(new Buchung(storno), storno.Table, false);
            // The file is read only after Close, which the test calls before looking at
            // info.FileName and the file content.
            writer.Close();

            Assert.Equal(Path.Combine(dir, "R240201.txt"), info.FileName);
            // Fields are separated by tabs, and the amount uses a decimal point. The date is
            // written as dd.MM.yy, and the invoice number is padded to 8 characters before the
            // text.
            Assert.Equal(new[]
            {
                "119.00\t15.01.24\t\"\"\t10000\t8400\t\"\"\t0\t\"4711    Vermessung\"",
                "-59.50\t15.01.24\t\"\"\t10000\t8400\t\"\"\t0\t\"4712    STORNO Vermessung\"",
            }, File.ReadAllLines(info.FileName));
        }

        [Fact]
        public void SFibuNwExport_WritesOneRecordPerInvoiceWithItsSum()
        {
            var table = new DataTable();
            foreach (var column in new[] { "nummer", "StornoNummer", "betrag", "buchungszeichen", "auftragsnummer", "auftragsartkurzname",
                         "anrede", "Firma", "Vorname", "Nachname", "strasse", "plz", "ort", "vorgangsdatum", "frist", "betreff" })
                table.Columns.Add(column, column == "nummer" || column == "StornoNummer" ? typeof(long) : column == "betrag" ? typeof(decimal)
                    : column.EndsWith("datum") || column == "frist" ? typeof(DateTime) : typeof(string));
            // The due date is built from the current year.
            var frist = new DateTime(DateTime.Now.Year, 3, 1);
            table.Rows.Add(4711L, DBNull.Value, 100m, "123-4-567-4", "A17", "GV", "Herrn", "", "Eva", "Berg", "Weg 1", "70173", "Stuttgart", frist, frist, "Teilung");
            // Both rows belong to invoice 4711, and their amounts 100 and 19 add up to 119,00.
            // That sum is expected in cents, zero-padded to 10 digits, as "0000011900".
            table.Rows.Add(4711L, DBNull.Value, 19m, "123-4-567-4", "A17", "GV", "Herrn", "", "Eva", "Berg", "Weg 1", "70173", "Stuttgart", frist, frist, "Teilung");
            table.Rows.Add(-4700L, 4700L, 40m, "123-4-568-2", "A18", "GV", "Herrn", "", "Eva", "Berg", "Weg 1", "70173", "Stuttgart", frist, frist, "Storno");

            // Haushaltsstelle must show up in the record at offset 77, and TempVerzeichnis sets
            // where the file is written.
            var sfibu = new SFibuNW(Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir)), Fake<INWEinstellungen>.Of(("Haushaltsstelle", "1.1100.1100")),
                Fake<ISFibuData>.Of(("CreateTable", table)), Fake<IAdressDataManager>.Of());
            sfibu.Export(DateTime.Today, false);

            // Single fails unless exactly one file matches RE*.SFI.
            string[] lines = File.ReadAllLines(Directory.GetFiles(dir, "RE*.SFI").Single());
            Assert.Equal(2, lines.Length);
            // The offsets are fixed record positions: 30 holds the record kind "610" or "620", 245
            // the sum and 399 the booking mark.
            Assert.Equal(("610", "0000011900", "123-4-567-4"), (lines[0].Substring(30, 3), lines[0].Substring(245, 10), lines[0].Substring(399, 11)));
            Assert.Equal(("620", "Berg"), (lines[1].Substring(30, 3), lines[1].Substring(129, 30).Trim()));
            Assert.Equal("1.1100.1100", lines[0].Substring(77, 11).Trim());
        }

        [Fact]
        public void SFibuAkdfExport_KeepsThePostboxRecordLengthAndSubtractsCancellationsInTheReport()
        {
            var table = new DataTable();
            foreach (var column in new[] { "nummer", "StornoNummer", "betrag", "buchungszeichen", "AAnummer", "AAname", "#adresse", "anrede", "Titel", "Vorname",
                         "Nachname", "Abteilung", "strasse", "Postfach", "postfachplz", "postfachort", "Nation", "Datum", "Frist" })
                table.Columns.Add(column, column == "nummer" || column == "StornoNummer" ? typeof(long) : column == "betrag" ? typeof(decimal)
                    : column == "Datum" || column == "Frist" ? typeof(DateTime) : typeof(string));
            var datum = new DateTime(2024, 3, 1);
            table.Rows.Add(4711L, DBNull.Value, 100m, "123-4-567-4", "0042", "Gebühr", "7", "Herrn", "", "Eva", "Berg", "", "", "1234", "70173", "Stuttgart", "D", datum, datum);
            // The cancellation row carries a positive 40 together with a StornoNummer. The report
            // must still subtract it.
            table.Rows.Add(-4700L, 4700L, 40m, "123-4-568-2", "0042", "Gebühr", "7", "Herrn", "", "Eva", "Berg", "", "", "1234", "70173", "Stuttgart", "D", datum, datum);
            var abgabearten = new DataTable();
            abgabearten.Columns.Add("AbgabeartNummer");
            abgabearten.Columns.Add("AbgabeartBeschreibung");
            // The type descriptions for the report are looked up by number in this table.
            abgabearten.Rows.Add("0042", "Gebühr");

            var sfibu = new SFibuAKDF(Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir), ("DruckPfad", dir)),
                Fake<IAKDFEinstellungen>.Of(("Gkz", "0815"), ("AnredenDef", new IAnrede[] { new SFibu.Anrede(1, "Herrn") })),
                Fake<ISFibuData>.Of(("CreateTable", table)), Fake<IAkdfData>.Of(("CreateAbgabeartTable", abgabearten)), Fake<IAdressDataManager>.Of())
                { AllowOpenErrorFile = false };
            // WriteReport runs after Export, and the report checked below lists the sum of the
            // exported rows.
            sfibu.Export(datum, false);
            sfibu.WriteReport();

            string[] ageo = File.ReadAllLines(Path.Combine(dir, "AGEO.TXT"));
            // The rows with a postbox address must have the same record length as the first line.
            Assert.Equal(new[] { ageo[0].Length, ageo[0].Length }, new[] { ageo[1].Length, ageo[2].Length });
            // The report total is 100 - 40 = 60,00, with the text after "Gesamtsumme:" trimmed.
            Assert.Equal("60,00", File.ReadAllLines(Path.Combine(dir, "0.txt")).Single(l => l.StartsWith("Gesamtsumme:")).Substring(12).Trim());
        }

        [Fact]
        public void SFibuHiz2Export_KeepsThePostboxRecordLengthAndSubtractsCancellationsInTheReport()
        {
            var table = new DataTable();
            foreach (var column in new[] { "nummer", "StornoNummer", "buchungszeichen", "Datum", "IsFirma", "anrede", "AAnummer", "AAname", "#adresse",
                         "Titel", "Vorname", "Nachname", "Vorname2", "Nachname2", "Abteilung", "strasse", "plz", "ort", "Nation", "Postfach",
                         "postfachplz", "postfachort", "betrag", "Frist" })
                table.Columns.Add(column, column == "nummer" || column == "StornoNummer" ? typeof(long) : column == "betrag" ? typeof(decimal)
                    : column == "Datum" || column == "Frist" ? typeof(DateTime) : column == "IsFirma" ? typeof(bool) : typeof(string));
            var datum = new DateTime(2024, 3, 1);
            table.Rows.Add(4711L, DBNull.Value, "000-1-001-6", datum, false, "Herrn", "0001", "Grundsteuer", "5", "", "Eva", "Berg", "", "", "",
                "Weg 1", "70173", "Stuttgart", "D", DBNull.Value, DBNull.Value, DBNull.Value, 100m, datum);
            // This row has a negative number and a negative amount and uses a postbox instead of a
            // street. It checks both the record length and the subtraction.
            table.Rows.Add(-4712L, DBNull.Value, "000-1-002-4", datum, false, "Herrn", "0001", "Grundsteuer", "6", "", "Max", "Berg", "", "", "",
                "", "70173", "Stuttgart", "D", "1234", "70001", "Stuttgart", -40m, datum);
            var abgabearten = new DataTable();
            abgabearten.Columns.Add("AbgabeartNummer");
            abgabearten.Columns.Add("AbgabeartBeschreibung");
            abgabearten.Rows.Add("0001", "Grundsteuer");

            var hiz2 = new SFibuHiz2(Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir), ("DruckPfad", dir)),
                Fake<IHiz2Einstellungen>.Of(("Gkz", "0401"), ("AnredenDef", new IAnrede[0])), Fake<ISFibuData>.Of(("CreateTable", table)),
                Fake<IHiz2Data>.Of(("CreateAbgabeartTable", abgabearten)), Fake<IAdressDataManager>.Of())
                { AllowOpenErrorFile = false };
            hiz2.Export(datum, false);
            hiz2.WriteReport();

            string[] ageo = File.ReadAllLines(Path.Combine(dir, "AGEO.TXT"));
            Assert.Equal(ageo[1].Length, ageo[2].Length);
            // The report line for type 0001 ends with the sum 100 + (-40) = 60,00.
            Assert.EndsWith(" 60,00", File.ReadAllLines(Path.Combine(dir, "0.txt")).Single(l => l.StartsWith("0001")));
        }

        [Fact]
        public void SFibuKirpExport_TenthRunOfTheDayGetsALetterInTheFileName()
        {
            // The fake Read returns today's date with the count 9, which makes this export the
            // tenth run of the day. The "$" in the name pattern must become the letter "A", so the
            // expected file is "KIRPA.txt".
            var kirp = new SFibuKIRP(Fake<ISFibuParameter>.Of(("TempVerzeichnis", dir), ("Read", DateTime.Today.ToShortDateString() + " 9")),
                Fake<IKIRPEinstellungen>.Of(("Dateiname", "'KIRP$.txt'")), null, Fake<ISFibuData>.Of(("CreateTable", new DataTable())), Fake<IAdressDataManager>.Of());

            kirp.Export(DateTime.Today, false);

            Assert.True(File.Exists(Path.Combine(dir, "KIRPA.txt")));
        }

        [Fact]
        public void ERechnungPdf_EmbedsTheInvoiceUnderTheNameOfItsVersion()
        {
            string pdf = Path.Combine(dir, "Rechnung.pdf"), xml = Path.Combine(dir, "Rechnung.xml");
            // A one-page PDF made with PdfSharp gives the embedding a real document to work on.
            var document = new PdfSharp.Pdf.PdfDocument();
            document.AddPage();
            document.Save(pdf);
            InvoiceDescriptor.CreateInvoice("R-1", new DateTime(2024, 2, 1), CurrencyCodes.EUR).Save(xml, ZUGFeRDVersion.Version23, Profile.Comfort, ZUGFeRDFormats.CII);

            new ERechnungPdfFile(pdf).EmbedERechnungXmlFile(xml);

            using (var read = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                // The embedded files are listed under /Names, then /EmbeddedFiles, then /Names in
                // the catalog. The first element of that array is the file name, which must be
                // "factur-x.xml" for a version 2.3 invoice.
                var names = read.Internals.Catalog.Elements.GetDictionary("/Names").Elements.GetDictionary("/EmbeddedFiles").Elements.GetArray("/Names");
                Assert.Equal("factur-x.xml", names.Elements.GetString(0));
            }
        }
    }
}
