/*
 * Handles the address control's printing, report export, clipboard import, postcode checks and
 * configuration saving. A search string becomes SQL join clauses that each narrow the address set.
 * Clipboard data comes in either as a DataSet or as text lines that are split into name, company,
 * street, postcode and contact fields. Report output writes either a key-value table or the list
 * on the selected tab page. Almost all of these methods read and write the current row through the
 * shared binding manager, and then commit it with EndCurrentEdit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraLayout.Customization.Controls;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Functions;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms.GBSchriftverkehrDlg;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.Core.Forms.Controls.FileListComboBox;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    /// <summary>
    /// Anwendersteuerelement zur Pflege von Adressen und Kontakten von <see cref="GEObüroMain"/>.
    /// </summary>
    public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog {

		/// <summary>
		/// Commits the pending edit of the current row through the binding manager so that bound
		/// values reach the DataRow; it does not call AcceptChanges on the data.
		/// </summary>
		void AcceptChangesForChangedRows() {
			Bm.EndCurrentEdit();
        }
        #region Sonderfälle

        #region PostleitzahlenCheck

        /// <summary>
        /// Runs the controller's postcode check on the values currently typed in, and stores the
        /// district (Ortsteil) it returns in the user-data record.
        /// </summary>
        private void CheckPlz() {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try {
                string ortsteil = string.Empty;
                // The editors are pushed into the data source first, because the controller reads
                // the row, not the editors; without this a value typed but not yet committed would
                // be missed.
                WriteValueToDatasource(textEditPlz);
                WriteValueToDatasource(textEditOrt);
                WriteValueToDatasource(textEditStraße);

                if (controller.CheckPLZ(ref ortsteil)) {
                    CurrencyManager cm = AdresseUserdaten.Bm as CurrencyManager;
                    DataView view = cm.List as DataView;
                    if (view.Table.Columns.Contains("Ortsteil")) {
                        // The user-data view may be empty for a new address, so a row is added
                        // before the district is written to the current row.
                        if (view.Count == 0) {
                            //es gibt noch keinen Datensatz, also wird ein neuer hinzugefügt.
                            view.AddNew();
                        }
                        DataRowView row = cm.Current as DataRowView;
                        // The district is written only when it differs, so an unchanged value does
                        // not put the row into edit.
                        if (!row["Ortsteil"].Equals(ortsteil)) {
                            row.BeginEdit();
                            row["Ortsteil"] = ortsteil;
                            row.EndEdit();
                        }
                    }
                    AcceptChangesForChangedRows();
                }
            } catch (Exception ex) {
                communicator.Error("Postleitzahlenprüfung", string.Format(ml.ml_string(4655, "Bei der Postleitzahlprüfung trat ein Fehler auf:\n\n{0}"), ex.Message), ex);
            } finally {
                // Resetting the cursor in finally restores it even after an error was reported.
                Cursor.Current = Cursors.Default;
            }

		}

        /// <summary>
        /// Runs the controller's PO-box postcode check and commits the result; errors are shown to
        /// the user rather than thrown.
        /// </summary>
        public void CheckPostfachPlz() {
            try {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                controller.CheckPostfachPlz();
                AcceptChangesForChangedRows();
            } catch (Exception ex) {
                communicator.Error("Postleitzahlenprüfung", string.Format(ml.ml_string(4655, "Bei der Postleitzahlprüfung trat ein Fehler auf:\n\n{0}"), ex.Message), ex);
            }
            // Reached after both success and a handled error, because the catch block does not
            // rethrow.
            Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Pushes the editor's value through its first binding, so the control needs at least one
        /// data binding.
        /// </summary>
        private void WriteValueToDatasource(Control control) {
            control.DataBindings[0].WriteValue();
        }
        private void menuPLZAutomatik_Click(object sender, EventArgs e) {
            var mi = menuPLZAutomatik;
            mi.Checked = !mi.Checked;
        }

		#endregion
        /// <summary>
        /// Generiert die Join-Klausel zur Suche nach Adressen.
        /// </summary>
        /// <returns>Beginnt ein Ausdruck mit + (Plus), so wird eine Bedingung für
        /// die Suche nach Kurznamen erzeugt.</returns>
        public static string createAdressJoinKlausel(string srch) {
            // Uses the default normaliser; the overload below takes a factory so a different
            // normaliser can be supplied.
            return createAdressJoinKlausel(srch, () => new AdressNormalisierer());
        }

        /// <summary>
        /// Builds one "join (select distinct #Adresse ...) qN" clause per search word, so an
        /// address must match every word. Example: "mül 12" becomes two word-index joins, q0 and
        /// q1. An empty string returns unchanged.
        /// </summary>
        public static string createAdressJoinKlausel(string srch, Func<IAdressNormalisierer> createNormalisierer) {
            if (srch.Length == 0) {
                return srch;
            }
            // Underscores are escaped before '?' is turned into '_', so only the user's '?' acts
            // as a one-character wildcard; '*' becomes '%', and doubled quotes keep a quote inside
            // the SQL literal.
            var terms = srch.Replace("_", @"\_").Replace("'", "''").Replace('?', '_').Replace('*', '%').Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder(400);
            var joinIndex = 0;
            var firstTerm = true;
            foreach (var term in terms) {
                // A term like "+ab" ends the search at once with a short-name prefix condition,
                // and any joins built for earlier terms are dropped; a lone "+" falls through to
                // the other branches.
                if (term[0] == '+' && term.Length > 1) {
                    return string.Format("Kurzname like '{0}%' ESCAPE '\\'", term.Substring(1));
                } else if (firstTerm && Char.IsDigit(term[0]) || term.Contains("@")) {
                    // Looks in both the _wert and wert columns with a contains pattern, e.g.
                    // "0171" gives like '%0171%'.
                    addjoin(sb, "gbadressekommunikation where _wert like '%" + term + "%' ESCAPE '\\' OR wert like '%" + term + "%' ESCAPE '\\'", joinIndex++);
                } else {
                    // A new normaliser is created for each plain term.
                    var normalisierer = createNormalisierer();
                    string useWhere;
                    int substrIndex;
                    // A leading '=' asks for exact word equality; otherwise the word is a prefix
                    // match.
                    if (term[0] == '=') {
                        useWhere = " ='$'";
                        substrIndex = 1;
                    } else {
                        useWhere = " like '$%' ESCAPE '\\'";
                        substrIndex = 0;
                    }
                    foreach (var normWort in normalisierer.NormalizeSearch(term.Substring(substrIndex))) {
                        // Normalised words are cut to the index's word length, since the word
                        // index stores only that many characters; empty results add no join.
                        var besint = normWort.Substring(0, Math.Min(normWort.Length, normalisierer.WortIndexLänge));
                        if (besint.Length > 0) {
                            addjoin(sb, "GBAdresseWortIndex where Wort " + useWhere.Replace("$", besint), joinIndex++);
                        }
                    }
                }
                firstTerm = false;
            }
            return sb.ToString();
        }

        /// <summary>
        /// The running number gives each subquery a unique alias; it is joined to GBAdresse.ID, so
        /// the clauses chain as inner joins.
        /// </summary>
        private static void addjoin(StringBuilder sb, string s, int num) {
            sb.Append("join (select distinct #Adresse from ");
            sb.Append(s);
            sb.Append(" ) q" + num + " on GBAdresse.ID=q" + num + ".#Adresse ");
        }

        /// <summary>
        /// Druckt die aktuelle Adresse oder zeigt eine Vorschau davon an.
        /// </summary>
        protected override void DoPrint(bool voransicht) {
            // Pages other than the first use the inherited list printing; the first page prints
            // the address through a document template.
            if (tab.SelectedTabPageIndex > 0) {
                base.DoPrint(voransicht);
                return;
            }
            if (CurrentElem != null) {
                GBSchriftverkehrAssistent newA = null;
                // The assistant is passed in as null, so a new one is always created; it is closed
                // and disposed here after printing.
                printAdressaufkleber(ref newA,voransicht);
                if (newA != null) {
                    newA.Close();
                    newA.Dispose();
                    newA = null;
                }
            }
        }

        /// <summary>
        /// Returns false if no template file exists or if an assistant was already supplied.
        /// Otherwise it opens the correspondence assistant for the current address and returns the
        /// result of rendering the RTF template.
        /// </summary>
        private bool printAdressaufkleber(ref GBSchriftverkehrAssistent ass, bool voransicht) {
            string vorlagenname = null;

            using (var vw = new GBComboBoxVorlage {
                Pfad = "Adressen" + Path.DirectorySeparatorChar,
                Suchmuster = GEObüroMain.GBEinstellungen.AdressenDetailVorlage
            }) {
                // CreateControl fills the combo's item list from the folder and the search
                // pattern; the first listed file that exists on disk becomes the template.
                vw.CreateControl();
                foreach (DateiInformation item in vw.Items) {
                    if (File.Exists(item.Datei)) {
                        vorlagenname = item.Datei;
                        break;
                    }
                }
            }
            if (vorlagenname == null) {
                base.ErrorMessage("Es konnte die Vorlage '" + GEObüroMain.GBEinstellungen.AdressenDetailVorlage + "' nicht gefunden werden!");
                return false;
            }
            if (ass == null) {
                ass = new GBSchriftverkehrAssistent(true);
                ass.Show();
                // The address ID is set after Show and before DoRtfFile, so that the template is
                // filled with this address.
                ass.Adresse.ID = Convert.ToInt32(this.CurrentElem.ElementId);
                return ass.DoRtfFile(vorlagenname, voransicht);
            } else
                return false;

        }
        /// <summary>
        /// Gibt die Kategorie der aktiven Seite zurück.
        /// </summary>
        public override string getKategorieName() {
            // Appends "Liste " when the first control on the selected page is a GBBasisListe, then
            // the page caption; e.g. base category + "Liste " + page title.
            var kat = base.getKategorieName();
            if (tab.SelectedTabPage.Items.Count > 0 && (this.FirstControlFrom(tab.SelectedTabPage) as GBBasisListe) != null)
                kat += ml.ml_string(697, "Liste") + " ";
            kat += tab.SelectedTabPage.Text;
            return kat;
        }

        /// <summary>
        /// Writes either the page's key-value pairs or its list table (never both), then lets the
        /// base class add its own output.
        /// </summary>
        public override bool WriteReport(ReportWriter report) {
            var firstControlInTabPage = FirstControlFrom(tab.SelectedTabPage);
            GBControl listenGbControl = GetListenGBControl(firstControlInTabPage);
            bool isListenControl = listenGbControl != null;
            
            WriteWertePaare(report, firstControlInTabPage, isListenControl);
            WriteListenControlTable(report, listenGbControl, isListenControl);
            return base.WriteReport(report);
        }

        private void WriteListenControlTable(ReportWriter report, GBControl listenGbControl, bool isListenControl) {
            if (isListenControl) {
                WriteTable(report, listenGbControl);
            }
        }

        private void WriteWertePaare(ReportWriter report, Control firstControlInTabPage, bool isListenControl) {
            if (isListenControl) {
                return;
            }
            OpenTable(report);
            WriteWertePaare(report, firstControlInTabPage);
            CloseTable(report);
        }

        private void WriteWertePaare(ReportWriter report, Control firstControlInTabPage) {
            report.WritePaar(firstControlInTabPage);
            WriteZusätzlicheAdressdaten(report);
        }

        private void WriteZusätzlicheAdressdaten(ReportWriter report) {
            if (HasZusätzlicheAdressdatenControls()) {
                WriteZusätzlicheAdressdatenÜberschrift(report);
                WriteZusätzlicheAdressdatenListe(report);
            }
        }

        private void WriteTable(ReportWriter report, GBControl listenGbControl) {
            WriteListenüberschrift(report);
            WriteListendaten(report, listenGbControl);
        }

        /// <summary>
        /// A GBControl counts as a list if it is a GBBasisListe or has a GridControl anywhere in
        /// its control tree; any other control returns null.
        /// </summary>
        private GBControl GetListenGBControl(Control control) {
            if ((control as GBControl) == null) {
                return null;
            }
            if ((control as GBBasisListe) != null) {
                return (GBControl) control;
            }
            if (HasGridControl((GBControl) control)) {
                return (GBControl) control;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search through all nested child controls, stopping at the first GridControl.
        /// </summary>
        private bool HasGridControl(Control control) {
            if (control as GridControl != null) {
                return true;
            }
            foreach (Control subControl in control.Controls) {
                if (HasGridControl(subControl)) {
                    return true;
                }
            }
            return false;
        }

        private void WriteZusätzlicheAdressdatenListe(ReportWriter report) {
            AdresseUserdaten.WriteControl(AdresseUserdaten, report);
        }


        private void WriteZusätzlicheAdressdatenÜberschrift(ReportWriter report) {
            report.WriteTableCategory("Zusätzliche Adressdaten", 2 );

        }

        private bool HasZusätzlicheAdressdatenControls() {
            // Assumes AdresseUserdaten has at least one child control; the extra data exists when
            // that first child holds controls.
            return AdresseUserdaten.Controls[0].Controls.Count > 0;
        }

        private void WriteListendaten(ReportWriter report, GBControl control) {
            control.WriteReport(report);
        }

        private void WriteListenüberschrift(ReportWriter report) {
            string s = "Liste der " + tab.SelectedTabPage.Text;
            report.WriteSubTitel(s);
        }

        private void CloseTable(ReportWriter report) {
            report.CloseTag();
        }

        private void OpenTable(ReportWriter report) {
            report.OpenTag("table");
        }


        /// <summary>
        /// Follows ActiveControl down through nested container controls to the innermost focused
        /// control. It returns null when a container has no active control.
        /// </summary>
        private Control FindFocusedControl(Control control) {
			if (control is ContainerControl focused) {
				return FindFocusedControl(focused.ActiveControl);
            } else {
                return control;
            }   
        }


        /// <summary>
        /// Paste imports an address only when focus is not in a text editor; otherwise, or when the
        /// clipboard holds nothing usable, the normal paste handling runs.
        /// </summary>
        public override bool OnEinfuegen() {
            //ist ein Editor aktiv?
            var focusedControl = FindFocusedControl(this);
            var canPasteControl = IsEditControl(focusedControl);

            if (!canPasteControl) {
                var daten = GetAdressDataFromClipboard();

                if (daten != null) {
                    ImportAdressData(daten);
                    return true;
                }
            }
            return base.OnEinfuegen();     
		}

        private bool IsEditControl(Control focusedControl) {
            // Only these editor types count as paste targets; any other focused control, including
            // null, lets the address import run.
            return (focusedControl as GBRtfTextBox) != null || (focusedControl as System.Windows.Forms.TextBox) != null || (focusedControl as System.Windows.Forms.ComboBox) != null || (focusedControl as DevExpress.XtraEditors.TextEdit) != null || (focusedControl as GBRichTextBox) != null;
        }

        /// <summary>
        /// Importiert vermutliche Adressdaten aus den Clipboard
        /// </summary>
        /// <return>
        /// null, wenn <b>keine Adressdaten</b> gefunden wurden, sonst DataSet oder
        /// String[], je nachdem, welches Format vorgefunden wurde.
        /// </return>
        protected object GetAdressDataFromClipboard() {
            IDataObject data = Clipboard.GetDataObject();
            // The navigator must be a GBComboBoxAdresse; its structured DataSet format is tried
            // first, and plain text lines are the fallback.
            DataSet importierteAdresse = ((GBComboBoxAdresse)this.Navigator).GetAdressDataSetFromClipboard(data);
            if (importierteAdresse != null) {
                return importierteAdresse;
            } 
            
            return GetAdressLinesFromClipboard(data);
        }

        /// <summary>
        /// Returns the text split into lines if at least one line looks like "12345 Ort"; otherwise
        /// null.
        /// </summary>
        private object GetAdressLinesFromClipboard(IDataObject data) {
            string importText = data.GetData(DataFormats.Text) as string;
            if (importText == null) {
                return null;
            } 

            // The line separators are loosened step by step until there are at least two line
            // breaks: CR, then ';', then ','. E.g. "Firma;Weg 1;12345 Ort" becomes three lines
            // after the ';' step.
            importText = importText.Replace("\r\n", "\n");
            if (countchars(importText, '\n') < 2) {
                importText = importText.Replace('\r', '\n');
            }
            if (countchars(importText, '\n') < 2) {
                importText = importText.Replace(';', '\n');
            }
            if (countchars(importText, '\n') < 2) {
                importText = importText.Replace(',', '\n');
            }
            string[] importLines = importText.Split("\n".ToCharArray());
            for (int num = 0; num < importLines.Length; num++) {
                string line = importLines[num];
                
                if (IsPlzZeile(line)) {
                    return importLines;
                }
            }
            return null;
        }

		/// <summary>
		/// Each match moves the start one past the found character; when IndexOf returns -1 the
		/// index becomes 0 and the loop ends. E.g. "a\nb\n" counts 2.
		/// </summary>
		private int countchars(string s, char c) {
			int count = 0;
			int index = 0;
			while ((index = s.IndexOf(c, index) + 1) > 0) {
				count++;
			}
			return count;
		}


		/// <summary>
		/// Fills the current address row from clipboard data, creating a new address first if none
		/// is loaded, and commits the row at the end.
		/// </summary>
		private void ImportAdressData(object data) {
			if (ds == null || ds.Tables.Count == 0) {
				this.OnNeu();
			}
			// The row must be obtained after the possible OnNeu, so that it is the new record.
			var row = ((DataRowView)this._bm.Current).Row;
			DataSet copyds = data as DataSet;
			if (copyds != null) {
				// Keys, audit and archive dates, user references, the parent address and
				// anonymisation fields are not copied, so the pasted record keeps its own identity
				// and history.
				var irgnoreColumns = new ArrayList();
				irgnoreColumns.Add("ID");
				irgnoreColumns.Add("Datum_archiviert");
				irgnoreColumns.Add("#Benutzer_#geändert");
				irgnoreColumns.Add("#Benutzer_#angelegt");
				irgnoreColumns.Add("#Benutzer_#anonymisiert");
				irgnoreColumns.Add("#Adresse#übergeordnet");
				irgnoreColumns.Add("Datum_angelegt");
				irgnoreColumns.Add("Datum_geändert");
				irgnoreColumns.Add("Datum_anonymisiert");

                irgnoreColumns.Add("Anonym");

				// Columns are matched by name, so the source's first table needs a column for
				// every writable, non-ignored target column.
				int count = row.ItemArray.Length;
				DataRow fromRow = copyds.Tables[0].Rows[0];
				DataTable table = row.Table;
				for (int i = 0; i < count; i++) {
					DataColumn dataColumn = table.Columns[i];
					String columnName = dataColumn.ColumnName;
					if (!dataColumn.ReadOnly && !irgnoreColumns.Contains(columnName)) {
						row[i] = fromRow[columnName];
					}
				}

				// The existing communication entries are replaced by those in the second source
				// table, using each row's Typ, Name and Wert.
				this.adresseKommunikationListe.DataSet.Tables[0].Rows.Clear();
                foreach (DataRow dateRow in copyds.Tables[1].Rows) {
                    adresseKommunikationListe.Add((Kommunikationstyp)dateRow["Typ"], dateRow["Name"].ToString(), dateRow["Wert"].ToString());
                }
			} else {
				var lines = data as String[];
				// Starts at 1 because a postcode line needs at least one line above it; only the
				// first postcode line found is used, because of the break at the end.
				for (int i = 1; i < lines.Length; i++) {
					if (IsPlzZeile(lines[i])) {
						string plzOrt = lines[i];
						// Splits at the first space: "12345 Ort" gives plz "12345" and ort "Ort".
						int index = plzOrt.IndexOf(' ');
						row["plz"] = plzOrt.Substring(0, index);
						row["ort"] = plzOrt.Substring(index + 1);
						int lastline = i - 1;
						//suche Zahl, da gibt es Hausnummer und Strasse
						int pos = lines[lastline].IndexOfAny("1234567890".ToCharArray());
						if (pos >= 0) {
							string straßeHnr = lines[lastline];
							row["strasse"] = straßeHnr.Substring(0, Math.Max(pos - 1, 0)).Trim();
							row["hausnr"] = straßeHnr.Substring(pos).Trim();
						} else {
							// With no digit, that line is not a street, so it joins the name and
							// company lines scanned below.
							lastline++;
						}
						// At most the first five lines are scanned for persons and company.
						if (lastline > 5) {
							lastline = 5;
						}
						string firma = "";
						var ispersOn = false;
						var firstPerson = true;
                        var secondFilled = false;
                        var hasAbteilung = false;
                        string plzLine = null;
                        AdressenKonvertierung convertHelper = new AdressenKonvertierung();
                        for (int ind = 0; ind < lastline; ind++) {
							if (lines[ind].Length > 0) {
								var line = lines[ind];
								var lower = line.ToLower();
                                if (!secondFilled) {
                                    // "Herr"/"Herrn" sets salutation 0 and "Frau" sets 1, for the
                                    // first person or, once the first is filled, for the second;
                                    // the salutation word is then removed, e.g. "Herrn A B"
                                    // becomes "A B".
                                    if (lower.StartsWith("herr")) {
                                        if (firstPerson) {
                                            row["#PAnrede"] = 0;
                                        }
                                        else {
                                            row["#PAnrede#PAnrede2"] = 0;
                                            plzLine = line;
                                        }
                                        line = line.Substring(4).Trim();
                                        if (line.StartsWith("n ")) {
                                            line = line.Substring(1).Trim();
                                        }
                                        ispersOn = true;
                                    } else if (lower.StartsWith("frau")) {
                                        if (firstPerson) {
                                            row["#PAnrede"] = 1;
                                        }
                                        else {
                                            row["#PAnrede#PAnrede2"] = 1;
                                            plzLine = line;
                                        }
                                        line = line.Substring(4).Trim();
                                        ispersOn = true;
                                    } else {
                                        // A line without a salutation counts as a person if it has
                                        // more than one word and IsFirma does not class it as a
                                        // company.
                                        ispersOn = lower.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length > 1 && !convertHelper.IsFirma(lower);
                                    }
                                }

								if (!secondFilled && ispersOn) {
									string[] names = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
									if (names.Length > 0) {
										// The last word is the surname and the words before it are
										// the first name; the second person's fields get the
										// suffix "2", and after that no more persons are read.
										var nachname = names[names.Length - 1];
										var vorname = "";
										if (names.Length > 1) {
											vorname = String.Join(" ", names, 0, names.Length - 1);
										}
										string sec = "";
										if (firstPerson) {
											firstPerson = false;
										} else {
											sec = "2";
                                            secondFilled = true;
                                        }
										row["Vorname" + sec] = vorname;
										row["Nachname" + sec] = nachname;
									}
								} else if (convertHelper.IsFirma(lower) || hasAbteilung || (firma.Length == 0 && ind == lastline - 1)) {
									firma += lines[ind] + Environment.NewLine;
								}
                                else {
                                    row["Abteilung"] = line;
                                    hasAbteilung = true;
                                }
							}
						}
						if (firma.Length > 0) {
							// Removes the trailing line break, so a company name of several lines
							// keeps its inner line breaks.
							firma = firma.Substring(0, firma.Length - Environment.NewLine.Length);
							row["firma"] = firma;
                            if (!hasAbteilung) {
                                // With a company but no department, the department gets plzLine,
                                // the second person's salutation line, which stays null when there
                                // was none.
                                row["Abteilung"] = plzLine;
                            }
						}
						// The company field is shown exactly when the import filled it.
						SetLayoutItemVisible(layoutControlItemFirma, !row.IsNull("Firma"));
						Kommunikationstyp kommType = Kommunikationstyp.FestnetzGeschäftlich;
						// Lines after the postcode become contact entries. The first is a business
						// landline unless it has "@" (e-mail) or ':' or "www" (web), and the later
						// ones default to private landline.
						while (++i < lines.Length) {
							string line = lines[i];
							if (line.Contains("@")) {
								kommType = Kommunikationstyp.EMail; //eMail;
							} else if (line.IndexOf(':') >= 0 || line.IndexOf("www", 0, StringComparison.OrdinalIgnoreCase) >= 0) {
								kommType = Kommunikationstyp.Web; //internet;
							}
							this.adresseKommunikationListe.Add(kommType, string.Empty, line);
							kommType = Kommunikationstyp.FestnetzPrivat; //privat;
						}
						break;
					}
				}
			}
			try {
				this._bm.EndCurrentEdit();
			} catch (Exception ex) {
				base.ErrorMessage(ex.Message);
			}
		}

        /// <summary>
        /// A postcode line needs at least nine characters: five digits, a whitespace character,
        /// then two letters, e.g. "12345 Ab…"; "1234 Ort" fails.
        /// </summary>
        private bool IsPlzZeile(string s) {
            var isPlz = s.Length > 8;
            if (!isPlz) {
                return false;
            }
            for (int n = 0; n < 5; n++) {
                if (!Char.IsDigit(s[n])) {
                    isPlz = false;
                }
            }
            isPlz &= Char.IsWhiteSpace(s[5]);
            isPlz &= Char.IsLetter(s[6]);
            isPlz &= Char.IsLetter(s[7]);
            return isPlz;
        }

		/// <summary>
		/// Opens the phone book through its toolbar button so that its detail form exists, then
		/// passes the current address to it as search parameters.
		/// </summary>
		private void buttonTelefonbuchSuche_Click(object sender, EventArgs e) {
			GEObüroMain.gbform.barButtonItemTelefonbuch.PerformClick();
			var telefonbuch = GEObüroMain.gbform.FindFormDetail("Telefonbuch", false).ObjektControl as GBTelefonbuch;
			var suchparameter = new GBTelefonbuch.TelefonbuchSucheParameter();

			if (_bm != null) {
				var currentRow = (DataRowView)_bm.Current;
				// The company, with line breaks turned into spaces, is searched as the name; when
				// Firma is null, the surname is used instead.
				suchparameter.Name = currentRow.Row.IsNull("Firma") ? currentRow.Row["Nachname"].ToString() : currentRow.Row["Firma"].ToString().Replace(Environment.NewLine, " ");
				suchparameter.Vorname = currentRow.Row["Vorname"].ToString();
				suchparameter.Strasse = currentRow.Row["Strasse"].ToString();
				suchparameter.Hausnummer = currentRow.Row["Hausnr"].ToString();
				suchparameter.Ort = currentRow.Row["Ort"].ToString();
				suchparameter.Plz = currentRow.Row["Plz"].ToString();
				// The first business landline number is used, or an empty string if there is none.
				suchparameter.TelNummer = adresseKommunikationListe.FindFirstWert(Kommunikationstyp.FestnetzGeschäftlich);
				if (suchparameter.TelNummer == null)
					suchparameter.TelNummer = string.Empty;

				suchparameter.PhonetischeSuche = true;
				suchparameter.Adresse = this;
				telefonbuch.SuchParameter = suchparameter;
			}
		}

		private void dropDownButton1_Visualisieren(object sender, EventArgs e) {
			try {
				// Uses the first address row and skips it if it was deleted; any error, such as a
				// missing row, is shown as a message.
				var row = ds.Tables[0].Rows[0];
				if (row.RowState != DataRowState.Deleted) {
                    mapService.Value.VisualisiereImWebBrowser(row["Strasse"]?.ToString(), row["Hausnr"]?.ToString(), row["plz"]?.ToString(), row["ort"]?.ToString());
                }
			}
			catch (Exception ex) {
				ErrorMessage(string.Format(ml.ml_string(2010, "Visualisierung nicht möglich!{0}{1}"), Environment.NewLine, ex.Message));
            }
        }

		private void dropDownButton1_CalcRoute(object sender, EventArgs e) {
			try {
				int? firmaId = new Firma(null).GetCurrentFirmaId(false);

                var row = ds.Tables[0].Rows[0];
                if (row.RowState != DataRowState.Deleted) {
                    // Clears any earlier route, starts from the office, and uses street plus house
                    // number, postcode and town as the destination before starting.
                    googleMap.Clear();
                    googleMap.SetBüroToStart(new int?());
                    googleMap.SetZielAdresse(row["Strasse"].ToString() + " " + row["Hausnr"]?.ToString(), row["plz"].ToString(), row["ort"].ToString());
                    googleMap.Go();
                }
			}
			catch (Exception ex) {
                ErrorMessage(ml.ml_string(2019, "Visualisierung nicht möglich!") + Environment.NewLine + ex.Message);
            }
        }

        private void btnPLZCheck_Click(object sender, EventArgs e) {
            CheckPlz();
        }

        private void btnPostfachPLZ_Click(object sender, EventArgs e) {
            CheckPostfachPlz();
        }

        private void Anrede_TextChanged(object sender, EventArgs e) {
            setPersonAnreden();
        }

        /// <summary>
        /// Derives both persons' salutations from the text of the template editor, but only when
        /// the bound salutation editor exists and only for persons whose first and last name are
        /// both empty.
        /// </summary>
        private void setPersonAnreden() {
            if (editorWrapperControlPAnrede.Edit.DataBindings.Count > 0) {
                string s = editorWrapperControlVorlage.Edit.Text.ToLower();
                int f = s.IndexOf("herr"); // Dominant! "fr" im Herr!
                int fr = s.IndexOf("fr");
                int ehel = s.IndexOf("eheleute");
                bool fillP1 = (textEditVorname.Text != null && textEditVorname.Text != "") || (buttonEditNachname.Text != null && buttonEditNachname.Text != "");
                bool fillP2 = (textEditVorname2.Text != null && textEditVorname2.Text != "") || (buttonEditNachname2.Text != null && buttonEditNachname2.Text != "");

                // "Eheleute" with neither word present is treated as Frau before Herr, so person 1
                // becomes 1 and person 2 becomes 0.
                if (ehel > -1 && fr == -1 && f == -1) {
                    fr = 1;
                    f = 2;
                }

                // Only "fr" present: person 1 becomes Frau (1) and person 2 is cleared to DBNull;
                // only "herr" does the same with Herr (0).
                if (fr > -1 && f == -1) {
                    if (!fillP1) editorWrapperControlPAnrede.Edit.EditValue = 1;
                    if (!fillP2) editorWrapperControlPAnrede2.Edit.EditValue = DBNull.Value;
                } else if (f > -1 && fr == -1) {
                    if (!fillP1) editorWrapperControlPAnrede.Edit.EditValue = 0;
                    if (!fillP2) editorWrapperControlPAnrede2.Edit.EditValue = DBNull.Value;
                } else if (f > -1 && fr > -1) {
                    // Both present: the salutation that comes first goes to person 1. E.g. "herr
                    // und frau" gives 0 and 1.
                    if (fr > f) { // Frau wurde danach aufgeführt, also eher unwichtiger, in Klammern gesetzter
                        if (!fillP1) editorWrapperControlPAnrede.Edit.EditValue = 0;
                        if (!fillP2) editorWrapperControlPAnrede2.Edit.EditValue = 1;
                    } else {  // Frau wurde davor aufgeführt. Muss wohl wichtiger sein
                        if (!fillP1) editorWrapperControlPAnrede.Edit.EditValue = 1;
                        if (!fillP2) editorWrapperControlPAnrede2.Edit.EditValue = 0;
                    }
                }

                // Both editors are written back so that the values chosen here, or the ones kept,
                // reach the data row.
                editorWrapperControlPAnrede.Edit.DataBindings[0].WriteValue();
                editorWrapperControlPAnrede2.Edit.DataBindings[0].WriteValue();
            }
        }

        private void SetVorlageVisible(bool b) {
            SetLayoutItemVisible(layoutControlItemKonfiguration, b);
        }

        private void Nachname2_Enter(object sender, EventArgs e) {
            // Proposes the first person's surname when the second surname field is entered empty.
            if (string.IsNullOrEmpty(buttonEditNachname2.Text)) {
                buttonEditNachname2.Text = buttonEditNachname.Text;
            }
        }

        private void dockManager_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e) {
            // After a dock layout upgrade, every panel that was hidden is made visible again, so a
            // restored layout cannot leave these four panels hidden.
            if (dockPanelAdresseUserdaten.Visibility == DockVisibility.Hidden) {
                dockPanelAdresseUserdaten.Visibility = DockVisibility.Visible;
            }
            if (dockPanelInfos.Visibility == DockVisibility.Hidden) {
                dockPanelInfos.Visibility = DockVisibility.Visible;
            }
            if (dockPanelKontaktdaten.Visibility == DockVisibility.Hidden) {
                dockPanelKontaktdaten.Visibility = DockVisibility.Visible;
            }
            if (dockPanelNotizen.Visibility == DockVisibility.Hidden) {
                dockPanelNotizen.Visibility = DockVisibility.Visible;
            }

        }
        #endregion

        #region ISettingItemGenerator Member

        public ISettingsItem GetSettingsItem(string name) {
            return controlPathProviderGenerator.GetSettingsItem(name);
        }
		#endregion

        /// <summary>
        /// DoEvents lets pending UI messages run before the new address is created. A number
        /// starting with "01" is stored as business mobile, e.g. "0151…", and any other number as a
        /// business landline.
        /// </summary>
        public void PresetNewAdresse(string telefonnummer) {
            System.Windows.Forms.Application.DoEvents();
            OnNeu();
            Kommunikationstyp typ = telefonnummer.StartsWith("01") ? Kommunikationstyp.MobilGeschäftlich : Kommunikationstyp.FestnetzGeschäftlich;
            adresseKommunikationListe.Add(typ, string.Empty, telefonnummer);
        }

        #region IKonfigurierbarerDialog Member

        /// <summary>
        /// Stores the visibility toggles, then one entry per bound control that shows text,
        /// skipping check boxes and read-only text boxes. The focused control's field is added last
        /// with a null value.
        /// </summary>
        public void SaveDialogKonfigurationTo(ArrayList settings, object focusedControl) {
            settings.Add(new DictionaryEntry("labelAnrede", checkButtonAnrede.Checked));
            settings.Add(new DictionaryEntry("labelFirma", checkButtonFirma.Checked));
            // Zusatz counts as on when either the department or the addition layout item is
            // visible.
            settings.Add(new DictionaryEntry("labelZusatz", layoutControlItemAbteilung.Visible || layoutControlItemZusatz.Visible));
            settings.Add(new DictionaryEntry("labelPerson2", checkButtonPerson2.Checked));
            settings.Add(new DictionaryEntry("labelFunktion", checkButtonFunktion.Checked));
            settings.Add(new DictionaryEntry("labelLand", checkButtonLand.Checked));
            settings.Add(new DictionaryEntry("labelPostfach", checkButtonPostfach.Checked));
            string textControlPropertyName = null;

            foreach (Binding cb in Bm.Bindings) {
                if (cb.Control == focusedControl) {
                    // If several bindings share the focused control, the last one wins.
                    textControlPropertyName = cb.BindingMemberInfo.BindingField;
                }
                if (!String.IsNullOrEmpty(cb.Control.Text) && !(cb.Control is CheckBox) && !(cb.Control is GBCheckBox) &&
                    !(cb.Control is TextBox && ((TextBox)cb.Control).ReadOnly)) {
                    object wert = GetControlValue(cb.Control);
                    string feldName = GetFieldName(cb.BindingMemberInfo.BindingField);
                    settings.Add(new DictionaryEntry(feldName, wert));
                }
            }
            if (textControlPropertyName != null) {
                settings.Add(new DictionaryEntry(GetFieldName(textControlPropertyName), null));
            }
        }


        private object GetControlValue(Control control) {
            object wert;
            // Combo boxes report their SelectedValue, other editors their EditValue, and plain
            // controls their Text; the combo case is tested first.
            if (control is BaseComboBox) {
                wert = ((BaseComboBox)control).SelectedValue;
            } else if (control is BaseEdit) {
                wert = ((BaseEdit)control).EditValue;
            } else {
                wert = control.Text;
            }
            return wert;
        }

        private string GetFieldName(string text) {
            // Every '#' is removed, e.g. "#PAnrede" becomes "PAnrede".
            return text.Replace("#", "");
        }

        #endregion

    }

    
}
