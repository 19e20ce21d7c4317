using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace VELVORA.KommandoParser.HTML
{
    /// <summary>
    /// Command parser for HTML letter templates. It copies the template to writer and puts the result of each
    /// command in its place:
    /// <list type="bullet">
    /// <item>\name or \name(p1, p2, ...): a name starts with a letter or _, then letters, digits, _. Each
    /// command goes to the KommandoErkannt handlers (the name in lower case); a command that no handler answers
    /// stays in the text as written. A parameter in "..." is literal text; a parameter that is one command is
    /// replaced by that command's result; other text is expanded and passed as text.</item>
    /// <item>\IF(condition) ... \ENDIF, nested in any depth; the name in any case, blanks allowed before "(".
    /// The condition is one value (false: nothing, "", "N", "Nein", "false", 0; else true) or a comparison of
    /// two with =, ==, &lt;&gt;, !=, &lt;, &gt;, &lt;=, &gt;= (as numbers where both are numbers, else as text).
    /// While a condition is evaluated IsBedingungsVergleich is true; a handler that sets ProcessIF to false
    /// leaves the whole block as written, for a later pass.</item>
    /// <item>Table rows: &lt;tr&gt; raises ReiheAnfangErkannt before the tag's "&gt;" is written, so that a
    /// handler can add attributes; &lt;td&gt;/&lt;th&gt; raises SpalteErkannt with the cell's colspan; &lt;/tr&gt;
    /// raises ReiheEndeErkannt with CancelEventArgs (Cancel true): a handler that clears Cancel has the row
    /// written again.</item>
    /// </list>
    /// </summary>
    public class Parser
    {
        public delegate void SpanSpaltenEventHandler(object sender, SpaltenSpanEventArgs args);

        /// <summary>
        /// The colspan of the cell being written; a handler may change it.
        /// </summary>
        public class SpaltenSpanEventArgs : EventArgs
        {
            public SpaltenSpanEventArgs(int spanAnzahl)
            {
                SpanAnzahl = spanAnzahl;
            }

            public int SpanAnzahl { get; set; }
        }

        private class Reihe
        {
            public int Anfang;
            public int IfTiefe;
            public int SpaltenIndex = -1;
        }

        private static readonly Regex colspanRegex = new Regex(@"\s+colspan\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase);
        private static readonly string[] vergleiche = { "<=", ">=", "<>", "!=", "==", "=", "<", ">" };

        public BufferedStreamWriter writer;
        public Scanner scanner;

        private readonly Stack<Reihe> reihen = new Stack<Reihe>();
        private int blockTableLevel = -1;

        public event KommandoEventHandler KommandoErkannt;
        public event EventHandler ReiheAnfangErkannt;
        public event EventHandler ReiheEndeErkannt;
        public event SpanSpaltenEventHandler SpalteErkannt;

        public Parser(Scanner scanner, BufferedStreamWriter writer)
        {
            this.scanner = scanner;
            this.writer = writer;
        }

        /// <summary>
        /// true: a command's text result is parsed again, so that commands in it are resolved as well.
        /// </summary>
        public bool ParseKommandosInText { get; set; } = true;

        /// <summary>
        /// Set to false by a handler during a condition: the \IF block is not evaluated now and stays as written.
        /// </summary>
        public bool ProcessIF { get; set; } = true;

        /// <summary>
        /// true while the commands of an \IF condition are evaluated.
        /// </summary>
        public bool IsBedingungsVergleich { get; private set; }

        /// <summary>
        /// Depth of the HTML tables around the current position, 1 in the outermost table.
        /// </summary>
        public int TableLevel { get; private set; }

        /// <summary>
        /// Index of the current cell in its row, from 0; -1 outside a row and before its first cell.
        /// </summary>
        public int SpaltenIndex => reihen.Count > 0 ? reihen.Peek().SpaltenIndex : -1;

        public void Parse()
        {
            reihen.Clear();
            TableLevel = 0;
            blockTableLevel = -1;
            ProcessIF = true;
            IsBedingungsVergleich = false;
            Lauf(scanner.Text, null);
            writer.Flush();
        }

        #region Text

        /// <summary>
        /// Processes s. ziel null: the template itself, written to writer, with its tables and rows;
        /// else a result or parameter, written to ziel, whose tags are plain text.
        /// </summary>
        private void Lauf(string s, StringBuilder ziel)
        {
            int ifTiefe = 0;
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length && NameAnfang(s[i + 1]))
                {
                    i = KommandoVerarbeiten(s, i, ziel, ref ifTiefe);
                }
                else if (c == '<' && ziel == null)
                {
                    i = Tag(s, i, ref ifTiefe);
                }
                else
                {
                    int e = i + 1;
                    while (e < s.Length && s[e] != '\\' && (s[e] != '<' || ziel != null))
                        e++;
                    Schreiben(ziel, s.Substring(i, e - i));
                    i = e;
                }
            }
        }

        private string Expandieren(string s)
        {
            StringBuilder sb = new StringBuilder();
            Lauf(s, sb);
            return sb.ToString();
        }

        private void Schreiben(StringBuilder ziel, string text)
        {
            if (ziel != null)
                ziel.Append(text);
            else
                writer.Write(text);
        }

        private static bool NameAnfang(char c)
        {
            return char.IsLetter(c) || c == '_';
        }

        /// <summary>
        /// \ENDIF ends after its five letters: where the first pass keeps a block for the second and drops the
        /// \IF(...) of a true block right after it, that block's text follows the kept \ENDIF directly.
        /// </summary>
        private static int NameEnde(string s, int i)
        {
            int anfang = i;
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                i++;
            if (i - anfang > 5 && string.Compare(s, anfang, "endif", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
                return anfang + 5;
            return i;
        }

        /// <summary>
        /// The ")" that closes the "(" at start; brackets in "..." do not count. -1 if there is none.
        /// </summary>
        private static int Klammerende(string s, int start)
        {
            int tiefe = 0;
            bool zitat = false;
            for (int i = start; i < s.Length; i++)
            {
                char c = s[i];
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
        /// End of the command at i: after its ")" where a "(" follows the name directly, else after the name.
        /// </summary>
        private static int KommandoEnde(string s, int i, out int nameEnde, out string parameterText)
        {
            nameEnde = NameEnde(s, i + 1);
            parameterText = null;
            if (nameEnde < s.Length && s[nameEnde] == '(')
            {
                int zu = Klammerende(s, nameEnde);
                if (zu > 0)
                {
                    parameterText = s.Substring(nameEnde + 1, zu - nameEnde - 1);
                    return zu + 1;
                }
            }
            return nameEnde;
        }

        #endregion

        #region Kommandos

        private int KommandoVerarbeiten(string s, int i, StringBuilder ziel, ref int ifTiefe)
        {
            int ende = KommandoEnde(s, i, out int nameEnde, out string parameterText);
            string name = s.Substring(i + 1, nameEnde - i - 1).ToLower();

            if (name == "if")
                return If(s, i, nameEnde, ziel, ref ifTiefe);
            if (name == "endif")
            {
                if (ifTiefe > 0)
                    ifTiefe--;
                else
                    Schreiben(ziel, s.Substring(i, nameEnde - i));
                return nameEnde;
            }

            bool blockiert = ziel == null && writer.BlockWrite;
            object result = Ausführen(name, parameterText);
            if (ziel == null && !blockiert && writer.BlockWrite)
                blockTableLevel = TableLevel;
            else if (blockiert && !writer.BlockWrite)
                blockTableLevel = -1;

            if (result == null)
                Schreiben(ziel, s.Substring(i, ende - i));
            else if (ParseKommandosInText && result is string text && text.IndexOf('\\') >= 0)
                Schreiben(ziel, Expandieren(text));
            else
                Schreiben(ziel, Kommando.Text(result));
            return ende;
        }

        /// <summary>
        /// Hands the command to the handlers; null when none answers it.
        /// </summary>
        private object Ausführen(string name, string parameterText)
        {
            KommandoEventArgs args = new KommandoEventArgs(new Kommando(name, Parameter(parameterText)));
            KommandoErkannt?.Invoke(this, args);
            return args.Result;
        }

        /// <summary>
        /// Splits at the commas outside "..." and brackets.
        /// </summary>
        private object[] Parameter(string text)
        {
            List<object> liste = new List<object>();
            if (text == null || text.Trim().Length == 0)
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
                    liste.Add(Wert(text.Substring(anfang, i - anfang)));
                    anfang = i + 1;
                }
            }
            return liste.ToArray();
        }

        /// <summary>
        /// Value of a parameter or an operand: "..." literal, one command its result, else the expanded text.
        /// </summary>
        private object Wert(string text)
        {
            text = text.Trim();
            if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"' && text.IndexOf('"', 1) == text.Length - 1)
                return text.Substring(1, text.Length - 2);

            if (text.Length > 1 && text[0] == '\\' && NameAnfang(text[1]))
            {
                int ende = KommandoEnde(text, 0, out int nameEnde, out string parameterText);
                string name = text.Substring(1, nameEnde - 1).ToLower();
                if (ende == text.Length && name != "if" && name != "endif")
                    return Ausführen(name, parameterText);
            }
            return Expandieren(text);
        }

        #endregion

        #region Bedingungen

        private int If(string s, int i, int nameEnde, StringBuilder ziel, ref int ifTiefe)
        {
            int auf = nameEnde;
            while (auf < s.Length && char.IsWhiteSpace(s[auf]))
                auf++;
            int zu = auf < s.Length && s[auf] == '(' ? Klammerende(s, auf) : -1;
            if (zu < 0)
            {
                Schreiben(ziel, s.Substring(i, nameEnde - i));
                return nameEnde;
            }

            int blockEnde = IfBlockEnde(s, zu + 1);
            bool wahr;
            ProcessIF = true;
            IsBedingungsVergleich = true;
            try
            {
                wahr = Bedingung(s.Substring(auf + 1, zu - auf - 1));
            }
            finally
            {
                IsBedingungsVergleich = false;
            }

            if (!ProcessIF)
            {
                ProcessIF = true;
                Schreiben(ziel, s.Substring(i, blockEnde - i));
                return blockEnde;
            }
            if (wahr)
            {
                ifTiefe++;
                return zu + 1;
            }
            return blockEnde;
        }

        /// <summary>
        /// Position after the \ENDIF that closes the block starting at start; the text's end if none does.
        /// </summary>
        private static int IfBlockEnde(string s, int start)
        {
            int tiefe = 0;
            for (int i = start; i < s.Length - 1; i++)
            {
                if (s[i] != '\\' || !NameAnfang(s[i + 1]))
                    continue;
                int nameEnde = NameEnde(s, i + 1);
                string name = s.Substring(i + 1, nameEnde - i - 1).ToLower();
                if (name == "if")
                    tiefe++;
                else if (name == "endif" && tiefe-- == 0)
                    return nameEnde;
                i = nameEnde - 1;
            }
            return s.Length;
        }

        private bool Bedingung(string text)
        {
            int position = VergleichsPosition(text, out string vergleich);
            if (position < 0)
                return Wahr(Wert(text));

            object links = Wert(text.Substring(0, position));
            if (!ProcessIF)
                return false;
            object rechts = Wert(text.Substring(position + vergleich.Length));

            int ergebnis;
            if (Zahl(links, out decimal l) && Zahl(rechts, out decimal r))
                ergebnis = l.CompareTo(r);
            else
                ergebnis = string.Compare(Kommando.Text(links), Kommando.Text(rechts), StringComparison.CurrentCultureIgnoreCase);

            switch (vergleich)
            {
                case "<": return ergebnis < 0;
                case ">": return ergebnis > 0;
                case "<=": return ergebnis <= 0;
                case ">=": return ergebnis >= 0;
                case "<>":
                case "!=": return ergebnis != 0;
                default: return ergebnis == 0;
            }
        }

        /// <summary>
        /// Position of the first comparison operator outside "..." and brackets, -1 if there is none.
        /// </summary>
        private static int VergleichsPosition(string text, out string vergleich)
        {
            int tiefe = 0;
            bool zitat = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"')
                    zitat = !zitat;
                else if (!zitat && c == '(')
                    tiefe++;
                else if (!zitat && c == ')')
                    tiefe--;
                else if (!zitat && tiefe == 0)
                {
                    foreach (string v in vergleiche)
                    {
                        if (string.CompareOrdinal(text, i, v, 0, v.Length) == 0)
                        {
                            vergleich = v;
                            return i;
                        }
                    }
                }
            }
            vergleich = null;
            return -1;
        }

        private static bool Wahr(object wert)
        {
            if (wert == null)
                return false;
            if (wert is bool b)
                return b;
            if (!(wert is string) && Zahl(wert, out decimal zahl))
                return zahl != 0;

            string text = Kommando.Text(wert).Trim();
            switch (text.ToUpper())
            {
                case "":
                case "N":
                case "NEIN":
                case "FALSE":
                case "FALSCH":
                    return false;
            }
            return !Zahl(text, out zahl) || zahl != 0;
        }

        private static bool Zahl(object wert, out decimal zahl)
        {
            zahl = 0;
            switch (wert)
            {
                case null:
                case bool _:
                    return false;
                case string text:
                    text = text.Trim();
                    return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out zahl)
                        || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out zahl);
                case IConvertible convertible when convertible.GetTypeCode() >= TypeCode.SByte && convertible.GetTypeCode() <= TypeCode.Decimal:
                    zahl = convertible.ToDecimal(CultureInfo.InvariantCulture);
                    return true;
            }
            return false;
        }

        #endregion

        #region Tabellen

        /// <summary>
        /// A "&lt;" in the template: comments are copied whole; table, row and cell tags are tracked; other
        /// tags are text, so that commands in their attributes are resolved.
        /// </summary>
        private int Tag(string s, int i, ref int ifTiefe)
        {
            if (string.CompareOrdinal(s, i, "<!--", 0, 4) == 0)
            {
                int kommentarEnde = s.IndexOf("-->", i + 4, StringComparison.Ordinal);
                kommentarEnde = kommentarEnde < 0 ? s.Length : kommentarEnde + 3;
                writer.Write(s.Substring(i, kommentarEnde - i));
                return kommentarEnde;
            }

            bool schließend = i + 1 < s.Length && s[i + 1] == '/';
            int nameAnfang = schließend ? i + 2 : i + 1;
            int nameEnde = nameAnfang;
            while (nameEnde < s.Length && char.IsLetterOrDigit(s[nameEnde]))
                nameEnde++;
            string name = s.Substring(nameAnfang, nameEnde - nameAnfang).ToLower();
            int tagEnde = TagEnde(s, nameEnde);
            if (tagEnde < 0 || (name != "table" && name != "tr" && name != "td" && name != "th"))
            {
                writer.Write("<");
                return i + 1;
            }
            string tag = s.Substring(i, tagEnde + 1 - i);

            switch ((schließend ? "/" : "") + name)
            {
                case "table":
                    TableLevel++;
                    writer.Write(tag);
                    break;
                case "/table":
                    writer.Write(tag);
                    TableLevel--;
                    // A table that could not be opened blocks the output (BlockWrite) until the HTML table in
                    // which it was named ends.
                    if (blockTableLevel >= 0 && TableLevel < Math.Max(blockTableLevel, 1))
                    {
                        writer.BlockWrite = false;
                        blockTableLevel = -1;
                    }
                    break;
                case "tr":
                    reihen.Push(new Reihe { Anfang = i, IfTiefe = ifTiefe });
                    writer.Write(tag.Substring(0, tag.Length - 1));
                    ReiheAnfangErkannt?.Invoke(this, EventArgs.Empty);
                    writer.Write(">");
                    break;
                case "/tr":
                    writer.Write(tag);
                    if (reihen.Count > 0)
                    {
                        Reihe reihe = reihen.Pop();
                        CancelEventArgs args = new CancelEventArgs(true);
                        ReiheEndeErkannt?.Invoke(this, args);
                        if (!args.Cancel)
                        {
                            ifTiefe = reihe.IfTiefe;
                            return reihe.Anfang;
                        }
                    }
                    break;
                case "td":
                case "th":
                    writer.Write(Zelle(tag));
                    break;
                default:
                    writer.Write(tag);
                    break;
            }
            return tagEnde + 1;
        }

        /// <summary>
        /// The "&gt;" that ends the tag; "&gt;" in quoted attribute values does not count. -1 if there is none.
        /// </summary>
        private static int TagEnde(string s, int start)
        {
            char zitat = '\0';
            for (int i = start; i < s.Length; i++)
            {
                char c = s[i];
                if (zitat != '\0')
                {
                    if (c == zitat)
                        zitat = '\0';
                }
                else if (c == '"' || c == '\'')
                    zitat = c;
                else if (c == '>')
                    return i;
                else if (c == '<')
                    return -1;
            }
            return -1;
        }

        private string Zelle(string tag)
        {
            if (reihen.Count == 0)
                return tag;
            reihen.Peek().SpaltenIndex++;

            Match match = colspanRegex.Match(tag);
            int span = 1;
            if (match.Success)
                int.TryParse(match.Groups[1].Value.Trim('"', '\''), out span);
            SpaltenSpanEventArgs args = new SpaltenSpanEventArgs(span);
            SpalteErkannt?.Invoke(this, args);
            if (args.SpanAnzahl == span)
                return tag;

            if (match.Success)
                tag = tag.Remove(match.Index, match.Length);
            if (args.SpanAnzahl > 1)
            {
                int position = tag.EndsWith("/>") ? tag.Length - 2 : tag.Length - 1;
                tag = tag.Insert(position, " colspan=" + args.SpanAnzahl.ToString(CultureInfo.InvariantCulture));
            }
            return tag;
        }

        #endregion
    }
}
