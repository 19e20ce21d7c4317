/*
 * Opens a document for a TechnischesProgramm within the current Auftrag. Execute searches each
 * search path for the program's file types. A single hit is used directly, several hits are
 * offered in a list dialog, and no hit leads to a new file name. The chosen file is passed to the
 * base Execute. The constructor turns on automatic decompression and execution, so a click first
 * unpacks archives and then runs this search.
 */
using System.Collections;
using System.ComponentModel;
using System.IO;
using VELVORA.Core.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
	public class DateitypMenuItem : DecompressMenuItem
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DateiTyp { get { return programm.Dateityp; } }

		public DateitypMenuItem(TechnischesProgramm programm, string zipDatei)
			: base(programm.Bezeichnung, zipDatei)
		{
			Programm = programm;

			autoDecompressActive = true;
			autoExcecuteActive = true;
			allePfade = false;
		}

		/// <summary>
		/// The three incoming arguments are reset to empty and recomputed, and the program name is
		/// passed on as empty. Without an Auftrag (-1), nothing happens.
		/// </summary>
		public override void Execute(string executeDatei, string executePfad, string executeProgrammName)
		{
			int auftragsId = AuftragId;

			if (auftragsId > -1)
			{
				ArrayList gesammelteDateien = new ArrayList();

				string defaultDateiName = TechnischeDatenWrapper.ersetzer.Konvertiere(programm.DefaultDateiname, auftragsId);

				executeDatei = string.Empty;
                executePfad = string.Empty;
                executeProgrammName = string.Empty;
				string defaultPfad = string.Empty;
				string tempPfad = string.Empty;

				using (ProgressFormEx progressForm = new ProgressFormEx(GEObüroMain.gbform))
				{
					progressForm.NeverEnding = true;
					progressForm.Show();

					foreach (PfadInfo pi in SuchPfade)
                    {
						string pfad = GetKonvertiertenPfad(pi.Pfad, auftragsId);

						// tempPfad keeps the first converted path even if it does not exist, while
						// defaultPfad keeps the first path that does exist; both serve as folders
						// for a new file.
						if (tempPfad == string.Empty)
							tempPfad = pfad;

						if (Directory.Exists(pfad))
						{
							if (defaultPfad == string.Empty)
								defaultPfad = pfad;

							SearchFiles(pfad, defaultDateiName, gesammelteDateien, progressForm);

							// Aborting in the progress form stops scanning the remaining search
							// paths too.
							if (progressForm.Abort)
								break;
						}
					}
					progressForm.Close();
				}

				if (gesammelteDateien.Count == 0)
				{
					string neu = programm.Neu;
					// Neu is used first, with DefaultDateiname as a fallback, and the first file
					// type is appended. A converted name "Plan" with first type "txt" gives
					// "Plan.txt".
					if (neu.Length == 0)
						neu = programm.DefaultDateiname;
					if (neu.Length > 0)
					{
						executeDatei = TechnischeDatenWrapper.ersetzer.Konvertiere(neu, auftragsId) + "." + programm.Dateitypen[0];
						executePfad = defaultPfad;

						if (executePfad.Length == 0)
							executePfad = tempPfad;
					}
				}
				else
				{
					if (gesammelteDateien.Count == 1)
					{
						string text = (string)gesammelteDateien[0];
						executeDatei = Path.GetFileName(text);
						string pfad = Path.GetDirectoryName(text);
						// The separator is appended so the path matches the trailing-separator
						// form used elsewhere in this class.
						executePfad = pfad + Path.DirectorySeparatorChar;
					}
					else
					{
						ObjektListBoxForm form = new ObjektListBoxForm(gesammelteDateien);
						form.ShowDialog(GEObüroMain.gbform);
						// A cancelled dialog leaves executeDatei empty, so the base Execute is
						// skipped.
						if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
						{
							string text = form.SelectedItem.ToString();
							executeDatei = Path.GetFileName(text);
							string pfad = Path.GetDirectoryName(text);
							executePfad = pfad + Path.DirectorySeparatorChar;
						}
					}
				}

				if (!string.IsNullOrEmpty(executeDatei))
					base.Execute(executeDatei, executePfad,executeProgrammName);
			}
		}

		/// <summary>
		/// pfad must end with a separator, because names are appended directly. For each file type,
		/// the method either adds the exact default file, or collects every file matching
		/// programm.Dateityp in this folder and recurses into subfolders, stopping at the first
		/// subfolder with an exact match. It returns whether an exact match was found.
		/// </summary>
		private bool SearchFiles(string pfad, string defaultDateiName, ArrayList gesammelteDateien, ProgressFormEx form)
		{
			bool found = false;
			foreach (string dateityp in programm.Dateitypen)
			{
				string datei = pfad + defaultDateiName + "." + dateityp;
				if (File.Exists(datei))
				{
					gesammelteDateien.Add(datei);
					found = true;
				}
				else
				{
					string[] files = Directory.GetFiles(pfad, "*." + programm.Dateityp);
					foreach (string f in files)
						if (!gesammelteDateien.Contains(f))
							gesammelteDateien.Add(f);

					string[] verzeichnisse = Directory.GetDirectories(pfad);

					foreach (string verzeichnis in verzeichnisse)
					{
						if (form.Abort)
							break;

						form.PerformStep();
						form.StatusText = verzeichnis;
						// Pumping messages keeps the progress form responsive, so its Abort flag
						// can be set during the scan.
						System.Windows.Forms.Application.DoEvents(); //MessageQueue leeren
						if (SearchFiles(verzeichnis + @"\", defaultDateiName, gesammelteDateien, form))
						{
							found = true;
							break;
						}
					}
				}
			}

			return found;
		}
	}
}
