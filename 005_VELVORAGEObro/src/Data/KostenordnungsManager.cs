/*
 * Starts an external billing executable (the Kostenordnung) for an order, tracks its process and
 * window handle, and lists the licensed and recent enough executables in the application folder.
 * Open passes the main form's handle on the command line. The custom messages the main form
 * forwards to WndProc record the child's window handle, start an invoice, or open an order's
 * Nebenkosten tab. While that tab is open, saves and the form closing send the child a refresh
 * message. When the process exits, its settings file in the temp folder is stored in the user's
 * settings and deleted.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	
	
	public class KostenordnungsManager
	{
		// The window calls the Kostenordnung window needs beyond Core.Forms' APIsUser32
		// (SendMessage): WM_CLOSE, ShowWindow with SW_SHOWNORMAL, BringWindowToTop.
		private const int WM_CLOSE = 0x0010;
		private const int SW_SHOWNORMAL = 1;

		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		private static extern bool BringWindowToTop(IntPtr hWnd);

		/// <summary>
		/// Maps the two-letter module codes to display names and is filled once by the constructor;
		/// a repeated key would make Hashtable.Add throw there.
		/// </summary>
		public System.Collections.Hashtable KONamen;

		private Process _kostenordnung;
		/// <summary>
		/// Set only in WndProc from the WParam of MSG_KO_ACTIVATE; Close, ChangeFirma,
		/// showKostenordnung and AktualisiereKostenordnung all reach the child through it.
		/// </summary>
		private IntPtr _kostenordnungHWnd;

		private readonly UdlFile udlFile = new UdlFile();

		private string[] availableKOs;

		// Kostenordnung Messages
		private const int MSG_SET_AUFTRAG = 1616;
		/// <summary>
		/// These values are compared with m.Msg exactly in WndProc, so they must match what the
		/// child posts and expects.
		/// </summary>
		private const int MSG_KO_ACTIVATE = 1585;
		private const int MSG_KO_FINISHED = 1584;
		private const int MSG_ANSICHT_AKTUALISIEREN = 1589;

		// Kostenordnung Menuitems
		private const int ID_AUFTRAG_N_AENDERN = 0x8174;//33140;

		public KostenordnungsManager()
		{
			KONamen = new Hashtable();
			FillKoHashtable();
		}

		private void FillKoHashtable()
		{
			KONamen.Add("LV", "Leistungsverzeichnis");
			KONamen.Add("HO", "HOAI");
			KONamen.Add("BW", "Baden-Württemberg");
			KONamen.Add("BY", "Bayern");
			KONamen.Add("BE", "Berlin");
			KONamen.Add("BR", "Brandenburg");
			KONamen.Add("HB", "Bremen");
			KONamen.Add("HH", "Hamburg");
			KONamen.Add("HE", "Hessen");
			KONamen.Add("MV", "Mecklenburg-Vorpommern");
			KONamen.Add("NS", "Niedersachsen");
			KONamen.Add("NW", "Nordrhein-Westfalen");
			KONamen.Add("RP", "Rheinland-Pfalz");
			KONamen.Add("SA", "Saarland");
			KONamen.Add("SH", "Schleswig-Holstein");
			KONamen.Add("SN", "Sachsen");
			KONamen.Add("ST", "Sachsen-Anhalt");
			KONamen.Add("TH", "Thüringen");
			KONamen.Add("GH", "Gutachterausschuss Heilbronn");
			KONamen.Add("GM", "Gutachterausschuss Vermessungs- und Katasterbehörde Ludwigslust");
			KONamen.Add("AG", "AG 62 Baden-Württemberg");
			KONamen.Add("RG", "Garmeza");
		}

		/// <summary>
		/// True only after StartKo has stored a process that has not yet exited;
		/// _kostenordnung_Exited also sets the field back to null.
		/// </summary>
		public bool IsKostenordnungOpen
		{
			get { return _kostenordnung != null && !_kostenordnung.HasExited; }
		}

        /// <summary>
        /// Sends WM_CLOSE to the child's window; the process field is cleared later by the Exited
        /// handler, not here.
        /// </summary>
        public void Close()
        {
            if (IsKostenordnungOpen)
            {
				APIsUser32.SendMessage(_kostenordnungHWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

		public void ChangeFirma()
		{
			if (IsKostenordnungOpen)
			{
				APIsUser32.SendMessage(_kostenordnungHWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		private void showKostenordnung()
		{
			if (IsKostenordnungOpen)
			{
				ShowWindow(_kostenordnungHWnd, SW_SHOWNORMAL);
				BringWindowToTop(_kostenordnungHWnd);
			}
		}

		/// <summary>
		/// Runs when the child process ends, which needs the EnableRaisingEvents set in StartKo.
		/// The settings file is '&lt;user&gt;.ini' in the temp folder with spaces in the user name
		/// turned into underscores, so user 'a b' gives 'a_b.ini', falling back to '.ini'.
		/// </summary>
		private void _kostenordnung_Exited(object sender, EventArgs e)
		{
			string user = GEObüroMain.UserName.Replace(' ', '_');
			string file = string.Format(GEObüroMain.TempVerzeichnis + "\\{0}.ini", user);
			if (!File.Exists(file))
			{
				file = GEObüroMain.TempVerzeichnis + "\\.ini";
			}
			//**** Einstellungen der Kostenordnung wieder zurückschreiben ****
			if (File.Exists(file))
			{
				FileStream reader = File.Open(file, FileMode.Open);
				byte[] info = new byte[reader.Length];
				reader.Read(info, 0, (int)reader.Length);
				reader.Close();

				// The settings key is the executable's file name without its folder, so each
				// billing module keeps its own stored settings.
				string key = _kostenordnung.StartInfo.FileName.Substring(_kostenordnung.StartInfo.FileName.LastIndexOf("\\") + 1);

				GEObüro.Data.Models.BenutzerEinstellungen aktuelleBenutzerEinstellungen = new VELVORA.GEObüro.Data.Models.BenutzerEinstellungen(GEObüro.Data.OleDb.GBDB.Instance, GBForm.UserID);

				Forms.Settings.BaseSettingsStore store = new Forms.Settings.BinarySettingsStore(key, aktuelleBenutzerEinstellungen);
				store.Save(info);

				// Errors while deleting are swallowed, so the field below is still cleared.
				try { File.Delete(file); }
				catch { }
			}
			_kostenordnung = null;
		}

		public string[] AvailableKOs
		{
			get
			{
				// Computed on first access and cached for the life of this manager, so licences or
				// executables that change later are not picked up.
				if (availableKOs == null)
				{
					availableKOs = GetAvailableKOs();
				}

				return availableKOs;
			}
		}

		/// <summary>
		/// Returns full paths of licensed executables sorted by KoComparer, or an empty array when
		/// no module is licensed or no file qualifies.
		/// </summary>
		private string[] GetAvailableKOs()
		{
			// prüfe alle vorhandenen KO's auf Vorhandensein
			string[] dirs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "w*.exe");
			ArrayList aryLstFile = new ArrayList();
			string t = "";

			// Each licensed module appends its lower-case code and '|', building a regex
			// alternation such as 'bw|ho|'.
			if (GEObüroMain.LizenzManager.Module.BSBE) t += "be|";
			if (GEObüroMain.LizenzManager.Module.BSBR) t += "br|";
			if (GEObüroMain.LizenzManager.Module.BSBW) t += "bw|";
			if (GEObüroMain.LizenzManager.Module.BSHB) t += "hb|";
			if (GEObüroMain.LizenzManager.Module.BSHE) t += "he|";
			if (GEObüroMain.LizenzManager.Module.BSMV) t += "mv|";
			if (GEObüroMain.LizenzManager.Module.BSNS) t += "ns|";
			if (GEObüroMain.LizenzManager.Module.BSNW) t += "nw|";
			if (GEObüroMain.LizenzManager.Module.BSRP) t += "rp|";
			if (GEObüroMain.LizenzManager.Module.BSSA) t += "sa|";
			if (GEObüroMain.LizenzManager.Module.BSSH) t += "sh|";
			if (GEObüroMain.LizenzManager.Module.BSSN) t += "sn|";
			if (GEObüroMain.LizenzManager.Module.BSST) t += "st|";
			if (GEObüroMain.LizenzManager.Module.BSTH) t += "th|";
			// BSLV and BSHO both add 'ho'; a repeated alternative still matches each file only
			// once per loop pass.
			if (GEObüroMain.LizenzManager.Module.BSLV) t += "ho|"; //LV-Struktur läuft über HOAI
			if (GEObüroMain.LizenzManager.Module.BSHO) t += "ho|";
			if (GEObüroMain.LizenzManager.Module.BSGH) t += "gh|";
			if (GEObüroMain.LizenzManager.Module.BSAG) t += "ag|";
			if (GEObüroMain.LizenzManager.Module.BSGM) t += "gm|";

			if (t.Length > 0)
			{
				// Removes the trailing '|' so the alternation has no empty branch, which would let
				// a name with no code match.
				t = t.Substring(0, t.Length - 1);
				bool versionAlert = false;
				bool versionAlertUnterdrucken = false;
				// The pattern is a backslash, 'w', a licensed code and four digits, then '.exe' at
				// the end of the lower-cased path; with bw licensed, ...\wbw1903.exe matches but
				// ...\wbw19.exe does not.
				Regex regEx = new Regex("\\\\w(" + t + ")\\d{4}\\.exe$");
				foreach (string file in dirs)
				{
					if (regEx.IsMatch(file.ToLower()))
					{
						FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file);
						// Executables with a file major version of 3 or higher are listed; older
						// ones are skipped.
						if (versionAlertUnterdrucken || fileVersionInfo.FileMajorPart >= 3 && fileVersionInfo.FileMinorPart >= 0)
						{
							aryLstFile.Add(file);
						}
						else if (!versionAlert)
						{
							// Only the first outdated file shows this message, with its path as
							// caption; versionAlert stops the rest.
							MessageBox.Show(ML.ml.ml_string(5025, "Rechnungslegung nicht möglich. Bitte aktualisieren Sie Ihr Abrechnungsmodul."), file, MessageBoxButtons.OK, MessageBoxIcon.Error);
							versionAlert = true;
						}
					}
				}
			}

			if (aryLstFile.Count > 0)
			{
				aryLstFile.Sort(new KoComparer());
				return (string[])aryLstFile.ToArray(typeof(string));
			}
			else
			{
				return new string[0];
			}
		}

        /// <summary>
        /// Returns true for MSG_KO_ACTIVATE and MSG_KO_FINISHED, and false for MSG_SET_AUFTRAG and
        /// any other message.
        /// </summary>
        public bool WndProc(ref Message m)
        {
			bool handled = false;
			int Msg = m.Msg;
			if (Msg != MSG_KO_ACTIVATE)
			{
				if (Msg == MSG_KO_FINISHED)
				{
					// Only WParam 1 restores the main form and runs Rechnung.StartV2; if that
					// succeeds and the child still runs, its window is brought back to the front.
					if (m.WParam == (IntPtr)1)
					{
						if (GEObüroMain.gbform.WindowState == FormWindowState.Minimized)
						{
							GEObüroMain.gbform.WindowState = FormWindowState.Normal;
						}

						VELVORA.GEObüro.Data.RTF.Symbols.Rechnung rechnung = new VELVORA.GEObüro.Data.RTF.Symbols.Rechnung(null);
						if (rechnung.StartV2())
						{
							if (_kostenordnung != null && !_kostenordnung.HasExited)
							{
								this.showKostenordnung();
							}
						}
					}
					handled = true;
				}
				else if (Msg == MSG_SET_AUFTRAG)
				{
					if (GEObüroMain.gbform.WindowState == FormWindowState.Minimized)
					{
						GEObüroMain.gbform.WindowState = FormWindowState.Normal;
					}
					// Only WParam equal to ID_AUFTRAG_N_AENDERN opens the order, with the order ID
					// taken from LParam.
					if (m.WParam.ToInt32() == ID_AUFTRAG_N_AENDERN)
					{
						int auftragsID = m.LParam.ToInt32();
						OpenAuftragNebenkosten(auftragsID, null);
					}
				}
			}
			else
			{
				_kostenordnungHWnd = m.WParam;
				handled = true;
			}
            return handled;
        }

		/// <summary>
		/// Direkter Aufruf der ggf. gestarteten Kostenordnung
		/// </summary>
		/// <param name="username">Sitzungsname des Anwenders</param>
		/// <param name="auftrag">Auftragsnummer</param>
		/// <param name="ext">Absoluter Pfad der Kostenordnung</param>
		public void Open(string username, string auftrag, string ext)
		{
			ProcessStartInfo si = new ProcessStartInfo();

			string udlTmp = udlFile.GetPath();
			StartKo(username, auftrag, ext, si, udlTmp);
		}

		/// <summary>
		/// Umsetzung der KO Start-Parameter
		/// </summary>
		private void StartKo(string username, string auftrag, string ext, ProcessStartInfo si, string udlFile)
		{
			// Four quoted arguments: form handle and user name joined by ';', the order prefixed
			// with 'a', the UDL path, and the temp folder without its last character; handle 12,
			// user 'u', order 7, UDL 'c.udl' and temp 'T\' give "12;u" "a7" "c.udl" "T".
			si.Arguments = string.Format("\"{0};{1}\" \"a{2}\" \"{3}\" \"{4}\"", GEObüroMain.gbform.Handle, username, auftrag, udlFile, GEObüroMain.TempVerzeichnis.Substring(0, GEObüroMain.TempVerzeichnis.Length - 1));
			si.CreateNoWindow = true;

			si.FileName = ext;
			si.UseShellExecute = false;
			si.WindowStyle = ProcessWindowStyle.Normal;
			_kostenordnung = Process.Start(si);
			// Without EnableRaisingEvents, Exited would never fire and the settings file would not
			// be written back.
			_kostenordnung.EnableRaisingEvents = true;

			_kostenordnung.Exited += new EventHandler(_kostenordnung_Exited);
		}

		/// <summary>
		/// Handles both the static GBControl.Saved event and an order form's Closed event; a save
		/// by a GBAuftrag or the form closing tells a running child to refresh and brings it
		/// forward.
		/// </summary>
		private void AktualisiereKostenordnung(object sender, EventArgs e)
		{
			// A Form sender means the order form closed, so the Saved subscription is removed
			// after the refresh.
			bool removeHandler = (sender is Form);
			if (sender is GEObüro.Windows.Forms.Controls.GBAuftrag || removeHandler)
			{
				if (_kostenordnung != null && !_kostenordnung.HasExited)
				{
					APIsUser32.SendMessage(_kostenordnungHWnd, KostenordnungsManager.MSG_ANSICHT_AKTUALISIEREN, IntPtr.Zero, IntPtr.Zero);
					APIsUser32.SetForegroundWindow(_kostenordnungHWnd);
				}
				else
				{
					// With the child gone, the subscription is dropped too; saves from other
					// control types leave it in place.
					removeHandler = true;
				}
			}
			if (removeHandler)
			{
				GEObüro.Windows.Forms.Controls.GBControl.Saved -= new EventHandler(this.AktualisiereKostenordnung);
			}
		}

		private void OpenAuftragNebenkosten(int auftragsId, object newDate)
		{
			FormDetail auftragForm = OpenAuftrag(auftragsId, "Nebenkosten", newDate);
			if (auftragForm == null)
				return;

			// Removing before adding keeps a single subscription even when the same order is
			// opened repeatedly; removing an absent delegate does nothing.
			GEObüro.Windows.Forms.Controls.GBControl.Saved -= new EventHandler(AktualisiereKostenordnung);
			GEObüro.Windows.Forms.Controls.GBControl.Saved += new EventHandler(AktualisiereKostenordnung);
			auftragForm.Closed -= new EventHandler(AktualisiereKostenordnung);
			auftragForm.Closed += new EventHandler(AktualisiereKostenordnung);
		}

		public FormDetail OpenAuftrag(int auftragsId, string tabPageName, object newDate)
		{
			FormDetail auftragForm = GEObüroMain.gbform.ShowMdiForm("Auftrag", auftragsId);
			if (auftragForm != null && auftragForm.Controls.Count > 0)
			{
				var auftrag = (GEObüro.Windows.Forms.Controls.GBAuftrag)auftragForm.ObjektControl;
				// A form not yet shown gets its tab selected from the Shown event instead.
				if (auftragForm.IsShown)
					auftrag.SetSelectedTab(tabPageName, newDate);
				else
					auftragForm.Shown += (sender, e) => { auftrag.SetSelectedTab(tabPageName, newDate); };
			}
			return auftragForm;
		}

		/// <summary>
		/// Orders paths by the two letters after the file name's leading 'w', then by a date read
		/// from the next four characters, latest first.
		/// </summary>
		private class KoComparer : IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				string firstFile = x as string;
				string secondFile = y as string;
				string[] firstFilePart = firstFile.Split("\\".ToCharArray());
				string[] secondFilePart = secondFile.Split("\\".ToCharArray());

				if (string.Compare(firstFilePart[firstFilePart.Length - 1].Substring(1, 2), secondFilePart[secondFilePart.Length - 1].Substring(1, 2)) < 0)
				{
					return -1;
				}
				else if (string.Compare(firstFilePart[firstFilePart.Length - 1].Substring(1, 2), secondFilePart[secondFilePart.Length - 1].Substring(1, 2)) > 0)
				{
					return 1;
				}
				else
				{
					// Builds '01.' plus characters 3–4, '.' plus characters 5–6, so wbw0319.exe
					// gives '01.03.19', parsed with the current culture; the result is negated so
					// later dates sort first, and a string the culture cannot parse makes
					// Convert.ToDateTime throw.
					DateTime first = System.Convert.ToDateTime("01." + firstFilePart[firstFilePart.Length - 1].Substring(3, 2) + "." + firstFilePart[firstFilePart.Length - 1].Substring(5, 2));
					DateTime second = System.Convert.ToDateTime("01." + secondFilePart[secondFilePart.Length - 1].Substring(3, 2) + "." + secondFilePart[secondFilePart.Length - 1].Substring(5, 2));
					return -first.CompareTo(second);
				}
			}
		}
	}
}
