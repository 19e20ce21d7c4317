/*
 * Writes an XRechnung through the e-invoice controller and reads the file back with the ZUGFeRD
 * library's InvoiceDescriptor to check what ended up in it. Addresses and the job are built from
 * one-row DataTables whose columns carry the names the data classes read. Positions and sums come
 * through a fake XRechnung parameter. A small subclass opens CreateERechnungFile to the tests.
 * xUnit creates the class anew for each test, so each test gets its own temporary directory,
 * passed as TempVerzeichnis and deleted with its contents on Dispose.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using s2industries.ZUGFeRD;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.DAL.ERechnung;
using VELVORA.GEObüro.Data.ERechnung;
using Xunit;

namespace VELVORA.Tests.GEObueroBL
{
    /// <summary>
    /// The e-invoice job: the controller writes an XRechnung from the invoice's data, parameter and
    /// positions; the file is read back.
    /// </summary>
    public class XRechnungTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name keeps repeated or parallel runs from sharing a directory.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-xr-" + Guid.NewGuid());

        public XRechnungTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        private class Controller : XRechnungController
        {
            /// <summary>
            /// Only the general parameter and the XRechnung parameter are real; the data repository
            /// is a fake, and the other dependencies are null.
            /// </summary>
            public Controller(IGEObüroParameter parameter, IXRechnungParameter xParameter)
                : base(Fake<IXRechnungDataRepository>.Of(), null, null, null, parameter, null, null, new Lazy<IXRechnungParameter>(() => xParameter)) { }

            /// <summary>
            /// Returns the path of the written file, which the tests load directly.
            /// </summary>
            public string Write(IXRechnungData data, AusgabeFormat format) => CreateERechnungFile(data, format, "");
        }

        /// <summary>
        /// Each column takes the runtime type of its value, so every value must be non-null.
        /// Rows.Add returns the new row, already attached to its table.
        /// </summary>
        private static DataRow Row(params (string column, object value)[] values)
        {
            var table = new DataTable();
            foreach (var (column, value) in values)
                table.Columns.Add(column, value.GetType());
            return table.Rows.Add(values.Select(v => v.value).ToArray());
        }

        private static XRechnungAdresse Adresse(params (string column, object value)[] values)
        {
            string[] columns = { "Firma", "Vorname", "Nachname", "Postfach", "PostfachPlz", "PostfachOrt", "Strasse", "Hausnr", "Adresszusatz",
                "PLZ", "Ort", "Kundennummer", "PhoneNumber", "Mail", "GlobaleNummer", "KennungVerkäufer", "LeitwegId", "Geschäftsprozesstyp",
                "Geschäftsführer", "Handelsregister", "UstIdNr", "Steuernummer", "Zahlungsbedingungen", "Kontonr", "BIC", "Kontoinhaber" };
            // Every known address column is present, with an empty string where the test gives no
            // value. A missing name yields a default tuple whose null value the ?? replaces. Extra
            // columns the test names, such as the payment data, are appended after the known ones.
            var all = columns.Select(c => (c, values.FirstOrDefault(v => v.column == c).value ?? (object)""))
                .Concat(values.Where(v => !columns.Contains(v.column))).ToArray();
            return new XRechnungAdresse(Row(all), () => true);
        }

        [Fact]
        public void XRechnung_IsWrittenFromTheInvoiceDataAndReadBack()
        {
            var seller = Adresse(("Firma", "Vermessungsbüro Berg"), ("Strasse", "Weg"), ("Hausnr", "1"), ("PLZ", "70173"), ("Ort", "Stuttgart"),
                ("UstIdNr", "DE123456789"), ("Kontonr", "DE02120300000000202051"), ("BIC", "BYLADEM1001"),
                ("XRechnungAusgabeFormat", 0), ("Zahlungsart", 0), ("SkontoProzent", 0d), ("SkontoTage", 0));
            // The buyer has both a post box and a street. The read-back expects the post box, not
            // the street, as the buyer's street line.
            var buyer = Adresse(("Firma", "Stadt Esslingen"), ("Postfach", "12 34"), ("PostfachPlz", "73701"), ("PostfachOrt", "Esslingen"),
                ("Strasse", "Rathausplatz"), ("Hausnr", "2"), ("LeitwegId", "08116000-12345-67"), ("Zahlungsbedingungen", "14 Tage netto"),
                ("XRechnungAusgabeFormat", (int)AusgabeFormat.None), ("Zahlungsart", (int)Zahlungsart.SepaÜberweisung),
                ("SkontoProzent", 2d), ("SkontoTage", 10));
            var auftrag = new XRechnungAuftrag(Row(("XRechnungProjektnummer", "P-7"), ("XRechnungProjektname", "Neubaugebiet")));
            var data = new XRechnungData(seller, buyer, auftrag) { Rechnungsnummer = "R-100", Rechnungsdatum = new DateTime(2024, 2, 1), Verwendungszweck = "R-100" };
            // Quantity 2 at 250 gives the line total of 500 that is read back. The sums passed
            // next provide the tax total of 95 and the grand total of 595.
            var position = new XRechnungRechnungsposition("Grenzfeststellung", 250m, 19m, 2m);
            var parameter = Fake<IXRechnungParameter>.Of(("Rechnungspositionen", new IXRechnungRechnungsposition[] { position }),
                ("XRechnungSummen", new XRechnungSummen(500m, 0, 0, 500m, 95m, 595m, 0, 595m)));
            var controller = new Controller(Fake<IGEObüroParameter>.Of(("TempVerzeichnis", dir), ("ProductName", "GEObüro")), parameter);

            // GetAusgabeFormat picks the output format from the invoice data, and Write creates
            // the file in that format.
            string file = controller.Write(data, controller.GetAusgabeFormat(data));

            InvoiceDescriptor read = InvoiceDescriptor.Load(file);
            // The buyer's LeitwegId comes back as the order reference number.
            Assert.Equal(("R-100", "08116000-12345-67", 595m, 95m), (read.InvoiceNo, read.ReferenceOrderNo, read.GrandTotalAmount, read.TaxTotalAmount));
            Assert.Equal(("Stadt Esslingen", "Postfach 12 34", "73701"), (read.Buyer.Name, read.Buyer.Street, read.Buyer.Postcode));
            Assert.Equal(("Vermessungsbüro Berg", "Weg 1"), (read.Seller.Name, read.Seller.Street));
            TradeLineItem line = read.GetTradeLineItems().Single();
            Assert.Equal(("Grenzfeststellung", 2m, 500m), (line.Name, line.BilledQuantity, line.LineTotalAmount));
            // The payment terms carry the discount in a #SKONTO# text form: 10 days, and 2 percent
            // written with two decimals and a dot.
            Assert.Equal("14 Tage netto#SKONTO#TAGE=10#PROZENT=2.00#", read.GetTradePaymentTerms().Single().Description.Trim());
            // Zahlungsart.SepaÜberweisung on the buyer comes out as the SEPA credit transfer code.
            Assert.Equal(PaymentMeansTypeCodes.SEPACreditTransfer, read.PaymentMeans.TypeCode);
        }

        [Fact]
        public void XRechnung_WritesTheCommercialRegisterNumberOfTheSeller()
        {
            var seller = Adresse(("Firma", "Vermessungsbüro Berg GmbH"), ("Strasse", "Weg"), ("Hausnr", "1"), ("PLZ", "70173"), ("Ort", "Stuttgart"),
                ("Handelsregister", "HRB 12345"), ("UstIdNr", "DE123456789"), ("Kontonr", "DE02120300000000202051"), ("BIC", "BYLADEM1001"),
                ("XRechnungAusgabeFormat", 0), ("Zahlungsart", 0), ("SkontoProzent", 0d), ("SkontoTage", 0));
            var buyer = Adresse(("Firma", "Stadt Esslingen"), ("Strasse", "Rathausplatz"), ("Hausnr", "2"), ("PLZ", "73728"), ("Ort", "Esslingen"),
                ("LeitwegId", "08116000-12345-67"), ("XRechnungAusgabeFormat", (int)AusgabeFormat.None), ("Zahlungsart", (int)Zahlungsart.SepaÜberweisung),
                ("SkontoProzent", 0d), ("SkontoTage", 0));
            var auftrag = new XRechnungAuftrag(Row(("XRechnungProjektnummer", ""), ("XRechnungProjektname", "")));
            var data = new XRechnungData(seller, buyer, auftrag) { Rechnungsnummer = "R-101", Rechnungsdatum = new DateTime(2024, 2, 1), Verwendungszweck = "R-101" };
            var parameter = Fake<IXRechnungParameter>.Of(("Rechnungspositionen", new IXRechnungRechnungsposition[] { new XRechnungRechnungsposition("Grenzfeststellung", 100m, 19m, 1m) }),
                ("XRechnungSummen", new XRechnungSummen(100m, 0, 0, 100m, 19m, 119m, 0, 119m)));
            var controller = new Controller(Fake<IGEObüroParameter>.Of(("TempVerzeichnis", dir), ("ProductName", "GEObüro")), parameter);

            InvoiceDescriptor read = InvoiceDescriptor.Load(controller.Write(data, controller.GetAusgabeFormat(data)));

            // The null-conditional reads turn a missing legal organisation into a failed assert
            // instead of an exception.
            Assert.Equal("HRB 12345", read.Seller.SpecifiedLegalOrganization?.ID?.ID);
        }
    }
}
