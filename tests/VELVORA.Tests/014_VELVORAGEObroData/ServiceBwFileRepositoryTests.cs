/*
 * Feeds one fixed portal application for a single parcel into ServiceBwFileRepository through
 * XmlDaten and checks how Load maps it to an Antrag with one order. Each test varies only the
 * fragment that becomes the content of beantragungsTyp: the map or text extract that is ordered,
 * and the reason or power of attorney given for it.
 */
using VELVORA.GEObüro.Contracts.BsPortalBw;
using VELVORA.GEObüro.Data.BsPortalBw;
using Xunit;

namespace VELVORA.Tests.GEObueroData
{
    public class ServiceBwFileRepositoryTests
    {
        /// <summary>
        /// The argument becomes the body of the beantragungsTyp element; the applicant, postcode,
        /// process id and parcel are the same in every call.
        /// </summary>
        private static Antrag Load(string beantragungsTyp) => new ServiceBwFileRepository { XmlDaten = $@"<?xml version=""1.0"" encoding=""utf-8""?>
<x:liegenschaftsKatasterauszug.beantragen xmlns:x=""http://xoev.de/schemata/xfall_daten/4_0_0"">
  <x:liegenschaftsKatasterAuszug>
    <x:prozessId>P-17</x:prozessId>
    <x:antragsteller><x:name>Maier</x:name><x:anschrift><x:strasse>Hauptstr.</x:strasse><x:plz>89073</x:plz></x:anschrift></x:antragsteller>
    <x:grundstueck>
      <x:verwendungszweck>Kauf</x:verwendungszweck>
      <x:grundstuecksAuswahl>
        <x:flurstuecksNummer>
          <x:flurstuecksNummer>12/3</x:flurstuecksNummer>
          <x:gemarkung><x:nummer>815</x:nummer><x:bezeichnung>Nord</x:bezeichnung></x:gemarkung>
        </x:flurstuecksNummer>
      </x:grundstuecksAuswahl>
      <x:beantragungsTyp>{beantragungsTyp}</x:beantragungsTyp>
    </x:grundstueck>
  </x:liegenschaftsKatasterAuszug>
</x:liegenschaftsKatasterauszug.beantragen>" }.Load();

        [Theory]
        [InlineData("nasMitEigentuemerDaten", "vorhandenerEintrag", "Nas", "Recht", null)]
        [InlineData("pdf", "sonstiges", "Pdf", "Sonstiges", "Text")]
        public void Load_MapsThePortalsChoicesToTheOrder(string karte, string grund, string format, string gründe, string sonstiges)
        {
            // The element names choose the enum values: nasMitEigentuemerDaten gives Nas and
            // vorhandenerEintrag gives Recht with no free text, while pdf gives Pdf and sonstiges
            // gives Sonstiges carrying the element's text.
            var antrag = Load($@"<x:karte>
          <x:liegenschaftsKarte>
            <x:{karte}><x:benoetigterKartenausschnitt><x:dateiname>ausschnitt.pdf</x:dateiname><x:datei>AQI=</x:datei></x:benoetigterKartenausschnitt></x:{karte}>
          </x:liegenschaftsKarte>
          <x:berechtigtesInteresseOderVollmacht><x:{grund}>Text</x:{grund}></x:berechtigtesInteresseOderVollmacht>
        </x:karte>");

            var bestellung = Assert.Single(antrag.Bestellungen);
            Assert.Equal("P-17", antrag.ProcessId);
            Assert.Equal("89073", antrag.Antragsteller.Adresse.Plz);
            // The district number 815 comes back padded to four digits as 0815.
            Assert.Equal("0815", bestellung.Grundstück.Flurstück.Gemarkungsschlüssel);
            Assert.Equal(format, bestellung.KartenAuszug.Formate.ToString());
            // The datei text is base64, and Load hands back its decoded bytes.
            Assert.Equal(new byte[] { 1, 2 }, bestellung.KartenAuszug.Kartenausschnitt.Dokument.Daten);
            Assert.Equal(gründe, bestellung.Berechtigung.AuszugInteresse.ToString());
            Assert.Equal(sonstiges, bestellung.Berechtigung.Sonstiges);
        }

        [Fact]
        public void Load_TakesTheTextExtractWithItsPowerOfAttorney()
        {
            var antrag = Load(@"<x:textAuszug><x:bestandsNachweis>true</x:bestandsNachweis>
          <x:berechtigtesInteresseOderVollmacht><x:vollmacht><x:vollmachtDokument><x:dateiname>v.pdf</x:dateiname><x:datei>AQI=</x:datei></x:vollmachtDokument></x:vollmacht></x:berechtigtesInteresseOderVollmacht>
        </x:textAuszug>");

            var bestellung = Assert.Single(antrag.Bestellungen);
            Assert.True(bestellung.TextAuszug.Bestandsnachweis);
            // With only a text extract in the fragment, no map order is created.
            Assert.Null(bestellung.KartenAuszug);
            // A vollmacht element sets the interest to Vollmacht and carries its document's bytes.
            Assert.Equal("Vollmacht", bestellung.Berechtigung.AuszugInteresse.ToString());
            Assert.Equal(new byte[] { 1, 2 }, bestellung.Berechtigung.VollmachtDokument.Daten);
        }
    }
}
