using System;
using System.IO;
using System.Linq;
using GMap.NET;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.GeoMap;
using VELVORA.Trafo;
using Xunit;
using TrafoKoordinatensystem = VELVORA.GEObüro.Parameter.GEObüroEinstellungen.TrafoKoordinatensystem;
using TrafoKoordinatensystemConverter = VELVORA.GEObüro.Parameter.GEObüroEinstellungen.TrafoKoordinatensystemConverter;

namespace VELVORA.Tests.GEObuero.Bibliotheken
{
    /// <summary>
    /// The orders' coordinates converted with the definitions the program ships (install/NAD, the
    /// settings' TrafoPfad): the map turns an order's point into WGS 84 for its pin and a pin's
    /// position back into the system of the order data.
    /// </summary>
    public class TrafoTests
    {
        private static readonly string nad = NadVerzeichnis();

        private static string NadVerzeichnis()
        {
            for (var ordner = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); ordner != null; ordner = ordner.Parent)
            {
                var pfad = Path.Combine(ordner.FullName, "005_VELVORAGEObro", "install", "NAD");
                if (Directory.Exists(pfad))
                    return pfad;
            }
            throw new DirectoryNotFoundException("005_VELVORAGEObro/install/NAD");
        }

        [Theory]
        // ETRS89 / UTM zone 32N, same datum as WGS 84 (towgs84 0). Reference: the PROJ
        // documentation of gie(1), its example "operation proj=utm zone=32 ellps=GRS80 /
        // accept 12 55 / expect 691_875.632_139_661 6_098_907.825_005_012" (tolerance 0.1 mm).
        [InlineData("epsg:25832", 691875.632139661, 6098907.825005012, 12.0, 55.0)]
        // The program's default system of the order data, Gauss-Krueger zone 3 on DHDN (Bessel).
        // No published point: worked out by hand from the definition's rule (Krueger series on
        // Bessel 6377397.155 / 299.1528128, then the Helmert transformation with the file's
        // seven parameters by the position vector formula, EPSG method 9606, onto WGS 84):
        // 3500000 / 5800000 lies at 9 deg E, 52.33480201 deg N on Bessel and at
        // 8.99893964 deg E, 52.33338779 deg N in WGS 84.
        [InlineData("velvora:gk3-d", 3500000.0, 5800000.0, 8.99893964, 52.33338779)]
        public void TheMapPutsAnOrdersPointOnWgs84AndAPinBackWithinTwoCentimetres(string system, double rechts, double hoch, double länge, double breite)
        {
            var einstellungen = Fake<IGEObüroEinstellungen>.Of(
                ("KoordinatensystemDerAuftragsdaten", new TrafoKoordinatensystem(system)),
                ("TrafoPfad", nad));
            var karte = new GeoMapData(Fake<IGeoMapDatenRepository>.Of(), "IstSumme", einstellungen);

            PointLatLng pin = karte.Trafo(rechts, hoch);
            Koordinaten zurück = karte.ReTrafo(new PointLatLng(breite, länge));

            // ProjNet's transverse Mercator series and its inverted datum shift each stay within
            // about 1 cm; 2e-7 degrees is at most 2.2 cm here.
            Assert.Equal(breite, pin.Lat, 2e-7);
            Assert.Equal(länge, pin.Lng, 2e-7);
            Assert.Equal(rechts, zurück.x, 0.02);
            Assert.Equal(hoch, zurück.y, 0.02);
        }

        [Theory]
        [InlineData("epsg:99999", typeof(ArgumentException), "Das Koordinatensystem '99999' ist in")]
        [InlineData("esri:31467", typeof(FileNotFoundException), "esri' fehlen.")]
        [InlineData("31467", typeof(ArgumentException), "hat nicht die Form Datei:Schlüssel.")]
        public void AnUndefinedSystemFailsBeforeAnyPointIsConverted(string system, Type fehlerTyp, string meldung)
        {
            // As the settings convert the orders' coordinates into a newly chosen system: both
            // conversions are made before the first row changes.
            var fehler = Assert.Throws(fehlerTyp, () => new ProjectionConversion(nad, "epsg:4326", system));

            Assert.Contains(meldung, fehler.Message);
        }

        [Fact]
        public void TheSettingsOfferTheShippedSystemsWithTheirDescriptions()
        {
            var systeme = TrafoKoordinatensystemConverter.Lies(nad);

            // install/NAD/epsg holds seven entries, install/NAD/velvora four; each is described
            // by the comment line above it.
            Assert.Equal(11, systeme.Count);
            Assert.Equal("WGS 84 (epsg:4326)", systeme.First().Beschreibung);
            Assert.Contains("Gauss-Krueger zone 3 (DHDN) (velvora:gk3-d)", systeme.Select(s => s.Beschreibung));
        }
    }
}
