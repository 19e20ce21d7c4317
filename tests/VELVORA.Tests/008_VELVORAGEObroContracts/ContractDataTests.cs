using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using VELVORA.GEObüro.Contracts.BsPortalBw;
using VELVORA.GEObüro.Contracts.Dokumente;
using Xunit;

namespace VELVORA.Tests.GEObueroContracts
{
    public class ContractDataTests
    {
        private class TempFile : IDokumentTempFile
        {
            public bool Disposed;
            public string FilePath => "x";
            public byte[] GetDaten() => new byte[] { 1 };
            public void Dispose() => Disposed = true;
        }

        [Theory]
        [InlineData("pdf", ".pdf", "17.pdf")]
        [InlineData(".pdf", ".pdf", "17.pdf")]
        [InlineData(null, "", "17")]
        public void Dokument_NormalisesExtensionIntoFileName(string typ, string endung, string fileName)
        {
            using (var dokument = new Dokument(17, typ))
            {
                Assert.Equal(endung, dokument.Endung);
                Assert.Equal(fileName, dokument.FileName);
            }
        }

        [Fact]
        public void Dokument_DisposesReplacedAndOwnTempFile()
        {
            var first = new TempFile();
            var second = new TempFile();
            var dokument = new Dokument(1, "pdf", tempFile: first);

            dokument.SetTempFile(second);
            Assert.True(first.Disposed);
            Assert.Equal(new byte[] { 1 }, dokument.GetDaten());

            dokument.Dispose();
            Assert.True(second.Disposed);
        }

        [Fact]
        public void Kontakt_RecipientIdDecidesBeforeFields()
        {
            var a = new Kontakt { Nachname = "Maier", RecipientId = "r1" };

            Assert.Equal(a, new Kontakt { Nachname = "Huber", RecipientId = "r1" });
            Assert.NotEqual(a, new Kontakt { Nachname = "Maier", RecipientId = "r2" });
            Assert.Equal(new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } },
                         new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } });
            Assert.NotEqual(new Kontakt { Nachname = "Maier", Adresse = { Ort = "Ulm" } },
                            new Kontakt { Nachname = "Maier", Adresse = { Ort = "Bonn" } });
        }

        [Fact]
        public void Antrag_StartsWithContactsAndNotifiesChanges()
        {
            var antrag = new Antrag();
            string changed = null;
            ((INotifyPropertyChanged)antrag).PropertyChanged += (s, e) => changed = e.PropertyName;

            antrag.Mitteilung = "Bitte bis Freitag";

            Assert.Equal(nameof(Antrag.Mitteilung), changed);
            Assert.NotNull(antrag.Antragsteller.Adresse);
            Assert.NotNull(antrag.Kostenträger.Adresse);
        }

        [Fact]
        public void XFallAntrag_ReadsPortalXml()
        {
            const string xml =
                "<liegenschaftsKatasterauszug.beantragen xmlns=\"http://xoev.de/schemata/xfall_daten/4_0_0\">" +
                "<liegenschaftsKatasterAuszug><prozessId>P-1</prozessId>" +
                "<antragsteller><name>Maier</name><anschrift><strasse>Hauptstr.</strasse><plz>89073</plz></anschrift></antragsteller>" +
                "<grundstueck><verwendungszweck>Kauf</verwendungszweck>" +
                "<grundstuecksAuswahl><flurstuecksNummer><flurstuecksNummer>12/3</flurstuecksNummer>" +
                "<gemarkung><nummer>123</nummer></gemarkung></flurstuecksNummer></grundstuecksAuswahl>" +
                "<beantragungsTyp><textAuszug><bestandsNachweis>true</bestandsNachweis>" +
                "<berechtigtesInteresseOderVollmacht><vollmacht><vollmachtDokument><dateiname>v.pdf</dateiname><datei>AQI=</datei>" +
                "</vollmachtDokument></vollmacht></berechtigtesInteresseOderVollmacht></textAuszug></beantragungsTyp>" +
                "</grundstueck></liegenschaftsKatasterAuszug></liegenschaftsKatasterauszug.beantragen>";

            var antrag = (XFall.liegenschaftsKatasterauszugbeantragen)new XmlSerializer(typeof(XFall.liegenschaftsKatasterauszugbeantragen))
                .Deserialize(new StringReader(xml));

            var auszug = antrag.liegenschaftsKatasterAuszug;
            Assert.Equal("P-1", auszug.prozessId);
            Assert.Equal("89073", auszug.antragsteller.anschrift.plz);
            var grundstück = Assert.Single(auszug.grundstueck);
            Assert.Equal("12/3", Assert.IsType<XFall.FlurstuecksNummer>(grundstück.grundstuecksAuswahl.Item).flurstuecksNummer);
            Assert.True(grundstück.beantragungsTyp.textAuszug.bestandsNachweis);
            var berechtigung = grundstück.beantragungsTyp.textAuszug.berechtigtesInteresseOderVollmacht;
            Assert.Equal(XFall.ItemChoiceType.vollmacht, berechtigung.ItemElementName);
            Assert.Equal(new byte[] { 1, 2 }, ((XFall.Vollmacht)berechtigung.Item).vollmachtDokument.datei);
        }
    }
}
