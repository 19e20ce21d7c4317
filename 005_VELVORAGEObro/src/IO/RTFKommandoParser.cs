/*
 * Adapts SchriftNET.RTFParser to IKommandoParser. PStatus maps to the base Status, and most
 * interface members are implemented explicitly and forward to the base class. The handler setters
 * keep their own copy of the command and table handler, dispose the previous one if it is
 * IDisposable, and pass non-null handlers on to the base properties. Disposal releases both
 * handlers before the base class is disposed.
 */
using System;
using SchriftNET;

namespace VELVORA.GEObüro.IO
{
  public class RTFKommandoParser : SchriftNET.RTFParser, IKommandoParser
  {
        SchriftNET.CommandHandler commandHandler;
        SchriftNET.TableHandler tableHandler;


        public SchriftNET.RTFParser.ParserStatus PStatus
        {
          get 
          {
            return this.Status; 
          }
          set
          {
            this.Status = value;
          }
        }
        public void SetCommandHandler(SchriftNET.CommandHandler handler)
        {
            if (commandHandler is IDisposable)
            {
                ((IDisposable)commandHandler).Dispose();
            }
            commandHandler = handler;
            // Null is only stored in the field; the base CommandHandler property is set only for a
            // non-null handler.
            if (handler != null)
            {
              this.CommandHandler = handler;
            }
        }
        public void SetTableHandler(SchriftNET.TableHandler handler)
        {
            if (tableHandler is IDisposable)
            {
                ((IDisposable)tableHandler).Dispose();
            }
            tableHandler = handler;
            // Same rule as for the command handler: only a non-null handler is passed to the base
            // TableHandler.
            if (handler != null)
            {
                this.TableHandler = handler;
            }
        }
        /// <summary>
        /// Returns the stored field, which is null after disposal or after passing null, rather
        /// than reading the base property.
        /// </summary>
        public SchriftNET.CommandHandler GetCommandHandler()
        {
            return commandHandler;
        }
        public SchriftNET.TableHandler GetTableHandler()
        {
            return tableHandler;
        }

        protected override void Dispose(bool A_0)
        {
            // The handlers are released only on explicit disposal, before the base class is
            // disposed.
            if (A_0)
            {
                SetCommandHandler(null);
                SetTableHandler(null);
            }
            base.Dispose(A_0);
        }

        #region IKommandoParser Members

    /// <summary>
    /// Subscriptions made through the interface go straight to the base Dialog event.
    /// </summary>
    event DialogEventHandler IKommandoParser.Dialog
    {
      add { base.Dialog += value; }
      remove { base.Dialog -= value; }
    }

    bool IKommandoParser.CallEditor
    {
      get
      {
        return base.CallEditor;
      }
      set
      {
        base.CallEditor = value;
      }
    }

    void IKommandoParser.Abort()
    {
      base.Abort();
    }

    void IKommandoParser.AddSymbol(Symbol psymbol)
    {
      base.AddSymbol(psymbol);
    }

    void IKommandoParser.AddMacroFile(string Filename)
    {
      base.AddMacroFile(Filename);
    }

    int IKommandoParser.DoRtfFile(string path, string outFile, string logFile)
    {
      return base.DoRtfFile(path, outFile, logFile);
    }

    int IKommandoParser.IncludeFile(string infile, string outfile)
    {
      return base.IncludeFile(infile, outfile);
    }

    #endregion
  }
}
