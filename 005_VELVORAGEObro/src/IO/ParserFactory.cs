/*
 * Builds the three parser kinds over in-memory streams and moves text in and out of them. Each
 * parser reads from a MemoryStream filled with the given text and writes to a BufferedStreamWriter
 * over a second MemoryStream. GetWriterString reads that output back, and ResetWriter together
 * with WriteTextIntoScanner let one parser run again on new text. All text goes through
 * Encoding.Default.
 */
using System.IO;
using VELVORA.KommandoParser;
using VELVORA.KommandoParser.HTML;
using HtmlTable = VELVORA.KommandoParser.HtmlTable;
using WordHtml = VELVORA.KommandoParser.WordHtml;

namespace VELVORA.GEObüro.IO
{
  public class ParserFactory
  {
    private void InitStreams(out StreamWriter writerIn, out BufferedStreamWriter writerOut, string text)
    {
      MemoryStream inStream = new MemoryStream();
      writerIn = new StreamWriter(inStream, System.Text.Encoding.Default);
      MemoryStream outStream = new MemoryStream();
      writerOut = new BufferedStreamWriter(outStream);
      // With null text the input stays empty and can be filled later through WriteTextIntoScanner.
      if (text != null)
      {
        writerIn.Write(text);
        // Flushing puts the text into the stream before a scanner is built on it.
        writerIn.Flush();
      }
    }

    public HtmlTable.Parser CreateHtmlTableParser(string text)
    {
        BufferedStreamWriter writerOut;
        StreamWriter writerIn;
        InitStreams(out writerIn, out writerOut, text);

        HtmlTable.Scanner scanner = new HtmlTable.Scanner(writerIn);
        HtmlTable.Parser parser = new HtmlTable.Parser(scanner, writerOut);
        return parser;
    }

    public Parser CreateHtmlParser(string text)
    {
      BufferedStreamWriter writerOut;
      StreamWriter writerIn;
      InitStreams(out writerIn, out writerOut, text);

      Scanner scanner = new Scanner(writerIn);
      Parser parser = new Parser(scanner, writerOut);
      return parser;
    }

    public WordHtml.Parser CreateWordHtmlParser(string text)
    {
      BufferedStreamWriter writerOut;
      StreamWriter writerIn;
      InitStreams(out writerIn, out writerOut, text);

      WordHtml.Scanner scanner = new WordHtml.Scanner(writerIn);
      WordHtml.Parser parser = new WordHtml.Parser(scanner, writerOut);
      return parser;
    }

    public string GetWriterString(BufferedStreamWriter writerOut)
    {
      // Both the buffered writer and the underlying stream are flushed before rewinding to 0, so
      // the whole output is read.
      writerOut.Flush();
      writerOut.outStream.Flush();
      writerOut.outStream.Position = 0;
      // The reader is not disposed, because disposing a StreamReader would also close the output
      // stream the parser still owns.
      StreamReader reader = new StreamReader(writerOut.outStream, System.Text.Encoding.Default);
      return reader.ReadToEnd();
    }

    public void ResetWriter(BufferedStreamWriter writer)
    {
      writer.Reset();
    }

    public void WriteTextIntoScanner(string text, BaseScanner scanner)
    {
      // The buffer is cleared and the new text flushed before Reset, so the scanner restarts on
      // exactly this text.
      scanner.buffer.Clear();
      scanner.WriterIn.Write(text);
      scanner.WriterIn.Flush();
      scanner.Reset();
    }
  }
}
