/*
 * Tests the HTML table parser. Text is written into a memory stream that the Scanner reads, and
 * the Parser collects each table row as an ArrayList of cell strings in ZeilenListe. Syntax errors
 * go to the console as "-- line ... col ..." lines. The rows read before an error are kept.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using VELVORA.KommandoParser;
using VELVORA.KommandoParser.HtmlTable;
using Xunit;

namespace VELVORA.Tests.KommandoParser
{
    public class HtmlTableParserTests
    {
        // Built like ParserFactory.CreateHtmlTableParser builds it.
        private static Parser Parse(string text)
        {
            // Flush pushes the text into the stream before the Scanner reads it.
            StreamWriter writerIn = new StreamWriter(new MemoryStream(), System.Text.Encoding.Default);
            writerIn.Write(text);
            writerIn.Flush();
            // The parser's output stream is not checked by these tests.
            Parser parser = new Parser(new Scanner(writerIn), new BufferedStreamWriter(new MemoryStream()));
            parser.Parse();
            return parser;
        }

        [Fact]
        public void Parse_TurnsTableIntoRowsOfCells()
        {
            // Whitespace between the tags is ignored, and an empty cell gives "".
            Parser parser = Parse("<table>\r\n <tr><td>Pos 1</td><td>12,50 EUR</td></tr>\r\n <tr><td>Summe</td><td></td></tr>\r\n</table>");

            Assert.Equal(2, parser.ZeilenListe.Count);
            Assert.Equal(new[] { "Pos 1", "12,50 EUR" }, ((ArrayList)parser.ZeilenListe[0]).ToArray());
            Assert.Equal(new[] { "Summe", "" }, ((ArrayList)parser.ZeilenListe[1]).ToArray());
        }

        [Theory]
        [InlineData("<TR><TD align=right>x</TD></TR>", "x")]
        [InlineData("<tr><td class=\"a\"><b style=\"c\">fett</b> und\r\n mehr</td></tr>", "<b style=\"c\">fett</b> und\r\n mehr")]
        [InlineData("<tr><td><table><tr><td>a</td></tr></table></td></tr>", "<table><tr><td>a</td></tr></table>")]
        public void Parse_CellKeepsInnerMarkupButNotItsOwnAttributes(string markup, string cell)
        {
            Parser parser = Parse(markup);

            Assert.Equal(new[] { cell }, ((ArrayList)Assert.Single(parser.ZeilenListe)).ToArray());
        }

        [Theory]
        [InlineData("<table><tr><td>x</td></tr>", "-- line 1 col 27: \"</\" expected")]
        [InlineData("<table><tr><td>x</td></tr></table>\n<>", "-- line 2 col 2: invalid Tag")]
        public void Parse_BadMarkup_ReportsFirstErrorOnceAndKeepsRows(string markup, string message)
        {
            // The console is redirected to catch the error lines, and finally restores it even if
            // Parse throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Parser parser;
            try { parser = Parse(markup); }
            finally { Console.SetOut(console); }

            // Only the parser's lines count: other tests may write to the console meanwhile.
            Assert.Equal(new[] { message }, output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                .Where(line => line.StartsWith("-- line")));
            // The row read before the error is still there.
            Assert.Equal(new[] { "x" }, ((ArrayList)Assert.Single(parser.ZeilenListe)).ToArray());
        }
    }
}
