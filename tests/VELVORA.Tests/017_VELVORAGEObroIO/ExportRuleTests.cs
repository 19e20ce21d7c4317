/*
 * Tests the rules the exports rest on, each on small input built in place: booking rows come from
 * ExportTests.RechnungsBuchung and parameter interfaces from Fake, which answers the named values
 * and defaults for everything else. The e-invoice cases first write a file with the ZUGFeRD
 * library, so the reader is checked against that library's own output. A finally block deletes the
 * temporary file even when an assertion fails.
 */
using System;
using System.IO;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.IO.SFibuExport;
using Xunit;

namespace VELVORA.Tests.GEObueroIO
{
    /// <summary>
    /// The rules the exports rest on: gross rounding, the DATEV line format, the check digit of
    /// booking marks and how the e-invoice file definition is read.
    /// </summary>
    public class ExportRuleTests
    {
        /// <summary>
        /// Worked case: 1.5 at 19 % gives a tax of 0.285, which rounds half away from zero to 0.29,
        /// so the gross is 1.79. Rounding half to even would give 0.28 and a gross of 1.78. The
        /// negative case mirrors this to -1.79, and a rate of 0 leaves the amount unchanged.
        /// </summary>
        [Theory]
        [InlineData(1.5, 19f, 1.79)]
        [InlineData(-1.5, 19f, -1.79)]
        [InlineData(10.0, 0f, 10.0)]
        public void Booking_GrossRoundsTaxHalfAwayFromZero(double betrag, float ustSatz, double brutto)
        {
            // Buchung reads the row by position: column 0 is the net amount and column 5 the tax
            // rate.
            var buchung = new Buchung(ExportTests.RechnungsBuchung((decimal)betrag, ustSatz, "4711"));

            Assert.Equal((decimal)brutto, buchung.Brutto);
        }

        /// <summary>
        /// The KontoOffset "1000  A " holds the offset 1000 and the listed prefix "A". A mark
        /// starting with "A" moves the contra account from 8400 to 9400, and "B12" keeps 8400. The
        /// double space must not break the parsing.
        /// </summary>
        [Theory]
        [InlineData("B12", 8400)]
        [InlineData("A12", 9400)]
        public void BookingsExport_AddsTheOffsetOnlyForListedPrefixesEvenWithDoubleSpaces(string buchungszeichen, int gegenkonto)
        {
            var parameter = Fake<IBuchungsExportParameter>.Of(("BruttoBuchungen", true), ("KontoOffset", "1000  A "), ("Umnummerierung", ""));
            var row = ExportTests.RechnungsBuchung(100m, 19f, "4711");
            // Column 20 of the row is the booking mark that the prefix is matched against.
            row[20] = buchungszeichen;
            var buchung = new Buchung(row);

            // ToString is called only for its side effect on buchung.Gegenkonto, and its text is
            // discarded.
            new VelvoraExportFormat(parameter).ToString(buchung);

            Assert.Equal(gegenkonto, buchung.Gegenkonto);
        }

        [Theory]
        [InlineData(-119.5, "119,50;\"H\";\"\";;;\"\";1200;8400;\"\";0203;")]
        [InlineData(42.0, "42,00;\"S\";\"\";;;\"\";1200;8400;\"\";0203;")]
        public void DatevLine_WritesUnsignedGermanAmountDebitCreditAndDayMonth(double umsatz, string start)
        {
            // The debit/credit mark is set by the test from the sign, and the converter does not
            // derive it. The expected text starts with the amount without its sign and with a
            // decimal comma, for example -119.5 gives "119,50". The date 2 March is written as day
            // and month, "0203".
            var line = new DatevBuchungsstapel((decimal)umsatz, "1200", "8400", new DateTime(2024, 3, 2))
            {
                SollHabenKennzeichen = umsatz < 0 ? DatevBuchungsstapel.Kennzeichen.H : DatevBuchungsstapel.Kennzeichen.S
            };

            // Only the start of the line is compared, so the fields after the date do not affect
            // these cases.
            var text = (string)new CsvFieldDescriptorConverter<DatevBuchungsstapel>().ConvertTo(line, typeof(string));

            Assert.StartsWith(start, text);
        }

        /// <summary>
        /// A valid mark needs the digit groups 3-1-3-1 and a matching last check digit.
        /// "123-4-567-4" passes, but the same digits ending in 5 fail, and so do a letter or a
        /// missing separator. An empty mark counts as valid.
        /// </summary>
        [Theory]
        [InlineData("123-4-567-4", true)]
        [InlineData("123-4-567-5", false)]
        [InlineData("12A-4-567-4", false)]
        [InlineData("1234567-4", false)]
        [InlineData("", true)]
        public void BookingMark_NeedsFormatAndModulo11CheckDigit(string buchzeichen, bool valid)
        {
            // Every dependency is a fake with only default answers, because the check uses none of
            // them.
            var sfibu = new SFibuNW(Fake<ISFibuParameter>.Of(), Fake<INWEinstellungen>.Of(), Fake<ISFibuData>.Of(), Fake<IAdressDataManager>.Of());

            Assert.Equal(valid, sfibu.IsBuchZeichenValid(buchzeichen));
        }

        [Theory]
        [InlineData(ZUGFeRDFormats.CII, ZUGFeRDVersion.Version20, Profile.Basic)]
        [InlineData(ZUGFeRDFormats.UBL, ZUGFeRDVersion.Version23, Profile.XRechnung)]
        public void ERechnungDefinition_FollowsRootAndGuideline(ZUGFeRDFormats format, ZUGFeRDVersion version, Profile profile)
        {
            // GetTempFileName creates an empty file, and Save then overwrites it with the invoice.
            string file = Path.GetTempFileName();
            try
            {
                InvoiceDescriptor.CreateInvoice("R-1", new DateTime(2024, 2, 1), CurrencyCodes.EUR).Save(file, version, profile, format);

                ERechnungFileDefinition definition = new ERechnungFileDefinitionReader().Read(file);

                Assert.Equal((format, version, profile), (definition.Format, definition.Version, definition.Profile));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ERechnungDefinition_TakesUblWithADefaultNamespaceAsUbl()
        {
            string file = Path.GetTempFileName();
            try
            {
                InvoiceDescriptor.CreateInvoice("R-1", new DateTime(2024, 2, 1), CurrencyCodes.EUR).Save(file, ZUGFeRDVersion.Version23, Profile.XRechnung, ZUGFeRDFormats.UBL);
                // The root is rewritten from the "ubl:" prefix to a default namespace, so the
                // reader must recognise UBL by namespace and not by prefix.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<ubl:Invoice xmlns:ubl=", "<Invoice xmlns=").Replace("</ubl:Invoice>", "</Invoice>"));

                Assert.Equal(ZUGFeRDFormats.UBL, new ERechnungFileDefinitionReader().Read(file).Format);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ERechnungDefinition_OfNoInvoiceFailsWithItsMessage()
        {
            string file = Path.GetTempFileName();
            // The file holds only a PDF header and no invoice. The reader must throw a plain
            // Exception carrying its German message.
            File.WriteAllText(file, "%PDF-1.4");
            try
            {
                var error = Assert.Throws<Exception>(() => new ERechnungFileDefinitionReader().Read(file));

                Assert.Equal("Das E-Rechnung Format der Datei konnte nicht ausgelesen werden.", error.Message);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
