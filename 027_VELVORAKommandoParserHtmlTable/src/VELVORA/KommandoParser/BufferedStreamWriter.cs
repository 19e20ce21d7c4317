using System;
using System.IO;
using System.Text;

namespace VELVORA.KommandoParser
{
    /// <summary>
    /// The output of a command parser: a buffered writer on outStream.
    /// </summary>
    public class BufferedStreamWriter : IDisposable
    {
        public Stream outStream;
        private readonly StreamWriter writer;

        /// <summary>
        /// While true, Write drops the text.
        /// </summary>
        public bool BlockWrite { get; set; }

        public BufferedStreamWriter(Stream outStream)
        {
            this.outStream = outStream;
            writer = new StreamWriter(outStream, Encoding.Default);
        }

        public void Write(string text)
        {
            if (!BlockWrite) writer.Write(text);
        }

        public void Flush()
        {
            writer.Flush();
        }

        /// <summary>
        /// Drops all output written so far.
        /// </summary>
        public void Reset()
        {
            writer.Flush();
            outStream.SetLength(0);
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
