/*
 * Builds a KML document from KmlFile, KmlDocument, KmlStyle, KmlPlacemark and their child
 * elements, writes it with Write and reads the result back with LINQ to XML in the KML 2.2
 * namespace. Each test writes into its own temporary directory, which Dispose removes. One test
 * checks the placemarks, the open flag and the icon style; the other checks that markup characters
 * in a placemark's name survive the round trip.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VELVORA.GEObüro.KmlParser;
using VELVORA.GEObüro.KmlParser.KmlElements;
using Xunit;

namespace VELVORA.Tests.GEObuero.Orte
{
    /// <summary>
    /// The KML file of a search result: a document with the order types' icon styles and one
    /// place an order, built as KmlExporter builds it, written and read back.
    /// </summary>
    public class KmlTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "velvora-orte-" + Guid.NewGuid());

        public KmlTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void Write_TheOrdersPlacesReadBackFromTheFile()
        {
            var path = Path.Combine(root, "Suchergebnis.kml");
            var kml = new KmlFile(path);
            var document = new KmlDocument("GEObüro Suchergebnis", "Suchergebnis vom 15.03.2024", true);
            var style = new KmlStyle("7");
            // Alpha 255, red 200, green 100 and blue 50 come out reversed in hex as ff 32 64 c8.
            style.AddElement(new KmlIconStyle("auftrag.png", Color.FromArgb(255, 200, 100, 50), 0.5));
            document.AddElement(style);
            // The float coordinates are written with six decimals and a zero height, so 8.123457f
            // gives "8.123457,48.500000,0".
            foreach (var (name, lon, lat) in new[] { ("Grenzfeststellung Müller", 9.732f, 52.3759f), ("2024-018", 8.123457f, 48.5f) })
            {
                // The description is passed with its CDATA markers already in place; the read-back
                // description holds the HTML table inside them.
                var placemark = new KmlPlacemark(name, "<![CDATA[<hr>\n<table>\n\t<tr><td><b>Auftrag</b></td><td>" + name + "</td></tr>\n</table>\n]]>", true);
                placemark.AddElement(new KmlStyleUrl("#7"));
                placemark.AddElement(new KmlPoint(lon, lat));
                document.AddElement(placemark);
            }
            kml.AddElement(document);

            kml.Write();

            XNamespace ns = "http://earth.google.com/kml/2.2";
            // The elements are looked up in the namespace the file declares; without it none would
            // be found.
            var read = XDocument.Load(path).Root.Element(ns + "Document");
            var places = read.Elements(ns + "Placemark").Select(p => (
                p.Element(ns + "name").Value,
                p.Element(ns + "visibility").Value,
                p.Element(ns + "styleUrl").Value,
                p.Element(ns + "Point").Element(ns + "coordinates").Value)).ToArray();
            Assert.Equal(new[]
            {
                ("Grenzfeststellung Müller", "1", "#7", "9.732000,52.375900,0"),
                ("2024-018", "1", "#7", "8.123457,48.500000,0"),
            }, places);
            Assert.Contains("<td>Grenzfeststellung Müller</td>", read.Element(ns + "Placemark").Element(ns + "description").Value);
            Assert.Equal("1", read.Element(ns + "open").Value);

            // KML colours are aabbggrr; the scale keeps its dot under the German culture.
            var iconStyle = read.Element(ns + "Style").Element(ns + "IconStyle");
            Assert.Equal("7", read.Element(ns + "Style").Attribute("id").Value);
            Assert.Equal("auftrag.png", iconStyle.Element(ns + "Icon").Element(ns + "href").Value);
            Assert.Equal("ff3264c8", iconStyle.Element(ns + "color").Value);
            Assert.Equal("0.5", iconStyle.Element(ns + "scale").Value);
        }

        [Fact]
        public void Write_ANameWithAnAmpersandStaysReadable()
        {
            var path = Path.Combine(root, "Suchergebnis.kml");
            var kml = new KmlFile(path);
            var document = new KmlDocument("GEObüro Suchergebnis", "Suchergebnis vom 15.03.2024", true);
            // The name carries &, < and > as plain text, while the description escapes its
            // ampersand itself inside the CDATA section.
            document.AddElement(new KmlPlacemark("Müller & Sohn <Neubau>", "<![CDATA[<hr>\n<table>\n\t<tr><td><b>Auftrag</b></td><td>Müller &amp; Sohn</td></tr>\n</table>\n]]>", true));
            kml.AddElement(document);

            kml.Write();

            XNamespace ns = "http://earth.google.com/kml/2.2";
            var placemark = XDocument.Load(path).Root.Element(ns + "Document").Element(ns + "Placemark");
            // Reading the same text back means the writer escaped &, < and > in the name; an
            // unescaped name would make XDocument.Load fail.
            Assert.Equal("Müller & Sohn <Neubau>", placemark.Element(ns + "name").Value);
            // The description's CDATA section still carries the HTML table.
            Assert.StartsWith("<hr>", placemark.Element(ns + "description").Value);
        }
    }
}
