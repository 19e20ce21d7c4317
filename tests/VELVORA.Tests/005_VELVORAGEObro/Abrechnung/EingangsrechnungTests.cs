using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using s2industries.ZUGFeRD;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Eingangsrechnung.Data;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.XRechnungEditor;
using VELVORA.GEObüro.XRechnungEditor.IO;
using Xunit;

namespace VELVORA.Tests.GEObuero.Abrechnung
{
    /// <summary>
    /// An incoming e-invoice: read from its PDF into the invoice's fields and positions, and its
    /// supporting documents unpacked for the editor (the references BT-17 and BT-18 are no files).
    /// </summary>
    public class EingangsrechnungTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, and Dispose
        /// deletes it with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-er-" + Guid.NewGuid().ToString("N"));

        public EingangsrechnungTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        private string Save(InvoiceDescriptor rechnung, Profile profil = Profile.XRechnung)
        {
            string xml = Path.Combine(dir, Guid.NewGuid() + ".xml");
            rechnung.Save(xml, ZUGFeRDVersion.Version23, profil, ZUGFeRDFormats.CII);
            return xml;
        }

        /// <summary>The (still empty) booking rows of a new incoming invoice, with the columns its positions read.</summary>
        private static EingangsrechnungsPositionsRepository Positionen()
        {
            var positionen = new EingangsrechnungsPositionsRepository(new DummyDbConnector(), Fake<ISelectQuery>.Of(), Fake<IFirmaSelection>.Of());
            foreach (var (name, typ) in new[] { ("Datum", typeof(DateTime)), ("UstSatz", typeof(float)), ("Betrag", typeof(decimal)),
                         ("#Buchungsart", typeof(int)), ("NebenkostenBetrag", typeof(decimal)), ("NebenkostenText", typeof(string)),
                         ("Belegnr", typeof(int)), ("Buchungstext", typeof(string)) })
                positionen.DataTable.Columns.Add(name, typ);
            // Rows the importer adds without a Buchungsart take 11.
            positionen.DataTable.Columns["#Buchungsart"].DefaultValue = 11;
            return positionen;
        }

        [Fact]
        public void ERechnungPdf_IsReadIntoTheInvoiceAndItsPositions()
        {
            var rechnung = InvoiceDescriptor.CreateInvoice("RE-2024-17", new DateTime(2024, 5, 6), CurrencyCodes.EUR);
            // The order's date is written with its number (BT-13).
            rechnung.OrderNo = "B-88";
            rechnung.OrderDate = new DateTime(2024, 4, 30);
            rechnung.AddNote("Leistungszeitraum April");
            rechnung.AddNote("Aufmaß liegt bei");
            // The discount is coded into the terms' text. PROZENT=2.50 is read as 2.50 / 100 =
            // 0.025. The due date becomes FälligAm.
            rechnung.AddTradePaymentTerms("30 Tage netto#SKONTO#TAGE=10#PROZENT=2.50#", new DateTime(2024, 6, 5));
            // A SEPA direct debit sets Lastschrift.
            rechnung.SetPaymentMeans(PaymentMeansTypeCodes.SEPADirectDebit);
            rechnung.AddTradeLineItem("1", "Grenzvermessung", 500m, QuantityCodes.C62, 2m, taxPercent: 19m).ActualDeliveryDate = new DateTime(2024, 4, 12);
            // This line has no price, so it must not become a position.
            rechnung.AddTradeLineItem("2", "Kopien (ohne Preis)", 0m, QuantityCodes.C62, 3m, taxPercent: 19m);
            rechnung.AddTradeLineItem("3", "Porto", 12.5m, QuantityCodes.C62, 1m, taxPercent: 7m).ActualDeliveryDate = new DateTime(2024, 4, 15);
            string pdf = Path.Combine(dir, "Rechnung.pdf");
            var document = new PdfSharp.Pdf.PdfDocument();
            document.AddPage();
            document.Save(pdf);
            new ERechnungPdfFile(pdf).EmbedERechnungXmlFile(Save(rechnung, Profile.Extended));
            var eingangsrechnung = new DummyEingangsrechnung();
            var positionen = Positionen();

            new ERechnungEingangsrechnungImporter().TryImportEingangsrechnungByERechnung(pdf, eingangsrechnung, positionen);

            // The order date (BT-13) is taken as AngewiesenAm.
            Assert.Equal(("RE-2024-17", new DateTime(2024, 5, 6), new DateTime(2024, 4, 30), new DateTime(2024, 6, 5)),
                (eingangsrechnung.RechnungsNummer, eingangsrechnung.RechnungsDatum, eingangsrechnung.AngewiesenAm, eingangsrechnung.FälligAm));
            Assert.Equal(0.025, eingangsrechnung.Skonto.Value, 6);
            Assert.Equal(true, eingangsrechnung.Lastschrift);
            Assert.Equal("Leistungszeitraum April" + Environment.NewLine + "Aufmaß liegt bei", eingangsrechnung.Bemerkung);
            // Only lines with a price become positions; the amount is stored as a booking (negative).
            DataRow[] rows = positionen.DataTable.Rows.Cast<DataRow>().ToArray();
            var neu = rows.Select(row => new EingangsRechnungPosition(row)).ToArray();
            // Each position's date is its line's delivery date. Worked amounts: 2 × 500 = 1000
            // net, 19 % = 190, gross 1190. 12.5 × 7 % = 0.875 is rounded to 0.88, gross 13.38.
            Assert.Equal(new[]
            {
                (new DateTime(2024, 4, 12), "Grenzvermessung", 19f, 1000m, 190m, 1190m),
                (new DateTime(2024, 4, 15), "Porto", 7f, 12.5m, 0.88m, 13.38m),
            }, neu.Select(p => (p.Datum.Value, p.BuchungsText, p.UstSatz.Value, p.Netto, p.Ust, p.BuchungsBetrag)));
            // The booking stores the gross amount as a negative value: -1190.
            Assert.Equal(-1190m, rows[0]["Betrag"]);
        }

