/*
 * Turns Word-exported HTML templates into finished HTML by resolving backslash commands.
 * CreateParser runs a Word-HTML pass first and feeds its output to a fresh HTML parser. DoRtfFile
 * then makes two passes over that parser: BedingungenAuswerten evaluates conditions, its output is
 * written back into the same scanner, and a second pass runs with table, symbol, extra-command and
 * unknown-command handlers attached in that order. Each KommandoErkannt handler fills args.Result
 * only while it is still null, so the first handler to produce a value wins, and the handler
 * attached last throws for anything still unresolved. GetAusgabe and CreateFormat share a set of
 * fields with parser_AusgabeKommandoErkannt to pick or rebuild parts of a body format by output
 * name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using static VELVORA.GEObüro.Data.RTF.Symbols.Objekt;
using VELVORA.GEObüro.IO.Kommandos;
using static VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrAssistent;
using VELVORA.KommandoParser;
using VELVORA.KommandoParser.HTML;
using WordHtml = VELVORA.KommandoParser.WordHtml;
using SchriftNET;

namespace VELVORA.GEObüro.IO
{
  /// <summary>
  /// Das Kommando FormatTausenderTrennzeichen das im Schriftverkehr für Zahlen verwendet werden.
  /// </summary>
  public class FormatTausenderTrennzeichenKommandoAttribute : Attribute, IKommandoResult
  {
    /// <summary>
    /// A new processor is created on every call; nothing is cached between results.
    /// </summary>
    private IKommandoProcessor CreateProcessor()
    {
      return new FormatTausenderTrennzeichenKommandoProcessor();
    }

    #region IKommandoResult Members

    public object GetResult(object value)
    {
      IKommandoProcessor processor = CreateProcessor();
      // Wraps the value as the single parameter of a command named like the one KommandoProcessor
      // registers for this processor, so an attribute result is formatted the same way as the
      // template command.
      Kommando kommando = new Kommando("formattausendertrennzeichen", new object[] { value });
      return processor.Process(kommando);
    }

    #endregion
  }

  public class HtmlKommandoParser : IKommandoParser, IDisposable
  {
    private readonly ParserFactory parserManager = new ParserFactory();
    private KommandoProcessor kommandoProcessor;
    /// <summary>
    /// Keys are lower-cased symbol names; values are the symbols added through AddSymbol.
    /// </summary>
    private readonly SortedList symbole = new SortedList();
    private SymbolProcessor symbolProcessor;

    /// <summary>
    /// Yields null for an unknown name or for an entry that is not an ObjektSymbol, because of the
    /// "as" cast.
    /// </summary>
    private VELVORA.GEObüro.Data.RTF.Symbols.Objekt.ObjektSymbol GetSymbol(string name)
    {
      return symbole[name] as VELVORA.GEObüro.Data.RTF.Symbols.Objekt.ObjektSymbol;
    }

    public HtmlKommandoParser()
    {
      kommandoProcessor = new KommandoProcessor(this);
      // SymbolProcessor gets the GetSymbol delegate rather than a copy of the list, so symbols
      // added later, such as table column symbols, are found too.
      symbolProcessor = new SymbolProcessor(GetSymbol);
    }

    /// <summary>
    /// -1 marks no dynamic column; ProcessTabelleKommando sets it back to -1 whenever a table
    /// opens.
    /// </summary>
    private int dynSpalte = -1;
    public int DynSpalte
    {
      get { return dynSpalte; }
      set { dynSpalte = value; }
    }
    private int dynSpan;
    public int DynSpan
    {
      get { return dynSpan; }
      set { dynSpan = value; }
    }
    private bool callEditor;
    public bool CallEditor
    {
      get
      {
        return callEditor;
      }
      set
      {
        callEditor = value;
      }
    }
    public int IncludeFile(string infile, string outfile)
    {
      return 0;
    }
    public void Abort()
    {
      // Only sets the status; callers see it through PStatus.
      status = RTFParser.ParserStatus.Error;
    }

    public void AddSymbol(SchriftNET.Symbol psymbol)
    {
      // Names are lower-cased and the first symbol added under a name wins; a later one with the
      // same name is ignored.
      string lowerName = psymbol.Name.ToLower();
      if (!symbole.ContainsKey(lowerName))
      {
        symbole.Add(lowerName, psymbol);
      }
    }

    public ParserFactory ParserManager
    {
      get { return parserManager; }
    }

    public void AddMacroFile(string Filename)
    {
    }

    public event SchriftNET.DialogEventHandler Dialog;

    protected void OnDialog()
    {
      if (Dialog != null)
      {
        Dialog(new SchriftNET.DialogEventParameters());
      }
    }

    private RTFParser.ParserStatus status;

    public RTFParser.ParserStatus PStatus
    {
      get 
      { 
        return status;
      }
      set
      {
        status = value;
      }
    }

    #region ... CreateParser/Event parser_KommandoErkannt ...

    /// <summary>
    /// The returned parser has no handlers attached yet; the caller adds the ones the pass needs.
    /// </summary>
    public Parser CreateParser(string text)
    {
      WordHtml.Parser firstparser = ParserManager.CreateWordHtmlParser(text);
      firstparser.Parse();

      text = ParserManager.GetWriterString(firstparser.writer);
      
      return ParserManager.CreateHtmlParser(text);
    }
    public void AddUnknownKommandoEvents(Parser parser)
    {
        // Attached last in DoRtfFile so it only sees commands that no earlier handler resolved.
        parser.KommandoErkannt += new KommandoEventHandler(parser_KommandoNichtErkannt);
    }
    public void AddTabellenSpaltenSymbole(AbrechnungsTableDataReader reader)
    {
      // Because AddSymbol ignores names already present, a column symbol never replaces an
      // existing symbol of the same name.
      foreach (ObjektSymbol symbol in reader.GetSymbole())
      {
        AddSymbol(symbol);
      }
    }
    public void AddKommandoEvents(Parser parser)
    {
        // Symbols are tried before the extra commands, so a name that resolves as a symbol never
        // reaches KommandoProcessor's table.
        parser.KommandoErkannt += new KommandoEventHandler(parser_KommandoErkannt);
        parser.KommandoErkannt += new KommandoEventHandler(parser_ExtraKommandoErkannt);
    }
    public void AddTabellenEvents(Parser parser)
    {
        parser.KommandoErkannt += new KommandoEventHandler(parser_TabelleErkannt);
        parser.ReiheAnfangErkannt += new EventHandler(parser_ReiheAnfangErkannt);
        parser.ReiheEndeErkannt += new EventHandler(parser_ReiheEndeErkannt);
        parser.SpalteErkannt += new Parser.SpanSpaltenEventHandler(parser_SpalteErkannt);
    }

    public int DoRtfFile(string path, string outFile, string logFile)
    {
      // Details is switched on before every run; a "details" command in the template can switch it
      // off again.
      AbrechnungsTableDataReader.Details = true;

      // The replacement is case-sensitive: "brief.RTF" becomes "brief.htm", while "brief.rtf" is
      // read unchanged.
      path = path.Replace(".RTF", ".htm");

      string text;
      using (StreamReader reader = new StreamReader(path, System.Text.Encoding.Default))
      {
        text = reader.ReadToEnd();
      }
      Parser parser;
      // The conditions pass leaves the parser's writer reset, so the text written back into its
      // scanner is parsed again from an empty output.
      text = BedingungenAuswerten(text, out parser, false);

      ParserManager.WriteTextIntoScanner(text, parser.scanner);

      AddTabellenEvents(parser);

      AddKommandoEvents(parser);
      AddUnknownKommandoEvents(parser);
      parser.ParseKommandosInText = false;
      
      parser.Parse();

      text = ParserManager.GetWriterString(parser.writer);

      using (StreamWriter writer = new StreamWriter(outFile, false, System.Text.Encoding.Default))
      {
        writer.Write(text);
      }

      // Returns 0 whenever it completes; failures, such as an unknown command, arrive as
      // exceptions.
      return 0;
    }

    public string BedingungenAuswerten(string text, out Parser parser, bool parseKommandosInText)
    {
      parser = CreateParser(text);
      // The handler is only attached for this pass; the removal works with a new delegate because
      // delegates compare equal by target and method.
      parser.KommandoErkannt += new KommandoEventHandler(parser_BedingungsVergleichErkannt);
      parser.ParseKommandosInText = parseKommandosInText;

      parser.Parse();

      parser.KommandoErkannt -= new KommandoEventHandler(parser_BedingungsVergleichErkannt);
      text = ParserManager.GetWriterString(parser.writer);

      // Resetting the writer lets the caller run the same parser again without the first pass's
      // output in front.
      ParserManager.ResetWriter(parser.writer);

      return text;
    }

    private void parser_KommandoErkannt(object sender, KommandoEventArgs args)
    {
      if (args.Result == null)
      {
        args.Result = symbolProcessor.Process(args.Kommando);
      }
    }

    private void parser_ExtraKommandoErkannt(object sender, KommandoEventArgs args)
    {
      if (args.Result == null)
      {
        args.Result = kommandoProcessor.ProcessExtraKommando(args.Kommando);
      }
    }
    
    private void parser_TabelleErkannt(object sender, KommandoEventArgs args)
    {
      if (args.Result == null)
      {
        args.Result = kommandoProcessor.ProcessTabelleKommando(sender as Parser, args.Kommando);
      }
    }

    private void parser_ReiheAnfangErkannt(object sender, EventArgs e)
    {
      Parser parser = sender as Parser;
      // Requires the table handler to be a SchriftTableHandler, otherwise the cast throws.
      AbrechnungsTableDataReader reader = ((SchriftTableHandler)GetTableHandler()).Reader as AbrechnungsTableDataReader;

      // The attribute is written straight into the current output, so it lands inside the row tag
      // being written; summary, tax, discount and split rows are left unmarked.
      if (!parser.writer.BlockWrite &&
          reader != null &&
          !(reader.CurrentAbrechnungsart is VELVORA.GEObüro.Abrechnungsmodule.Standard.SummenBerechnung) &&
          !(reader.CurrentAbrechnungsart is VELVORA.GEObüro.Abrechnungsmodule.Standard.UmsatzsteuerBerechnung) &&
          !(reader.CurrentAbrechnungsart is VELVORA.GEObüro.Abrechnungsmodule.Standard.RabattBerechnung) &&
          !(reader.CurrentAbrechnungsart is VELVORA.GEObüro.Abrechnungsmodule.Standard.AufteilungsBerechnung) &&          
          reader.IsArtikelStart)
      {
        parser.writer.Write(" class=ArtikelStart");
      }
    }

    private void parser_ReiheEndeErkannt(object sender, EventArgs e)
    {
      CancelEventArgs cancelArgs = e as CancelEventArgs;

      // Only rows of the outermost table load records, and only when the parser passes
      // CancelEventArgs.
      if ((sender as Parser).TableLevel == 1 &&
          cancelArgs != null &&
          ((SchriftTableHandler)GetTableHandler()).Reader is AbrechnungsTableDataReader)
      {
        // Neuen Datensatz laden
        int asd = GetTableHandler().LoadNextRecord();
        // Wenn kein Datensatz zu laden ist, dann abbrechen.
        cancelArgs.Cancel = (asd != 0);
      }
    }
    private void parser_BedingungsVergleichErkannt(object sender, KommandoEventArgs args)
    {
      // Acts only inside a condition comparison, reusing the symbol lookup for the compared value.
      if (args.Result == null && ((Parser)sender).IsBedingungsVergleich)
      {
        this.parser_KommandoErkannt(sender, args);

        // An empty symbol value is treated like an unresolved one: Result goes back to null and
        // ProcessIF is set to false.
        if (args.Result == null || "".Equals(args.Result))
        {
          args.Result = null;
          ((Parser)sender).ProcessIF = false;
        }
      }
    }

    private void parser_KommandoNichtErkannt(object sender, KommandoEventArgs args)
    {
      if (args.Result == null)
      {
          // The message is formatted with the command name as written in the template.
          throw new Exception(String.Format(GEObüro.ML.ml.ml_string(2659, "Das Kommando '{0}' ist nicht bekannt."), args.Kommando.Name));
      }
    }
    #endregion

    /// <summary>
    /// These four fields are shared between GetAusgabe, CreateFormat and
    /// parser_AusgabeKommandoErkannt; the public methods set them before each parse.
    /// </summary>
    private string ausgabeName;
    private bool ausgabeKommandoErkannt = false;
    private bool richtigesAusgabeKommandoErkannt = false;
    private bool ausgabeNegieren = false;
    /// <summary>
    /// Example with ausgabeName "A": a parameterless \Ausgabe before \Ausgabe("A") yields "J",
    /// \Ausgabe("A") yields "J" and sets the matched flag, a parameterless one afterwards yields
    /// "N", and any other name yields "N".
    /// </summary>
    public string GetAusgabe(string bodyFormat, string ausgabeName)
    {
      this.ausgabeName = ausgabeName;
      ausgabeKommandoErkannt = false;
      ausgabeNegieren = false;
      richtigesAusgabeKommandoErkannt = false;
      Parser parser = ParserManager.CreateHtmlParser(bodyFormat);
      parser.KommandoErkannt += new KommandoEventHandler(parser_AusgabeKommandoErkannt);
      parser.Parse();
      return ParserManager.GetWriterString(parser.writer);
    }
    
    private bool defaultFormatErkannt = false;
    /// <summary>
    /// The first pass runs with no output name, so every named \Ausgabe yields "N" and a
    /// parameterless one yields "J" and sets defaultFormatErkannt.
    /// </summary>
    public string CreateFormat(string sourceBodyFormat, string ausgabeName, string ausgabeBodyFormatPart)
    {
      defaultFormatErkannt = false;
      this.ausgabeName = null;
      ausgabeNegieren = false;
      richtigesAusgabeKommandoErkannt = false;
      Parser parser = ParserManager.CreateHtmlParser(sourceBodyFormat);
      parser.KommandoErkannt += new KommandoEventHandler(parser_AusgabeKommandoErkannt);
      parser.Parse();
      string pflichtText = null;
      string ausgabeText = "";

      richtigesAusgabeKommandoErkannt = false;

      // The first pass's output becomes the mandatory part when a default section was found or no
      // \Ausgabe command was recognised.
      if (defaultFormatErkannt || !ausgabeKommandoErkannt)
      {
        pflichtText = ParserManager.GetWriterString(parser.writer);
      }

      if (ausgabeKommandoErkannt)
      {
        this.ausgabeName = ausgabeName;
        ausgabeNegieren = true;
        richtigesAusgabeKommandoErkannt = true;
        ParserManager.ResetWriter(parser.writer);
        // The writer is emptied and the source written back into the same scanner, so the second
        // pass starts from the beginning.
        ParserManager.WriteTextIntoScanner(sourceBodyFormat, parser.scanner);
        // In this pass the given name yields "N", a parameterless \Ausgabe yields "N" because the
        // matched flag is already set, and any other name disables its IF.
        parser.Parse();

        if (pflichtText == null)
        {
          pflichtText = ParserManager.GetWriterString(parser.writer);
        }
        else
        {
          ausgabeText = ParserManager.GetWriterString(parser.writer);
        }
      }

      System.Text.StringBuilder bodyFormat = new System.Text.StringBuilder();
      // For ausgabeName "Brief" the result is \IF(\Ausgabe("Brief")), the given part, \ENDIF, the
      // second-pass text if any, then \IF(\Ausgabe), the mandatory text and \ENDIF.
      bodyFormat.Append("\\IF(\\Ausgabe(\"");
      bodyFormat.Append(ausgabeName);
      bodyFormat.Append("\"))");
      bodyFormat.Append(ausgabeBodyFormatPart);
      bodyFormat.Append("\\ENDIF");
      bodyFormat.Append(ausgabeText);
      bodyFormat.Append("\\IF(\\Ausgabe)");
      bodyFormat.Append(pflichtText);
      bodyFormat.Append("\\ENDIF");

      return bodyFormat.ToString();
    }

    private void parser_AusgabeKommandoErkannt(object sender, KommandoEventArgs args)
    {
      Parser parser = sender as Parser;
      if (args.Kommando.Name == "ausgabe")
      {
        ausgabeKommandoErkannt = true;

        if (args.Kommando.Parameter == null || args.Kommando.Parameter.Length == 0)
        {
          args.Result = ((ausgabeName == null) || (!richtigesAusgabeKommandoErkannt)) ? "J" : "N";
          defaultFormatErkannt = true;
        }
        else if (ausgabeName != null && ausgabeName.Equals(args.Kommando.Parameter[0]))
        {
          args.Result = ausgabeNegieren ? "N" : "J";
          richtigesAusgabeKommandoErkannt = true;
        }
        else if (ausgabeNegieren)
        {
          // During the negated pass other names get no result; their IF is switched off instead.
          parser.ProcessIF = false;
        }
        else
        {
          args.Result = "N";
        }
      }
      else
      {
        // Any other command inside a condition disables that IF; outside a condition it is left
        // without a result.
        if (parser.IsBedingungsVergleich)
        {
          parser.ProcessIF = false;
        }
      }
    }

    private void parser_SpalteErkannt(object sender, Parser.SpaltenSpanEventArgs args)
    {
      Parser parser = sender as Parser;      
      if (sender != null)
      {
        AbrechnungsTableDataReader reader = ((SchriftTableHandler)GetTableHandler()).Reader as AbrechnungsTableDataReader;
        
        // Example: DynSpalte 2, DynSpan 4 and 5 cells give 5 <= 6, so column 2 spans 4 - (5 - 2) =
        // 1; with 3 cells it spans 4 - 1 = 3.
        if (reader != null &&
            reader.ZellenAnzahl <= this.DynSpalte + this.DynSpan &&
            parser.SpaltenIndex == this.DynSpalte)
        {
          args.SpanAnzahl = this.DynSpan - (reader.ZellenAnzahl - this.DynSpalte);
        }
      }
    }

    private bool disposed;
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                // Only explicit disposal disposes the symbols; the finalizer path just clears the
                // list and drops the handlers.
                foreach (string id in symbole.Keys)
                {
                    IDisposable disposable = symbole[id] as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }
            symbole.Clear();
            // Passing null makes both setters dispose the current handlers if they are
            // IDisposable.
            SetCommandHandler(null);
            SetTableHandler(null);
            disposed = true;
        }
    }

    ~HtmlKommandoParser()
    {
        Dispose(false);
    }

    SchriftNET.CommandHandler commandHandler;
    public SchriftNET.CommandHandler GetCommandHandler()
    {
        return commandHandler;
    }
    public SchriftNET.TableHandler GetTableHandler()
    {
        // The table handler is held by kommandoProcessor, so table commands and the row and column
        // handlers here all use the same instance.
        return kommandoProcessor.TableHandler;
    }

    public void SetCommandHandler(SchriftNET.CommandHandler handler)
    {
        // The previous handler is disposed before being replaced, even if the same instance is
        // passed again, so callers must not keep using a replaced handler.
        if (commandHandler is IDisposable)
        {
            ((IDisposable)commandHandler).Dispose();
        }
        commandHandler = handler;
    }
    public void SetTableHandler(SchriftNET.TableHandler handler)
    {
        if (kommandoProcessor.TableHandler is IDisposable)
        {
            ((IDisposable)kommandoProcessor.TableHandler).Dispose();
        }
        kommandoProcessor.TableHandler = handler;
    }
  }
}
