/*
 * Runs RTF files through a command parser. Command and table handlers are read and replaced
 * through getter and setter pairs, and symbols and macro files are added. DoRtfFile turns an input
 * into an output file with a log, and Abort stops the run.
 */
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using SchriftNET;

namespace VELVORA.GEObüro.IO
{
    public interface IKommandoParser
    {
        event DialogEventHandler Dialog;
        RTFParser.ParserStatus PStatus { get; set; }
        bool CallEditor { get; set; }
        CommandHandler GetCommandHandler();
        TableHandler GetTableHandler();
        void SetCommandHandler(CommandHandler handler);
        void SetTableHandler(TableHandler handler);
        void Abort();
        void AddSymbol(Symbol psymbol);
        void AddMacroFile(string Filename);
        /// <summary>
        /// Dispose is declared here directly rather than by extending IDisposable, so a using
        /// statement over IKommandoParser does not compile.
        /// </summary>
        void Dispose();
        int DoRtfFile(string path, string outFile, string logFile);
        int IncludeFile(string infile, string outfile);
    }
}