        /// <summary>
        /// Only the unpacker is given. Files are unpacked into the folder named by the
        /// TempVerzeichnis parameter.
        /// </summary>
        private static BegleitendeDokumenteController Controller(string temp) =>
            new BegleitendeDokumenteController(null, null, null, null, null, null, null,
                new XRechnungAttachmentUnpacker(Fake<IGEObüroParameter>.Of(("TempVerzeichnis", temp))));

        [Fact]
        public void BegleitendeDokumente_UnpacksTheAttachedFilesButNotTheReferencesBT17AndBT18()
        {
            var rechnung = InvoiceDescriptor.CreateInvoice("RE-1", new DateTime(2024, 5, 6), CurrencyCodes.EUR);
            // These two types are the references BT-17 and BT-18; neither may show up among the
            // documents.
            rechnung.AddAdditionalReferencedDocument("V-2024-3", AdditionalReferencedDocumentTypeCode.PriceSalesCatalogueResponse);
            rechnung.AddAdditionalReferencedDocument("G-77", AdditionalReferencedDocumentTypeCode.InvoiceDataSheet);
            // The filename's folder part is dropped: the file lands directly in the temp folder
            // (see the expected path below).
            rechnung.AddAdditionalReferencedDocument("A1", AdditionalReferencedDocumentTypeCode.ReferenceDocument, name: "Lageplan",
                attachmentBinaryObject: new byte[] { 1, 2, 3 }, filename: @"Anlagen\Lageplan.pdf");
            string temp = Path.Combine(dir, "temp");
            Directory.CreateDirectory(temp);

            // The invoice goes through Save and Load, so the attachment is read back from the
            // written XML.
            BindingList<IXRechnungFile> dokumente = Controller(temp).LoadBegleitendeDokumenteFrom(InvoiceDescriptor.Load(Save(rechnung)), 42);

            IXRechnungFile datei = dokumente.Single();
            Assert.Equal(("Lageplan", Path.Combine(temp, "Lageplan.pdf"), XRechnungFileType.Attachment), (datei.Name, datei.Pfad, datei.Typ));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(datei.Pfad));
        }

        [Fact]
        public void BegleitendeDokumente_AnAttachedFileWithoutContentRefusesTheInvoice()
        {
            var rechnung = InvoiceDescriptor.CreateInvoice("RE-1", new DateTime(2024, 5, 6), CurrencyCodes.EUR);
            // Without attachmentBinaryObject the document names a file but has no content.
            rechnung.AddAdditionalReferencedDocument("A1", AdditionalReferencedDocumentTypeCode.ReferenceDocument, name: "Leer", filename: "Leer.pdf");

            var fehler = Assert.Throws<Exception>(() => Controller(dir).LoadBegleitendeDokumenteFrom(rechnung, 42));

            Assert.Contains("Dateien ohne Inhalt", fehler.Message);
        }
    }
}
