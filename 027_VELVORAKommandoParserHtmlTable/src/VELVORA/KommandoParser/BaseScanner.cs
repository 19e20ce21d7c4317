using System.IO;
using System.Text;

namespace VELVORA.KommandoParser
{
    /// <summary>
    /// The input of a scanner: the stream its WriterIn writes to.
    /// </summary>
    public class Buffer
    {
        private readonly Stream stream;

        public Buffer(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Empties the stream, so that only text written afterwards is read.
        /// </summary>
        public void Clear()
        {
            stream.SetLength(0);
        }

        public string ReadAll()
        {
            stream.Position = 0;
            return new StreamReader(stream, Encoding.Default).ReadToEnd();
        }
    }

    /// <summary>
    /// Reads the text written into WriterIn character by character; the derived scanner turns it into tokens.
    /// </summary>
    public abstract class BaseScanner
    {
        protected const int EOF = -1;

        public StreamWriter WriterIn;
        public Buffer buffer;

        protected string text;
        protected int pos;
        protected int ch;
        protected int line;
        protected int col;

        protected BaseScanner(StreamWriter writerIn)
        {
            WriterIn = writerIn;
            buffer = new Buffer(writerIn.BaseStream);
            Reset();
        }

        /// <summary>
        /// Starts reading again at the beginning of the text now in the buffer.
        /// </summary>
        public void Reset()
        {
            text = buffer.ReadAll();
            pos = -1;
            line = 1;
            col = 0;
            ch = EOF;
            NextCh();
        }

        protected void NextCh()
        {
            if (ch == '\n') { line++; col = 0; }
            if (pos < text.Length) pos++;
            ch = pos < text.Length ? text[pos] : EOF;
            col++;
        }

        public abstract Token Scan();
    }
}
