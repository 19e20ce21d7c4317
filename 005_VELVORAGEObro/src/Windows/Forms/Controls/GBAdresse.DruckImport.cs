/*
 * Supports the address detail control with postal-code checks, address search clauses, printing
 * and report output, clipboard import, map and route lookups, salutation detection and saving the
 * dialog configuration. Control values are pushed into the bound data row before controller checks
 * run, and Bm.EndCurrentEdit commits the edited row afterwards. createAdressJoinKlausel turns a
 * free-text search into SQL join clauses against GBAdresse, one per term or normalized token.
 * Pasting first tries a copied address DataSet, then plain text lines that contain a postal-code
 * line, and ImportAdressData fills the current row and the contact view model from either form.
 * Report output depends on whether the selected tab page holds a list-like control.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;

using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zusammenfassung für GBAdresse.
	/// </summary>
	public partial class GBAdresse
		: ZusammenfassungGBObjekt
		, ISettingItemGenerator
		, Phone.IPresetAdresse
		, IKonfigurierbarerDialog
	{
		/// <summary>
		/// Ends the current edit on Bm so that values still pending in the bound controls are
		/// committed to the row; both postal-code checks call it after the controller has run.
		/// </summary>
		private void AcceptChangesForChangedRows()
		{
			// ... deshalb müssen die Änderungen explizit akzeptiert werden.
			Bm.EndCurrentEdit();
		}

		/// <summary>
		/// Postal, city and street values are written into the datasource first so that
		/// controller.CheckPLZ sees what the user typed. The district it returns by reference is
		/// stored only when the check succeeds and the user-data view has an "Ortsteil" column.
		/// Errors go to the communicator, and the cursor is reset in finally.
		/// </summary>
		private void CheckPlz()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// zurücksetzen
				string ot = string.Empty;

				// alle evtl. geänderten Controls an Datasource übergeben
				WriteValueToDatasource(textEditPlz);
				WriteValueToDatasource(textEditOrt);
				WriteValueToDatasource(textEditStraße);

				// ot starts empty and is filled by the controller; a false result leaves the
				// district and the row untouched.
				if (controller.CheckPLZ(ref ot))
				{
					// nur wenn das Datenmodell Adresse entspricht
					CurrencyManager bmUserdaten = AdresseUserdaten.Bm as CurrencyManager;
					DataView currentView = bmUserdaten.List as DataView;

					if( currentView.Table.Columns.Contains("Ortsteil") )
					{
						// falls notwendig leere Zeile hinzufügen
						if (currentView.Count == 0)
						{
							// On an empty view, AddNew gives the currency manager a current row to
							// receive the district.
							currentView.AddNew();
						}
						
						// wenn sich Inhalt geändert hat: Ortsteil ändern			
						DataRowView rv = bmUserdaten.Current as DataRowView;

						// The district is written only when it differs. A DBNull value never
						// equals the string, so an empty district field is always filled.
						if (!rv["Ortsteil"].Equals(ot))
						{
							rv.BeginEdit();
							rv["Ortsteil"] = ot;
							rv.EndEdit();
						}
					}

					// ... deshalb müssen die Änderungen explizit akzeptiert werden.
					AcceptChangesForChangedRows();
				}
			}
			catch ( Exception e ) 
			{
				communicator.Error( "Postleitzahlenprüfung", string.Format(ML.ml.ml_string(4655, "Bei der Postleitzahlprüfung trat ein Fehler auf:\n\n{0}"), e.Message ), e );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}


		/// <summary>
		/// Prüft die PLZ und falls vorhanden den Ortsteil;
		/// zusätzlich wird die korrekte Schreibung falls notwendig korrigiert.
		/// </summary>
		public void CheckPostfachPlz()
		{
			// The postal check for the PO box is delegated to the controller, and its corrections
			// are then committed through Bm.
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				controller.CheckPostfachPlz();
			
				// ... deshalb müssen die Änderungen explizit akzeptiert werden.
				AcceptChangesForChangedRows();
			}
			catch ( Exception e ) 
			{
				communicator.Error( "Postleitzahlenprüfung", string.Format(ML.ml.ml_string(4655, "Bei der Postleitzahlprüfung trat ein Fehler auf:\n\n{0}"), e.Message ), e );
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Pushes the control's value through its first binding, so the control must have at least
		/// one data binding.
		/// </summary>
		private void WriteValueToDatasource(Control control)
		{
			control.DataBindings[0].WriteValue();
		}

        private void menuPLZAutomatik_Click(object sender, EventArgs e)
		{
			// Flips the menu item's checked state on each click.
			menuPLZAutomatik.Checked = !menuPLZAutomatik.Checked;
		}

		/// <summary>
		/// Uses AdressNormalisierer as the normalizer for every plain search term.
		/// </summary>
		public static string createAdressJoinKlausel(string srch)
		{
			return createAdressJoinKlausel(srch, () => new AdressNormalisierer()); // Default UseCase
		}

		/// <summary>
		/// Returns a chain of join clauses in which every term must match, because each one is
		/// joined on GBAdresse.ID. Example: "4711 Mai*er" gives one join on gbadressekommunikation
		/// (alias q0) for "4711". Each token that NormalizeSearch returns for "Mai%er" then gets a
		/// join on GBAdresseWortIndex (q1, q2, …). An empty input is returned unchanged.
		/// </summary>
		public static string createAdressJoinKlausel(string srch, Func<IAdressNormalisierer> createNormalisierer)
		{
			if (srch.Length == 0)
				return srch;

			// alle belegten Zeichen ersetzen, die in Like-Ausdrücken eine Bedeutung haben!
			string[] sa = srch.Replace("_", "\\_").Replace("'", "''").Replace('?', '_').Replace('*', '%').Split(" ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			System.Text.StringBuilder sb = new System.Text.StringBuilder( 400 );
			int i = 0;

			bool first = true;
			foreach (string ss in sa)
			{
				// A term such as "+ABC" returns only "Kurzname like 'ABC%'", discarding any joins
				// built so far and all later terms. A lone "+" falls through to the other
				// branches.
				if (ss[0] == '+' && ss.Length > 1)
				{
					return string.Format("Kurzname like '{0}%' ESCAPE '\\'", ss.Substring(1));
				}
				else if (first && char.IsDigit(ss[0]) || ss.Contains("@"))
				{
					// Because && binds tighter than ||, this covers a first term starting with a
					// digit, or any term containing '@'. The term is matched as a substring in
					// both the _wert and the wert column.
					addjoin(sb, "gbadressekommunikation where _wert like '%" + ss + "%' ESCAPE '\\' OR wert like '%" + ss + "%' ESCAPE '\\'", i++);
				}
				else
				{
					// A fresh normalizer is created for each plain term through the supplied
					// factory.
					IAdressNormalisierer Adress=createNormalisierer();

					string compare;
					int start;

					// A leading '=' asks for exact equality on the token and is stripped; other
					// terms use a prefix match with "like 'tok%'".
					if (ss[0] == '=')
					{
						compare = " ='$'";
						start = 1;
					}
					else
					{
						compare =  " like '$%' ESCAPE '\\'";
						start = 0;
					}

					string[] filtered = Adress.NormalizeSearch(ss.Substring(start));

					foreach (string tok in filtered)
					{
						// Tokens are cut to WortIndexLänge characters, and empty tokens add no
						// join. Each join takes the next alias number from i.
						string tok2 = tok.Substring(0, Math.Min(tok.Length,Adress.WortIndexLänge) );
						if (tok2.Length > 0)
							// Klausel für weiter 'joins'
							addjoin(sb, "GBAdresseWortIndex where Wort " + compare.Replace("$", tok2), i++);
					}
				}
				// first is cleared after every term, even one that added no join, so only the very
				// first term can take the digit branch.
				first = false;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Appends "join (select distinct #Adresse from &lt;s&gt; ) q&lt;num&gt; on
		/// GBAdresse.ID=q&lt;num&gt;.#Adresse ". The distinct keeps one row per address, and the
		/// caller's running counter keeps each alias unique.
		/// </summary>
		private static void addjoin(System.Text.StringBuilder sb, string s, int num)
		{
			sb.Append("join (select distinct #Adresse from ");
			sb.Append(s);
			sb.Append(" ) q" + num.ToString() + " on GBAdresse.ID=q" + num.ToString() + ".#Adresse ");
		}

		#region druckfunktion

		/// <summary>
		/// Only the first tab page (index 0) prints the address through the template assistant;
		/// other pages use the base printing. The assistant created here is closed and disposed
		/// afterwards.
		/// </summary>
		protected override void DoPrint(bool voransicht)
		{
			//  nur im Adressen-Detail-Reiter (erster Reiter beginnend mit Null)
			if (((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPageIndex > 0)
			{
				base.DoPrint (voransicht);
			}
			else
			{
				if (CurrentElem != null)
				{
					GBSchriftverkehrAssistent ass=null;
					printAdressaufkleber(ref ass, voransicht);

					if (ass!=null)
					{
						ass.Close();
						ass.Dispose();
						ass=null;
					}
				}
			}
		}

		/// <summary>
		/// Reads the template combo's items only after CreateControl and takes the first one whose
		/// file exists. With no existing file, it shows an error and returns false. A new assistant
		/// is shown, set to the current element's ID and asked to render the RTF template. If the
		/// caller passes an assistant that already exists, nothing is printed and the result is
		/// false.
		/// </summary>
		private bool printAdressaufkleber(ref GBSchriftverkehrAssistent ass, bool voransicht)
		{
			string vorlagePfad = null;

			// HACK: Hole eine Komponente, damit der AdressDetail-Vorlagen-Pfad ermittelt werden kann
			using (var combo = new GBComboBoxVorlage { Pfad = @"Adressen\", Suchmuster = GEObüroMain.GBEinstellungen.AdressenDetailVorlage })
			{
				combo.CreateControl();
				foreach (VELVORA.Core.Forms.Controls.FileListComboBox.DateiInformation item in combo.Items)
				{
					if (System.IO.File.Exists(item.Datei))
					{
						vorlagePfad = item.Datei;
						break;
					}
				}

			}
			if (vorlagePfad == null)
			{
				ErrorMessage("Es konnte die Vorlage '" + GEObüroMain.GBEinstellungen.AdressenDetailVorlage + "' nicht gefunden werden!");
				return false;
			}

			if (ass == null)
			{
				ass = new GBSchriftverkehrAssistent(true);
				ass.Show();
				// Selektion- auf sich selbst!
				ass.Adresse.ID = Convert.ToInt32(CurrentElem.ElementId);
				return ass.DoRtfFile(vorlagePfad, voransicht);
			}

			return false;
		}
		#endregion

		/// <summary>
		/// The name is built from the base name, then "Liste " when the first control of the
		/// selected page is a GBBasisListe, then the page caption.
		/// </summary>
		public override string getKategorieName()
		{
			string s = base.getKategorieName();
			if ( ((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPage.Items.Count>0 
				&& FirstControlFrom( ((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPage ) is GBBasisListe )
			{
				s = s + ML.ml.ml_string(697, "Liste") + " ";
			}

			s += ((DevExpress.XtraLayout.BaseLayoutItem)((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPage).Text;

			return s;
		}

		/// <summary>
		/// List-like pages write a subtitle plus the list control's own report. Other pages write a
		/// table of value pairs with the additional address data. The base report is appended in
		/// both cases.
		/// </summary>
		public override bool WriteReport(ReportWriter report)
		{
			Control firstControlInTabPage = FirstControlFrom(((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPage);

			GBControl listenGbControl = GetListenGBControl(firstControlInTabPage);
			bool isListenControl = listenGbControl != null;

			WriteWertePaare(report, firstControlInTabPage, isListenControl);
			WriteListenControlTable(report, listenGbControl, isListenControl);

			return base.WriteReport(report);
		}

		private void WriteListenControlTable(ReportWriter report, GBControl listenGbControl, bool isListenControl)
		{
			if (isListenControl)
			{
				WriteTable(report, listenGbControl);
			}
		}

		private void WriteWertePaare(ReportWriter report, Control firstControlInTabPage, bool isListenControl)
		{
			if (isListenControl)
				return;

			OpenTable(report);

			WriteWertePaare(report, firstControlInTabPage);

			CloseTable(report);
		}

		private void WriteWertePaare(ReportWriter report, Control firstControlInTabPage)
		{
			report.WritePaar(firstControlInTabPage);
			WriteZusätzlicheAdressdaten(report);
		}

		private void WriteZusätzlicheAdressdaten(ReportWriter report)
		{
			if (HasZusätzlicheAdressdatenControls())
			{
				WriteZusätzlicheAdressdatenÜberschrift(report);
				WriteZusätzlicheAdressdatenListe(report);
			}
		}

		private void WriteTable(ReportWriter report, GBControl listenGbControl)
		{
			WriteListenüberschrift(report);
			WriteListendaten(report, listenGbControl);
		}

		/// <summary>
		/// A GBControl counts as a list when it is a GBBasisListe or has a GridControl anywhere
		/// below it; any other control yields null.
		/// </summary>
		private GBControl GetListenGBControl(Control control)
		{
			if(!(control is GBControl))
				return null;

			var controlTest = control as GBControl;

			if (control is GBBasisListe)
				return (GBBasisListe)control;

			if(HasGridControl(controlTest))
				return controlTest;

			return null;
		}

		/// <summary>
		/// Searches depth-first through all nested child controls and stops at the first
		/// GridControl.
		/// </summary>
		private bool HasGridControl(Control control)
		{
			if (control is DevExpress.XtraGrid.GridControl)
				return true;

			foreach (var c in control.Controls)
			{
				if (HasGridControl(c as Control))
					return true;
			}

			return false;
		}

		private void WriteZusätzlicheAdressdatenListe(ReportWriter report)
		{
			AdresseUserdaten.WriteControl(AdresseUserdaten, report);
		}

		private void WriteZusätzlicheAdressdatenÜberschrift(ReportWriter report)
		{
			report.WriteTableCategory("Zusätzliche Adressdaten", 2);
		}

		/// <summary>
		/// Looks at the children of AdresseUserdaten's first child control, which must exist.
		/// </summary>
		private bool HasZusätzlicheAdressdatenControls()
		{
			return AdresseUserdaten.Controls[0].Controls.Count > 0;
		}

		private void WriteListendaten(ReportWriter report, GBControl control)
		{
			control.WriteReport(report);
		}

		private void WriteListenüberschrift(ReportWriter report)
		{
			string ueberschrift = "Liste der " + ((DevExpress.XtraLayout.BaseLayoutItem)((DevExpress.XtraLayout.TabbedGroup)tab).SelectedTabPage).Text;
			report.WriteSubTitel(ueberschrift);
		}

		private void CloseTable(ReportWriter report)
		{
			report.CloseTag();
		}

		private void OpenTable(ReportWriter report)
		{
			report.OpenTag("table");
		}
		#region import / export

		/// <summary>
		/// Follows ActiveControl through nested ContainerControls down to a non-container. If a
		/// container has no active control, the recursion receives null and returns null.
		/// </summary>
		private Control FindFocusedControl(Control control)
		{
			var container = control as ContainerControl;
			if (container == null)
			{
				return control;
			}

			return FindFocusedControl(container.ActiveControl);
		}

		/// <summary>
		/// When focus is not on a text editor (including the null case), clipboard address data is
		/// imported instead of the normal paste. Without usable data, base.OnEinfuegen runs.
		/// </summary>
		public override bool OnEinfuegen()
		{
			Control focus = FindFocusedControl(this);
			if (!this.IsEditControl(focus))
			{
				// Adressdaten aus der Zwischenablage ist nur in der Adressen-Verwaltung möglich!
				object adrData = this.GetAdressDataFromClipboard();
				if (adrData != null)
				{
					this.ImportAdressData(adrData);
					return true;
				}
			}

			return base.OnEinfuegen();
		}

		private bool IsEditControl(Control focusedControl)
		{
			return focusedControl is GBRtfTextBox || focusedControl is TextBox || focusedControl is ComboBox || focusedControl is TextEdit || focusedControl is GBRichTextBox;
		}

		/// <summary>
		/// Liefert die Daten aus der Zwischenablage.
		/// </summary>
		/// <remarks>
		/// Folgendes Formate werden unterstützt:
		/// <list><item>1. Mehrzeiliger Text, der auf eine PLZ im ersten Drittel des Texte endet</item>
		/// <item>2. Adressdaten, die in den anderen Adressen-Controls mit Copy kopiert wurden</item></list>
		/// </remarks>
		/// <returns></returns>
		protected object GetAdressDataFromClipboard()
		{
			// Returns a DataSet for addresses copied from the address controls, a string[] of text
			// lines, or null. ImportAdressData tells the first two apart by type.
			IDataObject data = Clipboard.GetDataObject();

			DataSet ds = ((GBComboBoxAdresse)AuswahlComboBox).GetAdressDataSetFromClipboard(data);
			if (ds != null)
			{
				return ds;
			}

			return GetAdressLinesFromClipboard(data);
		}

		/// <summary>
		/// After CRLF is turned into LF, each fallback separator (CR, then ';', then ',') is tried
		/// only while fewer than two line breaks exist. Example: "Firma X;Hauptstr. 1;12345
		/// Musterstadt" becomes three lines. The lines are returned only if one of them passes
		/// IsPlzZeile.
		/// </summary>
		private object GetAdressLinesFromClipboard(IDataObject data)
		{
			string text = data.GetData(DataFormats.Text) as string;
			if (text == null)
			{
				return null;
			}

			text = text.Replace("\r\n", "\n"); // Aus Excel kommen andere CR/LF-Kombinationen -> alle auf Unix: \n
			if (countchars(text, '\n') < 2)
				text = text.Replace('\r', '\n');

			if (countchars(text, '\n') < 2)
				text = text.Replace(';', '\n');

			if (countchars(text, '\n') < 2)
				text = text.Replace(',', '\n');

			string[] lines = text.Split("\n".ToCharArray());
			foreach (string line in lines)
			{
				if (this.IsPlzZeile(line))
				{
					return lines;
				}
			}

			return null;
		}

		/// <summary>
		/// Each hit moves pos just past the found character; a miss makes IndexOf return -1, so pos
		/// becomes 0 and the loop ends. Example: "a\nb\n" with '\n' gives 2.
		/// </summary>
		private int countchars(string s, char c)
		{
			int count = 0;
			int pos=0;
			while ((pos = s.IndexOf(c,pos) + 1) > 0)
			{
				count++;
			}
			return count;
		}

		/// <summary>
		/// Adressdaten importieren.
		/// </summary>
		/// <remarks>
		/// Folgendes Formate werden unterstützt:
		/// <list><item>1. Mehrzeiliger Text, der auf eine PLZ im ersten Drittel des Texte endet</item>
		/// <item>2. Datentabelle, wie sie aus den Adress-Controls copy erzeugt werden kann</item></list>
		/// </remarks>
		/// <returns></returns>
		private void ImportAdressData(object data)
		{
			// With no loaded data, OnNeu creates a new record first, so that _bm.Current has a row
			// to fill.
			if (this.ds == null || this.ds.Tables.Count == 0)
			{
				this.OnNeu();
			}

            DataRow adresseRow = ((DataRowView)_bm.Current).Row;

			// 1. Versuch einen Adress-Datensatz aus der Zwischenablage zu importieren

			DataSet adressData = data as DataSet;
			if (adressData != null)
			{
				// Identity, audit, hierarchy and anonymization columns are never copied, nor are
				// read-only columns. The other columns are copied by name from the first row of
				// the first source table, so that table must contain each such column.
				var skipCols = new System.Collections.ArrayList
				{
					"ID", "Datum_archiviert", "#Benutzer_#geändert", "#Benutzer_#angelegt", "#Benutzer_#anonymisiert",
					"#Adresse#übergeordnet", "Datum_angelegt", "Datum_geändert", "Datum_anonymisiert", "Anonym"
				};

				int cnt = adresseRow.ItemArray.Length;
				DataRow row = adressData.Tables[0].Rows[0];
				DataTable adrTab = adresseRow.Table;
				for (int i = 0; i < cnt; i++)
				{
					DataColumn dataColumn = adrTab.Columns[i];
					string s = dataColumn.ColumnName;
					if (!dataColumn.ReadOnly && !skipCols.Contains(s))
					{
						adresseRow[i] = row[s];
					}
				}

				// Existing contact entries are cleared first. Each row of the second table then
				// adds one entry from its Typ, Name, Wert and Sortierung.
				Command.Execute(kontaktdatenViewModel.ClearDataSetCommand, null);

				// Kontaktdaten importieren
				foreach (DataRow vRow in adressData.Tables[1].Rows)
				{
					var newValues = new KontaktdatenParameter((Contracts.Data.Kommunikationstyp)vRow["Typ"],
																	 vRow["Name"].ToString(),
					                    							 vRow["Wert"].ToString(),
					                    							 (int)vRow["Sortierung"]);
					Command.Execute(kontaktdatenViewModel.AddKommunikationsDatenCommand, newValues);
				}
			}
			else
			{
				string[] lines = data as string[];

				// erste Zeile ist die Adressanrede
				for (int i = 1; i < lines.Length; i++)
				{
					if (this.IsPlzZeile(lines[i]))
					{
						string plzzeile = lines[i];

						// The line is split at its first space, e.g. "12345 Musterstadt" gives plz
						// "12345" and ort "Musterstadt".
						int pos = plzzeile.IndexOf(' ');
						adresseRow["plz"] = plzzeile.Substring(0, pos);
						adresseRow["ort"] = plzzeile.Substring(pos + 1);

						int iVDAZ = i - 1;
						// If the line above the postal line holds a digit, it is split before that
						// digit: "Hauptstr. 12" gives strasse "Hauptstr." and hausnr "12". The
						// character before the digit is dropped, and Math.Max stops a negative
						// length when the digit comes first. Without a digit, iVDAZ moves up so
						// that the line is parsed as a name or company line.
						int pos2 = lines[iVDAZ].IndexOfAny("1234567890".ToCharArray());
						if (pos2 >= 0)
						{    // hier wird ggf. "Straße" und "Hausnummer" geteilt.
							string strhnr = lines[iVDAZ];
							adresseRow["strasse"] = strhnr.Substring(0, Math.Max(0, pos2 - 1)).Trim();
							adresseRow["hausnr"] = strhnr.Substring(pos2).Trim();
						}
						else
							// Straße brauchen wir noch nicht:
							iVDAZ++;

						// max. fünf Zeilen für VD/AZ
						if (iVDAZ > 5)
							iVDAZ = 5;

						// erste means the first name slot is still free, and hatZwei stops name
						// parsing after the second person. inFirma sends all later lines to the
						// company. anrede2 keeps the second person's salutation line.
						string firma = "";
						bool hatVorname = false;
						bool erste = true;
						bool hatZwei = false;
						bool inFirma = false;
						string anrede2 = null;

						var ac = new AdressenKonvertierung();

						for (int j = 0; j < iVDAZ; j++)
						{
							if (lines[j].Length > 0)
							{
								string s = lines[j];
								string lows = s.ToLower();
								if (!hatZwei)
								{
									// die Anrede soll einfach ermittelt werden, indem nur am Anfang des Strings nach den gängigen Anrede-Präfixen gesucht wird
									if (lows.StartsWith("herr"))
									{
										// Anrede
										if (erste)
										{
											// "Herr" gives salutation 0 in the first slot; on a
											// later line it goes to the second slot and the line
											// is kept in anrede2.
											adresseRow["#PAnrede"] = 0;
										}
										else
										{
											adresseRow["#PAnrede#PAnrede2"] = 0;
											anrede2 = s;
										}
										// Removes "Herr", and also the "n" of "Herrn", e.g. "Herrn
										// X Y" becomes "X Y".
										s = s.Substring(4).Trim();
										if (s.StartsWith("n "))
										{
											s = s.Substring(1).Trim();
										}
										hatVorname = true;
									}
									else if (lows.StartsWith("frau"))
									{
										// Anrede
										if (erste)
										{
											adresseRow["#PAnrede"] = 1;
										}
										else
										{
											adresseRow["#PAnrede#PAnrede2"] = 1;
											anrede2 = s;
										}
										s = s.Substring(4).Trim();
										hatVorname = true;
									}
									else
									{
										// Without a salutation, a line counts as a person when it
										// has more than one word and AdressenKonvertierung does
										// not classify it as a company.
										hatVorname = lows.Split(" ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries).Length > 1 && !ac.IsFirma(lows);
									}
								}
								if (!hatZwei && hatVorname)
								{
									// Name
									string[] gesamtname = s.Split(" ".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
									if (gesamtname.Length > 0)
									{
										// The last word becomes the surname and the rest the first
										// name, e.g. "Anna Maria Beispiel" gives "Anna Maria" and
										// "Beispiel". The second name found fills
										// Vorname2/Nachname2 and sets hatZwei.
										string nachname = gesamtname[gesamtname.Length - 1];
										string vorname = "";
										if (gesamtname.Length > 1)
										{
											vorname = String.Join(" ", gesamtname, 0, gesamtname.Length - 1);
										}

										string slot = "";
										if (erste)
										{
											erste = false;
										}
										else
										{
											slot = "2";
											hatZwei = true;
										}

										adresseRow["Vorname" + slot] = vorname;
										adresseRow["Nachname" + slot] = nachname;
									}
								}
								else if (inFirma | ac.IsFirma(lows) || (firma.Length == 0 && j == iVDAZ - 1))
								{
									// Firma
									firma += lines[j] + Environment.NewLine;
								}
								else
								{
									// A line that is neither a name nor a company becomes the
									// department, and every following line then goes to firma.
									// Company lines, and the last parsed line when no company text
									// exists yet, are collected in firma with line breaks.
									adresseRow["Abteilung"] = s;
									inFirma = true;
								}
							}
						}

						// den Zeilenumbruch am Ende des firma Strings entfernen
						if (firma.Length > 0)
						{
							// Removes the trailing line break. When no department line was seen,
							// the second person's salutation line is put into Abteilung.
							firma = firma.Substring(0, firma.Length - Environment.NewLine.Length);
							adresseRow["firma"] = firma;
							if (!inFirma)
							{
								adresseRow["Abteilung"] = anrede2;
							}
						}

						// Firma-Label anzeigen / ausblenden
						SetLayoutItemVisible(layoutControlItemFirma, !adresseRow.IsNull("Firma"));

						var kommKat = Contracts.Data.Kommunikationstyp.Telefon;
						while (++i < lines.Length)
						{
							string lowl = lines[i];
							if (lowl.Contains("@")) // Wir gehen von einer EMail-Adresse aus
							{
								kommKat = Contracts.Data.Kommunikationstyp.Email;
							}
							else if (lowl.IndexOf(':') >= 0 || lowl.IndexOf("www", 0, StringComparison.OrdinalIgnoreCase) >= 0)
							{
								kommKat = Contracts.Data.Kommunikationstyp.URL;
							}

							var newValues = new KontaktdatenParameter(kommKat, string.Empty, lowl, 0);
							Command.Execute(kontaktdatenViewModel.AddKommunikationsDatenCommand, newValues);

							kommKat = Contracts.Data.Kommunikationstyp.Fax; // alle weiteren Einträge als Fax
						}

						// das war's ....
						break;
					}
				}
			}

			// Commits the filled row; a failure is only shown as a message.
			try
			{
				// Alle Änderungen zurueck in den Datensatz schreiben.
				_bm.EndCurrentEdit();
			}
			catch (Exception ex)
			{
				ErrorMessage(ex.Message);
			}
		}


		/// <summary>
		/// Needs more than 8 characters, five digits, whitespace at index 5 and letters at indices
		/// 6 and 7. The length check keeps these indices in range. "12345 Ab" (8 chars) is
		/// rejected; "12345 Abc" is accepted.
		/// </summary>
		private bool IsPlzZeile(string s)
		{
			bool isPlz = s.Length > 8;
			if (!isPlz)
			{
				return false; // so kurz kann PLZ + OrtsName nicht sein
			}

			for (int i = 0; i < 5; i++)
			{
				if (!Char.IsDigit(s[i]))
				{
					isPlz = false;
				}
			}
			isPlz &= Char.IsWhiteSpace(s[5]);
			isPlz &= Char.IsLetter(s[6]);
			isPlz &= Char.IsLetter(s[7]);
			return isPlz;
		}

		/// <summary>
		/// Opens the phone book and fills its search from the current row. A company name, with
		/// line breaks replaced by spaces, takes precedence over the surname, and a null number
		/// becomes empty. Nothing is set when _bm is null.
		/// </summary>
		private void OnStartTelefonbuchsuche(string telefonnummer)
		{
			((DevExpress.XtraBars.BarItem)GEObüroMain.gbform.barButtonItemTelefonbuch).PerformClick();
			GBTelefonbuch telefonDetail = GEObüroMain.gbform.FindOrOpenFormDetail("Telefonbuch", false).ObjektControl as GBTelefonbuch;
			var parameter = new GBTelefonbuch.TelefonbuchSucheParameter();

			if (_bm != null)
			{
				var dataRowView = (DataRowView) _bm.Current;
				parameter.Name = dataRowView.Row.IsNull("Firma") ? dataRowView.Row["Nachname"].ToString() : dataRowView.Row["Firma"].ToString().Replace(Environment.NewLine, " ");
				parameter.Vorname = dataRowView.Row["Vorname"].ToString();
				parameter.Strasse = dataRowView.Row["Strasse"].ToString();
				parameter.Hausnummer = dataRowView.Row["Hausnr"].ToString();
				parameter.Ort = dataRowView.Row["Ort"].ToString();
				parameter.Plz = dataRowView.Row["Plz"].ToString();
				parameter.TelNummer = telefonnummer;
				if (parameter.TelNummer == null)
					parameter.TelNummer = String.Empty;
				parameter.PhonetischeSuche = true;
				parameter.Adresse = this;

				telefonDetail.SuchParameter = parameter;
			}
		}
		#endregion

		#region Visualisiere

		/// <summary>
		/// Uses the first row of the first table. Deleted rows are skipped, because reading their
		/// current values would throw.
		/// </summary>
		private void dropDownButton1_Visualisieren(object sender, EventArgs e)
		{
			try
			{
				DataRow row = ds.Tables[0].Rows[0];
				// nur bei nicht gelöschten Adressen
				if (row.RowState != DataRowState.Deleted)
				{
					mapService.Value.VisualisiereImWebBrowser(row["Strasse"]?.ToString(), row["Hausnr"]?.ToString(), row["plz"]?.ToString(), row["ort"]?.ToString());
				}
			}
			catch (Exception ex)
			{
				ErrorMessage(string.Format(ML.ml.ml_string(2010, "Visualisierung nicht möglich!{0}{1}"), Environment.NewLine, ex.Message));
			}
		}

		/// <summary>
		/// Builds a route from the office to the current address and starts it, but not for a
		/// deleted row.
		/// </summary>
		private void dropDownButton1_CalcRoute(object sender, EventArgs e)
		{
			try
			{
				Firma firma = new Firma(null);
				int? idFirma = firma.GetCurrentFirmaId(false);

				DataRow row = ds.Tables[0].Rows[0];
				// nur bei nicht gelöschten Adressen
				if (row.RowState != DataRowState.Deleted)
				{
					googleMap.Clear();
					googleMap.SetBüroToStart(null);
					googleMap.SetZielAdresse(row["Strasse"].ToString() + " " + row["Hausnr"]?.ToString(), row["plz"].ToString(), row["ort"].ToString());
					googleMap.Go();
				}
			}
			catch (Exception ex)
			{
				ErrorMessage(ML.ml.ml_string(2019, "Visualisierung nicht möglich!") + Environment.NewLine + ex.Message);
			}

		}
		#endregion

		#region buttons: plz, anrede, vd/az, az, telefon/handy 1-3

		private void btnPLZCheck_Click(object sender, EventArgs e)
		{
			CheckPlz();
		}

		private void btnPostfachPLZ_Click(object sender, EventArgs e)
		{
			CheckPostfachPlz();
		}

		private void Anrede_TextChanged(object sender, EventArgs e)
		{
			setPersonAnreden();
		}

		/// <summary>Erkennt im Namensfeld den männlichen bzw. weiblichen Teil und setzt
		/// die betreffenden Anrede-Felder entsprechend</summary>
		private void setPersonAnreden()
		{
			if (editorWrapperControlPAnrede.Edit.DataBindings.Count > 0)
			{
				// The positions of "herr", "fr" and "eheleute" in the template text decide the
				// salutations. Only the salutation of a name set that is still empty is changed.
				string s = editorWrapperControlVorlage.Edit.Text.ToLower();
				int hern = s.IndexOf("herr");
				int frau = s.IndexOf("fr");
				int eheleute = s.IndexOf("eheleute");

				// ist das erste Namen-Set belegt?
				bool notEmpty1 = (textEditVorname.Text != null && textEditVorname.Text != "")
							 || (buttonEditNachname.Text != null && buttonEditNachname.Text != "");
				// ist das zweite Namen-Set belegt?
				bool notEmpty2 = (textEditVorname2.Text != null && textEditVorname2.Text != "")
							 || (buttonEditNachname2.Text != null && buttonEditNachname2.Text != "");
							
				// "Eheleute" ohne "Herr... Frau..." wird jetzt für Herr und Frau erkannt
				if (eheleute > -1 && frau == -1 && hern == -1)
				{
					// "Eheleute" alone is treated as "frau" before "herr", so person 1 becomes
					// female (1) and person 2 male (0).
					frau = 1;
					hern = 2;
				}
				
				if (frau > -1 && hern == -1)
				{
					if( !notEmpty1 )
					{											   
						editorWrapperControlPAnrede.Edit.EditValue = 1;
					}
					
					if( !notEmpty2 )
					{
						editorWrapperControlPAnrede2.Edit.EditValue = System.DBNull.Value;
					}
				}
				else if (hern > -1 && frau == -1)
				{
					if( !notEmpty1 )
					{											   
						editorWrapperControlPAnrede.Edit.EditValue = 0;
					}
					
					if( !notEmpty2 )
					{
						editorWrapperControlPAnrede2.Edit.EditValue = System.DBNull.Value;
					}
				}
				else if (hern > -1 && frau > -1)
				{
    				// The earlier word wins the first slot: in "herr und frau", hern=0 and frau=9,
    				// so person 1 gets 0 and person 2 gets 1.
    				if (frau > hern)
					{
						if( !notEmpty1 )
						{
							editorWrapperControlPAnrede.Edit.EditValue = 0;
						}
						if( !notEmpty2 )
						{
    						editorWrapperControlPAnrede2.Edit.EditValue = 1;
						}
					}
					else
					{
						if( !notEmpty1 )
						{											   
							editorWrapperControlPAnrede.Edit.EditValue = 1;
						}
						
						if( !notEmpty2 )
						{							
    						editorWrapperControlPAnrede2.Edit.EditValue = 0;
						}
    				}
				} 
				
				// Schreibe geänderte Inhalte in den Datensatz zurück.
				editorWrapperControlPAnrede.Edit.DataBindings[0].WriteValue();
				// Both salutation editors must have a binding, as both are written back here.
				editorWrapperControlPAnrede2.Edit.DataBindings[0].WriteValue();
			}
		}
		#endregion


		private void SetVorlageVisible(bool b)
		{
			SetLayoutItemVisible(layoutControlItemKonfiguration, b);
		}

		private void Nachname2_Enter(object sender, EventArgs e)
		{
			// Fills an empty second surname with the first one when the field is entered.
			if (string.IsNullOrEmpty(buttonEditNachname2.Text))  // bevor der erste gesetzt wurde, ist er null. wenn er dann fokussiert wird, ist er "". EditValue wird nicht wiederhergestellt.
				buttonEditNachname2.Text = buttonEditNachname.Text;
		}

		private void dockManager_LayoutUpgrade(object sender, DevExpress.Utils.LayoutUpgradeEventArgs e)
		{
			// Evtl. die mit 'Visibility Hidden' abgelegten Docking-Panels wieder sichtbar machen
			// Zur Erinnerung: 'Visibility Hidden' ist nicht das gleiche wie 'Visible False'
			if (dockPanelAdresseUserdaten.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
				dockPanelAdresseUserdaten.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
			if (dockPanelInfos.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
				dockPanelInfos.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
			if (dockPanelKontaktdaten.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
				dockPanelKontaktdaten.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
			if (dockPanelNotizen.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden)
				dockPanelNotizen.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

		#region ISettingItemGenerator member
		public Core.Contracts.Settings.ISettingsItem GetSettingsItem(string name)
		{
			// Delegates the lookup to controlPathProviderGenerator.
			return controlPathProviderGenerator.GetSettingsItem(name);
		}
		#endregion
		public void PresetNewAdresse(string telefonnummer)
		{
			// Pending window messages are processed before OnNeu creates the record. A number
			// starting with "01" is stored as Handy (e.g. "0171…"), any other as Telefon.
			Application.DoEvents();
			OnNeu();

			KontaktdatenParameter p = new KontaktdatenParameter
																	(telefonnummer.StartsWith("01")
																	 	? Contracts.Data.Kommunikationstyp.Handy
																	 	: Contracts.Data.Kommunikationstyp.Telefon,
																	 string.Empty,
																	 telefonnummer, 0);

			Command.Execute(kontaktdatenViewModel.AddKommunikationsDatenCommand, p);
		}

		public void SaveDialogKonfigurationTo(System.Collections.ArrayList settings, object focusedControl)
		{
			// Stores the section toggles first, then every bound control with non-empty text,
			// leaving out check boxes and read-only TextBoxes. The focused field comes last with a
			// null value.
			settings.Add(new System.Collections.DictionaryEntry("labelAnrede", checkButtonAnrede.Checked));
			settings.Add(new System.Collections.DictionaryEntry("labelFirma", checkButtonFirma.Checked));
			settings.Add(new System.Collections.DictionaryEntry("labelZusatz", layoutControlItemAbteilung.Visible || layoutControlItemZusatz.Visible));
			settings.Add(new System.Collections.DictionaryEntry("labelPerson2", checkButtonPerson2.Checked));
			settings.Add(new System.Collections.DictionaryEntry("labelFunktion", checkButtonFunktion.Checked));
			settings.Add(new System.Collections.DictionaryEntry("labelLand", checkButtonLand.Checked));
			settings.Add(new System.Collections.DictionaryEntry("labelPostfach", checkButtonPostfach.Checked));

			string fokusField = null;
			foreach (Binding binding in Bm.Bindings)
			{
				if (binding.Control == focusedControl)
					fokusField = binding.BindingMemberInfo.BindingField;

				if (binding.Control.Text != null &&
					binding.Control.Text.Length > 0 &&
					!(binding.Control is CheckBox) &&
					!(binding.Control is GBCheckBox))
				{
					if (!(binding.Control is TextBox) || ((TextBox)binding.Control).ReadOnly == false)
					{
						object value = GetControlValue(binding.Control);
						string fieldName = GetFieldName(binding.BindingMemberInfo.BindingField);
						settings.Add(new System.Collections.DictionaryEntry(fieldName, value));
					}
				}
			}
			if (fokusField != null)
				settings.Add(new System.Collections.DictionaryEntry(GetFieldName(fokusField), null));
		}

		private object GetControlValue(Control control)
		{
			object value;
			// BaseComboBox is checked before BaseEdit, so a combo box yields SelectedValue and
			// other editors yield EditValue; anything else falls back to Text.
			if (control is BaseComboBox)
			{
				value = ((BaseComboBox)control).SelectedValue;
			}
			else if (control is BaseEdit)
			{
				value = ((BaseEdit)control).EditValue;
			}
			else
			{
				value = control.Text;
			}
			return value;
		}

		private string GetFieldName(string text)
		{
			// Removes every '#', e.g. "#PAnrede" becomes "PAnrede".
			return text.Replace("#", "");
		}
	}
}
