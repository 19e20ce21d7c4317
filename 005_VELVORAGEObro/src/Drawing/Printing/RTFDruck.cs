/*
 * Prints RTF files through Word automation and records a copy of changed documents. CreateDokument
 * reuses a document Word already has open under the same path, or opens it, and remembers which
 * case applied. drucke sets Word's active printer and runs an optional macro. When no valid
 * printer settings come with the job, it also switches the paper tray. It then prints, saves a
 * copy and creates a Vorgang if needed, and finally restores the tray. reset later closes
 * documents this class opened and deletes a DefaultBin registry value for the printer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using VELVORA.Core.Printing;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using Debug = System.Diagnostics.Debug;
using WordApplication = Microsoft.Office.Interop.Word.Application;

namespace VELVORA.GEObüro.Drawing.Printing
{
	public partial class RtfDruck : DokumentDruck
	{
		private readonly IDokumentenManagementInfo parameter;
		private readonly IDokumentenManagement dokumentenManagement;
		private bool existWord = true;

		/// <summary>
		/// Shared Word instance; CreateDokument and drucke do nothing while it is null, and it is
		/// set to null after COM failures and by Quit.
		/// </summary>
		private WordApplication word;
		private string versionWord;

		/// <summary>
		/// Set on every print and read by reset to locate the printer's registry key.
		/// </summary>
		private string printerName;
		/// <summary>
		/// Tray values saved before printing and restored afterwards; any that could not be read
		/// stay null and are then skipped.
		/// </summary>
		private string defaultSchacht;
		private WdPaperTray? defaultFirstPageTray;
		private WdPaperTray? defaultOthersPagesTray;

		public RtfDruck(IDokumentenManagement dokumentenManagement, IDokumentenManagementInfo parameter)
		{
			this.parameter = parameter;
			this.dokumentenManagement = dokumentenManagement;
		}

		public override bool IsVerarbeitbaresDokument(string filename)
		{
			// The extension is checked by suffix only, ignoring case, and loadWord is called as
			// part of the test.
			return filename.ToLower().EndsWith("rtf") && loadWord();
		}

		protected override DruckDokument CreateDokument(string fileName, IVorgangCreator vorgangCreator)
		{
			DruckDokument dokument = null;

			if (word != null)
			{
				bool newApp = true;
				Document doc = null;
				bool repeat;

				// Enumerating Word's documents throws while Word is busy. The user is told, Word
				// is brought forward, and the loop retries after 10 seconds with no limit on
				// attempts.
				do
				{
					repeat = false;
					if (!loadWord())
						throw new Exception(ml.ml_string(2543, "Word kann nicht geladen werden"));

					try
					{
						foreach (Document doc2 in word.Documents)
							if (string.Compare(doc2.FullName, fileName, true) == 0)
							{
								doc = doc2;
								newApp = false;
								break;
							}
					}
					catch (Exception)
					{
						MessageBox.Show(ml.ml_string(2552, "Druck kann nicht gestartet werden, da Word beschäftigt ist"), System.Threading.Thread.CurrentThread.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
						repeat = true;
						word.Activate();
						System.Threading.Thread.Sleep(10000);
					}
				}
				while (repeat);

				// && binds before ||, so Word is minimized when its only document is this one or
				// when it has none; a window holding other documents stays as it is.
				if (doc != null && word.Documents.Count == 1 || doc == null && word.Documents.Count == 0)
					word.WindowState = WdWindowState.wdWindowStateMinimize;

				if (doc == null)
					doc = WordHelper.OpenDocument(fileName);

				dokument = new RTFDruckDokument(fileName, newApp, doc, vorgangCreator);
			}
			return dokument;
		}

		protected override void CreatePrinter()
		{
			base.CreatePrinter();
			printer.SetOrientationFunc = SetOrientation;
		}

		/// <summary>
		/// Forces portrait: any other orientation is changed and true is returned, while portrait
		/// returns false.
		/// </summary>
		private bool SetOrientation(PrinterData data, DruckKonfiguration konfiguration)
		{
			if (data.Orientation != PageOrientation.Portrait)
			{
				data.Orientation = PageOrientation.Portrait;
				return true;
			}

			return false;
		}

		private bool ExistPrintablePages(DruckKonfiguration konfiguration, RTFDruckDokument rtfDruckDokument)
		{
			// Example: SeiteVon 5 on a three-page document gives 3 >= 5, which is false, so drucke
			// prints nothing. Without a start page, printing always goes ahead.
			if (konfiguration.SeiteVon != null)
			{
				int pages = Convert.ToInt32(konfiguration.SeiteVon);
				return GetPages(rtfDruckDokument) >= pages;
			}
			
			return true;
		}

		public override void drucke(DruckDokument dokument, DruckKonfiguration konfiguration)
		{
			RTFDruckDokument rtfDruckDokument = dokument as RTFDruckDokument;
			if (word == null)
				return;

			if (rtfDruckDokument == null)
				return;

			if (konfiguration.CopyCount <= 0)
				return;

			if (!ExistPrintablePages(konfiguration, rtfDruckDokument))
			{
				return;
			}

			// step names the stage in progress and ends up in the error message if anything
			// throws.
			string step = string.Empty;
			try
			{
				step = $"ActivePrinter";
				SetActivePrinterInWord(konfiguration);

				step = $"Run Macro {konfiguration.Makro}";
				RunMakro(konfiguration, rtfDruckDokument);

				bool validPrinterSettings = konfiguration.PrinterSettings?.IsValid == true;
				if (!validPrinterSettings)
				{
					step = $"DefaultTray {konfiguration.Schacht}";
					SaveSchacht();
					SetSchacht(konfiguration);
				}

				// Missing.Value leaves every PrintOutOld argument that isn't set explicitly at
				// Word's default.
				object x = System.Reflection.Missing.Value;
				GetPrintRange(konfiguration, x, out var printRange, out var from, out var to);
				GetCopyCount(konfiguration, out var copyCount, out var collate);

				step = $"PrintOutOld";

				//Vorgang nur erstellen, wenn Dokument geändert wurde 
				bool create = !rtfDruckDokument.WdDoc.Saved;
				
				// create was read after the macro ran, so edits made by the macro also count as
				// changes.
				Print(rtfDruckDokument, ref x, ref printRange, ref from, ref to, ref copyCount, ref collate);
			
				if (create || konfiguration.DruckergebnisSichern)
					LogChanges(rtfDruckDokument, konfiguration.DruckergebnisAsPdf);

				// The tray is restored only on this path; after an exception it stays as set.
				if (!validPrinterSettings)
				{
					step = $"DefaultTray {defaultSchacht}";
					RestoreSchacht();
				}
			}
			catch (Exception e)
			{
				// On failure Word is brought forward if it holds documents; if even that throws,
				// the instance is dropped so later calls treat Word as gone.
				if (word != null)
				{
					try
					{
						if (word.Documents.Count != 0)
							((Microsoft.Office.Interop.Word._Application) word.Application).Activate();
					}
					catch
					{
						word = null;
					}
				}

				throw new Exception(ml.ml_string(4603, "RTFDruck.Druckdokument ") + step + ": " + e.Message);
			}
		}

		private void SaveSchacht()
		{
			// All three values are cleared first, so a read that fails partway leaves the rest
			// null. If DefaultTray itself can't be read, RestoreSchacht changes nothing, because
			// SetSchacht returns on a null tray name.
			try
			{
				defaultSchacht = null;
				defaultFirstPageTray = null;
				defaultOthersPagesTray = null;

				defaultSchacht = word.Options.DefaultTray;
				defaultFirstPageTray = word.ActiveDocument.PageSetup.FirstPageTray;
				defaultOthersPagesTray = word.ActiveDocument.PageSetup.OtherPagesTray;
			}
			catch
			{
			}
		}

		private void RestoreSchacht()
		{
			SetSchacht(defaultSchacht, defaultFirstPageTray, defaultOthersPagesTray);
		}

		private void SetSchacht(DruckKonfiguration konfiguration)
		{
			// Both page trays are set to the printer's default bin, so the configured tray,
			// written as Word's default tray, decides.
			SetSchacht(konfiguration.Schacht, WdPaperTray.wdPrinterDefaultBin, WdPaperTray.wdPrinterDefaultBin);
		}
	
		private void LogChanges(RTFDruckDokument rtfDruckDokument, bool asPdf)
		{
			var path = GetNewPathForTempDokument(rtfDruckDokument, asPdf);
			rtfDruckDokument.SaveDokument(path);
			rtfDruckDokument.CreateVorgang(path);
		}

		private string GetNewPathForTempDokument(RTFDruckDokument rtfDruckDokument, bool asPdf)
		{
			// The copy gets a fixed file name in the cache folder, so each print overwrites the
			// previous copy with the same extension. Example: "brief.rtf" gives that fixed name
			// with ".rtf", or with ".pdf" when asPdf is set.
			var fileName = Path.GetFileName(rtfDruckDokument.DateiName);
			var ext = asPdf ? "pdf" : Path.GetExtension(fileName);
			var neuerDateiname = Path.ChangeExtension("81D55819-2608-4E0E-892C-C34DFB68A652", ext);
			return Path.Combine(parameter.DokumentenCachePath, neuerDateiname);
		}

		private void Print(RTFDruckDokument rtfDruckDokument, ref object x, ref object printRange, ref object from, ref object to, ref object copyCount, ref object collate)
		{
			// Background printing is off, both in Word's options and through the first argument,
			// so PrintOutOld returns only after the job is handed over, before the copy is saved.
			object bFalse = false;
			word.Options.PrintBackground = false;
			rtfDruckDokument.WdDoc.PrintOutOld(ref bFalse, ref x, ref printRange, ref x, ref from, ref to, ref x, ref copyCount, ref x, ref x, ref x, ref collate, ref x, ref x);
		}

		private void RunMakro(DruckKonfiguration konfiguration, RTFDruckDokument rtfDruckDokument)
		{
			if (string.IsNullOrWhiteSpace(konfiguration.Makro))
				return;

			object x = System.Reflection.Missing.Value;

			// The macro is started by name with all 30 optional arguments left missing; it runs
			// before the tray is set and printing starts.
			rtfDruckDokument.WdDoc.Application.Run(konfiguration.Makro,
				ref x, ref x, ref x, ref x, ref x, ref x, ref x, ref x,
				ref x, ref x, ref x, ref x, ref x, ref x, ref x, ref x,
				ref x, ref x, ref x, ref x, ref x, ref x, ref x, ref x,
				ref x, ref x, ref x, ref x, ref x, ref x);
		}

		/// <summary>
		/// Word's ActivePrinter can carry a port suffix, so the name is compared up to that suffix,
		/// to avoid resetting the same printer.
		/// </summary>
		private void SetActivePrinterInWord(DruckKonfiguration konfiguration)
		{
			printerName = konfiguration.PrinterName;

			if (!IsSamePrinter(word.ActivePrinter, konfiguration.PrinterName))
				word.ActivePrinter = konfiguration.PrinterName;
		}

		/// <summary>
		/// Example: for name "HP", "HP on Ne01:" leaves "on Ne01:" with one space, which gives
		/// true; "HP Laser on Ne01:" leaves "Laser on Ne01:" with two spaces, which gives false.
		/// </summary>
		private static bool IsSamePrinter(string activePrinter, string name)
		{
			if (string.Equals(activePrinter, name, StringComparison.CurrentCultureIgnoreCase))
				return true;
			if (!activePrinter.StartsWith(name + " ", StringComparison.CurrentCultureIgnoreCase))
				return false;
			return activePrinter.Substring(name.Length + 1).Count(c => c == ' ') == 1;
		}

		private int GetPages(RTFDruckDokument rtfDruckDokument)
		{
			object x = System.Reflection.Missing.Value;
			return rtfDruckDokument.WdDoc.ComputeStatistics(WdStatistic.wdStatisticPages, ref x);
		}

		private void SetSchacht(string schacht, WdPaperTray? firstPageTray, WdPaperTray? othersPagesTray)
		{
			if (schacht == null || schacht.Length == 0)
				return;

			SetPageTray(firstPageTray, othersPagesTray);
			SetDefaultTray(schacht);

			// If the tray can't be read back, a placeholder text is used so the mismatch message
			// still appears.
			string currentSchacht = GetCurrentTray() ?? "nicht ermittelbar";
			ValidateSchacht(schacht, currentSchacht);
		}
		
		/// <summary>
		/// Shows an error when Word's default tray, read back after setting, differs from the
		/// requested one; printing continues regardless.
		/// </summary>
		private void ValidateSchacht(string schacht, string currentSchacht)
		{
			if (currentSchacht == null || currentSchacht != schacht)
				MessageBox.Show("Kann Schacht '" + schacht + " nicht einstellen!\r\n" +
					"Es wird Schacht '" + currentSchacht + "' benutzt.", $"Drucker {word.ActivePrinter}", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	
		private void SetPageTray(WdPaperTray? firstPageTray, WdPaperTray? othersPagesTray)
		{
			// Errors while setting page trays are swallowed; only the default tray is checked
			// afterwards.
			try
			{
				if (firstPageTray != null)
					word.ActiveDocument.PageSetup.FirstPageTray = (WdPaperTray)firstPageTray;

				if (othersPagesTray != null)
					word.ActiveDocument.PageSetup.OtherPagesTray = (WdPaperTray)othersPagesTray;
			}
			catch
			{
			}
		}
	
		private void SetDefaultTray(string schacht)
		{
			try
			{
				// Word's default tray is written only when it differs from the requested name.
				var orgSchacht = word.Options.DefaultTray;
				if (schacht != null && schacht != orgSchacht)
					word.Options.DefaultTray = schacht;
			}
			catch
			{
			}
		}

		private string GetCurrentTray()
		{
			try
			{
				return word.Options.DefaultTray;
			}
			catch
			{
			}
			return null;
		}
		
		private void GetCopyCount(DruckKonfiguration konfiguration, out object copyCount, out object collate)
		{
			copyCount = konfiguration.CopyCount;
			// Collate is always on; the copy count comes straight from the configuration.
			collate = true;
		}

		private void GetPrintRange(DruckKonfiguration konfiguration, object x, out object printRange, out object from, out object to)
		{
			printRange = x;
			from = x;
			to = x;

			// Either bound switches to a from-to range, and a missing bound stays Missing.
			// Example: SeiteVon 2 with no SeiteBis gives from 2 and leaves the end to Word.
			if (konfiguration.SeiteVon != null || konfiguration.SeiteBis != null)
			{
				printRange = WdPrintOutRange.wdPrintFromTo;
				if (konfiguration.SeiteVon != null)
					from = konfiguration.SeiteVon;
				if (konfiguration.SeiteBis != null)
					to = konfiguration.SeiteBis;
			}
		}

		protected override void reset(DruckDokument dokument)
		{
			base.reset(dokument);

			RTFDruckDokument rtfDruckDokument = dokument as RTFDruckDokument;
			// Only documents this class opened are closed, without saving; a failing close drops
			// the Word instance.
			if (rtfDruckDokument != null && rtfDruckDokument.Close)
			{
				object x = System.Reflection.Missing.Value;
				object other = WdSaveOptions.wdDoNotSaveChanges;
				try
				{
					rtfDruckDokument.WdDoc.Close(ref other, ref x, ref x);
				}
				catch (Exception)
				{
					word = null;
				}

				if (printerName == null)
					return;

				// A network printer name keeps only the part after the last backslash, so
				// \\server\laser becomes laser.
				if (printerName.StartsWith("\\\\"))
				{
					int idx = printerName.LastIndexOf("\\");
					printerName = printerName.Remove(0, idx + 1);
				}

				// The DefaultBin value under Word's per-printer key is deleted if present; a
				// missing key or value is ignored.
				string RegistryKeyName = @"Software\Microsoft\Office\" + versionWord + @"\Word\,,support," + printerName;
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName, true))
					if (key != null)
						try
						{
							key.DeleteValue("DefaultBin");
						}
						catch
						{
						}
			}
		}

		public override void Quit()
		{
			// Only the reference is dropped; Word itself is not closed here.
			word = null;
		}

		/// <summary>
		/// Close is true when CreateDokument opened the document itself, meaning reset may close
		/// it.
		/// </summary>
		protected class RTFDruckDokument : DruckDokument
		{
			public readonly bool Close;
			public readonly Document WdDoc;
			private readonly IVorgangCreator vorgangCreator;

			public RTFDruckDokument(string dateiName, bool close, Document wddoc, IVorgangCreator vorgangCreator) : base(dateiName)
			{
				this.vorgangCreator = vorgangCreator;
				Close = close;
				WdDoc = wddoc;
			}

			/// <summary>
			/// PDF is chosen by the path suffix; otherwise no format is passed to SaveAs.
			/// Documents the user opened are exported instead, so they stay bound to their own file.
			/// </summary>
			public void SaveDokument(string path)
			{
				if (!Close)
				{
					if (path.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
						WdDoc.ExportAsFixedFormat(path, WdExportFormat.wdExportFormatPDF);
					else
						WdDoc.Content.ExportFragment(path, WdSaveFormat.wdFormatRTF);
					return;
				}

				// A document opened here is saved under the new path directly, in PDF format when
				// the path ends in pdf.
				if (path.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
				{
					object format = WdSaveFormat.wdFormatPDF;
					WdDoc.SaveAs(path, format);
				}
				else
					WdDoc.SaveAs(path);
			}

			public void CreateVorgang(string path)
			{
				//im Statusdrucker wollen wir noch wissen ob wirklich gedruckt wurde, deshalb impliziter istGedruckt
				vorgangCreator.CreateDokumentDruckVorgang(path, true, true);
			}
		}
	}
}
