/*
 * Builds the SQL select text of three finance export data sets from faked settings and checks
 * which fragments the settings switch in or out. Each nested subclass passes no connection to its
 * base and exposes the protected GetQuery with a fixed cut-off, so only the generated string is
 * examined. The Huel and Sap sets also take the shared faked address manager, while Kirp takes
 * only its settings.
 */
using System;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Data.SFibu;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    /// <summary>
    /// The export data sets build their select from the export settings; these check the columns
    /// and groupings that the settings switch.
    /// </summary>
    public class SFibuQueryTests
    {
        /// <summary>
        /// Shared by the Huel and Sap sets; its only given value is the expression answered for
        /// Strasse.
        /// </summary>
        private static readonly IAdressDataManager adressen = Fake<IAdressDataManager>.Of(("Strasse", "gbadresse.strasse"));
        /// <summary>
        /// This cut-off is passed to every GetQuery call; the Sap test checks how it is written
        /// into the select.
        /// </summary>
        private static readonly DateTime stichtag = new DateTime(2024, 1, 31);

        private class Huel : HuelData
        {
            public Huel(IHUELEinstellungen einstellungen) : base(null, adressen, einstellungen) { }
            public string Query() => GetQuery(-1, stichtag);
        }

        private class Sap : SapData
        {
            public Sap(ISAPEinstellungen einstellungen) : base(null, adressen, einstellungen) { }
            public string Query() => GetQuery(-1, stichtag);
        }

        private class Kirp : KirpData
        {
            public Kirp(IKIRPEinstellungen einstellungen) : base(null, einstellungen) { }
            /// <summary>
            /// The first argument 3 appears in the select as the filter gbrechnung.#Firma=3, which
            /// the Kirp test asserts.
            /// </summary>
            public string Query() => GetQuery(3, stichtag);
        }

        [Fact]
        public void Huel_FillsRechnungsdatumAndParagraphOnlyWhenChosen()
        {
            var standard = new Huel(Fake<IHUELEinstellungen>.Of()).Query();
            var gewählt = new Huel(Fake<IHUELEinstellungen>.Of(("Kassentext3", HUEL_Kassentext3.Datum_Rechnungsvorgang),
                ("Kostenart", HUEL_Kostenart.Leistungsparagraph))).Query();

            // Left unchosen, both columns are still selected, but as NULL.
            Assert.Contains("NULL Rechnungsdatum", standard);
            Assert.Contains("(NULL) Paragraph", standard);
            Assert.Contains("gbvorgang.Datum Rechnungsdatum", gewählt);
            Assert.Contains("(SELECT TOP 1 Paragraph", gewählt);
        }

        [Fact]
        public void Sap_AccountNamesAndUntaxedBookingChangeTheBookingSums()
        {
            var standard = new Sap(Fake<ISAPEinstellungen>.Of(("KontonamenAusgeben", KontonamenAusgabe.aus))).Query();
            // Both settings change together here, so the asserts show their joint effect: the tax
            // rate becomes a constant 0, bookings join GBKonto and are grouped by account name,
            // and the #Buchungsart filter is gone.
            var gewählt = new Sap(Fake<ISAPEinstellungen>.Of(("KontonamenAusgeben", KontonamenAusgabe.als_Auftrag),
                ("KeineUstBuchen", true))).Query();

            Assert.Contains("select #Rechnung, ustSatz, sum(Betrag) Betrag from GBBuchung where", standard);
            Assert.Contains("#Buchungsart%100 <> 3", standard);
            Assert.Contains("group by #Rechnung, ustSatz) gbbuchung", standard);
            Assert.Contains("cast (0 as real) ustSatz, sum(Betrag) Betrag, GBKonto.Name Kontoname from GBBuchung  join GBKonto", gewählt);
            Assert.DoesNotContain("%100 <> 3", gewählt);
            Assert.Contains("group by #Rechnung, GBKonto.Name) gbbuchung", gewählt);
        }

        /// <summary>
        /// The cut-off must appear in the unseparated year-month-day form, which the server reads
        /// the same whatever its date format setting.
        /// </summary>
        [Fact]
        public void Sap_CutoffIsIndependentOfTheClientDateFormat()
        {
            var query = new Sap(Fake<ISAPEinstellungen>.Of(("KontonamenAusgeben", KontonamenAusgabe.aus))).Query();

            // under de-DE a short date gives 31.01.2024, which a server reading month first cannot convert
            Assert.Contains("Datum<'20240131' group by #Rechnung", query);
        }

        [Theory]
        [InlineData("Schnittstelle", false, true)]
        [InlineData("Schnittstelle", true, false)]
        [InlineData("Einnahmeart", false, false)]
        public void Kirp_TakesTheAccountFromTheBookingForDoubleEntryInterfaceAssignment(string kontierung, bool kameral, bool ausBuchung)
        {
            var query = new Kirp(Fake<IKIRPEinstellungen>.Of(("Kontierung", Enum.Parse(typeof(DoppikKontierung), kontierung)),
                ("Kameral", kameral))).Query();

            // Only the Schnittstelle assignment without kameral mode groups bookings per account
            // and joins GBKonto through the booking. Both other cases join it through the address.
            Assert.Equal(ausBuchung, query.Contains("group by #Rechnung,ustSatz,#konto"));
            Assert.Contains(ausBuchung ? "gbkonto.id = gbbuchung.#konto" : "gbkonto.id = gbadresse.#konto", query);
            Assert.Contains("where gbrechnung.#Firma=3 ", query);
        }
    }
}
