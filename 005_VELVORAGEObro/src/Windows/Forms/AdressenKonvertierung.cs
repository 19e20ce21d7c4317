/*
 * Converts address rows from an older layout, in which people and companies are free text in Name1
 * to Name5, into separate salutation, title, first name, surname, company and department fields,
 * and also fills in house number, country and a debtor collective account. Convert loads the title
 * table and the address rows and then runs three steps on each row: address split, name conversion
 * and account assignment. Each row is written back on its own right after it is converted. The
 * title table loaded by the parameterless Convert is shared state: getTitel reads it and adds to
 * it while names are parsed.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;
using static VELVORA.GEObüro.IO.SFibu;
using VELVORA.GEObüro;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class AdressenKonvertierung
	{
		/// <summary>
		/// Title IDs and names from gbtitel. It is filled only by the parameterless Convert, and
		/// getTitel appends newly inserted titles to it, so a title seen in one row is found again
		/// in later rows.
		/// </summary>
		private DataTable tableTitel;
		private readonly ProgressBar progress;

		public AdressenKonvertierung()
		{}

		public AdressenKonvertierung(ProgressBar progress)
		{
			this.progress = progress;
		}

		/// <summary>
		/// The title table has to be loaded before the rows are converted, because any name
		/// containing a title marker makes getTitel search this table.
		/// </summary>
		public void Convert()
		{
			tableTitel = new DataTable();
			using (var da = GBDB.Instance.CreateDataAdapter("select ID, Name from gbtitel"))
			{
				da.Fill(tableTitel);
			}
			tableTitel.DefaultView.Sort = "Name";

			var tableAdresse = new DataTable();
			var sql = "SELECT * from GBAdresse WHERE Name1 is not null";
			using (var da = GBDB.Instance.CreateDataAdapter(sql, d => new VELVORA.Core.Data.CommandBuilder(d)))
			{
				// AddWithKey brings key and column schema such as MaxLength into the table; the
				// Abteilung length check in ConvertToNeuesFormat relies on that limit.
				da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				da.Fill(tableAdresse);
				this.Convert(tableAdresse, da);
			}
		}

		/// <summary>
		/// Converts every row whose Name1 is filled and saves it through da when one is given; with
		/// a null adapter the rows are only changed in memory. Errors are reported per row and do
		/// not stop the loop.
		/// </summary>
		public void Convert(DataTable tableAdresse, OleDbDataAdapter da)
		{
			var tableLand = new DataTable();
			using (var cmd = GBDB.Instance.CreateDataAdapter("SELECT ID,Kurzname from GBLand"))
			{
				cmd.Fill(tableLand);
			}
			// Built once here and reused for every row, instead of querying gbkonto per row as the
			// public SetKonto does.
			var kontenHash = GetKontenHash();
			if (progress != null)
			{
				progress.Maximum = tableAdresse.Rows.Count;
			}
			// Rows with a null Name1 are skipped and do not advance the progress bar, which is
			// sized to all rows.
			foreach (DataRow row in tableAdresse.Rows)
			{
				if (!row.IsNull(@"Name1"))
				{
					try
					{
						convertAnschrift(row, tableLand);
						ConvertToNeuesFormat(row);
						SetKonto(row, kontenHash);
						if (da != null)
						{
							// Saving each row on its own keeps rows already converted saved even
							// when a later row fails.
							da.Update(new DataRow[] { row });
						}
					}
					catch (Exception ex)
					{
						// The caption shows the row ID, and the text shows the formatted address
						// plus the exception message and stack trace; the loop then goes on to the
						// next row.
						MessageBox.Show(VELVORA.GEObüro.Data.RTF.Symbols.Adresse.AdresseFormat(
							row, GEObüroMain.GBEinstellungen.Adressentipformat) + "\n" + ex.Message + ex.StackTrace,
							"Fehler bei Adresse ID " + row["ID"]);
					}
					if (progress != null)
					{
						progress.PerformStep();
						// DoEvents lets the form repaint between rows, and the wait cursor is set
						// again afterwards.
						Application.DoEvents();
						Cursor.Current = Cursors.WaitCursor;
					}
				}
			}
		}

		/// <summary>
		/// Runs only on rows where Hausnr and #land are both null, so rows that were already split
		/// are not split again. Strasse and Postleitzahl do the parsing of the street and postcode
		/// text.
		/// </summary>
		void convertAnschrift(DataRow row, DataTable tableLand)
		{
			// Straße mit Hausnummer extrahieren
			if (row.IsNull("Hausnr") && row.IsNull("#land"))
			{
				if (row["Strasse"] is string)
				{
					Strasse str = new Strasse(row["Strasse"].ToString());
					row["Strasse"] = str.Name;
					row.SetField<string>("Hausnr", str.Hausnummer + str.Zusatz);
				}
				if (row["Plz"] is string)
				{
					Postleitzahl plz = new Postleitzahl(row["Plz"].ToString());
					row["Plz"] = plz.Plz;
					// The nation part of the postcode is matched against GBLand.Kurzname; #land
					// gets the ID column of the first match and stays null when nothing matches.
					var rows = tableLand.Select("Kurzname like '" + plz.Nation + "'");
					if (rows.Length > 0)
					{
						row["#land"] = rows[0][0];
					}
				}
			}
		}

		/// <summary>
		/// Whole words that isHerrFrau treats as signs of a private person or a couple.
		/// </summary>
		static string[] HerrFrau = { "Herr", "Frau", "Herrn", "Eheleute", "Fräulein" };

		/// <summary>
		/// Decides whether the row is a company or a private address and then writes Anrede,
		/// #PAnrede, first and second person's first name and surname, #Titel fields, Firma and
		/// Abteilung from the five Name columns. #Titel and #Titel#Titel2 are cleared first and set
		/// again only when getTitel finds a title.
		/// </summary>
		public void ConvertToNeuesFormat(DataRow drv)
		{
			string Anrede1 = null;
			string Nachname1 = null;
			string Vorname1 = null;
			ANREDE? PAnrede1 = null;

			string Anrede2 = null;
			string Nachname2 = null;
			string Vorname2 = null;
			ANREDE? PAnrede2 = null;

			string Firma = null;
			string Abteilung = "";

			string[] spalten = { "Name1", "Name2", "Name3", "Name4", "Name5" };

			// in der Regel ist es eine Privatadresse wenn eine Anrede von Herr, Frau oder 
			// Familie in der Briefanrede vorkommt
			// im Zweifelsfall zuerst als Firma betrachten
			string personenColumn1 = null;
			string personenColumn2 = null;
			// Taken before any column is written here, so it shows changes made before this call,
			// such as those from convertAnschrift.
			bool modified = drv.RowState == DataRowState.Modified;
			drv["#Titel"] = DBNull.Value;
			drv["#Titel#Titel2"] = DBNull.Value;
			bool isFirma = IsFirma(drv["Anredealt"].ToString()) || drv["Briefanrede"].ToString().Contains(@"Herren")
				|| (!drv.IsNull("Firma") && drv.IsNull("Briefanrede"));
			// A row already changed before this call that has no Briefanrede is treated as a
			// company.
			if (modified && drv.IsNull("Briefanrede"))
			{
				isFirma = true;
			}

			// Leerspalten freimachen
			int nichtleereSpalten = 0;
			// Blank Name columns become DBNull, and the filled ones are counted, trimmed and
			// cleaned. Every cleaned line is also checked with IsFirma, so one company word in any
			// line marks the row as a company.
			foreach (var spalte in spalten)
			{
				var value = drv[spalte].ToString();
				if (value.Length == 0)
				{
					drv[spalte] = DBNull.Value;
				}
				if (!drv.IsNull(spalte))
				{
					nichtleereSpalten++;

					//  --- Namen in Name1 manchmal auch Vornamen in Name2 werden mit ' und ' verbunden statt '<CR>'
					drv[spalte] = drv[spalte].ToString().Trim();
					if (drv[spalte].ToString().EndsWith(" und"))
					{
						drv[spalte] = drv[spalte].ToString().Remove(drv[spalte].ToString().Length - 4);
					}

					//  --- 'z.Hd.' und 'z.Hdn.' entfernen
					int idx = value.IndexOf("z.", 0, StringComparison.OrdinalIgnoreCase);
					if (idx < 0)
					{
						idx = value.IndexOf("zu ", 0, StringComparison.OrdinalIgnoreCase);
					}

					// Removes from "z." or "zu " up to and including the following "hd." or "h.".
					// Example: "z.Hd. Herrn Meier" has idx 0, "hd." at 2 and len 3, so 5
					// characters are removed, leaving "Herrn Meier". The untrimmed original value
					// is used here, so this result replaces the " und" trimming.
					if (idx >= 0)
					{
						int len = 3;
						int idx2 = value.IndexOf("hd.", idx, StringComparison.OrdinalIgnoreCase);
						if (idx2 < 0)
						{
							len = 2;
							idx2 = value.IndexOf("h.", idx, StringComparison.OrdinalIgnoreCase);
						}
						if (idx2 >= 0)
						{
							drv[spalte] = value.Remove(idx, idx2 - idx + len).Trim();
						}
					}
					isFirma |= IsFirma(drv[spalte].ToString());
				}
			}
			// Three or more filled Name lines make the row a company.
			if (nichtleereSpalten > 2)
			{
				// drei Textzeilen sprechen für eine Firma
				isFirma = true;
			}

			//  --- 'AnredeAlt' Leerbelegung
			if (drv["AnredeAlt"].ToString().Length == 0)
			{
				drv["AnredeAlt"] = DBNull.Value;
			}

			// bei Privatadressen können mehr als zwei Namen in Name1/Name2 angegeben sein
			// z.B. so etwas: Schlosser Karl-Heinz und Schlosserin Waltraud Mustermann
			// oder falls da nur ein Name in der Zeile steht:
			// Karl-Heinz und Waltraud Schlosser
			var names = drv["Name1"].ToString().Split(new string[] { " und ", " u." }, 2, StringSplitOptions.RemoveEmptyEntries);
			// names has two entries only when Name1 holds " und " or " u." with a second part that
			// has more than one word.
			if (names.Length == 2)
			{
				// Korrektur: "Fritz Sch und Partner Ing. GmbH" soll nicht "Sch und Partner" ergeben.
				if (!names[1].Contains(" "))
				{
					// This gives a one-element array holding an empty string, so the code later
					// takes the one-line path and parses Name1 as a whole.
					names = "".Split(' ');
				}
			}

			// Private means a whole word Herr, Frau, Herrn, Eheleute or Fräulein in Briefanrede,
			// AnredeAlt or Name1, or a Name1 of two persons or two words with Name2 empty. Company
			// signs always win over these.
			bool privat = isHerrFrau(drv["Briefanrede"].ToString()) ||
					isHerrFrau(drv["AnredeAlt"].ToString()) ||
					isHerrFrau(drv["Name1"].ToString()) ||
					((names.Length == 2 || drv["Name1"].ToString().Split(" ()[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length == 2) && drv.IsNull("Name2"));
			if (!isFirma && privat)
			{
				//  --- Eheleute bzw. Herr und Frau extrahieren
				if (names.Length == 1)
				{
					// Single-person path: the title is taken out of Name1, the last word (with
					// "von" and a trailing abbreviation) becomes the surname, and the rest becomes
					// the first name.
					string wohnort = drv["Name1"].ToString();
					getTitel(ref wohnort, drv, "#Titel");

					string anrede = drv["AnredeAlt"].ToString();
					Nachname1 = Nachname(ref wohnort, anrede);
					Vorname1 = wohnort.Trim();

					PAnrede1 = getAnrede(drv, anrede, null, ref Vorname1, Nachname1, false);

					// Name2 is read as a second person for couples, for a Name2 with Herr/Frau, or
					// for a Briefanrede naming "Herr " after its first character and also "Frau ".
					// Otherwise Name2 becomes the department.
					if (drv["AnredeAlt"].ToString() == "Eheleute" || isHerrFrau(drv["Name2"].ToString())
						|| (drv["Briefanrede"].ToString().IndexOf(@"Herr ") > 0 && drv["Briefanrede"].ToString().IndexOf(@"Frau ") >= 0))
					{
						wohnort = drv["Name2"].ToString();
						getTitel(ref wohnort, drv, "#Titel#Titel2");
						Nachname2 = Nachname(ref wohnort, anrede);
						Vorname2 = wohnort.Trim();

						if (Nachname2.Length > 0)
						{
							PAnrede2 = getAnrede(drv, "", PAnrede1, ref Vorname2, Nachname2, true);
						}
					}
					else
					{
						Abteilung = drv["Name2"].ToString();
					}
				}
				else
				{
					// names is empty only when Name1 is blank, and then no names are taken from
					// it.
					if (names.Length != 0)
					{
						getTitel(ref names[0], drv, "#Titel");
						getTitel(ref names[1], drv, "#Titel#Titel2");
						ExtractName(names[0], out PAnrede1, out Vorname1, out Nachname1);
						ExtractName(names[1], out PAnrede2, out Vorname2, out Nachname2);
					}
					// Shared surname: "Karl und Waltraud Schlosser" gives Nachname1 "Karl" with no
					// first name and person 2 Waltraud Schlosser, so Karl moves to Vorname1 and
					// Nachname1 becomes "Schlosser".
					if (Vorname1 == null && Nachname2 != "")
					{
						Vorname1 = Nachname1;
						Nachname1 = Nachname2;
					}
					// For couples getAnrede guesses from the first name when no salutation word
					// was found, and the second person is given the opposite of the first person's
					// salutation.
					if (!PAnrede1.HasValue)
					{
						PAnrede1 = getAnrede(drv, "", null, ref Vorname1, Nachname1, true);
					}
					if (!PAnrede2.HasValue)
					{
						PAnrede2 = getAnrede(drv, "", PAnrede1, ref Vorname2, Nachname2, true);
					}
					Abteilung = drv["Name2"].ToString();
				}

				// 'Anrede'
				if (drv["AnredeAlt"].ToString() == "Eheleute")
				{   // AnredeAlt alles beim Alten lassen
					Anrede1 = drv["AnredeAlt"].ToString();
				}
				// Varianten von Name3 und Name4 in ihr Abteilung-mergen
				if (drv["Name3"].ToString().Length > 0)
				{
					Abteilung += " " + drv["Name3"].ToString();
				}
				if (drv["Name4"].ToString().Length > 0)
				{
					Abteilung += " " + drv["Name4"].ToString();
				}
				if (drv["Name5"].ToString().Length > 0)
				{
					Abteilung += " " + drv["Name5"].ToString();
				}

				Abteilung = Abteilung.Trim();

				// A MaxLength that is not positive means no known limit, and then the joined
				// department text is kept in full.
				if (drv.Table.Columns["Abteilung"].MaxLength > 0 && Abteilung.Length > drv.Table.Columns["Abteilung"].MaxLength)
				{
					Abteilung = Abteilung.Substring(0, drv.Table.Columns["Abteilung"].MaxLength);
				}
			}
			else
			{
				// 'AnredeAlt' bleibt erhalten
				Anrede1 = drv["AnredeAlt"] as string;

				// Daten ermitteln
				detectPersonenColumns(spalten, drv, out personenColumn1, out personenColumn2);
				// Name columns not taken as a person column are joined into Firma one per line, so
				// Firma is at least an empty string on this path.
				detectFirmaAbteilung(spalten, drv, ref personenColumn1, ref personenColumn2, out Firma, out Abteilung);

				// Without a person column the company address gets no first name, surname or
				// personal salutation.
				if (personenColumn1 != null)
				{
					string text = drv[personenColumn1].ToString();
					getTitel(ref text, drv, "#Titel");
					ExtractName(text, out PAnrede1, out Vorname1, out Nachname1);

					if (personenColumn2 != null)
					{
						text = drv[personenColumn2].ToString();
						getTitel(ref text, drv, "#Titel#Titel2");
						ExtractName(text, out PAnrede2, out Vorname2, out Nachname2);
					}
					// When the name text has no salutation, AnredeAlt exactly "Herr" or "Frau"
					// decides it, then a "Frau " or "Herr " inside Briefanrede.
					if (!PAnrede1.HasValue)
					{
						string anrede = drv["AnredeAlt"].ToString();
						if (anrede == ANREDE.Herr.ToString())
						{
							PAnrede1 = ANREDE.Herr;
						}
						else if (anrede == ANREDE.Frau.ToString())
						{
							PAnrede1 = ANREDE.Frau;
						}
						else
						{
							string salutation = drv["Briefanrede"].ToString();
							if (salutation.Contains(ANREDE.Frau.ToString() + " "))
							{
								PAnrede1 = ANREDE.Frau;
							}
							else if (salutation.Contains(ANREDE.Herr.ToString() + " "))
							{
								PAnrede1 = ANREDE.Herr;
							}
						}
						// The old salutation is dropped when it begins with the salutation just
						// found, so the same word is not kept twice.
						if (PAnrede1 != null && Anrede1 != null &&
							Anrede1.StartsWith(PAnrede1.ToString()))
						{
							Anrede1 = null;
						}
					}
				}
			}
			// Firma is null only on the private path. There, a first "person" without a salutation
			// while a second surname exists is treated as the company, and person 2 moves up into
			// person 1 together with its title.
			if (Firma == null && PAnrede1 == null && !string.IsNullOrEmpty(Nachname2))
			{
				// Nachname1 ist Firma
				Firma = Vorname1 + (Vorname1.Length > 0 ? " " : "") + Nachname1;
				PAnrede1 = PAnrede2;
				Vorname1 = Vorname2;
				Nachname1 = Nachname2;
				PAnrede2 = default(ANREDE?);
				drv["#Titel"] = drv["#Titel#Titel2"];
				drv["#Titel#Titel2"] = DBNull.Value;
				Vorname2 = null;
				Nachname2 = null;
			}

			//  'Vorname' ist das Schlüsselwort
			drv["Anrede"] = Anrede1 ?? (object)DBNull.Value;
			drv["#PAnrede"] = PAnrede1 ?? (object)DBNull.Value;
			drv["#PAnrede#PAnrede2"] = PAnrede2 ?? (object)DBNull.Value;
			drv["Vorname"] = Vorname1;
			drv["Nachname"] = Nachname1;
			drv["Vorname2"] = Vorname2;
			drv["Nachname2"] = Nachname2;

			//  --- 'Firma' Leerbelegung in NULL ändern, nicht in update-commands aufnehmen
			drv["Firma"] = Firma;
			if (Abteilung != null && Abteilung.Length == 0)
			{
				Abteilung = null;
			}
			//  --- 'Abteilung' ist das Schlüsselwort
			drv["Abteilung"] = Abteilung;
			// Runs last, after all name fields are written; a Briefanrede equal to the default
			// returned for this row by the configured definitions is cleared, leaving only the
			// ones that differ.
			if (!drv.IsNull("Briefanrede") && GEObüroMain.GBEinstellungen.BriefanredenDef.GetAnrede(drv) == drv["Briefanrede"].ToString())
			{
				drv["Briefanrede"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Splits name into first name (left in name) and surname (returned). " - " is first joined
		/// to "-" so double names stay one word.
		/// </summary>
		string Nachname(ref string name, string anrede)
		{
			name = name.Replace(" - ", "-").Trim();
			string nachname = name;
			// Only with a Herr/Frau word or exactly two words is the text split; otherwise the
			// whole text is the surname and name becomes empty.
			if (isHerrFrau(anrede) || isHerrFrau(nachname) || name.Split().Length == 2)
			{
				int pos = name.Length - 1;
				// For text ending in "." the search starts before the last space, so "Karl Meier
				// jun." gives surname "Meier jun.".
				if (name.EndsWith(@"."))
				{
					pos = name.LastIndexOf(' ') - 1;
				}
				if (pos >= 0)
				{
					pos = name.LastIndexOfAny(" .".ToCharArray(), pos);
				}
				if (pos >= 0)
				{
					// A "von" before the surname joins it: in "Karl von Stein" pos moves from 8 to
					// 4, giving surname "von Stein" and first name "Karl ".
					if (pos >= 4 && name[pos - 4] == ' ' && name[pos - 3] == 'v' && name[pos - 1] == 'n')
					{
						pos -= 4;
					}
					nachname = name.Substring(pos + 1);
					name = name.Substring(0, pos + 1);
				}
				else
				{
					name = string.Empty;
				}
			}
			else
			{
				// Split() with no arguments keeps empty entries, so extra spaces count as words in
				// the two-word test above.
				name = string.Empty;
			}
			return nachname;
		}

		bool isHerrFrau(string str)
		{
			if (str != null)
			{
				foreach (string h in HerrFrau)
				{
					int idx = str.IndexOf(h);
					if (idx >= 0)
					{
						// Only whole words count: "Herrmann" matches "Herr" at position 0 but
						// fails because the next character is not a space. The character after
						// the match is checked wherever the match is found.
						if (idx + h.Length == str.Length || str[idx + h.Length] == ' ')
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Salutation order: a salutation word at the start of the first name, then the anrede
		/// text, then for couples a guess from the first name. A leading salutation word is
		/// stripped from vorname, and an empty result becomes null. Without both names it returns
		/// null and vorname is left unchanged.
		/// </summary>
		ANREDE? getAnrede(DataRow dr, string anrede, ANREDE? letzteAnrede, ref string vorname, string nachname, bool eheleute)
		{
			ANREDE? a = null;
			if (vorname != null && nachname != null)
			{

				if (vorname.Split().Length >= 1)
				{
					a = extractAnrede(vorname);
				}
				if (a == null)
				{
					a = extractAnrede(anrede);
				}
				if (a == null)
				{
					string aa = dr["AnredeAlt"].ToString();
					if (aa.Contains("Eheleute")
						|| (aa.Contains("Herr") && aa.Contains("Frau"))
						|| eheleute)
					{
						// Guess for couples: first names ending in a, e or i count as Frau and all
						// others as Herr, so "Karl und Maria" gives Herr and Frau.
						if (vorname.EndsWith("a") || vorname.EndsWith("e") || vorname.EndsWith("i"))
						{
							a = ANREDE.Frau;
						}
						if (a == null)
						{
							a = ANREDE.Herr;
						}
						// Two persons of a couple never get the same guessed salutation; "Anna und
						// Maria" gives Frau, then Herr.
						if (letzteAnrede != null && letzteAnrede.Equals(a))
						{
							a = (letzteAnrede == ANREDE.Frau) ? ANREDE.Herr : ANREDE.Frau;
						}
					}
				}
				if (a != null)
				{
					// "Herrn Karl" loses "Herr", then the optional "n", then the space, which
					// leaves "Karl". "Herrmann" stays because the rest does not start with a
					// space.
					string text = a.ToString();
					if (vorname.StartsWith(text))
					{
						string remaining = vorname.Substring(text.Length);
						if (remaining.StartsWith("n"))
						{
							remaining = remaining.Substring(1);
						}
						if (remaining.Length == 0 || remaining.StartsWith(" "))
						{
							vorname = remaining.Trim();
						}
					}
					if (vorname.Length == 0)
					{
						vorname = null;
					}
				}
			}
			return a;
		}

		/// <summary>
		/// Reads only the first word, lowercased: "fr", "fr." or "frau" (at most four characters)
		/// give Frau; "herr" or "herrn", or a word starting with "hr.", give Herr. An empty string
		/// gives null.
		/// </summary>
		ANREDE? extractAnrede(string anrede)
		{
			ANREDE? PAnrede = null;
			string firstWord = anrede.Split()[0].ToLower();
			if (firstWord.StartsWith("fr") && firstWord.Length <= 4)
			{
				PAnrede = ANREDE.Frau;
			}
			else if ((firstWord.StartsWith("herr") && firstWord.Length <= 5) || firstWord.StartsWith("hr."))
			{
				PAnrede = ANREDE.Herr;
			}
			return PAnrede;
		}

		/// <summary>
		/// Cuts the title, starting at the first title marker, out of s, writes its gbtitel ID into
		/// columnName, and inserts an unknown title into gbtitel. s stays as it is when there is no
		/// marker or no space after the title.
		/// </summary>
		private void getTitel(ref string s, DataRow r, string columnName)
		{
			string[] titel = new string[] { "Prof.", "Dr.", "Dipl.", "cand.", "Ing." };
			int pos = int.MaxValue;
			foreach (string t in titel)
			{
				int idx = s.IndexOf(t);
				if (idx >= 0 && idx < pos)
				{
					pos = idx;
				}
			}
			if (pos == int.MaxValue)
			{
				return;
			}

			// Spellings are unified before the lookup so variants such as "Dipl. Ing." and
			// "Dipl.-Ing." end up as the same stored name.
			s = s.Replace(".- ", ".-");
			s = s.Replace("Dipl. ", "Dipl.-");
			s = s.Replace("-Ing ", "-Ing.");
			s = s.Replace(". Ing", ".Ing");

			int pos2 = s.IndexOf(' ', pos);
			if (pos2 < 0)
			{
				return;
			}
			// Further words ending in "." or ")" are added to the title. In "Prof. Dr. Karl
			// Meier", pos2 moves from 5 to 9 and stops before "Karl", so the title is "Prof.Dr.".
			do
			{
				int idx2 = s.IndexOf(' ', pos2 + 1);
				if (idx2 >= 0 && ".)".IndexOf(s[idx2 - 1]) >= 0)
				{
					pos2 = idx2;
				}
				else
				{
					break;
				}
			} while (pos2 + 1 < s.Length);
			// Spaces are removed, and the lookup below ignores case and doubles single quotes for
			// the filter expression.
			string tit = s.Substring(pos, pos2 - pos).Replace(" ", "");
			tableTitel.CaseSensitive = false;
			var rows = tableTitel.Select("name='" + tit.Replace("'", "''") + "'");
			DataRow titelRow = null;
			if (rows.Length > 0)
			{
				titelRow = rows[0];
			}
			else
			{
				// The new ID comes back from the same batch and is added to tableTitel, so later
				// rows find the title without another insert.
				var cmd = GBDB.Instance.CreateCommand("insert into gbtitel (name) values(?); select coalesce(Scope_Identity(),@@IDENTITY);");
				cmd.Parameters.AddWithValue("@name", tit);
				object id = cmd.ExecuteScalar();
				titelRow = tableTitel.Rows.Add(id, tit);
			}
			r[columnName] = titelRow["ID"];
			// Example: the title text is removed, leaving "Karl Meier" for the name parsing.
			s = s.Remove(pos, pos2 - pos).Trim();
		}

		/// <summary>
		/// fasst die übrigen Namensspalten zur Firma zusammen
		/// </summary>
		/// <param name="spalten"></param>
		/// <param name="drv"></param>
		/// <param name="personenColumn1"></param>
		/// <param name="personenColumn2"></param>
		/// <param name="firma"></param>
		/// <param name="abteilung"></param>
		void detectFirmaAbteilung(string[] spalten, DataRow drv,
			ref string personenColumn1, ref string personenColumn2, out string firma, out string abteilung)
		{
			// Joins every filled name column except the person columns, in column order, with
			// CR/LF line breaks.
			firma = string.Empty;
			abteilung = null;
			//  --- Abteilung kann in weiterer Zeile angegeben sein
			string abteilungSpalte = null;
			foreach (string s in spalten)
			{
				if (drv.IsNull(s)) continue;
				if (s == personenColumn1) continue;
				if (s == personenColumn2) continue;
				if (s != abteilungSpalte)
				{
					if (firma.Length > 0)
					{
						firma += "\r\n";
					}
					firma += drv[s];
				}
				else
				{
					abteilung = drv[s].ToString();
				}
			}
		}

		/// <summary>
		/// ermittelt die Spalten: in denen die Personenen-Daten stehen
		/// </summary>
		/// <param name="spalten"></param>
		/// <param name="drv"></param>
		/// <param name="personenColumn1"></param>
		/// <param name="personenColumn2"></param>
		void detectPersonenColumns(string[] spalten, DataRow drv, out string personenColumn1, out string personenColumn2)
		{
			// Only personenColumn1 is set here; personenColumn2 always comes back null.
			personenColumn1 = null;
			personenColumn2 = null;
			string last = null;
			if (drv["Briefanrede"] is string)
			{
				string[] lastSalutation = drv["Briefanrede"].ToString().Split(" ,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (lastSalutation.Length > 0)
				{
					last = lastSalutation[lastSalutation.Length - 1].ToLower();
				}
			}
			// Runs from Name5 down to Name2 and stops at the first filled column, so only the last
			// filled line can be the person line, and Name1 never is.
			for (int i = spalten.Length - 1; i > 0; i--)
			{
				string t = spalten[i];
				string name = drv[t].ToString().ToLower();
				if (name.Length == 0)
				{
					continue;
				}
				// The line counts as a person when it ends with the last word of Briefanrede (for
				// "Sehr geehrter Herr Meier," that is "meier") or holds a salutation or "z.Hd."
				// fragment.
				if (last != null && name.EndsWith(last) ||
					(name.IndexOf("herr ") > -1 || name.IndexOf("herrn ") > -1 || name.IndexOf("hd. ") > -1 || name.StartsWith("h.")
					|| name.IndexOf("hr.") > -1
					|| name.IndexOf("frau") > -1 || name.IndexOf("fr.") > -1 || name.IndexOf("fräu") > -1
								))
				{                    //  --- Namen als Personenspalte markieren
					personenColumn1 = t;
					return;
				}
				else
				{
					break;
				}
			}
		}

		public void ExtractName(string text, out ANREDE? anrede, out string vorname, out string nachname)
		{
			ExtractName(text, false, out anrede, out vorname, out nachname);
		}

		/// <summary>
		/// Splits text into salutation, first names and surname. By default the last word is the
		/// surname, and the words before it are first names, after leading salutation and filler
		/// words are dropped. Empty text gives null vorname, empty nachname and null anrede.
		/// </summary>
		public void ExtractName(string text, bool nachnameZuerst, out ANREDE? anrede, out string vorname, out string nachname)
		{
			var names = text.Trim().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			vorname = null;
			nachname = "";
			anrede = null;
			if (names.Length == 0)
			{
				return;
			}
			int start, end;
			// Surname first: the first word is the surname; a single word counts as a first name
			// instead.
			if (nachnameZuerst)
			{
				if (names.Length == 1)
				{
					vorname = names[0];
				}
				else
				{
					nachname = names[0];
				}
				start = 1;
				end = names.Length;
			}
			else
			{
				start = 0;
				end = names.Length - 1;
				// A last word ending in "." takes the word before it into the surname, so "Karl
				// Meier sen." gives "Meier sen.".
				if (end > 0 && names[end].EndsWith("."))
				{
					end--;
				}
				string str = names[end];
				// A three-letter word beginning with v and ending with n at this position also
				// joins the surname.
				if (str.Length == 3 && str.StartsWith("v") && str.EndsWith("n") && end > 0)
				{
					end--;
				}
				for (int n = end; n < names.Length; n++)
				{
					if (nachname.Length > 0)
					{
						nachname += " ";
					}
					nachname += names[n];
				}
			}

			// Before a first name is found, salutation words set anrede and filler words are
			// skipped; after that, every word is added. "Herrn Karl Heinz Meier" gives Herr, "Karl
			// Heinz", "Meier".
			for (int i = start; i < end; i++)
			{
				var name = names[i];
				if (vorname == null)
				{
					var per = getAnrede(name);
					if (per != null)
					{
						anrede = per;
					}
					else if (!isAusnahme(name))
					{
						vorname = name;
					}
				}
				else
				{
					vorname += " " + name;
				}
			}
		}

		/// <summary>
		/// Looks for company markers as plain substrings of the lowercased text; the first marker
		/// found returns true.
		/// </summary>
		public bool IsFirma(string text)
		{
			// The added space lets markers ending in a space match at the end: "Müller AG" becomes
			// "müller ag ", which contains " ag ".
			text = text.ToLower() + " ";
			string[] teile = { "firma", "mbh", " gbr ", " ag ", "werkstatt", " kg ", "amt", "büro",
								"notar", "kanzlei", "verband", "architekt", "planung", "immobilien",
                                "regierung", " fa.", "fa. ", "gemeinde", "kreis", "stadt", "öbvi", "agentur", "meisterei", "m.b.h.", "ges.", 
                                "ministerium", "institut", "e.v.", "+", "&", "partner", "service" };
			bool isFirma = false;
			foreach (string teil in teile)
			{
				if ((isFirma = text.Contains(teil)))
				{
					break;
				}
			}
			return isFirma;
		}

		/// <summary>
		/// The first token, split at spaces and commas, that starts with herr or frau (or is "hr.",
		/// or starts with "fr." or "fräulein") decides; null when none does.
		/// </summary>
		private ANREDE? getAnrede(string text)
		{
			ANREDE? anrede = null;
			text = text.ToLower();
			var teile = text.Split(" ,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach (string teil in teile)
			{
				// Matching uses the start of the token, so "herrn" and other words beginning with
				// "herr" count as Herr.
				if (teil.StartsWith("herr") || teil == "hr.")
				{
					anrede = ANREDE.Herr;
					break;
				}
				if (teil.StartsWith("frau") || teil.StartsWith("fr.") || teil.StartsWith("fräulein"))
				{
					anrede = ANREDE.Frau;
					break;
				}
			}
			return anrede;
		}

		/// <summary>
		/// Words that ExtractName skips before the first name: company, family, letter-salutation
		/// and joining words.
		/// </summary>
		private bool isAusnahme(string text)
		{
			text = text.ToLower();
			return text.StartsWith("firma") || text.StartsWith("familie")
				|| text.StartsWith("sehr") || text.StartsWith("geehrte")
				|| text.StartsWith("und") || text.StartsWith("u.")
				|| text.StartsWith("eheleute");
		}

        /// <summary>
        /// Public entry for one row; it checks the license before querying gbkonto, then uses the
        /// same assignment as the conversion.
        /// </summary>
        public void SetKonto(DataRow row)
        {
            if (!GEObüroMain.LizenzManager.Module.BS_FIBU)
                return;
            var kontenHash = GetKontenHash();
            SetKonto(row, kontenHash);
        }
        private void SetKonto(DataRow row, Dictionary<char,int> kontenHash)
        {
            if (!GEObüroMain.LizenzManager.Module.BS_FIBU)
                return;

            // A row that already has an integer account keeps it.
            if (row["#Konto"] is int)
                return;
            
            string sName1 = null;
			string name;
			// The letter comes from Kurzname, else from Firma, else from Nachname.
			var v = row["Kurzname"];
            if (v is string)
            {
				name = v.ToString();
            }
            else
            {
				name = row["Firma"].ToString();
				if (name.Length == 0)
								{
									name = row["Nachname"].ToString();
								}
            }
            char a;
            // Initial letter mapping: ä and non-letters go to a, ö to o, ü to u, and letters
            // without a one-letter account to a; "Öko Bau" gets the account for o if one exists,
            // otherwise the one for a.
            if (name.Length>0)
            {
				a = char.ToLower(name[0]);
                if (a == 'ä' || !char.IsLetter(a))
                {
                    a = 'a';
                }
                else if (a == 'ö')
                {
                    a = 'o';
                }
                else if (a=='ü')
                {
                    a = 'u';
                }
                if (a!='a' && ! kontenHash.ContainsKey(a))
                {
                    a = 'a';
                }
            }
            else
            {
                a = 'a';
            }

            if (kontenHash.ContainsKey(a))
            {
                row["#Konto"] = kontenHash[a];
            }
            else
            {
                // Reached only when no account exists for a either; inside Convert this exception
                // is caught and reported for that row.
                throw new ApplicationException(string.Format(VELVORA.GEObüro.ML.ml.ml_string(1864, "Debitoren Sammelkonto '{0}' nicht gefunden"), sName1));
            }

        }

        /// <summary>
        /// Maps the lowercased one-character Kurzname of each gbkonto row to its ID. When two rows
        /// give the same letter, such as "A" and "a", the first one the reader returns wins.
        /// </summary>
        private Dictionary<char, int> GetKontenHash()
        {
            var hash = new Dictionary<char, int>();

			using (OleDbDataReader r = GBDB.Instance.CreateCommand("Select Kurzname, ID from gbkonto where len(kurzname)=1").ExecuteReader())
			{
				while (r.Read())
				{
					var ch = r.GetString(0).ToLower()[0];
					if (! hash.ContainsKey(ch))
					{
						hash.Add(ch, r.GetInt32(1));
					}
				}
			}
            return hash;
        }
	}
}
