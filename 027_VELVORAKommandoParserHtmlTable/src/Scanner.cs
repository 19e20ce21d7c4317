using System.IO;

namespace VELVORA.KommandoParser.HtmlTable
{
    /// <summary>
    /// Turns HTML table markup into the tokens of Parser: ident, "&lt;", "tr", "td", "&gt;", "&lt;/"; every other
    /// character is a token of its own (noSym). "tr" and "td" are recognised in any case.
    /// </summary>
    public class Scanner : BaseScanner
    {
        const int noSym = 7;

        public Scanner(StreamWriter writerIn) : base(writerIn)
        {
        }

        public override Token Scan()
        {
            int start = pos;
            while (ch != EOF && ch <= ' ') NextCh();
            Token t = new Token();
            t.line = line;
            t.col = col;
            int tokStart = pos;
            if (ch == EOF) t.kind = Parser._EOF;
            else if (char.IsLetter((char)ch))
            {
                while (ch != EOF && char.IsLetterOrDigit((char)ch)) NextCh();
                switch (text.Substring(tokStart, pos - tokStart).ToLower())
                {
                    case "tr": t.kind = 3; break;
                    case "td": t.kind = 4; break;
                    default: t.kind = Parser._ident; break;
                }
            }
            else if (ch == '<')
            {
                NextCh();
                if (ch == '/') { NextCh(); t.kind = 6; }
                else t.kind = 2;
            }
            else if (ch == '>') { NextCh(); t.kind = 5; }
            else { NextCh(); t.kind = noSym; }
            t.val = text.Substring(tokStart, pos - tokStart);
            t.readedVal = text.Substring(start, pos - start);
            return t;
        }
    }
}
