/*
 * Resolves template commands that are not symbols. A table maps command names to formatting and
 * literal processors, and a switch handles the table commands that open a table, read a column,
 * set the dynamic column span and toggle the details flag. It also holds the table handler, which
 * HtmlKommandoParser reads and replaces through the property. Both methods return null for names
 * they do not handle, leaving the command to the next KommandoErkannt handler.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core;
using VELVORA.GEObüro.IO.Kommandos;
using static VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent;
using VELVORA.KommandoParser;
using VELVORA.KommandoParser.HTML;
using SchriftNET;

namespace VELVORA.GEObüro.IO
{
  internal class KommandoProcessor
  {
    private readonly HtmlKommandoParser htmlKommandoParser;

    private TableHandler tableHandler;
    public TableHandler TableHandler
    {
        get { return tableHandler; }
        set { tableHandler = value; }
    }

    /// <summary>
    /// Keys are lower-case; Add throws on a duplicate, so each name can be registered once.
    /// </summary>
    private readonly Dictionary<string, IKommandoProcessor> processoren = new Dictionary<string, IKommandoProcessor>();

    public KommandoProcessor(HtmlKommandoParser htmlKommandoParser)
    {
      this.htmlKommandoParser = htmlKommandoParser;
      processoren.Add("prozent", new ProzentKommandoProcessor());
      processoren.Add("leer", new StringKommandoProcessor("&nbsp;"));
      processoren.Add("euro", new StringKommandoProcessor("&euro;"));

      // An empty string rather than null marks the command as resolved, so it produces no output
      // and is not reported as unknown.
      processoren.Add("ausgabeaufteilung", new StringKommandoProcessor(""));

      processoren.Add("rundeauf", new RundeAufKommandoProcessor());
      processoren.Add("iseins", new IsEinsKommandoProcessor());
      processoren.Add("formatganzzahl", new FormatGanzzahlKommandoProcessor());
      processoren.Add("formattausendertrennzeichen", new FormatTausenderTrennzeichenKommandoProcessor());
      processoren.Add("isanteilig", new IsAnteiligKommandoProcessor(this));
      processoren.Add("abs", new AbsKommandoProcessor());
      processoren.Add("wertformat", new WertFormat());
    }
    
    public object ProcessExtraKommando(Kommando kommando)
    {
      object result = null;
      // Lookup is case-insensitive because the name is lower-cased first.
      string kommandoName = kommando.Name.ToLower();

      IKommandoProcessor processor;
      if (processoren.TryGetValue(kommandoName, out processor))
      {
        result = processor.Process(kommando);
      }

      return result;
    }

    public object ProcessTabelleKommando(Parser parser, Kommando kommando)
    {
      object result = null;
      string value;

      // Unlike ProcessExtraKommando, this switch compares the name as given, without lower-casing.
      switch (kommando.Name)
      {
        case "tabelle":
          {
            // If a table is already open, "tabelle" leaves the result null for later handlers.
            if (!tableHandler.IsOpen())
            {
              tableHandler.OpenTable(kommando.StringParameter);
              if (tableHandler.IsOpen())
              {
                AbrechnungsTableDataReader reader = ((SchriftTableHandler)tableHandler).Reader as AbrechnungsTableDataReader;  
                htmlKommandoParser.AddTabellenSpaltenSymbole(reader);     
                // Opening unblocks output and resets DynSpalte so a previous table's dynamic
                // column does not carry over; a failed open blocks output.
                parser.writer.BlockWrite = false;
                htmlKommandoParser.DynSpalte = -1;
              }
              else
              {
                parser.writer.BlockWrite = true;
              }
              result = "";
            }
          }
          break;
        case "spalte":
          {
            if (tableHandler.IsOpen())
            {
              // The first parameter is converted to the column number and StringParameter is
              // passed along with it.
              string spaltenWert = tableHandler.GetSpalte(Convert.ToInt32(kommando.Parameter[0]),
                                                   kommando.StringParameter);

              AbrechnungsTableDataReader tableReader = ((SchriftTableHandler)tableHandler).Reader as AbrechnungsTableDataReader;

              // The column value is itself parsed as a template, with only symbol and
              // extra-command handlers, so an unresolved command in a cell does not hit the
              // unknown-command exception.
              Parser localParser = htmlKommandoParser.CreateParser(spaltenWert);
              htmlKommandoParser.AddKommandoEvents(localParser);
              localParser.Parse();
              result = htmlKommandoParser.ParserManager.GetWriterString(localParser.writer);
            }
            else
            {
              // Logs at trace level and returns an empty string so the column produces no output.
              LogWriter.Trace(Logger, this,
                              "Die Tabelle ist nicht geöffnet. Der Spaltenwert kann nicht abgerufen werden.\nBitte überprüfen Sie die Tabellenkopf Formatvorlage.");

              result = "";
            }
          }
          break;
        case "dynspalte":
            // Both parameters are required and must convert to integers.
            htmlKommandoParser.DynSpalte = Convert.ToInt32(kommando.Parameter[0]);
            htmlKommandoParser.DynSpan = Convert.ToInt32(kommando.Parameter[1]);          
            result = "";
            break;
        case "details":
          // "j" and "J" both switch details on; any other value switches them off.
          value = ((string)kommando.Parameter[0]).ToUpper();
          AbrechnungsTableDataReader.Details = ("J".Equals(value));
          result = "";
          break;
      }


      return result;
    }

    private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
  }
}
