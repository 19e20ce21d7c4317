using VELVORA.Core.Forms.Win32API;
using System;
using System.Threading;

namespace VELVORA.GEObüro.IO;

public class ShellExecutePrinter
{

    /// <summary>
    /// An empty printer name uses the default printer ("print"). Otherwise the file is printed with
    /// "printto" to the named printer.
    /// </summary>
    public void Print(string dateiName, string druckerName = "")
    {
        string method = druckerName == string.Empty ? "print" : "printto";
        // The last parameter is set to 0x7 SHOW_MINIMIZED_NOFOCUS
        // this is an undocumented feature of Vista/Win7, it keeps the print dialog from stealing focus and preventing shutdown
        int returnCode = APIsShell.ShellExecute(System.IntPtr.Zero, method, dateiName, druckerName, "", druckerName == string.Empty ? 0 : 7);

        Validate(returnCode, dateiName);

        // Short pause after handing the file off; the call returns before printing completes.
        Thread.Sleep(500);
    }

    /// <summary>
    /// ShellExecute returns a value greater than 32 on success. 31 means no program is associated
    /// with the file type; smaller values are other error codes.
    /// </summary>
    private void Validate(int ret, string dateiName)
    {
        if (ret == 31)
        {
            // There is no application associated with the given
            // file name extension. This error will also be returned if
            // you attempt to print a file that is not printable.
            throw new Exception($"Das Dokument '{dateiName}' konnte nicht gedruckt werden!\r\n\tBitte weisen Sie dem Dateityp eine Anwendung zu, die auf das 'print' Kommando reagiert.\r\n\tIm Datei-Explorer muss im Kontextmenü der Datei der Eintrag 'Drucken' zur Verfügung stehen.\r\n\tBei Html-Dateien weisen Sie z.B. den Internet-Explorer zu. Hierfür Im Datei-Explorer über das Kontextmenü der Datei folgendes wählen:\r\n\tAllgemein->'Öffnen mit:'->'Ändern'. Im erscheinenden Dialog 'Internet Explorer' auswählen.");
        }
        if (ret < 31)
        {
            throw new Exception(string.Format("Das Dokument '{0}' konnte nicht gedruckt werden! Fehlernummer: {1}", dateiName, ret));
        }
    }
}
