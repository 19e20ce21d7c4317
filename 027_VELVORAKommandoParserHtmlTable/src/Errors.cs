/*
 * Prints the HTML-table parser's errors to the console as "-- line L col C: message". Syntax
 * errors arrive as numbers and are mapped to text, and semantic errors arrive with their text.
 */
using System;

namespace VELVORA.KommandoParser.HtmlTable
{
    /// <summary>
    /// Writes the parser's errors to the console.
    /// </summary>
    public class Errors
    {
        const string errMsgFormat = "-- line {0} col {1}: {2}";

        public void SynErr(int line, int col, int n)
        {
            string s;
            // Numbers 0 to 7 match the scanner's token kinds: EOF, ident, "<", "tr", "td", ">",
            // "</" and noSym. Higher numbers are the parser's own cases, and any unknown number
            // prints as "error n".
            switch (n)
            {
                case 0: s = "EOF expected"; break;
                case 1: s = "ident expected"; break;
                case 2: s = "\"<\" expected"; break;
                case 3: s = "\"tr\" expected"; break;
                case 4: s = "\"td\" expected"; break;
                case 5: s = "\">\" expected"; break;
                case 6: s = "\"</\" expected"; break;
                case 7: s = "??? expected"; break;
                case 8: s = "invalid Tag"; break;
                case 9: s = "invalid Tag"; break;
                default: s = "error " + n; break;
            }
            Console.WriteLine(errMsgFormat, line, col, s);
        }

        public void SemErr(int line, int col, string s)
        {
            Console.WriteLine(errMsgFormat, line, col, s);
        }
    }
}
