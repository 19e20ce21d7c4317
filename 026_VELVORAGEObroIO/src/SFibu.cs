/*
 * Builds a bookkeeping transfer file of invoice postings from a data table, and gives derived
 * exporters shared helpers for fixed-width fields, control lists and booking-mark checks. Export
 * gets the rows and opens one output file. It then walks the rows grouped by invoice number and
 * calls the overridable hooks ExportAdresse, BuchePosten and FlushRechnung, which write records
 * through the shared streamWriter. OpenBuchFile, the write helpers and CloseBuchFile share that
 * writer and the buchFiles list, so a file must be open before anything is written. On a final
 * export the files are sent by an ftp script on success and deleted on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.Net;

namespace VELVORA.GEObüro.IO {
	public abstract class SFibu : ISFibu, IDisposable {
		/// <summary>
		/// Pairs a salutation text with a numeric key; the constructor and the setter both trim the
		/// text, so a null text throws there.
		/// </summary>
		[TypeConverter(typeof(ExtendedPropertyConverter))]
		public class Anrede : IAnrede {
			private string anrede = string.Empty;

			public Anrede() { }
			public Anrede(int nummer, string anrede) {
				Schluessel=nummer;
				this.anrede=anrede.Trim();
			}

			[LocalizedDisplayName("Anrede", 417)]
			public string AnredeText {
				get => anrede;
				set => anrede=value.Trim();
			}

			[LocalizedDisplayName("Schlüssel", 418)]
			[LocalizedDescription("Zuordnung der Anrede zu den Anredeschlüsseln", 419)]
			public int Schluessel { get; set;}

			/// <summary>
			/// An empty text shows the placeholder "Anrede"; otherwise the result looks like "Herr:
			/// 1".
			/// </summary>
			public override string ToString() {
				return anrede.Length==0 ? "Anrede" : String.Format("{0}: {1}", anrede, Schluessel);
			}
		}
		protected readonly IAdressDataManager adressDataManager;
		/// <summary>
		/// Passed to the StreamWriter in OpenBuchFile: false overwrites an existing file, true
		/// appends to it.
		/// </summary>
		protected bool append;
		protected readonly	ISFibuData fibuData;
		protected readonly ISFibuParameter parameter;
		protected DateTime stichtag;
		protected System.IO.StreamWriter streamWriter;
		protected bool endgültig;
		protected string fibupfad;

		/// <summary>
		/// Weights indexed by character position in format; only positions marked 'x' use them in
		/// the modulo-11 sum.
		/// </summary>
		protected int[] fakTab = new int[] { 6, 0, 5, 4, 3, 2, 0, 7, 6, 5, 4, 3, 2, 0, 0 };
		protected Encoding encoding = Encoding.Default;
		/// <summary>
		/// Template for booking marks: 'x' needs a digit, 'p' marks the check digit, and any other
		/// character must appear literally.
		/// </summary>
		protected string format = "x.xxxx.xxxxxx.p";
		/// <summary>
		/// Full paths of every file this instance opened, read after Export to upload or delete
		/// them.
		/// </summary>
		protected ArrayList buchFiles = new ArrayList();
		/// <summary>
		/// When true, the write helpers output values as they are, without padding or truncation.
		/// </summary>
		protected bool writeDirect;

		public SFibu(ISFibuParameter parameter, ISFibuData fibuData, IAdressDataManager adressDataManager) {
			this.fibuData = fibuData;
			this.adressDataManager = adressDataManager;
			this.parameter = parameter;
		}

		#region dtor, Dispose
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing && streamWriter != null) {
				streamWriter.Dispose();
				streamWriter = null;
			}
		}

		~SFibu() {
			Dispose(false);
		} 
		#endregion

		public void Export(DateTime datum, bool endgültig) {
			// Die Belege am Exporttag vom 00.00 Uhr bis 23.59 Uhr sollen in die neue Schnittstelle
			// => Wird der genaue Zeitstempel der Belege verglichen, werden die Belege am Exporttag nach 00.00 Uhr nicht mitgexportiert.
			// => Korrekt wäre (Exporttag + 1 Tag) 00.00 Uhr als Stichtag
			this.stichtag = datum.AddDays(1); 
			this.endgültig = endgültig;
			int firmaId = parameter.FirmaId;
			DataTable table = fibuData.CreateTable(firmaId, stichtag);
			bool ok = false;

			try {
				// The file name carries the current time to the minute, so two exports in the same
				// minute get the same name.
				OpenBuchFile("RE" + DateTime.Now.ToString("yyyyMMddHHmm")+ ".SFI");
				PrepareTable(table);

				DataRow lastRow= null;
				DataRow row;
				foreach (DataRow tmp in table.Rows) {
					try {
						row=tmp;
						// The address is written at the first row of each invoice number.
						if (lastRow == null || !lastRow["nummer"].Equals(row["nummer"])) {
							ExportAdresse(row);
						}
						// When the number changes, the new invoice's address is written before the
						// previous invoice is flushed. Rows numbered 5, 5, 7 give Adresse(5),
						// Posten(5), Posten(5), Adresse(7), Flush(5), Posten(7) and, after the
						// loop, Flush(7).
						if (lastRow!=null && !lastRow["nummer"].Equals(row["nummer"])) {
							FlushRechnung(lastRow);
						}
						BuchePosten(lastRow=row);
					} catch (Exception e) {
						// The row number in the message is 1-based.
						int zeile = table.Rows.IndexOf(tmp) + 1;
						throw new ApplicationException(string.Format("Fehler in Zeile {0}.", zeile), e);
					}
				}
				if (lastRow != null) {
					FlushRechnung(lastRow);
				}

				ok = true;
			} finally {
				// The writer is closed first so the file is complete before it is uploaded or
				// deleted; nothing is uploaded or deleted for a trial export.
				CloseBuchFile(ok);
				if (endgültig) {
					if (ok) {
						FTPSendfiles(buchFiles);
					} else {
						foreach(string s in buchFiles) {
							File.Delete(s);
						}
					}
				}
			}
		}

		protected virtual void PrepareTable(DataTable table) {
		}

		/// <summary>
		/// Any value other than the two handled falls back to Encoding.Default.
		/// </summary>
		protected Encoding GetEncoding(FileEncoding fileEncoding) {
			Encoding encoding = Encoding.Default;
			switch (fileEncoding) {
				case FileEncoding.UTF8_Ohne_BOM:
					encoding = new UTF8Encoding(false);
					break;
				case FileEncoding.CP437:
					encoding = Encoding.GetEncoding(437);
					break;
			}
			return encoding;
		}
		protected RechnungsStorno CreateRechnungsStorno(DataRow row) {
			// The cast needs "nummer" to hold a long; a null or non-long StornoNummer becomes
			// null.
			return new RechnungsStorno((long)row["nummer"], row["StornoNummer"] as long?);
		}

		protected long GetRechnungsNummer(DataRow row) {
			RechnungsStorno rechnungsStorno = CreateRechnungsStorno(row);
			return GetRechnungsNummer(rechnungsStorno);
		}

		/// <summary>
		/// A cancelled entry is reported under the negated number of the invoice it cancels, so
		/// cancelling 1234 gives -1234.
		/// </summary>
		protected virtual long GetRechnungsNummer(RechnungsStorno storno) {
			return storno.IsStorniert
					 ? -storno.StornierteRechnungsNr.Value
					 : storno.RechnungsNummer;
		}

		private bool FTPSendfiles(ArrayList files) {
			IFtpDaten ftpDaten = parameter.FtpDatenDef;
			// The script is built only when the FTP settings render to a non-empty string;
			// otherwise nothing is sent.
			if (ftpDaten.ToString().Length > 0) {
				string cmdFile = System.IO.Path.Combine(parameter.TempVerzeichnis, "ftp.in");

				using (StreamWriter sw = new StreamWriter(cmdFile, false, Encoding.Default)) {
					sw.WriteLine("open " + ftpDaten.Zielserver);
					sw.WriteLine(string.Format("user {0} {1}", ftpDaten.Benutzername, ftpDaten.Passwort));
					if (!string.IsNullOrEmpty(ftpDaten.Zielverzeichnis)) {
						sw.WriteLine(string.Format("cd \"{0}\"", ftpDaten.Zielverzeichnis));
					}
					foreach (string fname in files) {
						sw.WriteLine(string.Format("send \"{0}\"", fname));
					}
				}
				// -n suppresses automatic login, so the "user" line in the script logs in. -s runs
				// the script. The process is not awaited, and the method always returns true; the
				// script is removed when ftp ends.
				Process ftpProcess = System.Diagnostics.Process.Start("ftp", string.Format("-n \"-s:{0}\"", cmdFile));
				if (ftpProcess != null) {
					ftpProcess.Exited += (sender, e) => File.Delete(cmdFile);
					ftpProcess.EnableRaisingEvents = true;
				}
			}
			return true;
		}

		protected virtual void writeLineFeed() {
			write(System.Environment.NewLine);
		}

		protected virtual void write(string text) {
			streamWriter?.Write(text);
		}

		protected void write(string format, params object[] args) {
			write(String.Format(format, args));
		}

		/// <summary>
		/// A null value writes nothing. A positive stellen right-aligns the value and a negative
		/// one left-aligns it.
		/// </summary>
		protected void write(int stellen, object arg1) {
			if (arg1 == null) {
				return;
			}
			string s = arg1.ToString();
			if (writeDirect) {
				write(s);
				return;
			}
			WriteVerkürztUndAufgefülltMitSpaces(stellen, s);
		}

		/// <summary>
		/// stellen 5 with "12" writes "   12" and -5 writes "12   ". Too-long text keeps its last
		/// characters when stellen is positive ("12345" at 3 gives "345") and its first ones when
		/// negative (gives "123"). A stellen of 0 writes an empty string.
		/// </summary>
		private string WriteVerkürztUndAufgefülltMitSpaces(int stellen, string s) {
			int abs = Math.Abs(stellen);
			if (s.Length > abs) {
				s = stellen < 0 ? s.Substring(0, abs) : s.Substring(s.Length - abs);
			}
			if (stellen > 0) {
				printSpaces(abs - s.Length);
			}
			write(s);
			if (stellen < 0) {
				printSpaces(abs - s.Length);
			}
			return s;
		}

		/// <summary>
		/// Zero-fills to the field width, so range 5 with 42 writes "00042".
		/// </summary>
		protected void write0(int range, object arg1) {
			if (arg1 == null) {
				return;
			}
			string s = arg1.ToString();
			if (!writeDirect) {
				s = GetLeadingCharString('0', range, s);
			}
			write(s);
		}

		/// <summary>
		/// Prepends a character to the given string.
		/// </summary>
		/// <param name="leadingChar">The char to prepend.</param>
		/// <param name="range">The length of the string to return.</param>
		/// <param name="text">The string to prepend the character to.</param>
		/// <returns>The new string.</returns>
		protected string GetLeadingCharString(Char leadingChar, int range, string text) {
			// Truncation keeps the leading characters whatever the sign of range, so range 3 with
			// "12345" gives "123".
			StringBuilder sb = new StringBuilder();
			int abs = Math.Abs(range);

			if (text.Length > abs && !writeDirect) {
				text = text.Substring(0, abs);
			}
			if (range > 0 && !writeDirect) {
				sb.Append(new string(leadingChar, abs - text.Length));
			}
			sb.Append(text);
			if (range < 0 && !writeDirect) {
				sb.Append(new string(leadingChar, abs - text.Length));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Appends a character to the given string.
		/// </summary>
		/// <param name="followingChar">The char to append.</param>
		/// <param name="range">The length of the string to return.</param>
		/// <param name="text">The string to append the character to.</param>
		/// <returns>The new string.</returns>
		protected string GetFollowingCharString(char followingChar, int range, string text) {
			// Range 6 with '*' and "ab" gives "ab****"; text of exactly range characters gets
			// nothing appended.
			StringBuilder sb = new StringBuilder();

			if (text.Length > range && !writeDirect) {
				text = text.Substring(0, range);
			}
			sb.Append(text);
			if (range > 0) {
				sb.Append(new string(followingChar, range - text.Length));
			}
			return sb.ToString();
		}

		protected string subString(string text, int startindex) {
			return subString(text, startindex, text.Length - startindex);
		}

		protected string subString(string text, int startindex, int length) {
			return subString(text, startindex, length, false);
		}

		/// <summary>
		/// A start index at or past the end yields "". With fillWithNull, the result is left-padded
		/// with zeros to length, so ("abc", 1, 4, true) gives "00bc".
		/// </summary>
		protected string subString(string text, int startindex, int length, bool fillWithNull) {
			string erg = "";
			if (startindex < text.Length) {
				int tl = text.Length - startindex;
				erg = text.Substring(startindex, tl < length ? tl : length);
			}
			if (fillWithNull && erg.Length<length) {
				int fill= length-erg.Length;
				erg = ("".PadLeft(fill, '0')) + erg;
			}
			return erg;
		}

		protected virtual string GetKontrollListeBuchungszeichenPräfix() {
			return "";
		}

		protected void WriteCsvProtokoll(string schnittstellenBez, List<DataRow> liste) {
			// fibupfad is set by GetFibuPfad, so this must run after a file has been opened.
			string csvDateiname = System.IO.Path.Combine(fibupfad, "Kontroll-Liste " + schnittstellenBez + DateTime.Now.ToString("yyyyMMddHHmm") + ".csv");
			string txt = GetCsvProtokoll(liste);
			WriteStringToFile(txt, csvDateiname);
		}

		private string GetCsvProtokoll(List<DataRow> liste) {
			string result = String.Empty;

			string csvPräfix = GetKontrollListeBuchungszeichenPräfix();
			foreach (DataRow row in liste) {
				string name = GetNameFrom(row);
				decimal mwst = GetMwstFrom(row);
				decimal brutto = GetBruttoFrom(row);
				string buchungszeichen = csvPräfix + row["Buchungszeichen"];
				long rechnungsNummer = GetRechnungsNummer(row);
				string csvZeile = string.Format("{0};{1};{2};{3};{4};{5}", ((DateTime)row["Datum"]).ToShortDateString(), rechnungsNummer, buchungszeichen, name, mwst.ToString("f"), brutto.ToString("f"));
				// Lines are joined by newlines with no trailing newline. Dates and amounts use the
				// current culture's formats.
				result = String.IsNullOrEmpty(result) ? csvZeile : result + Environment.NewLine + csvZeile;
			}
			return result;
		}

		protected decimal GetMwstFrom(DataRow row) {
			// A missing VAT amount counts as zero, and the sign is flipped for cancelled entries;
			// GetBruttoFrom does the same for the gross amount.
			decimal mwstWert = !row.IsNull("Ust") ? (decimal)row["Ust"] : decimal.Zero;
			if (CreateRechnungsStorno(row).IsStorniert) {
				mwstWert = -mwstWert;
			}
			return mwstWert;
		}
		protected decimal GetBruttoFrom(DataRow row) {
			decimal bruttoWert = !row.IsNull("Betrag") ? (decimal)row["Betrag"] : decimal.Zero;
			if (CreateRechnungsStorno(row).IsStorniert) {
				bruttoWert = -bruttoWert;
			}
			return bruttoWert;
		}

		protected string GetNameFrom(DataRow row) {
			if (!adressDataManager.IsFirmaRow(row)) {
				return adressDataManager.FormatName(row["Vorname"].ToString(),  row["Nachname"].ToString(), false);
			}
			// Companies are listed under the first line of their name. The split is on each
			// newline character, so text before the first CR or LF is used.
			return row["Firma"].ToString().Split(Environment.NewLine.ToCharArray())[0];
		}

		protected void WriteStringToFile(string text, string filePath) {
			using (var streamWriter = new StreamWriter(filePath, false, Encoding.Default)) {
				streamWriter.Write(text);
			}
		}

		protected virtual string GetTxtProtokoll(string schnittstellenBez, List<DataRow> liste) {
			string csvPrefix = GetKontrollListeBuchungszeichenPräfix();
			// The totals add up the signed values, so cancellations reduce the sums.
			decimal summeBrutto = 0m, summeMwst = 0m;
			string result = "Kontroll-Liste " + schnittstellenBez + " vom " + DateTime.Now + Environment.NewLine + Environment.NewLine +
				"Rechnungsdatum Rechnungsnummer Buchungszeichen      Name                                           Mwst.        Brutto" + Environment.NewLine +
				"----------------------------------------------------------------------------------------------------------------------";
			foreach (DataRow row in liste) {
				string name = GetNameFrom(row);
				decimal mwstWert = GetMwstFrom(row);
				decimal bruttoWert = GetBruttoFrom(row);
				string buchungszeichen = csvPrefix + row["Buchungszeichen"];
				summeMwst += mwstWert;
				summeBrutto += bruttoWert;
				long rechnungsNummer = GetRechnungsNummer(row);
				string rowInfo = string.Format(Environment.NewLine + "{0}" + "     " + "{1,-16}" + "{2,-20} {3,-40}{4,12}{5,14}", ((DateTime)row["Datum"]).ToShortDateString(), rechnungsNummer, buchungszeichen, name, mwstWert.ToString("f"), bruttoWert.ToString("f"));
				result = result + rowInfo;
			}
			result = result + Environment.NewLine +
				"----------------------------------------------------------------------------------------------------------------------" + Environment.NewLine +
				string.Format("Summe:                                                                                      {0,12}{1,14}", summeMwst.ToString("f"), summeBrutto.ToString("f")) + Environment.NewLine +
				"\n\n\n" + Environment.NewLine +
				"________________________________" + "\t\t\t" + "______________________" + Environment.NewLine +
				"sachlich und rechnerisch richtig" + "\t\t\t" + "zur Annahme angeordnet";
			return result;
		}

		protected List<DataRow> Distinct(List<DataRow> liste) {
			// Groups by the row object itself, so only repeated references to the same DataRow
			// collapse; the first occurrences keep their order.
			return liste.GroupBy(r => r)
				.Select(grp => grp.First())
				.ToList();
		}

		protected void Protokoll(string schnittstellenBez, List<DataRow> liste) {
			// Gets a print-job number, writes the report as that number plus ".txt" in the print
			// folder, then registers the file under the same number.
			int zeile = parameter.GetDruckAuftrag("Kontroll-Liste " + schnittstellenBez, "txt");
			string fname = System.IO.Path.Combine(parameter.DruckPfad, zeile + ".txt");
			string st = GetTxtProtokoll(schnittstellenBez, liste); 
			WriteStringToFile(st, fname);
			parameter.AddDruckAuftrag(zeile, fname);
		}

		/// <summary>
		/// Optional hooks with empty bodies; only BuchePosten has to be implemented by a derived
		/// exporter.
		/// </summary>
		protected virtual void ExportAdresse(DataRow fibuRow) { }
		protected virtual void FlushRechnung(DataRow fibuRow) { }

		protected abstract void BuchePosten(DataRow fibuRow);

		/// <summary>
		/// The last character of s must equal the computed check character; otherwise an
		/// ApplicationException is thrown.
		/// </summary>
		protected void checkModulo11Buchzeichen(string s) {
			char c = makeModulo11Prüfz(s);
			if (s[s.Length - 1] != c) {
				throw new ApplicationException("Prüfziffer falsch");
			}
		}

		/// <summary>
		/// Requires s to match format in length and layout, and adds up each digit times its weight
		/// until the 'p' position. For example, a sum of 25 leaves remainder 3, so 11 - 3 = 8 and
		/// the result is '8'. Remainders 0 and 1 give 11 and 10, which are above 9, so '0' is
		/// returned.
		/// </summary>
		protected char makeModulo11Prüfz(string s) {
			char c;
			int pos, summe;
			if (s.Length != format.Length) {
				throw new ApplicationException(s + ": falsche Länge");
			}
			pos = summe = 0;
			while ((c = s[pos]) != '\0') {
				switch (format[pos]) {
					case 'p':
						summe = 11 - (summe % 11);
						int erg = '0';
						if (summe <= 9) {
							erg += (ushort)summe; ;
						}
						return (char)erg;
					case 'x':
						if (!Char.IsDigit(c)) {
							throw new ApplicationException(s + ": Falsches Format");
						}
						summe += (c - '0') * fakTab[pos];
						break;
					default:
						if (c != format[pos]) {
							throw new ApplicationException(s + ": Falsches Format");
						}
						break;
				}
				++pos;
			}
			throw new ApplicationException(s + ": Falsches Format");
		}

		/// <summary>
		/// Zero or negative counts write nothing.
		/// </summary>
		protected void printSpaces(int n) {
			if (n > 0 && !writeDirect) {
				write(new string(' ', n));
			}
		}

		/// <summary>
		/// "D-12345" gives Plz "12345", everything from the first digit on, and Nation "D", the
		/// leading letters. A bare "12345" gives an empty Nation.
		/// </summary>
		public class Postleitzahl {
			public readonly string Plz;
			public readonly string Nation;

			public Postleitzahl(string plz) {
				plz=plz.Trim();
				int n=0;
				while(n<plz.Length && !char.IsDigit(plz[n])) n++;
				Plz=plz.Substring(n).Trim();
				n=0;
				while(n<plz.Length && char.IsLetter(plz[n])) n++;
				Nation=plz.Substring(0, n).Trim();
			}
		}
		public class Strasse {
			public string Name {
				get { return name;  }
			}
			public string Hausnummer {
				get { return hausnummer; }
			}
			public string Zusatz {
				get { return zusatz; }
			}

			private readonly string name = string.Empty;
			private readonly string hausnummer = string.Empty;
			private readonly string zusatz= string.Empty;


			/// <summary>
			/// A line starting with a digit takes those leading digits as the house number and the
			/// text from the next letter on as the name; a line of digits only stays as the name.
			/// Otherwise the last run of digits, '-', '/' and spaces is split off as the number, so
			/// "Hauptstr. 12-14 b" gives name "Hauptstr." and "12-14b". That number is then split
			/// at its first non-digit into "12" and the suffix "-14b".
			/// </summary>
			public Strasse(string strasse) {
				int n = -1;
				name=strasse.Trim();
				if (name.Length>0 && char.IsDigit(name[0])) {
					for (int i=0;i<name.Length;i++) {
						if (!char.IsDigit(name[i])) {
							hausnummer=name.Substring(0, i);
							while(i<name.Length && !char.IsLetter(name[i])) i++;
							name=name.Substring(i);
							break;
						}
					}
				} else {
					for (int i=name.Length-1;i>=0;i--) {
						if (char.IsDigit(name[i]) == true) {
							while(i>=0 && (name[i]=='-' || name[i]=='/' || name[i]==' ' || char.IsDigit(name[i]))) i--;
							n=i+1;
							break;
						}
					}
					if (n>=0) {
						hausnummer=name.Substring(n).Replace(" ", "");
						name=name.Substring(0, n).Trim();
					}
				}
				for (int i=0;i<hausnummer.Length;i++) {
					if (!char.IsDigit(hausnummer[i])) {
						zusatz=hausnummer.Substring(i);
						hausnummer=hausnummer.Substring(0, i);
						return;
					}
				}
			}
		}
		/// <summary>
		/// The path is added to buchFiles only after the file has opened; an opening error is
		/// rethrown with the path in its message.
		/// </summary>
		protected virtual void OpenBuchFile(string fname) {
			string path = GetFibuPfad(fname);
			try {
				streamWriter = new StreamWriter(path, this.append, encoding);
			} catch (Exception e) {
				throw new ApplicationException(string.Format("kann Ausgabedatei '{0}' nicht erzeugen:\n", path) + e.Message);
			}
			buchFiles.Add(path);
		}

		/// <summary>
		/// A string without ':' comes back unchanged. Otherwise the ';'-separated segments are
		/// checked in order: a segment without ':' is returned as it is. In a segment with ':', a
		/// comma entry equal to the order kind, ignoring case, returns the kind in upper case. With
		/// no match or a null kind, the whole input is returned.
		/// </summary>
		protected string ExtractHaushaltsstelle(string insString, string auftragsArtKurzName) {
			if (insString.IndexOf(':')>-1) {
				char[] delA = { ';' }, delB = { ',' };
				string[] s = insString.Split(delA);
				if (auftragsArtKurzName != null) {
					string value = auftragsArtKurzName;
					if (value != null) {
						value = value.ToUpper();
					}
					for (int j = 0; j < s.Length; j++) {
						if (s[j].IndexOf(":") == -1) {
							return s[j];
						}
						string[] insAuswahlListe = s[j].Split(delB);
						for (int i = 0; i < insAuswahlListe.Length; i++) {
							if (value != null && insAuswahlListe[i].ToUpper().Equals(value)) {
								return value;
							}
						}
					}
				}
			}
			return insString;
		}

		protected string GetFibuPfad(string fileName) {
			// Sets fibupfad as a side effect: the bookkeeping folder for a final export, the temp
			// folder otherwise. The folder is created if it is missing.
			this.fibupfad = this.endgültig ? parameter.FibuPfad : parameter.TempVerzeichnis;

			if (!System.IO.Directory.Exists(this.fibupfad)) {
				System.IO.Directory.CreateDirectory(this.fibupfad);
			}
			return System.IO.Path.Combine(this.fibupfad, fileName);
		}

		public virtual void WriteReport() { }

		/// <summary>
		/// The base ignores ok; overrides receive it to react to a failed export.
		/// </summary>
		protected virtual void CloseBuchFile(bool ok) {
			if (streamWriter != null) {
				streamWriter.Close();
				streamWriter = null;
			}
		}

		public bool ExistsBuchZeichen(string buchungszeichen, bool showErrorMsg) {
			// An empty mark is never looked up. For an existing mark the user's answer is returned
			// when showErrorMsg is set, otherwise true.
			if (buchungszeichen.Length > 0 && fibuData.ExistsBuchZeichen(buchungszeichen)) {
				return showErrorMsg ? parameter.AskFor("Das Buchungszeichen existiert bereits!\nDennoch weiter ?") : true;
			}
			return false;
		}

		public bool IsBuchZeichenValid(string s) {
			bool ok = false;
			// Only ApplicationException is caught and shown; any other exception reaches the
			// caller.
			try {
				this.CheckBuchzeichen(s);
				ok = true;
			} catch (ApplicationException exception) {
				parameter.ShowErrorMessage(exception.Message, "ungültiges Buchungszeichen");
			}
			return ok;
		}

		protected virtual void CheckBuchzeichen(string buchzeichen) {
			// An empty booking mark counts as valid.
			if (buchzeichen.Length == 0) {
				return;
			}
			checkModulo11Buchzeichen(buchzeichen);
		}
	}
}
