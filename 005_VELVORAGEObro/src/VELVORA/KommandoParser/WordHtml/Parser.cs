using System;
using System.Net;
using System.Text;

namespace VELVORA.KommandoParser.WordHtml
{
    /// <summary>
    /// First pass over a template saved as HTML by a word processor, before the HTML command parser. Such a
    /// program splits what was typed as one command with tags (spelling and language marks), writes quotes and
    /// comparison signs as entities or typographic quotes, and breaks long lines. This pass writes each command
    /// (\name, and its "(...)" where one follows the name; for \IF also after blanks) as plain text: tags inside
    /// it follow the command, entities are decoded, typographic double quotes become ", line breaks and
    /// non-breaking spaces become blanks. Everything else, comments included, is copied unchanged.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Tags that may stand inside a word, so that a command's name goes on after them.
        /// </summary>
        private static readonly string[] wortTags = { "span", "b", "i", "u", "font", "a", "em", "strong", "sub", "sup", "o:p" };

        public BufferedStreamWriter writer;
        public Scanner scanner;

        public Parser(Scanner scanner, BufferedStreamWriter writer)
        {
            this.scanner = scanner;
            this.writer = writer;
        }

        public void Parse()
        {
            string s = scanner.Text;
            StringBuilder ausgabe = new StringBuilder(s.Length);
            int i = 0;
            while (i < s.Length)
            {
                if (string.CompareOrdinal(s, i, "<!--", 0, 4) == 0)
                {
                    int ende = s.IndexOf("-->", i + 4, StringComparison.Ordinal);
                    ende = ende < 0 ? s.Length : ende + 3;
                    ausgabe.Append(s, i, ende - i);
                    i = ende;
                }
                else if (s[i] == '\\')
                {
                    i = Kommando(s, i, ausgabe);
                }
                else
                {
                    ausgabe.Append(s[i++]);
                }
            }
            writer.Write(ausgabe.ToString());
            writer.Flush();
        }

        private int Kommando(string s, int start, StringBuilder ausgabe)
        {
            StringBuilder tags = new StringBuilder();
            StringBuilder name = new StringBuilder();
            int i = start + 1;

            // The name may be split by tags that stand inside a word.
            while (true)
            {
                int weiter = i;
                int tagLänge = tags.Length;
                char c;
                if (!Lesen(s, ref weiter, tags, false, out c)
                    || !(char.IsLetter(c) || c == '_' || (name.Length > 0 && char.IsDigit(c))))
                {
                    tags.Length = tagLänge;
                    break;
                }
                name.Append(c);
                i = weiter;
            }
            if (name.Length == 0)
            {
                ausgabe.Append('\\');
                return start + 1;
            }

            StringBuilder kommando = new StringBuilder("\\").Append(name);
            int ende = Parameter(s, i, tags, name.ToString().Equals("if", StringComparison.OrdinalIgnoreCase), kommando);
            if (ende < 0)
            {
                ende = i;
            }
            ausgabe.Append(kommando).Append(tags);
            return ende;
        }

        /// <summary>
        /// Reads "(...)" after the name into kommando; returns the position after ")" or -1 (kommando unchanged)
        /// when no bracket follows or it is not closed.
        /// </summary>
        private int Parameter(string s, int i, StringBuilder tags, bool blankErlaubt, StringBuilder kommando)
        {
            int länge = kommando.Length;
            int tagLänge = tags.Length;
            char c;
            int weiter = i;
            do
            {
                if (!Lesen(s, ref weiter, tags, false, out c))
                    c = '\0';
            }
            while (blankErlaubt && c == ' ');
            if (c != '(')
            {
                tags.Length = tagLänge;
                return -1;
            }

            kommando.Append('(');
            int tiefe = 1;
            bool zitat = false;
            while (tiefe > 0)
            {
                if (!Lesen(s, ref weiter, tags, true, out c))
                {
                    kommando.Length = länge;
                    tags.Length = tagLänge;
                    return -1;
                }
                kommando.Append(c);
                if (c == '"')
                    zitat = !zitat;
                else if (!zitat && c == '(')
                    tiefe++;
                else if (!zitat && c == ')')
                    tiefe--;
            }
            return weiter;
        }

        /// <summary>
        /// Reads the next character of a command's text at i: tags before it go to tags (any tag where alleTags
        /// is set, else only tags that may stand inside a word), an entity gives its character. A "&lt;" that
        /// starts no tag (a comparison such as "&lt;&gt;" or "&lt; 5") is a character.
        /// </summary>
        private static bool Lesen(string s, ref int i, StringBuilder tags, bool alleTags, out char c)
        {
            while (i + 1 < s.Length && s[i] == '<' && (char.IsLetter(s[i + 1]) || s[i + 1] == '/' || s[i + 1] == '!'))
            {
                int ende = s.IndexOf('>', i);
                if (ende < 0 || (!alleTags && !IsWortTag(s, i)))
                    break;
                tags.Append(s, i, ende + 1 - i);
                i = ende + 1;
            }
            if (i >= s.Length)
            {
                c = '\0';
                return false;
            }

            c = s[i++];
            if (c == '&')
            {
                int ende = s.IndexOf(';', i);
                if (ende > i && ende - i <= 10)
                {
                    string zeichen = WebUtility.HtmlDecode(s.Substring(i - 1, ende + 2 - i));
                    if (zeichen.Length == 1)
                    {
                        c = zeichen[0];
                        i = ende + 1;
                    }
                }
            }

            switch (c)
            {
                case '\r':
                case '\n':
                case '\u00A0':
                    c = ' ';
                    break;
                case '\u201C':
                case '\u201D':
                case '\u201E':
                    c = '"';
                    break;
            }
            return true;
        }

        private static bool IsWortTag(string s, int i)
        {
            int anfang = i + 1 < s.Length && s[i + 1] == '/' ? i + 2 : i + 1;
            int ende = anfang;
            while (ende < s.Length && (char.IsLetterOrDigit(s[ende]) || s[ende] == ':'))
                ende++;
            return Array.IndexOf(wortTags, s.Substring(anfang, ende - anfang).ToLower()) >= 0;
        }
    }
}
