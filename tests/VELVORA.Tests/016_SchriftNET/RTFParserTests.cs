/*
 * Runs RTFParser over small RTF files in a per-test temporary folder and checks how it replaces
 * double-backslash commands: with symbol results, with macros from a macro file, with a command
 * handler's answer, or with table rows repeated from a table handler. Run writes the input, calls
 * DoRtfFile with an output path and a log path, and returns the output text, or null when no
 * output file exists. The fakes record what the parser hands them, so tests can check both the
 * text and the calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SchriftNET;
using Xunit;

namespace VELVORA.Tests.SchriftNET
{
	public class RTFParserTests : IDisposable
	{
		private class TestSymbol : Symbol
		{
			/// <summary>
			/// Receives the symbol itself, so a test's result can read the parameters the parser
			/// stored in it.
			/// </summary>
			private readonly Func<TestSymbol, string> f;
			public TestSymbol(string name, Func<TestSymbol, string> f, params ParamTypen[] typen) : base(name, typen) { this.f = f; }
			public override string Result() => f(this);
		}

		private class Variablen : CommandHandler
		{
			public readonly Dictionary<string, string> Commands = new Dictionary<string, string>();
			/// <summary>
			/// A known command is answered with its value followed by the parameter text, e.g.
			/// betrag with EUR gives "12,50 EUR"; any other command gets null.
			/// </summary>
			public override string Process(string command, string parameter) =>
				Commands.TryGetValue(command, out string v) ? v + parameter : null;
		}

		private class Liste : TableHandler
		{
			public string[] Zeilen = { "A", "B" };
			public string[] Geoeffnet;
			/// <summary>
			/// -1 marks a closed table, and OpenTable puts the cursor on the first row.
			/// </summary>
			public int Pos = -1;
			public override bool OpenTable(string[] Parameter) { Geoeffnet = Parameter; Pos = 0; return true; }
			public override bool IsOpen() => Pos >= 0;
			public override void CloseTable() => Pos = -1;
			public override int GetRecordCount() => Zeilen.Length;
			/// <summary>
			/// Returns 0 while a further row exists and 1 past the end. With rows A and B, the
			/// expected output A1 then B1 means the first row is used right after OpenTable and one
			/// LoadNextRecord moves to B.
			/// </summary>
			public override int LoadNextRecord() => ++Pos < Zeilen.Length ? 0 : 1;
			/// <summary>
			/// The cell text is the row's value plus the column number, so row A, column 1 gives
			/// A1.
			/// </summary>
			public override string GetSpalte(int nr, string[] Parameter) => Zeilen[Pos] + nr;
		}

		private readonly string dir = Path.Combine(Path.GetTempPath(), "schriftnet-" + Guid.NewGuid().ToString("N"));
		private readonly RTFParser parser = new RTFParser();

		public RTFParserTests() => Directory.CreateDirectory(dir);

		public void Dispose()
		{
			parser.Dispose();
			Directory.Delete(dir, true);
		}

		private string Run(string rtf, out int erg)
		{
			File.WriteAllText(Path.Combine(dir, "in.rtf"), rtf);
			string outFile = Path.Combine(dir, "out.rtf");
			erg = parser.DoRtfFile(Path.Combine(dir, "in.rtf"), outFile, Path.Combine(dir, "log.txt"));
			// A missing output file gives null, as after an abort.
			return File.Exists(outFile) ? File.ReadAllText(outFile) : null;
		}

		private string Run(string rtf)
		{
			string text = Run(rtf, out int erg);
			Assert.Equal(0, erg);
			return text;
		}

		[Fact]
		public void DoRtfFile_HandsCommandsToSymbolsMacrosAndCommandHandler()
		{
			var vars = new Variablen();
			vars.Commands["betrag"] = "12,50 ";
			parser.CommandHandler = vars;
			parser.AddSymbol(new TestSymbol("Firma", s => "Muster GmbH"));
			parser.AddSymbol(new TestSymbol("_rechfrist", s => "14 Tage"));
			// The macro file's first line starts with ";", and the second defines \rechfrist as
			// the symbol \_rechfrist.
			File.WriteAllText(Path.Combine(dir, "rech.mak"), "; Kommentar\r\n\\rechfrist=\\_rechfrist\r\n");
			parser.AddMacroFile(Path.Combine(dir, "rech.mak"));

			string text = Run(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\b \\firma\b0\par Frist: \\rechfrist, \\betrag(EUR)\par}");

			// The lowercase \\firma reaches the symbol added as Firma, and the RTF control words
			// around the commands pass through unchanged.
			Assert.Equal(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\b Muster GmbH\b0\par Frist: 14 Tage, 12,50 EUR\par}", text);
			Assert.Equal(RTFParser.ParserStatus.Normal, parser.Status);
		}

		[Fact]
		public void Tabelle_RepeatsNextRowPerRecordAndClosesTable()
		{
			var liste = new Liste();
			parser.TableHandler = liste;

			// The row from \trowd to \row is written once per record, and the table is closed
			// afterwards.
			string text = Run(@"\\tabelle(posten,""a,b"")\par\trowd\cellx1000 \\spalte(1)\cell\row after");

			Assert.Equal(new[] { "posten", "a,b" }, liste.Geoeffnet);
			Assert.Equal(@"\par\trowd\cellx1000 A1\cell\row \trowd\cellx1000 B1\cell\row after", text);
			Assert.False(liste.IsOpen());
		}

		[Fact]
		public void Tabelle_WithoutRecords_DropsTheRow()
		{
			parser.TableHandler = new Liste { Zeilen = new string[0] };
			// With no records the whole row is dropped, and the \\tabelle command itself leaves no
			// text.
			Assert.Equal("xafter", Run(@"x\\tabelle\trowd \\spalte(1)\cell\row after"));
		}

		[Theory]
		[InlineData(true, "a{b}\\c\r\n\u00e4\u2211", @"a\{b\}\\c\par \'e4\u8721?")]
		[InlineData(false, @"{\b x}", @"{\b x}")]
		public void SymbolResult_IsEscapedOnlyWithSpecialChars(bool specialChars, string wert, string expected)
		{
			parser.AddSymbol(new TestSymbol("wert", s => wert) { SpecialChars = specialChars });
			Assert.Equal(expected, Run(@"\\wert"));
		}

		[Fact]
		public void Parameter_QuotedLiteralNestedCommandAndUmlautName()
		{
			parser.AddSymbol(new TestSymbol("größe", s => s.GetParam(0) + "|" + s.GetParam(1) + "|" + s.ParameterDefined(2) + s.GetParamTyp(1),
				Symbol.ParamTypen.String, Symbol.ParamTypen.Integer | Symbol.ParamTypen.Required));
			parser.AddSymbol(new TestSymbol("zwei", s => "2"));

			// The quoted first parameter keeps its comma and parentheses, and \\zwei in place of
			// the integer parameter becomes its result 2. No third parameter is defined, and the
			// second parameter's type prints as Integer without the Required flag.
			Assert.Equal("x, (y)|2|FalseInteger", Run(@"\\gr\'f6\'dfe(""x, (y)"", \\zwei)"));
		}

		[Fact]
		public void UnknownCommand_StaysInTextAndIsLogged()
		{
			// Unknown commands and the pair of escaped backslashes pass through unchanged.
			Assert.Equal(@"\\gibtsnicht(1) \\\\", Run(@"\\gibtsnicht(1) \\\\"));
			Assert.Contains(@"Unbekanntes Kommando: \gibtsnicht", File.ReadAllText(Path.Combine(dir, "log.txt")));
		}

		[Fact]
		public void Abort_StopsRun_WritesNoOutput_AndKeepsStatusAbbruch()
		{
			// Abort is called from inside a symbol's result while the run is in progress.
			parser.AddSymbol(new TestSymbol("stop", s => { parser.Abort(); return ""; }));

			Assert.Null(Run(@"a\\stop b", out int erg));
			Assert.NotEqual(0, erg);
			Assert.Equal(RTFParser.ParserStatus.Abbruch, parser.Status);
		}

		[Fact]
		public void MissingInputFile_GivesErrorStatus()
		{
			// This is the overload without a log path, and the missing input yields a nonzero
			// result.
			Assert.NotEqual(0, parser.DoRtfFile(Path.Combine(dir, "fehlt.rtf"), Path.Combine(dir, "out.rtf")));
			Assert.Equal(RTFParser.ParserStatus.Error, parser.Status);
		}
	}
}
