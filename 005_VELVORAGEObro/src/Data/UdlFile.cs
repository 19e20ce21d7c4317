using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
   /// <summary>
   /// Provides the UDL path for the $udl variable. Generated files are deleted one minute after the
   /// last one was created.
   /// </summary>
   internal class UdlFile
   {
      private readonly Timer removeUdlFileTimer = new Timer();
      private readonly List<string> udlFileList = new List<string>();

      public UdlFile()
      {
         // 60000 ms = 60 s.
         removeUdlFileTimer.Interval = 60000;
         removeUdlFileTimer.Tick += removeUdlFileTimer_Tick;
      }

      public string GetPath()
      {
         // Bei SQL Server 2005 gibt es Probleme mit dem UDLFile. Die Übergabe des Strings ist zwar OK aber die Datei wird
         // nicht gelesen.
         // ASP kam immer auch mit SQL Server 2005 zurecht bevor in der Gbexp16 auf DevExpress Reporting umgestellt wurde. Also sendet das Programm wohl
         // etwas anderes im ConnectionString an SQL Server 2005 als vorher mit ASP.
         // Deswegen hier die Abfrage.
         if (!ConnectionVerifier.IsMinSQL2008(GBDB.Connection))
         {
            // Servers below SQL 2008 get the configured UDL file unchanged; only newer servers get
            // a generated temporary file.
            return GBDB.UDLFile;
         }

         return CreateUdlFile();
      }

      private string CreateTempUdlFile()
      {
         string writeFilePath = Path.Combine(GEObüroMain.TempVerzeichnis, Guid.NewGuid().ToString());
         // UDL files are read as UTF-16, hence Encoding.Unicode.
         using (StreamWriter sw = new StreamWriter(writeFilePath, false, Encoding.Unicode))
         {
            string connectionString = GetConnectionString();
            sw.WriteLine(connectionString);
         }
         return writeFilePath;
      }

      private string CreateUdlFile()
      {
         string writeFilePath = CreateTempUdlFile();
         udlFileList.Add(writeFilePath);
         // Each new file restarts the minute, so a file is never deleted sooner than 60 s after it
         // was handed out.
         ResetTimer();
         return writeFilePath;
      }

      private void ResetTimer()
      {
         removeUdlFileTimer.Stop();
         removeUdlFileTimer.Start();
      }

      /// <summary>
      /// Gibt den ConnectionString aus DAL Config passend erweitert zurück zum Speichern als UDL-Datei.
      /// Die manuelle Erstellung ist erforderlich, da die alte Variante mit
      /// UDLDatei noch mit SQLOLEDB anstatt SQLNCLI1 arbeitet (was zu Fehlern
      /// bei der Verwendung von UTF-16-Zeichen führt und daher nicht mehr möglich
      /// ist). Außerdem ist der Name der DLL nicht mehr gut gewählt, da der ADO.NET
      /// OleDbConnector nicht auf eine SqlDs133.dll angewiesen ist.
      /// </summary>
      /// <returns>Der aus Connection zusammengebaute ConnectionString.</returns>
      private string GetConnectionString()
      {
         // Trailing semicolons and line breaks are removed before the UDL header is put in front.
         string connectionString = GBDB.Connection.ConnectionString.TrimEnd(';', '\n', '\r');

         // The "[oledb]" line and the comment line form the header a UDL file expects before the
         // init string.
         connectionString = "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n" + connectionString;

         return connectionString;
      }

      private void removeUdlFileTimer_Tick(object sender, System.EventArgs e)
      {
         // Stops the timer first, so one tick deletes all collected files and the timer stays off
         // until the next file is created.
         removeUdlFileTimer.Stop();
         while (udlFileList.Count > 0)
         {
            string udlFile = udlFileList[0];
            if (File.Exists(udlFile))
            {
               File.Delete(udlFile);
            }
            udlFileList.RemoveAt(0);
         }
      }

   }
}
