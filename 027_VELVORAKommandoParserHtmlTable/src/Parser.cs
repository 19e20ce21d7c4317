/*
 * Parses a stream of nested tags, chosen by token kind, into a table: each outermost kind-3
 * element becomes one row list in ZeilenListe, and each outermost kind-4 element inside it adds
 * one string to the current ZellenListe. Parse primes the lookahead and runs HtmlTableParser,
 * which calls the recursive Tag once for each top-level kind-2 token. Every level of that
 * recursion shares the counters trAnzahl and tdAnzahl and the builder. Get, Expect and the set
 * table control how tokens are consumed, and SynErr and SemErr report through errors.
 */
using System;
using System.Collections;
using System.Text;

namespace VELVORA.KommandoParser.HtmlTable
{
    public class Parser : IDisposable
    {
        public const int _EOF = 0;
        public const int _ident = 1;
        public const int maxT = 7;

        const bool T = true;
        const bool x = false;
        /// <summary>
        /// A new error is reported only after at least this many tokens have been consumed since
        /// the previous one, so one mistake does not produce a cascade of messages.
        /// </summary>
        const int minErrDist = 2;
        
        public BufferedStreamWriter writer;
        public BaseScanner scanner;
        public Errors errors;

        public Token CurrentToken;
        public Token LookaheadToken;
         int errDist = minErrDist;
        private int trAnzahl;
        private int tdAnzahl;
        public ArrayList ZellenListe = new ArrayList();
        public ArrayList ZeilenListe = new ArrayList();
        private StringBuilder builder = new StringBuilder();
        

        void print(Object text)
        {
            Console.WriteLine(text);
        }

        void saveZellenInhalt()
        {
            saveZellenInhalt(CurrentToken.readedVal);
        }

        /// <summary>
        /// Appends only while inside at least one kind-4 element, so tokens outside any cell are
        /// dropped.
        /// </summary>
        void saveZellenInhalt(string value)
        {
            if (tdAnzahl > 0)
            {
                builder.Append(value);
            }
        }

        

        public Parser(Scanner scanner, BufferedStreamWriter writer)
        {
            this.scanner = scanner;
            this.writer = writer;
            errors = new Errors();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        bool disposed = false;
        /// <summary>
        /// Only the writer is released; the finalizer passes false, so that path just marks the
        /// object disposed.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!this.disposed)
                if (disposing)
                    if (writer != null)
                    {
                        writer.Dispose();
                    }
            disposed = true;
        }
        ~Parser()
        {
            Dispose(false);
        }

        void SynErr (int n) {
            if (errDist >= minErrDist) errors.SynErr(LookaheadToken.line, LookaheadToken.col, n);
            errDist = 0;
        }

        public void SemErr (string msg) {
            if (errDist >= minErrDist) errors.SemErr(CurrentToken.line, CurrentToken.col, msg);
            errDist = 0;
        }
        
        /// <summary>
        /// Moves the lookahead into CurrentToken and scans the next token. A token with a kind
        /// above maxT is skipped by restoring the lookahead and scanning again, so callers only see
        /// kinds 0 to 7. Each accepted token moves errDist toward the reporting threshold.
        /// </summary>
        void Get () {
            for (;;) {
                CurrentToken = LookaheadToken;
                LookaheadToken = scanner.Scan();
                if (LookaheadToken.kind <= maxT) { ++errDist; break; }

                LookaheadToken = CurrentToken;
            }
        }

        void Expect (int n) {
            if (LookaheadToken.kind==n) Get(); else { SynErr(n); }
        }
        
        bool StartOf (int s) {
            return set[s, LookaheadToken.kind];
        }
        
        /// <summary>
        /// On a mismatch, reports the error and then discards tokens until one in the follow row
        /// appears.
        /// </summary>
        void ExpectWeak (int n, int follow) {
            if (LookaheadToken.kind == n) Get();
            else {
                SynErr(n);
                while (!StartOf(follow)) Get();
            }
        }


