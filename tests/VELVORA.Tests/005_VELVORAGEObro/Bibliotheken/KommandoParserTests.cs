using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.KommandoParser.HTML;
using Xunit;
using AuftragSymbole = VELVORA.GEObüro.Data.RTF.Symbols.Auftrag;

namespace VELVORA.Tests.GEObuero.Bibliotheken
{
    /// <summary>
    /// Letter templates filled through the program's command parsers, wired as
    /// GBSchriftverkehrAssistent.CreateParser wires them: the parser that the file's extension
    /// names, its command and table handlers, and the symbols of the letter's objects with their
    /// English names.
    /// </summary>
    public class KommandoParserTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "velvora-kommando-" + Guid.NewGuid().ToString("N"));

        public KommandoParserTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// The order's symbols over a given GBAuftrag row, as Auftrag.ID loads it. The object is
        /// made without its constructor, which builds an OleDb data adapter (Mono has none); its
        /// symbols read the loaded row only.
        /// </summary>
        private class GegebenerAuftrag : AuftragSymbole
        {
            public static GegebenerAuftrag Aus(DataRow zeile)
            {
                var auftrag = (GegebenerAuftrag)FormatterServices.GetUninitializedObject(typeof(GegebenerAuftrag));
                GC.SuppressFinalize(auftrag);
                auftrag.dr = zeile;
                return auftrag;
            }
        }

        private static GegebenerAuftrag Auftrag2024018()
        {
            var tabelle = new DataTable { Columns = { "Nummer", "Objekt", "Lage", "Betreff", { "Abschnitt", typeof(int) }, { "Rechtswert", typeof(double) }, { "Hochwert", typeof(double) } } };
            return GegebenerAuftrag.Aus(tabelle.Rows.Add("2024-018", "Grenzfeststellung", "Hauptstr. 5", "Flurstück 12/3", DBNull.Value, 3500000.0, 5800000.0));
        }

        private static T Verdrahten<T>(T parser, Hashtable commands, Objekt objekt) where T : IKommandoParser
        {
            parser.SetCommandHandler(new GBSchriftverkehrAssistent.SchriftCommandHandler { Commands = commands });
            parser.SetTableHandler(new GBSchriftverkehrAssistent.SchriftTableHandler(null));
            objekt.InitSymbole(parser, null);
            return parser;
        }

        private string Ausfüllen(IKommandoParser parser, string vorlage, string endung)
        {
            string datei = Path.Combine(dir, "vorlage" + endung);
            File.WriteAllText(datei, vorlage, Encoding.Default);
            Assert.Equal(0, parser.DoRtfFile(datei, Path.Combine(dir, "brief" + endung), Path.Combine(dir, "brief.log")));
            return File.ReadAllText(Path.Combine(dir, "brief" + endung), Encoding.Default);
        }

        [Fact]
        public void Html_AnOrdersLetterIsFilledFromTheOrderData()
        {
            using (var parser = Verdrahten(new HtmlKommandoParser(), null, Auftrag2024018()))
            {
                // As a word processor saves it: a symbol split by language tags.
                string brief = Ausfüllen(parser,
                    "<p>Auftrag <span lang=DE>\\Auf</span><span lang=DE>trag</span> (\\jobno): \\Objekt, \\Strasse</p>\r\n" +
                    "<p>Betreff: \\subject</p>\r\n" +
                    "\\IF(\\Rechtswert)<p>Lage: \\FormatGanzzahl(\\Rechtswert)\\Leer/\\Leer\\FormatGanzzahl(\\Hochwert)</p>\\ENDIF\r\n" +
                    "\\IF(\\Abschnittsnummer)<p>Abschnitt \\Abschnittsnummer</p>\\ENDIF" +
                    "<table><tr><td>\\dynspalte(1, 3)Pos.</td><td>\\Auftrag</td></tr></table>", ".htm");

                Assert.Equal(
                    "<p>Auftrag <span lang=DE>2024-018</span><span lang=DE></span> (2024-018): Grenzfeststellung, Hauptstr. 5</p>\r\n" +
                    "<p>Betreff: Flurstück 12/3</p>\r\n" +
                    "<p>Lage: 3.500.000&nbsp;/&nbsp;5.800.000</p>\r\n" +
                    // No invoice table is open: the dynamic column is noted, the row stays as written.
                    "<table><tr><td>Pos.</td><td>2024-018</td></tr></table>", brief);
                Assert.Equal(1, parser.DynSpalte);
                Assert.Equal(3, parser.DynSpan);
            }
        }

        [Theory]
        [InlineData("<tr><td>a</td><td>b</td></tr>", 3, "<tr><td>a</td><td colspan=3>b</td></tr>")]
        [InlineData("<tr><td>a</td><td colspan=\"2\" class=x>b</td><td>c</td></tr>", 3, "<tr><td>a</td><td class=x colspan=3>b</td><td>c</td></tr>")]
        [InlineData("<tr><td colspan=2>a</td><TD COLSPAN=4>b</TD></tr>", 1, "<tr><td colspan=2>a</td><TD>b</TD></tr>")]
        public void Html_TheDynamicColumnGetsTheSpanItsHandlerSets(string zeile, int span, string erwartet)
        {
            // The invoice table's handler (HtmlKommandoParser) sets the span of column DynSpalte.
            var fabrik = new ParserFactory();
            Parser parser = fabrik.CreateHtmlParser("<table>" + zeile + "</table>");
            parser.SpalteErkannt += (sender, args) =>
            {
                if (((Parser)sender).SpaltenIndex == 1)
                    args.SpanAnzahl = span;
            };
            parser.Parse();

            Assert.Equal("<table>" + erwartet + "</table>", fabrik.GetWriterString(parser.writer));
        }

        [Theory]
        [InlineData("Text \\GibtsNicht(1) Text")]
        [InlineData("\\IF(\\GibtsNicht)ja\\ENDIF")]
        public void Html_AnUnknownCommandStopsTheLetterWithTheProgramsMessage(string vorlage)
        {
            using (var parser = Verdrahten(new HtmlKommandoParser(), null, Auftrag2024018()))
            {
                var fehler = Assert.Throws<Exception>(() => Ausfüllen(parser, vorlage, ".htm"));

                Assert.Equal("Das Kommando 'gibtsnicht' ist nicht bekannt.", fehler.Message);
                Assert.False(File.Exists(Path.Combine(dir, "brief.htm")));
            }
        }

        [Theory]
        // Numbers compare as numbers ("3500000" is less than "999" as text).
        [InlineData("\\IF(\\Rechtswert > 999)ja\\ENDIF", "ja")]
        // Text compares without case.
        [InlineData("\\IF(\\Objekt = \"grenzfeststellung\")ja\\ENDIF", "ja")]
        // A "<" that starts no tag is a comparison, not markup.
        [InlineData("\\IF(\\Objekt <> \"Grenzfeststellung\")ja\\ENDIF", "")]
        // Singular and plural: IsEins is no symbol, so the first block waits for the second pass;
        // the second is filled in the first, its text right after the waiting block's \ENDIF.
        [InlineData("\\IF(\\IsEins(\\Rechtswert, \"J\"))Punkt\\ENDIF\\IF(\\Rechtswert > 1)Punkte\\ENDIF", "Punkte")]
        public void Html_Conditions(string vorlage, string erwartet)
        {
            using (var parser = Verdrahten(new HtmlKommandoParser(), null, Auftrag2024018()))
            {
                Assert.Equal(erwartet, Ausfüllen(parser, vorlage, ".htm"));
            }
        }

        [Fact]
        public void Rtf_AnOrdersLetterIsFilledFromTheOrderDataAndTheCommandValues()
        {
            var commands = new Hashtable { ["rechnr"] = "R-17" };
            using (var parser = Verdrahten(new RTFKommandoParser(), commands, Auftrag2024018()))
            {
                string brief = Ausfüllen(parser, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\b \\jobno\b0\par \\betreff, Rechnung \\rechnr\par \\gibtsnicht\par}", ".rtf");

                Assert.Equal(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\b 2024-018\b0\par Flurst\'fcck 12/3, Rechnung R-17\par \\gibtsnicht\par}", brief);
                // An unknown command stays in the letter and is written to the log.
                Assert.Contains(@"Unbekanntes Kommando: \gibtsnicht", File.ReadAllText(Path.Combine(dir, "brief.log")));
            }
        }

        [Fact]
        public void Rtf_AGroupedAmountIsReadWithItsLastSeparatorAsTheDecimalOne()
        {
            // An invoice made without its constructor, as GegebenerAuftrag: \_dm reads only its
            // amount, here a thousand Mark as written in German, and converts it to euro.
            var rechnung = (Rechnung)FormatterServices.GetUninitializedObject(typeof(Rechnung));
            GC.SuppressFinalize(rechnung);
            using (var parser = Verdrahten(new RTFKommandoParser(), null, rechnung))
            {
                string brief = Ausfüllen(parser, @"{\rtf1\ansi \\_dm(""1.000,00"")\par}", ".rtf");

                Assert.Equal(@"{\rtf1\ansi 1955,83 DM\par}", brief);
            }
        }
    }
}
