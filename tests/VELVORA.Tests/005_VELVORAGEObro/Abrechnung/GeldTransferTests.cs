/*
 * Checks the transfer list against an in-memory table whose columns the transfer code reads by
 * name. Controller() joins the autocompleter, validator and SEPA export over one fake info object,
 * which hands out that table and the test folder. The tests validate rows, write a SEPA file with
 * one payment block per execution date, write a DTAUS file, and validate a direct debit. The SEPA
 * test sets static program settings and the data folder, and restores them in finally. The
 * collection keeps these tests from running in parallel with the other tests in it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VELVORA.GEObüro;
using VELVORA.GEObüro.GeldTransfer;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.GeldTransfer.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// The transfer list: its rows checked and the due transfers written as a SEPA credit transfer
    /// file (pain.001) from the office account.
    /// </summary>
    [Collection("ProgrammEinstellungen")]
    public class GeldTransferTests : IDisposable
    {
        /// <summary>
        /// Each test instance has its own temp folder, so tests don't find each other's export
        /// files; Dispose deletes it with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-sepa-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly DataTable tabelle = new DataTable();

        public GeldTransferTests()
        {
            Directory.CreateDirectory(dir);
            // Zeile fills these columns in this order.
            foreach (var (name, typ) in new[] { ("#Adresse", typeof(int)), ("Empfänger", typeof(string)), ("Konto", typeof(string)),
                         ("BLZ", typeof(string)), ("Betrag", typeof(decimal)), ("Fällig", typeof(DateTime)), ("Verwendungszweck", typeof(string)),
                         ("Ausgeführt", typeof(DateTime)), ("AusführungsTermin", typeof(DateTime)), ("SepaSignature", typeof(DateTime)),
                         ("SequenceType", typeof(string)), ("B2B", typeof(bool)) })
                tabelle.Columns.Add(name, typ);
        }

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// The bic argument goes into the BLZ column, which holds the bank code for national
        /// accounts. AusführungsTermin copies the due date, and the SEPA columns stay null. A null
        /// ausgeführt becomes DBNull, so the row is not yet executed.
        /// </summary>
        private DataRow Zeile(string empfänger, string konto, string bic, decimal betrag, DateTime fällig, string zweck, object ausgeführt = null) =>
            tabelle.Rows.Add(1, empfänger, konto, bic, betrag, fällig, zweck, ausgeführt ?? DBNull.Value, fällig, DBNull.Value, DBNull.Value, DBNull.Value);

        private GeldTransferController Controller()
        {
            // Commits the rows added so far; each test adds all its rows before it builds the
            // controller.
            tabelle.AcceptChanges();
            // The fakes answer by member name: the info gives the folder, the transfer kind, the
            // table, the office name and office address 7.
            var info = Fake<IGeldTransferInfo>.Of(("ExportPath", dir), ("TransferArt", GeldTransferArten.Überweisung), ("GetTransferTable", tabelle),
                ("GetGBAdressDaten", "Vermessungsbüro Berg"), ("BüroAdresse", 7));
            // The office account is the debtor of every payment block (checked below).
            var büroKonto = Fake<IBüroKontoDaten>.Of(("Iban", "DE02500105170137075030"), ("Bic", "INGDDEFFXXX"),
                ("KontoNr", "0137075030"), ("Blz", "50010517"));
            return new GeldTransferController(new SepaAutoCompleter(info, Fake<ISepaTableModel>.Of(), new GeldTransferHelper()),
                new GeldTransferValidator(info), new GeldTransferExport(info, büroKonto));
        }

        private static string Wert(XElement element, string name) =>
            element.Descendants().First(e => e.Name.LocalName == name).Value;

        [Fact]
        public void Export_WritesTheDueTransfersOnePaymentBlockPerDueDate()
        {
            var juni = new DateTime(2024, 6, 3);
            DataRow müller = Zeile("Müller GmbH", "DE89370400440532013000", "COBADEFFXXX", 150m, juni, "Rechnung 4711 Müller");
            DataRow stadt = Zeile("Stadt Esslingen", "DE02120300000000202051", "BYLADEM1001", 80.5m, juni.AddDays(7), "Gebühr 2024/12");
            DataRow später = Zeile("Schmidt", "DE12500105170648489890", "INGDDEFFXXX", 10m, juni.AddDays(30), "später");
            DataRow erledigt = Zeile("Meyer", "DE12500105170648489890", "INGDDEFFXXX", 20m, juni, "schon bezahlt", juni.AddDays(-2));
            var controller = Controller();

            // Validate returns true when a row has an error (see the theory below), so false means
            // every row passed.
            Assert.False(controller.Validate());
            // The export log names the stylesheet of the data folder (here the test's folder).
            // The settings' defaults read the database (the old VAT rate), which is not here.
            GEObüroMain.GBEinstellungenStatic = new Parameter.GEObüroEinstellungen(false);
            // Writing the data path file is turned off, and the data folder is pointed at the test
            // folder so the log's stylesheet reference lands there.
            DataDirectory.AllowWriteOrDeleteDataPathFile = false;
            DataDirectory.DeleteOrWritePathToDataDir(dir);
            try
            {
                // Cutoff 2024-06-13: the rows due on June 3 and June 10 go out. "später" (due July
                // 3) is left out, and "erledigt" was already executed on June 1.
                controller.Export(juni.AddDays(10));
            }
            finally
            {
                DataDirectory.DeleteOrWritePathToDataDir(null);
                DataDirectory.AllowWriteOrDeleteDataPathFile = true;
                GEObüroMain.GBEinstellungenStatic = null;
            }

            // The log shares the file name prefix and ends in .log.xml, so it is filtered out.
            string datei = Directory.GetFiles(dir, "sepa-transfer-*.xml").Single(f => !f.EndsWith(".log.xml"));
            // The blocks follow the order in which the table selects the rows, which is not fixed.
            XElement[] blöcke = XDocument.Load(datei).Descendants().Where(e => e.Name.LocalName == "PmtInf")
                .OrderBy(b => Wert(b, "ReqdExctnDt")).ToArray();
            // One block per due date; the office name arrives upper-cased with its umlaut kept.
            Assert.Equal(new[] { ("2024-06-03", "VERMESSUNGSBÜRO BERG", "DE02500105170137075030"), ("2024-06-10", "VERMESSUNGSBÜRO BERG", "DE02500105170137075030") },
                blöcke.Select(b => (Wert(b, "ReqdExctnDt"), Wert(b.Elements().First(e => e.Name.LocalName == "Dbtr"), "Nm"), Wert(b, "IBAN"))));
            // Creditor names keep umlauts, the purpose text has them replaced, and amounts have
            // two decimals with a point.
            Assert.Equal(new[]
            {
                ("Müller GmbH", "DE89370400440532013000", "COBADEFFXXX", "150.00", "Rechnung 4711 M.ller"),
                ("Stadt Esslingen", "DE02120300000000202051", "BYLADEM1001", "80.50", "Geb.hr 2024/12"),
            }, blöcke.SelectMany(b => b.Elements().Where(e => e.Name.LocalName == "CdtTrfTxInf"))
                .Select(t => (Wert(t.Elements().First(e => e.Name.LocalName == "Cdtr"), "Nm"), Wert(t.Elements().First(e => e.Name.LocalName == "CdtrAcct"), "IBAN"),
                    Wert(t, "BIC"), Wert(t, "InstdAmt"), Wert(t, "Ustrd"))));
            // Exported rows are marked with today's date, the row after the cutoff stays open, and
            // the row paid earlier keeps its date.
            Assert.Equal(new object[] { DateTime.Today, DateTime.Today, DBNull.Value, juni.AddDays(-2) },
                new[] { müller, stadt, später, erledigt }.Select(r => r["Ausgeführt"]));
        }

        [Fact]
        public void DtausExport_WritesTheLogAndCounterWhenPayeeOrPurposeHoldBraces()
        {
            // A national account number and bank code stand in place of IBAN and BIC, and braces
            // appear in both payee and purpose.
            DataRow zeile = Zeile("Müller {GmbH}", "0532013000", "37040044", 150m, new DateTime(2024, 6, 3), "Rechnung {4711}");
            tabelle.AcceptChanges();
            var info = Fake<IGeldTransferInfo>.Of(("ExportPath", dir), ("TransferArt", GeldTransferArten.Überweisung), ("GetTransferTable", tabelle));

            new DtausExport(info, new GeldTransferHelper()).Export("Vermessungsbüro Berg", 137075030, 50010517);

            // The .prn log names the run counter and keeps the braces as written.
            string log = File.ReadAllText(Directory.GetFiles(dir, "DTAUS*.prn").Single());
            Assert.Contains("Nr. 1 vom", log);
            Assert.Contains("Müller {GmbH} 0532013000 37040044", log);
            Assert.Contains("Rechnung {4711}", log);
            Assert.Single(Directory.GetFiles(dir, "DTAUS*.dat"));
            Assert.Equal(DateTime.Today, zeile["Ausgeführt"]);
        }

        /// <summary>
        /// The first case is valid; the others are an IBAN with a changed last digit, a
        /// six-character BIC, a nine-digit bank code, a letter in the account number and a zero
        /// amount. An account without a country prefix is checked as account number plus bank code.
        /// </summary>
        [Theory]
        [InlineData("DE89370400440532013000", "COBADEFFXXX", 10.0, "")]
        [InlineData("DE89370400440532013001", "COBADEFFXXX", 10.0, "Die IBAN ist ungültig.")]
        [InlineData("DE89370400440532013000", "COBADE", 10.0, "Die BIC ist ungültig.")]
        [InlineData("0532013000", "370400440", 10.0, "Die Bankleitzahl muss aus maximal 8 Ziffern bestehen.")]
        [InlineData("05320A", "37040044", 10.0, "Die Kontonummer muss aus maximal 10 Ziffern bestehen.")]
        [InlineData("DE89370400440532013000", "COBADEFFXXX", 0.0, "Der Betrag muss ein Dezimalwert > 0.00 € sein.")]
        public void Validate_ChecksAccountAndBankByTheKindOfAccountAndTheAmount(string konto, string bank, double betrag, string fehler)
        {
            DataRow zeile = Zeile("Müller GmbH", konto, bank, (decimal)betrag, new DateTime(2024, 6, 3), "Rechnung 4711");

            Assert.Equal(fehler != "", Controller().Validate());
            Assert.Equal(fehler, zeile.RowError.Trim());
        }

        [Fact]
        public void Validate_ReportsADirectDebitWhoseOnlyGapIsTheMandateDate()
        {
            // A one-off, non-B2B direct debit with its execution date a week before the due date;
            // SepaSignature stays null.
            DataRow zeile = Zeile("Müller GmbH", "DE89370400440532013000", "COBADEFFXXX", 150m, new DateTime(2024, 6, 10), "Rechnung 4711");
            zeile["AusführungsTermin"] = new DateTime(2024, 6, 3);
            zeile["SequenceType"] = "OOFF";
            zeile["B2B"] = false;
            tabelle.AcceptChanges();
            var info = Fake<IGeldTransferInfo>.Of(("TransferArt", GeldTransferArten.Lastschrift), ("GetTransferTable", tabelle));

            // ValidateRows, like Validate, returns true when a row holds an error.
            Assert.True(new GeldTransferValidator(info).ValidateRows());
            Assert.Equal("Die SEPA-Lastschrift Zustimmung fehlt.", zeile.RowError.Trim());
        }
    }
}
