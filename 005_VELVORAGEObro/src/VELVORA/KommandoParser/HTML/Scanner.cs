using System.IO;

namespace VELVORA.KommandoParser.HTML
{
    /// <summary>
    /// Input of the HTML command parser: the text written into WriterIn. The parser reads it whole (Text);
    /// Scan gives it character by character.
    /// </summary>
    public class Scanner : BaseScanner
    {
        public Scanner(StreamWriter writerIn) : base(writerIn)
        {
        }

        /// <summary>
        /// The text read at the last Reset.
        /// </summary>
        public string Text => text;

        public override Token Scan()
        {
            Token t = new Token { line = line, col = col };
            if (ch == EOF)
            {
                t.kind = 0;
                t.val = "";
            }
            else
            {
                t.kind = 1;
                t.val = ((char)ch).ToString();
                NextCh();
            }
            t.readedVal = t.val;
            return t;
        }
    }
}
