using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SchriftNET
{
	/// <summary>
	/// Wertet eine RTF-Vorlage aus. Ein im Dokument getippter Backslash steht im RTF als \\; folgt
	/// ihm ein Name (Buchstaben, Ziffern, _), ist das ein Kommando, optional mit Parametern in
	/// Klammern: \\name(p1,"p2",\\anderes). RTF-Steuerwörter, Gruppen und Text bleiben unverändert.
	/// Ein Kommando ist der Reihe nach Tabellenkommando (tabelle, spalte), Makro, Symbol oder geht
	/// an den CommandHandler; liefert keiner etwas, bleibt es stehen und wird protokolliert.
	/// </summary>
	internal unsafe class RtfVorlage
	{
		internal static readonly Encoding Ansi = Encoding.GetEncoding(1252);

		private readonly CRtfParser* parser;
		private readonly RTFParser owner;
		internal readonly List<string> Log = new List<string>();

		internal RtfVorlage(CRtfParser* parser)
		{
			this.parser = parser;
			owner = Owner(parser);
		}

		internal static RTFParser Owner(CRtfParser* parser)
		{
			return (RTFParser)GCHandle.FromIntPtr(parser->owner).Target;
		}

		internal string Expand(string rtf)
		{
			var sb = new StringBuilder();
			int i = 0;
			while (i < rtf.Length && parser->aktion_aborted == 0)
			{
				if (rtf[i] != '\\' || i + 1 == rtf.Length)
				{
					sb.Append(rtf[i++]);
				}
				else if (rtf[i + 1] == '\\' && NameZeichen(rtf, i + 2, true) != '\0')
				{
					i = Kommando(rtf, i, sb);
				}
				else
				{
					// \' nimmt zwei Hexziffern mit; Steuerwörter werden ab hier zeichenweise kopiert.
					int len = Math.Min(rtf[i + 1] == '\'' ? 4 : 2, rtf.Length - i);
					sb.Append(rtf, i, len);
					i += len;
				}
			}
			return sb.ToString();
		}

		private int Kommando(string rtf, int start, StringBuilder sb)
		{
			int i = start + 2;
			var name = new StringBuilder();
			for (char c; (c = NameZeichen(rtf, i, name.Length == 0)) != '\0'; i += rtf[i] == '\\' ? 4 : 1)
				name.Append(c);

			string roh = null;
			int ende = i < rtf.Length && rtf[i] == '(' ? Klammerende(rtf, i) : -1;
			if (ende > 0)
			{
				roh = rtf.Substring(i + 1, ende - i - 1);
				i = ende + 1;
			}

			string erg = Ausführen(name.ToString().ToLower(), roh, rtf, ref i);
			if (erg == null)
			{
				Log.Add("Unbekanntes Kommando: \\" + name);
				erg = rtf.Substring(start, i - start);
			}
			sb.Append(erg);
			return i;
		}

		/// <summary>
		/// roh: Text zwischen den Klammern, null ohne Klammern. Die Parameter werden erst
		/// ausgewertet, wenn feststeht, wer das Kommando ausführt.
		/// </summary>
		private string Ausführen(string name, string roh, string rtf, ref int i)
		{
			TableHandler tabelle = owner.TableHandler;
			if (name == "tabelle" && tabelle != null && !tabelle.IsOpen())
				return Tabelle(tabelle, Parameter(roh), rtf, ref i);
			if (name == "spalte" && tabelle != null)
			{
				if (!tabelle.IsOpen())
					return "";
				// Der Spaltenwert wird wieder ausgewertet, damit Kommandos darin aufgelöst werden.
				string[] parameter = Parameter(roh);
				return Expand(Maskieren(tabelle.GetSpalte(Convert.ToInt32(parameter[0]), parameter)));
			}

			if (owner.Makros.TryGetValue(name, out string makro))
				return Expand(Maskieren(makro));

			if (owner.SymbolTabelle.TryGetValue(name, out IntPtr handle))
			{
				Symbol symbol = (Symbol)GCHandle.FromIntPtr(handle).Target;
				string wert = symbol.Auswerten(Parameter(roh));
				return (symbol.SpecialChars ? Maskieren(wert) : wert ?? "") + owner.TakeInsertedRtf();
			}

			if (owner.CommandHandler == null)
				return null;
			string ergebnis = owner.CommandHandler.Process(name, roh == null ? "" : Klartext(Expand(roh)));
			return ergebnis == null ? null : Maskieren(ergebnis);
		}

		/// <summary>
		/// Öffnet die Tabelle; die nächste Tabellenzeile (\trowd bis \row) wird für jeden Datensatz
		/// ausgegeben, danach wird die Tabelle geschlossen. Ließ sie sich nicht öffnen, entfällt die
		/// Zeile.
		/// </summary>
		private string Tabelle(TableHandler tabelle, string[] parameter, string rtf, ref int i)
		{
			tabelle.OpenTable(parameter);
			int anfang = SucheSteuerwort(rtf, i, "trowd");
			int ende = anfang < 0 ? -1 : SucheSteuerwort(rtf, anfang, "row");
			if (ende < 0)
				return "";
			ende += 4;
			if (ende < rtf.Length && rtf[ende] == ' ')
				ende++;

			var sb = new StringBuilder(Expand(rtf.Substring(i, anfang - i)));
			string zeile = rtf.Substring(anfang, ende - anfang);
			if (tabelle.IsOpen())
			{
				if (tabelle.GetRecordCount() > 0)
				{
					do
						sb.Append(Expand(zeile));
					while (tabelle.LoadNextRecord() == 0 && parser->aktion_aborted == 0);
				}
				tabelle.CloseTable();
			}
			i = ende;
			return sb.ToString();
		}

		/// <summary>
		/// Position des Steuerworts \wort ab start, -1 wenn keins folgt.
		/// </summary>
		private static int SucheSteuerwort(string rtf, int start, string wort)
		{
			for (int i = start; i < rtf.Length; i++)
			{
				if (rtf[i] != '\\' || i + 1 == rtf.Length)
					continue;
				int e = i + 1;
				while (e < rtf.Length && char.IsLetter(rtf[e]) && rtf[e] < 0x80)
					e++;
				if (e - i - 1 == wort.Length && string.CompareOrdinal(rtf, i + 1, wort, 0, wort.Length) == 0)
					return i;
				i = Math.Max(i + 1, e - 1);
			}
			return -1;
		}

		/// <summary>
		/// Zeichen eines Kommandonamens an Position i (auch als \'xx), '\0' wenn dort keins steht.
		/// Ziffern zählen nicht als erstes Zeichen.
		/// </summary>
		private static char NameZeichen(string rtf, int i, bool erstes)
		{
			if (i >= rtf.Length)
				return '\0';
			char c = rtf[i];
			if (c == '\\' && i + 3 < rtf.Length && rtf[i + 1] == '\'')
			{
				c = Hex(rtf, i + 2);
				return char.IsLetter(c) ? c : '\0';
			}
			if (c < 0x80 && (char.IsLetter(c) || c == '_' || (!erstes && char.IsDigit(c))))
				return c;
			return '\0';
		}

		/// <summary>
		/// Schließende Klammer zur öffnenden an start (Klammern in "..." zählen nicht), sonst -1.
		/// </summary>
		private static int Klammerende(string rtf, int start)
		{
			int tiefe = 0;
			bool zitat = false;
			for (int i = start; i < rtf.Length; i++)
			{
				char c = rtf[i];
				if (c == '"')
					zitat = !zitat;
				else if (!zitat && c == '(')
					tiefe++;
				else if (!zitat && c == ')' && --tiefe == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Trennt an den Kommas der obersten Ebene. "..." gilt wörtlich, sonst werden Kommandos im
		/// Parameter ausgewertet; das Ergebnis ist Klartext.
		/// </summary>
		private string[] Parameter(string text)
		{
			var liste = new List<string>();
			if (text == null || text.Trim() == "")
				return liste.ToArray();
			int tiefe = 0, anfang = 0;
			bool zitat = false;
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : ',';
				if (c == '"')
					zitat = !zitat;
				else if (!zitat && c == '(')
					tiefe++;
				else if (!zitat && c == ')')
					tiefe--;
				else if (!zitat && tiefe == 0 && c == ',')
				{
					string p = text.Substring(anfang, i - anfang).Trim();
					if (p.Length > 1 && p[0] == '"' && p[p.Length - 1] == '"')
						liste.Add(Klartext(p.Substring(1, p.Length - 2)));
					else
						liste.Add(Klartext(Expand(p)));
					anfang = i + 1;
				}
			}
			return liste.ToArray();
		}

		/// <summary>
		/// Text für das RTF: \ { } maskiert, Zeilenumbruch als \par, Tabulator als \tab, Zeichen
		/// über 127 als \'xx bzw. \uN?.
		/// </summary>
		internal static string Maskieren(string text)
		{
			var sb = new StringBuilder();
			foreach (char c in text ?? "")
			{
				if (c == '\\' || c == '{' || c == '}')
					sb.Append('\\').Append(c);
				else if (c == '\n')
					sb.Append("\\par ");
				else if (c == '\t')
					sb.Append("\\tab ");
				else if (c < 0x80)
				{
					if (c != '\r')
						sb.Append(c);
				}
				else
				{
					byte[] b = Ansi.GetBytes(new[] { c });
					if (Ansi.GetString(b)[0] == c)
						sb.Append("\\'").Append(b[0].ToString("x2"));
					else
						sb.Append("\\u").Append((short)c).Append('?');
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Hebt die Maskierung \\, \{, \}, \'xx auf.
		/// </summary>
		internal static string Klartext(string rtf)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < rtf.Length; i++)
			{
				char c = rtf[i];
				if (c == '\\' && i + 1 < rtf.Length && (rtf[i + 1] == '\\' || rtf[i + 1] == '{' || rtf[i + 1] == '}'))
					c = rtf[++i];
				else if (c == '\\' && i + 3 < rtf.Length && rtf[i + 1] == '\'')
				{
					c = Hex(rtf, i + 2);
					i += 3;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		private static char Hex(string rtf, int i)
		{
			byte b;
			if (!byte.TryParse(rtf.Substring(i, 2), System.Globalization.NumberStyles.HexNumber, null, out b))
				return '\0';
			return Ansi.GetChars(new[] { b })[0];
		}
	}
}
