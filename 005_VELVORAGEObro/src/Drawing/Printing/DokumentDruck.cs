/*
 * Prints one file once for each row of a configuration table. For each row it builds a
 * DruckKonfiguration and temporarily reconfigures a system printer, either by applying
 * PrinterSettings stored in the row or by editing the printer's current data and making it the
 * system default. A subclass then prints the file, and the printer change is undone afterwards.
 * HtmlDruck converts HTML to PDF and hands the result to a PdfDruck, which prints either
 * in-process or through a shell printer. Printer keeps the settings saved for a later restore and
 * the default printer name captured at construction, which Reset puts back.
 */
using VELVORA.Core;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.Core.Printing;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Mircosoft.Office;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Drawing.Printing
{
   /// <summary>
   /// Drucke drives the row loop and the printer setup. Subclasses supply the file-type check and
   /// the actual print, and may override document creation, the cleanup hook and printer creation.
   /// </summary>
   public abstract class DokumentDruck
   {
      /// <summary>
      /// Created by CreatePrinter at the start of Drucke and set to null in its outer finally, so
      /// subclasses can use it only while Drucke runs, for example in drucke or reset.
      /// </summary>
      protected Printer printer;
      public WordHelper WordHelper { get; } = new WordHelper(false);

      public abstract bool IsVerarbeitbaresDokument(string filename);

      /// <summary>
      /// Called once per configuration row with a nonzero copy count, after the system printer has
      /// already been set up for that row.
      /// </summary>
      public abstract void drucke(DruckDokument dokument, DruckKonfiguration konfiguration);

      public virtual void Quit()
      {
      }

      /// <summary>
      /// A missing printer makes GetDruckKonfiguration throw an ApplicationException; rows before
      /// it are already printed, and the outer finally still restores the default printer.
      /// </summary>
      public void Drucke(string filename, DataTable druckKonfigurationen, IVorgangCreator vorgangCreator)
      {
         CreatePrinter();
         try
         {
            foreach (DataRow druckKonfigRow in druckKonfigurationen.Rows)
            {
               // Druckkonfiguration einlesen.
               DruckKonfiguration druckKonfig = GetDruckKonfiguration(druckKonfigRow, printer.DefaultPrinterName);

               // A zero count covers a cancelled copy dialog and a "Kopien" value that is not an
               // int.
               if (druckKonfig.CopyCount == 0)
                  continue;

               // Null stored settings count as not usable, so such rows take the path that edits
               // the printer's current data.
               bool useCachedPrinterSettings = druckKonfig.PrinterSettings?.IsValid ?? false;

               // printerData stays null on the cached path; the finally block reads
               // printerData.Value only on the other path, so the two branches must stay paired.
               PrinterData? printerData = useCachedPrinterSettings ? null : (PrinterData?)printer.GetCurrentPrinterData(druckKonfig.PrinterName);
               if (useCachedPrinterSettings) {
                  // Snapshots the current default printer and the target printer so that
                  // RestoreSettings can undo Apply.
                  printer.SaveSettings(druckKonfig.PrinterName);
               }

               // Both paths report whether anything changed; the finally block restores only in
               // that case.
               bool anyPrinterSettingChanged = useCachedPrinterSettings ? printer.Apply(druckKonfig.PrinterSettings) : printer.SetSystemPrinterData(printerData.Value, druckKonfig);

               DruckDokument dokument = null;

               try
               {
                  // If CreateDokument throws, dokument is still null when reset runs, so reset
                  // overrides must accept null.
                  dokument = CreateDokument(filename, vorgangCreator);
                  this.drucke(dokument, druckKonfig);
               }
               finally
               {
                  this.reset(dokument);

                  if (anyPrinterSettingChanged)
                  {
                     if (useCachedPrinterSettings) {
                        printer.RestoreSettings();
                     } else{
                        // SetSystemPrinterData has made the configured printer the system default,
                        // so this writes its original data back.
                        printer.ApplyToDefault(printerData.Value);
                     }
                  }
               }
            }
         }
         finally
         {
            // A default-printer switch made by SetSystemPrinterData is not undone per row, only
            // here, once for the whole call.
            printer.Reset();
            printer = null;
         }
      }

      protected virtual void CreatePrinter()
      {
         printer = new Printer();
      }

      /// <summary>
      /// Resolves the printer name and fails early when it is not installed, before any printer
      /// settings are touched.
      /// </summary>
      private DruckKonfiguration GetDruckKonfiguration(DataRow druckKonfigRow, string defaultPrinterName)
      {
         var druckkonfiguration = new DruckKonfiguration(druckKonfigRow);

         // Sollte der Drucker auf Standard stehen, so wird der Drucker auf den aktuellen Standard-Drucker gesetzt.
         if (druckkonfiguration.PrinterName == ml.ml_string(1098, "Standard") || druckkonfiguration.PrinterName.Length == 0)
         {
            druckkonfiguration.PrinterName = defaultPrinterName;
         }

         // ExistsDrucker also replaces PrinterName with the exact name of the matching installed
         // printer.
         if (!Printer.ExistsDrucker(druckkonfiguration))
         {
            throw new ApplicationException(String.Format(ml.ml_string(2501, "Drucker {0} nicht vorhanden"), druckkonfiguration.PrinterName));
         }

         return druckkonfiguration;
      }

      protected virtual void reset(DruckDokument dokument)
      {
      }

      protected virtual DruckDokument CreateDokument(string fileName, IVorgangCreator vorgangCreator)
      {
         // The base version ignores vorgangCreator and only carries the file name.
         return new DruckDokument(fileName);
      }

      public class DruckDokument
      {
         public readonly string DateiName;

         public DruckDokument(string fileName)
         {
            this.DateiName = fileName;
         }
      }

      /// <summary>
      /// PrinterName and Orientation stay writable because GetDruckKonfiguration and ExistsDrucker
      /// adjust the printer name after construction.
      /// </summary>
      public class DruckKonfiguration
      {
         public readonly bool Duplex;
         public PageOrientation Orientation;
         public string PrinterName;

         public readonly int CopyCount;
         public readonly string Makro;
         public readonly string Schacht;

         public readonly string SeiteVon;
         public readonly string SeiteBis;

         public readonly PrinterSettings PrinterSettings;
         public readonly bool DruckergebnisSichern; 
         public readonly bool DruckergebnisAsPdf; 


         /// <summary>
         /// The columns duplex, Drucker, Kopien, Makro and Schacht are read unconditionally.
         /// Seite_von/Seite_bis, Quer, the Druckergebnis columns and PrinterSettings are read only
         /// when present. The bool casts throw on DBNull.
         /// </summary>
         public DruckKonfiguration(DataRow row)
         {
            Duplex = (bool)row["duplex"];
            PrinterName = ReplaceEnvVars(row["Drucker"].ToString());
            object anzahlKopien = row["Kopien"];
            Makro = row["Makro"] as string;
            // Any value that is not a boxed int becomes 0, which Drucke skips.
            CopyCount = anzahlKopien is int ? (int)anzahlKopien : 0;
            this.PrinterSettings = GetStoredPrinterSettingsForPrinter(row);
            DruckergebnisSichern = GetNullableValue<bool>(row, "Druckergebnis_immer_sichern") ?? false;
            DruckergebnisAsPdf = GetNullableValue<bool>(row, "Druckergebnis_als_PDF") ?? false;
            Schacht = ReplaceEnvVars(row["Schacht"].ToString());

            SeiteVon = null;
            SeiteBis = null;

            // Only Seite_von is checked, yet Seite_bis is read too. Example: from DBNull, to 5
            // gives "1".."5"; from 3, to DBNull gives "3" and null; both DBNull leave both null.
            if (row.Table.Columns.Contains("Seite_von"))
            {
               object from = row["Seite_von"];
               object to = row["Seite_bis"];

               if (!(from is DBNull) || !(to is DBNull))
               {
                  if (from is DBNull)
                  {
                     SeiteVon = "1";
                     SeiteBis = to.ToString();
                  }
                  else if (to is DBNull)
                  {
                     SeiteVon = from.ToString();
                     SeiteBis = null;
                  }
                  else
                  {
                     SeiteVon = from.ToString();
                     SeiteBis = to.ToString();
                  }
               }
            }

            // Without this column Orientation keeps its default value.
            if (row.Table.Columns.Contains("Quer"))
            {
               bool quer = (bool)row["quer"];
               Orientation = quer ? PageOrientation.Landscape : PageOrientation.Portrait;
            }

            // Die Kopien abfragen.
            if (CopyCount < 0)
            {
               // A negative Kopien value means "ask the user", with its magnitude as the proposal;
               // -2 shows 2. OK takes the entered value, Cancel gives 0, so the row is skipped.
               // The dialog opens while the row is being read.
               using (Form copyCountForm = new OkCancelFormOld())
               {
                  GBIntegerTextBox copySelect = new GBIntegerTextBox() { Top = 10, Left = 100, Value = -this.CopyCount };
                  copyCountForm.Controls.Add(new GBLabel(VELVORA.GEObüro.ML.ml.ml_string(2522, "Anzahl Kopien:"), 10, 10));
                  copyCountForm.Controls.Add(copySelect);
                  copyCountForm.Text = "Drucker " + this.PrinterName;

                  copyCountForm.Size = new System.Drawing.Size(300, 120);
                  copyCountForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                  copyCountForm.MaximizeBox = false;
                  copyCountForm.MinimizeBox = false;
                  copyCountForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                  copyCountForm.ShowDialog(VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform);

                  CopyCount = (copyCountForm.DialogResult == DialogResult.OK) ? copySelect.Value : 0;
               }
            }
         }

         /// <summary>
         /// Gets the value for the given column name from the row, converting DBNull to null.
         /// </summary>
         private T? GetNullableValue<T>(DataRow row, string columnName) where T : struct
         {
            // A missing column, DBNull and null all give null. Otherwise Convert.ChangeType
            // converts the value, so a stored int 1 becomes true for bool.
            if (!row.Table.Columns.Contains(columnName))
               return null;

            object value = row[columnName];
            if (value is DBNull || value == null)
               return null;

            return (T)Convert.ChangeType(value, typeof(T));
         }

         /// <summary>
         /// Returns null when the row is null, the column is missing, the value is not a non-empty
         /// byte array, or deserialization fails. Only the failure case shows an error to the user
         /// first.
         /// </summary>
         public static PrinterSettings GetStoredPrinterSettingsForPrinter(DataRow konfigurationsRow)
         {
            if (konfigurationsRow != null && konfigurationsRow.Table.Columns.Contains("PrinterSettings"))
            {
               var printerSettingsBytes = konfigurationsRow["PrinterSettings"] as byte[];
               if (printerSettingsBytes != null && printerSettingsBytes.Length > 0)
               {
                  try
                  {
                     using (MemoryStream memStream = new MemoryStream(printerSettingsBytes))
                     {
                        using (BinaryWriter reader = new BinaryWriter(memStream))
                        {
                           BinaryFormatter formatter = new BinaryFormatter();
                           // The binder limits which types the formatter may create; a rejected
                           // type throws and ends in the catch below.
                           formatter.Binder = new PrinterSettingsBinder();
                           return (PrinterSettings)formatter.Deserialize(memStream);
                        }
                     }
                  }
                  catch (Exception ex)
                  {
                     var cc = CoreFactory.CreateUserCommunicator(null);
                     cc.Error("Drucker-Einstellungen laden", "Die Drucker-Einstellungen konnten nicht geladen werden.\n\n" + ex.Message, ex);
                     return null;
                  }
               }
            }

            return null;
         }

         /// <summary>
         /// Accepts only types that resolve and lie in System.Drawing.Printing, or are primitives
         /// or string; anything else throws SerializationException.
         /// </summary>
         private sealed class PrinterSettingsBinder : SerializationBinder
         {
            public override Type BindToType(string assemblyName, string typeName)
            {
               Type type = Type.GetType(typeName + ", " + assemblyName);
               if (type != null && (type.Namespace == "System.Drawing.Printing" || type.IsPrimitive || type == typeof(string)))
                  return type;
               throw new SerializationException("Unerwarteter Typ: " + typeName);
            }
         }

         /// <summary>
         /// Replaces the first %NAME% pair, then recurses until no complete pair is left. Example:
         /// "A%X%B" with X=1 gives "A1B". An unset variable yields null, which concatenates as
         /// empty, so the placeholder disappears. A lone % is kept as is.
         /// </summary>
         public static string ReplaceEnvVars(string s)
         {
            int start = s.IndexOf('%');
            if (start < 0)
            {
               return s;
            }
            int end = s.IndexOf('%', start + 1);
            if (end < 0)
            {
               return s;
            }
            string a = Environment.GetEnvironmentVariable(s.Substring(start + 1, end - start - 1));
            s = s.Substring(0, start) + a + s.Substring(end + 1);
            // Recursing also expands any % pairs that the substituted value itself contains.
            return ReplaceEnvVars(s);
         }
      }
   }

   public class HtmlDruck : DokumentDruck
   {
      private readonly PdfDruck pdfDruck;
      private readonly Lazy<IHtml2PdfConverter> pdfConverter;

      public HtmlDruck(PdfDruck pdfDruck, Lazy<IHtml2PdfConverter> pdfConverter)
      {
         this.pdfDruck = pdfDruck;
         this.pdfConverter = pdfConverter;
      }

      public override bool IsVerarbeitbaresDokument(string filename)
      {
         return FileExtension.IsHtml(filename);
      }

      /// <summary>
      /// The PDF is printed by calling pdfDruck.drucke directly, not its Drucke, so it uses the
      /// printer setup already made by this instance's Drucke. The converter is created on first
      /// use.
      /// </summary>
      public override void drucke(DruckDokument dokument, DruckKonfiguration konfiguration)
      {
         string filename = dokument.DateiName;
         bool landscape = konfiguration.Orientation == PageOrientation.Landscape;
         DruckDokument printDokument = new DruckDokument(pdfConverter.Value.ConvertHtmlToPdf(filename, null, landscape));
         pdfDruck.drucke(printDokument, konfiguration);
      }
   }

   public class PdfDruck : DokumentDruck
   {
      private readonly Lazy<ShellExecutePrinter> shellPrinter;
      private readonly IGEObüroEinstellungen einstellungen;

      public PdfDruck(IGEObüroEinstellungen einstellungen, Lazy<ShellExecutePrinter> shellExecutePrinter)
      {
         this.einstellungen = einstellungen;
         this.shellPrinter = shellExecutePrinter;
      }

      public override bool IsVerarbeitbaresDokument(string filename)
      {
         return Path.GetExtension(filename).ToUpper() == ".PDF";
      }

      /// <summary>
      /// The shell path passes only the file name, so copies, pages and duplex from the
      /// configuration come only from the system printer data set by Drucke.
      /// </summary>
      public override void drucke(DruckDokument dokument, DruckKonfiguration konfiguration)
      {
         if (einstellungen.PrintPdfIntern)
         {
            PrintIntern(dokument, konfiguration);
         }
         else
         {
            shellPrinter.Value.Print(dokument.DateiName, "");
         }
      }

      /// <summary>
      /// Page numbers go on the PDF settings; duplex and copies go on the System.Drawing
      /// PrinterSettings wrapped by them.
      /// </summary>
      private void PrintIntern(DruckDokument dokument, DruckKonfiguration konfiguration)
      {
         using (DevExpress.Pdf.PdfDocumentProcessor documentProcessor = new DevExpress.Pdf.PdfDocumentProcessor())
         {
            documentProcessor.LoadDocument(dokument.DateiName);

            var settings = new DevExpress.Pdf.PdfPrinterSettings();
            SetPageNumbers(konfiguration, settings);

            System.Drawing.Printing.PrinterSettings printerSettings = settings.Settings;

            SetDuplex(konfiguration, printerSettings);
            SetCopies(konfiguration, printerSettings);

            documentProcessor.Print(settings);
         }
      }

      private void SetCopies(DruckKonfiguration konfiguration, System.Drawing.Printing.PrinterSettings settings)
      {
         settings.Copies = (short)konfiguration.CopyCount;
      }

      private void SetDuplex(DruckKonfiguration konfiguration, System.Drawing.Printing.PrinterSettings settings)
      {
         // When Duplex is false the setting is left at its default rather than switched off.
         if (konfiguration.Duplex)
         {
            settings.Duplex = System.Drawing.Printing.Duplex.Vertical;
         }
      }

      /// <summary>
      /// Example: SeiteVon "2", SeiteBis "4" gives pages 2, 3 and 4. Unparsable text becomes 0, and
      /// a start greater than the end stops the loop at once; an empty list leaves PageNumbers
      /// unset, so the whole document prints.
      /// </summary>
      private void SetPageNumbers(DruckKonfiguration konfiguration, DevExpress.Pdf.PdfPrinterSettings pdfPrinterSettings)
      {
         if (IsPageNumberNotDefined(konfiguration))
            return;

         var pages = new System.Collections.Generic.List<int>();
         int.TryParse(konfiguration.SeiteVon, out int von);
         int.TryParse(konfiguration.SeiteBis, out int bis);
         for (int i = von; i > 0 && i <= bis; i++)
         {
            pages.Add(i);
         }
         if (pages.Count > 0)
         {
            pdfPrinterSettings.PageNumbers = pages.ToArray();
         }
      }

      private bool IsPageNumberNotDefined(DruckKonfiguration konfiguration)
      {
         // A range with only a start, which the constructor stores with SeiteBis null, counts as
         // undefined and prints every page.
         return String.IsNullOrWhiteSpace(konfiguration.SeiteVon) || String.IsNullOrWhiteSpace(konfiguration.SeiteBis);
      }
   }

   /// <summary>
   /// Shared state: SaveSettings fills the cached fields that RestoreSettings needs, and
   /// DefaultPrinterName, captured at construction, is what Reset reinstates.
   /// </summary>
   public class Printer
   {
      private PrinterSettings cachedDefaultPrinterSettings;
      private PrinterSettings cachedPrinterSettings;
      private IntPtr cachedPrinterPageSettings;
      private SystemPrinterSettings systemPrinterSettings = new SystemPrinterSettings();
      /// <summary>
      /// Replaces the built-in orientation comparison when set. It receives the data by value, so
      /// only its return value, "changed", has any effect.
      /// </summary>
      public Func<PrinterData, DokumentDruck.DruckKonfiguration, bool> SetOrientationFunc;

      public string DefaultPrinterName { get; private set; }

      public Printer()
      {
         DefaultPrinterName = systemPrinterSettings.DefaultPrinterName;
      }

      /// <summary>
      /// Must run before RestoreSettings, which reads these fields. The target printer's page
      /// settings are kept in a native DEVMODE handle.
      /// </summary>
      public void SaveSettings(string printerName)
      {
         cachedDefaultPrinterSettings = GetCurrentPrinterSettings();
         cachedPrinterSettings = GetCurrentPrinterSettings(printerName);

         cachedPrinterPageSettings = cachedPrinterSettings.GetHdevmode(cachedPrinterSettings.DefaultPageSettings);
         cachedPrinterSettings.DefaultPageSettings.CopyToHdevmode(cachedPrinterPageSettings);
      }

      /// <summary>
      /// Applies the target printer's saved settings first and the previous default printer's
      /// settings last.
      /// </summary>
      public void RestoreSettings()
      {
         cachedPrinterSettings.DefaultPageSettings.SetHdevmode(cachedPrinterPageSettings);
         systemPrinterSettings.ApplyPrinterData(cachedPrinterSettings);
         systemPrinterSettings.ApplyPrinterData(cachedDefaultPrinterSettings);
      }

      public bool Apply(PrinterSettings printerSettings)
      {
         return systemPrinterSettings.ApplyPrinterData(printerSettings);
      }

      public bool ApplyToDefault(PrinterData printerData)
      {
        return systemPrinterSettings.ApplyPrinterData(systemPrinterSettings.DefaultPrinterName, printerData);
      }

      public void Reset()
      {
         // Writes the name back only if the system default differs from the one seen at
         // construction.
         if (DefaultPrinterName != systemPrinterSettings.DefaultPrinterName)
         {
            systemPrinterSettings.DefaultPrinterName = DefaultPrinterName;
         }
      }

      /// <summary>
      /// Uses a throwaway PrintDocument; without a name it yields the current default printer's
      /// settings.
      /// </summary>
      private PrinterSettings GetCurrentPrinterSettings(string printerName = null)
      {
         using (PrintDocument dummyPrintDocument = new PrintDocument())
         {
            if (!string.IsNullOrEmpty(printerName))
            {
               dummyPrintDocument.PrinterSettings.PrinterName = printerName;
            }
            return dummyPrintDocument.DefaultPageSettings.PrinterSettings;
         }
      }

      public PrinterData GetCurrentPrinterData(string printerName)
      {
         return systemPrinterSettings.GetPrinterData(printerName);
      }

      /// <summary>
      /// The default printer is switched when the names differ case-insensitively, and the name is
      /// then re-read from the system. The return value reports only changes to the printer data,
      /// not the default switch, which Reset undoes.
      /// </summary>
      public bool SetSystemPrinterData(PrinterData printerData, DokumentDruck.DruckKonfiguration konfiguration)
      {
         string printerName = konfiguration.PrinterName;
         if (String.Compare(systemPrinterSettings.DefaultPrinterName, printerName, true) != 0)
         {
            systemPrinterSettings.DefaultPrinterName = printerName;
            printerName = systemPrinterSettings.DefaultPrinterName;
         }

         if (ConfigurePrinterData(ref printerData, konfiguration))
         {
            systemPrinterSettings.ApplyPrinterData(printerName, printerData);
            return true;
         }

         return false;
      }

      /// <summary>
      /// The non-short-circuit | makes every setter run even after an earlier one reports a change;
      /// with || the later settings would be skipped.
      /// </summary>
      private bool ConfigurePrinterData(ref PrinterData currentPrinterData, DokumentDruck.DruckKonfiguration druckKonfig)
      {
         bool aenderung = false;
         return aenderung | SetDuplex(ref currentPrinterData, druckKonfig) | SetOrientation(ref currentPrinterData, druckKonfig) | SetCopies(ref currentPrinterData, druckKonfig) | SetPapersources(ref currentPrinterData, druckKonfig);
      }

      /// <summary>
      /// Matches the tray by exact SourceName. An empty Schacht, an invalid printer or no match
      /// leaves the data alone and returns false; a match returns true even if the tray was already
      /// selected.
      /// </summary>
      private bool SetPapersources(ref PrinterData currentPrinterData, DokumentDruck.DruckKonfiguration druckKonfig)
      {
         if (druckKonfig.Schacht.Length != 0)
         {
            using (PrintDocument printDocument = new PrintDocument())
            {
               printDocument.PrinterSettings.PrinterName = druckKonfig.PrinterName;
               if (printDocument.PrinterSettings.IsValid)
               {
                  foreach (PaperSource paperSource in printDocument.PrinterSettings.PaperSources)
                  {
                     if (paperSource.SourceName == druckKonfig.Schacht)
                     {
                        currentPrinterData.source = paperSource.Kind;
                        return true;
                     }
                  }
               }
            }
         }

         return false;
      }

      private bool SetCopies(ref PrinterData currentPrinterData, DokumentDruck.DruckKonfiguration druckKonfig)
      {
         if (druckKonfig.CopyCount != currentPrinterData.Copies)
         {
            currentPrinterData.Copies = druckKonfig.CopyCount;
            return true;
         }

         return false;
      }

      private bool SetDuplex(ref PrinterData currentPrinterData, DokumentDruck.DruckKonfiguration druckKonfig)
      {
         PageDuplex duplexSetting;

         if (druckKonfig.Duplex)
         {
            // Landscape maps to PortraitDuplexOnShortSide and any other orientation to
            // LandscapeDuplexOnLongSide.
            duplexSetting = (druckKonfig.Orientation == PageOrientation.Landscape) ? PageDuplex.PortraitDuplexOnShortSide : PageDuplex.LandscapeDuplexOnLongSide;
         }
         else
         {
            duplexSetting = PageDuplex.Off;
         }

         // Data reporting NotSet is left untouched, so such a printer never reports a duplex
         // change.
         if (currentPrinterData.Duplex != PageDuplex.NotSet && currentPrinterData.Duplex != duplexSetting)
         {
            currentPrinterData.Duplex = duplexSetting;
            return true;
         }

         return false;
      }

      protected virtual bool SetOrientation(ref PrinterData data, DokumentDruck.DruckKonfiguration konfiguration)
      {
         if (SetOrientationFunc != null)
            return SetOrientationFunc(data, konfiguration);

         if (konfiguration.Orientation != data.Orientation)
         {
            data.Orientation = konfiguration.Orientation;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Compares names case-insensitively. In a terminal server session an installed name also
      /// matches if it starts with the configured name and contains the client name after it.
      /// Example: "Laser" matches "Laser (CL1)" for client CL1. The first match is written back
      /// into PrinterName; an empty printer list returns false.
      /// </summary>
      public static bool ExistsDrucker(DokumentDruck.DruckKonfiguration druckKonfig)
      {
         bool druckerVorhanden = false;
         string searchedPrinterName = druckKonfig.PrinterName;
         foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
         {
            druckerVorhanden = (String.Compare(installedPrinter, searchedPrinterName, true) == 0);
            if (!druckerVorhanden && SystemInformation.TerminalServerSession)
            {
               SystemInfo systemInfo = new SystemInfo();
               if (installedPrinter.StartsWith(searchedPrinterName, StringComparison.CurrentCultureIgnoreCase)
                   && installedPrinter.IndexOf(systemInfo.GetClientName(), searchedPrinterName.Length) >= 0)
                  druckerVorhanden = true;
            }

            if (druckerVorhanden)
            {
               druckKonfig.PrinterName = installedPrinter;
               break;
            }
         }
         return druckerVorhanden;
      }
   }
}