        /// <summary>
        /// Returns true after consuming the separator and false if the lookahead is already in
        /// repFol; otherwise it reports, skips to a token in syFol, repFol or row 0, and returns
        /// whether it stopped in syFol.
        /// </summary>
        bool WeakSeparator(int n, int syFol, int repFol) {
            int kind = LookaheadToken.kind;
            if (kind == n) {Get(); return true;}
            else if (StartOf(repFol)) {return false;}
            else {
                SynErr(n);
                while (!(set[syFol, kind] || set[repFol, kind] || set[0, kind])) {
                    Get();
                    kind = LookaheadToken.kind;
                }
                return StartOf(syFol);
            }
        }

        
        void HtmlTableParser() {
            while (LookaheadToken.kind == 2) {
                Tag();
            }
        }

        void Tag() {
            // True only for the start tag of an outermost kind-4 element. It keeps that tag's own
            // tokens out of the cell and clears the builder once the tag closes, so each cell
            // starts empty.
            bool firstTD = false; 
            Expect(2);
            saveZellenInhalt();
            if (LookaheadToken.kind == 1) {
                Get();
                saveZellenInhalt();
            } else if (LookaheadToken.kind == 3) {
                Get();
                saveZellenInhalt();
                // The first outermost kind-3 start discards any cells collected outside a row.
                if (trAnzahl == 0)
                {
                    ZellenListe.Clear();
                }
                trAnzahl++;
                
            } else if (LookaheadToken.kind == 4) {
                Get();
                saveZellenInhalt();
                if (tdAnzahl == 0)
                {
                    firstTD = true;
                }
                tdAnzahl++;
                
            } else SynErr(8);
            while (StartOf(1)) {
                Get();
                if (!firstTD) { saveZellenInhalt(); }
            }
            Expect(5);
            if (firstTD)
            {
                builder.Length = 0;
            }
            else {
            saveZellenInhalt();
            }
            // Kind-2 tokens open a nested Tag and the other row-3 kinds count as text; the loop
            // ends at kind 6 or EOF.
            while (StartOf(2)) {
                if (StartOf(3)) {
                    Get();
                    saveZellenInhalt();
                } else {
                    Tag();
                }
            }
            Expect(6);
            // Saved because the next Get replaces CurrentToken; the end marker is appended before
            // the name so nested tags keep their order.
            string endTagVal = CurrentToken.readedVal; 
            if (LookaheadToken.kind == 1) {
                Get();
                saveZellenInhalt(endTagVal); saveZellenInhalt(); 
            } else if (LookaheadToken.kind == 3) {
                Get();
                saveZellenInhalt(endTagVal); saveZellenInhalt();
                trAnzahl--;
                // Closing the outermost row stores its cell list and starts a fresh one, so later
                // rows do not share it.
                if (trAnzahl == 0) {
                        ZeilenListe.Add(ZellenListe);
                        ZellenListe = new ArrayList();
                }
                
            } else if (LookaheadToken.kind == 4) {
                Get();
                // Decremented before saving, so an outermost cell does not append its own closing
                // tag. Example: nested cells raise tdAnzahl to 2; the inner close drops it to 1
                // and keeps its tag, and the outer close drops it to 0 and adds the builder text
                // as one cell.
                tdAnzahl--;
                
                saveZellenInhalt(endTagVal); saveZellenInhalt();
                if (tdAnzahl == 0) { ZellenListe.Add(builder.ToString()); }
                
            } else SynErr(9);
            Expect(5);
            saveZellenInhalt();
        }

        

        public void Parse() {
            // A blank token is seeded so the first Get moves it into CurrentToken and reads the
            // first real token.
            LookaheadToken = new Token();
            LookaheadToken.val = "";        
            Get();
            HtmlTableParser();
            Expect(0);

        }
        
        /// <summary>
        /// Row 0 holds only EOF. Row 1 allows kinds 1 to 7 except 5, row 2 allows kinds 1 to 7
        /// except 6, and row 3 is row 2 without kind 2, which starts a nested tag instead.
        /// </summary>
        static readonly bool[,] set = {
            {T,x,x,x, x,x,x,x, x},
    {x,T,T,T, T,x,T,T, x},
    {x,T,T,T, T,T,x,T, x},
    {x,T,x,T, T,T,x,T, x}

        };
    }
}
