/*
 * Produces case cover-sheet reports for one order or for every order allowed by the order filter.
 * SetSelect stores the current selection, and printing turns it into a list of order IDs through
 * AuftragsIdListe. If a template path is configured, each ID is rendered by a
 * GBSchriftverkehrAssistent. Otherwise the form's selection combo is moved to each ID in turn and
 * the base print runs once per ID. WriteReport then writes the master data, followed by the
 * bemerkung, vorgang, address and extra-data tables the checkboxes turn on. While printing runs,
 * the hosting form cannot be closed.
 */
using VELVORA.Core.Forms.Controls;
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;
using DevExpress.XtraLayout.Converter;
using GBKommunikationstyp = VELVORA.GEObüro.Contracts.Data.Kommunikationstyp;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Form zum Erzeugen von Aktenbegleitblättern
	/// </summary>
	public partial class GBAktenbegleitblatt : GBControl, ITryToLoadAtOpen
	{
		/// <summary>
		/// Created in drucken and given a new ID for each order printed. WriteReport and the table
		/// printers read the ID and row data from it, so they depend on drucken having set it
		/// first.
		/// </summary>
		private Data.RTF.Symbols.Auftrag auftrag;

		/// <summary>
		/// The setter acts only when the value changes. Turning the filter on hides the form's
		/// selection combo and clears the selection. Turning it off shows the combo again and
		/// reselects its current int value. If the control is not yet on a form, the combo lookup
		/// gives null and only the flag changes.
		/// </summary>
		public bool UseAuftragsfilter
		{
			get { return useAuftragsfilter; }
			set
			{
				if (useAuftragsfilter!=value) {
					useAuftragsfilter = value;
					GBComboBox cb = ((FormDetail)this.FindForm())?.AuswahlCombo as GBComboBox;
					if (cb!=null) {
						cb.Visible=!useAuftragsfilter;
						if (cb.Visible) {
							if (cb.SelectedValue is int) {
								SetSelect(new SelectEventArgs(string.Empty, (int)cb.SelectedValue));
							}
						} else {
							// Selecting -1 clears the single-order choice, because AuftragsIdListe
							// reads an ElementId of "-1" as a request for all orders.
							SetSelect(new SelectEventArgs(string.Empty, -1));
						}
					}
				}
			}
		}

		private bool useAuftragsfilter;

		/// <summary>
		/// GBAktenbegleitblatt constructor
		/// </summary>
		public GBAktenbegleitblatt()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// With a template configured, DoPrint goes through PrintVorlage, which never reads
			// these options, so they are disabled.
			if (GEObüroMain.GBEinstellungen.AbbVorlage.Length>0) {
				chkBemerkung.Enabled=false;
				chkAdressen.Enabled=false;
				chkAnsprech.Enabled=false;
				chkVorgang.Enabled=false;
				chkZusAuftragsdaten.Enabled=false;
			}
		}

		public override void InitializeForFirstUsage()
		{
			// The last-used order is preselected before base initialization runs, so the first
			// display already shows an order.
			LoadLastAuftrag();
			base.InitializeForFirstUsage();
		}

		private void LoadLastAuftrag()
		{
			FormDetail form = (FormDetail)this.FindForm();
			GBComboBoxAuftrag combo = (GBComboBoxAuftrag)form.AuswahlCombo;
			// This only applies when the form has no ID yet and the history's last entry is an
			// int; otherwise the form keeps its current state.
			if ((form.ID == null) && (HistoryItem.GetLastHistoryItem(combo) is int)) {
				form.ID = HistoryItem.GetLastHistoryItem(combo).ToString();
			}
		}

		public override void SetSelect(SelectEventArgs e)
		{
			// Only stores the selection; nothing is reloaded here, and the print paths read it
			// later.
			_currentelem = e;
		}

		#region Statistik Drucken
		protected override void DoPrint(bool voransicht)
		{
			// Pending edits on an open order detail form are saved first, so the report reads
			// current database values rather than stale ones.
			SaveAuftragForm();

			FormDetail form = (FormDetail)this.FindForm();
			// Attached before printing and removed after focusing the combo. The handler is also
			// removed if printing throws, so the form can still be closed.
			form.FormClosing+=WarteAufSchriftverkehrFormClosing;
			try {
				// A non-empty template path chooses template output; an empty one chooses the
				// built-in report written by WriteReport.
				if (GEObüroMain.GBEinstellungen.AbbVorlage.Length>0) {
					PrintVorlage(voransicht);
				} else {
					drucken(voransicht);
				}
				form.AuswahlCombo.Focus();
			} finally {
				form.FormClosing-=WarteAufSchriftverkehrFormClosing;
			}
		}

		private static void SaveAuftragForm()
		{
			FormDetail auftragDetailForm = GEObüroMain.gbform.FindFormDetail("Auftrag",true);
			auftragDetailForm?.SaveChanges(true);
		}

		private void WarteAufSchriftverkehrFormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancels every close request for as long as DoPrint keeps this handler attached.
			e.Cancel = true;
		}

		private void drucken(bool ansicht)
		{
			// An empty list, for example after the user declines the all-orders prompt, ends
			// printing without any output.
			ArrayList liste=AuftragsIdListe();
			if (liste.Count<=0) return;
			// If the selection control is not a GBComboBox, nothing is printed at all.
			GBComboBox combo = ((FormDetail)this.FindForm()).AuswahlCombo as GBComboBox;
			if (combo!=null) {
				// The original selection is kept so the form returns to it after the loop. With
				// IDs 5 and 9, the combo moves to 5, then 9, then back to the saved value.
				object selectedValue = combo.SelectedValue;
				auftrag = new Data.RTF.Symbols.Auftrag();
				foreach (int id in liste) {
					combo.SelectedValue=id;
					auftrag.ID=id;
					// The combo and the shared auftrag are set to the same ID before each base
					// print, so one report per order is produced.
					base.DoPrint(ansicht);
				}
				combo.SelectedValue=selectedValue;
			}
		}

		/// <summary>
		/// Liefert die IDs der gewählten bzw zu bearbeitenden Aufträge
		/// </summary>
		/// <returns></returns>
		private ArrayList AuftragsIdListe()
		{
			var list = new ArrayList();
			// A missing selection or the "-1" marker means all orders, and these are read only
			// after the user confirms. A declined prompt returns an empty list.
			if (_currentelem==null || _currentelem.ElementId == "-1") {
				if (ConfirmMessage(ml.ml_string(4657, "möchten Sie wirklich für alle Aufträge ein Aktenbegleitblatt erzeugen"), true)) {
					// The WHERE clause comes from the main form's order filter, so "all" means all
					// orders that pass that filter.
					string commandText = "select ID from GBAuftrag where "+GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("ID",true,false);
					using (OleDbDataReader reader = GBDB.Instance.CreateCommand(commandText).ExecuteReader()) {
						while (reader.Read()) {
							list.Add(reader[0]);
						}
					}
				}
			} else {
				// Convert.ToInt32 throws a FormatException if ElementId is not numeric text.
				list.Add(Convert.ToInt32(_currentelem.ElementId));
			}
			return list;
		}

		private void PrintVorlage(bool voransicht)
		{
			ArrayList liste = AuftragsIdListe();
			if (liste.Count==0) return;
			// One assistant window is shown for the whole loop, and each ID renders the template
			// once. The using block disposes it after Close.
			using (var creater = new GBSchriftverkehrAssistent(false)) {
				creater.Show();
				foreach (int id in liste) {
					creater.Auftrag.ID=id;
					creater.DoRtfFile(GEObüroMain.GBEinstellungen.AbbVorlage,voransicht);
				}
				creater.Close();
			}
		}
		#endregion

		/// <summary>
		/// liefert den Namen des Elements
		/// </summary>
		/// <returns></returns>
		public override string getElementName()
		{
			return ml.ml_string(4658, "Auftrag ")+base.getElementName();
		}

		#region Reportausgabe
		public override bool WriteReport(ReportWriter rp)
		{
			// Returns false without writing anything when auftrag.ID is -1 or lower. When IngModus
			// is on, the valuation and cadastral rows are left out. The optional tables always
			// follow in this order: Bemerkung, Vorgang, Adressen, extra data.
			if (auftrag.ID > -1) {
				rp.WriteSubTitel(ml.ml_string(169, "Stammdaten"));
				rp.OpenTag("table");
				rp.WritePaar(ml.ml_string(1171, "Projekt"), auftrag.GetVariable("projekt"));
				rp.WritePaar(ml.ml_string(899, "Auftragsart"), auftrag.GetVariable("aufart"));
				rp.WritePaar(ml.ml_string(1510, ObjektName), auftrag.GetVariable("objekt"));
				rp.WritePaar(ml.ml_string(2150, "Lagebezeichnung"), auftrag.GetVariable("strasse"));
				if (!GEObüroMain.GBEinstellungen.IngModus) {
					rp.WritePaar(ml.ml_string(1511, "Gebäudewert"), auftrag.GetVariable("bauwert"));
					rp.WritePaar(ml.ml_string(1512, "Bodenwert"), auftrag.GetVariable("grundwert"));
					rp.WritePaar(ml.ml_string(1121, "Gemeinde"), auftrag.GetVariable("gemeinde"));
					rp.WritePaar(ml.ml_string(1120, "Gemarkung"), auftrag.GetVariable("gemarkung"));
					rp.WritePaar(ml.ml_string(1521, "Flur"), auftrag.GetVariable("flur"));
					rp.WritePaar(ml.ml_string(2151, "Flurstück(e)"), auftrag.GetVariable("flurstück"));
				}
				rp.WritePaar(ml.ml_string(1513, "Betreff"), auftrag.GetVariable("betreff"));
				rp.CloseTag();
				if (chkBemerkung.Checked.Equals(true)) PrintBemerkungsTable(rp);
				if (chkVorgang.Checked.Equals(true)) PrintVorgangsTable(rp);
				if (chkAdressen.Checked.Equals(true)) PrintAdressTable(rp);
				if (chkZusAuftragsdaten.Checked.Equals(true)) PrintZusAuftragsdaten(rp);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tabelle für Kommunikationsdaten drucken
		/// </summary>
		/// <param name="kontakt"></param>
		/// <param name="filter"></param>
		/// <param name="typ"></param>
		/// <param name="komTable"></param>
		private void addKommunikationsRows(StringBuilder kontakt, string filter, GBKommunikationstyp typ, DataTable komTable)
		{
			bool notEmpty;
			// The caller's filter is completed with the type's integer value. For address 12 and a
			// type value of 3, the filter becomes "[#Adresse]=12 and Typ=3".
			DataRow[] datenzeile = komTable.Select(filter+((int)typ).ToString());
			notEmpty=false;
			// Null and DBNull values are skipped. The first value is prefixed with the first
			// letter of the type name, and later values are joined with ", ". For example, two
			// Telefon rows with empty names give "T 0123, 0456\n", and no usable rows give no
			// output at all.
			foreach (DataRow zeile in datenzeile) {  //alle Zeilen durchlaufen
				object value = zeile["Wert"];
				if (value!=null && !(value is DBNull)) {
					if(!notEmpty){
						kontakt.Append(typ.ToString().Substring(0,1)+" ");
					} else {
						kontakt.Append(", ");
					}
					kontakt.Append(value);
					if (zeile["Name"].ToString().Length>0) {
						kontakt.Append(zeile["Name"]);
						kontakt.Append(" ");
					}
					notEmpty =true;
				}
			}
			if (notEmpty) {
				kontakt.Append("\n");
			}
		}

		private void PrintAdressTable(ReportWriter rp)
		{
			rp.WriteSubTitel(VELVORA.GEObüro.ML.ml.ml_string(437, "Adressen"));
			// The main-order flag is true only when both the Hauptauftrag reference and the
			// Abschnitt column are non-null.
			var withHauptauftrag = !auftrag.DataRow.IsNull("#Auftrag#Hauptauftrag") && !auftrag.DataRow.IsNull("Abschnitt");
			using (var reader = new Data.RTF.Symbols.Adresse.AdressDataReader(auftrag.ID, string.Empty, withHauptauftrag, (bool)chkAnsprech.Checked)) {
				rp.OpenTag("table");
				rp.OpenTag("tr");
				rp.Tag("th", ml.ml_string(1119, "Adresstyp"));
				rp.Tag("th", ml.ml_string(1118, "Name"));
				rp.Tag("th", ml.ml_string(496, "Straße"));
				rp.Tag("th", ml.ml_string(494, "Ort"));
				rp.Tag("th", ml.ml_string(2152, "Kontakt"));
				rp.CloseTag();
				string ids = reader.GetAdressIDs();
				// With no address IDs the IN query is skipped, since an empty "in()" list is
				// invalid SQL; only the header row is written.
				if (ids.Length > 0) {
					string selectCommand = "select #Adresse,Typ,Name,Wert from GBAdressekommunikation where #Adresse in({0})";
					selectCommand = string.Format(selectCommand, ids);
					//Kommunikationstabelle füllen mit einem Kommando
					var komTable = new DataTable();
					using (var adapter = GBDB.Instance.CreateDataAdapter(selectCommand)) {
						adapter.Fill(komTable);
					}

					while (reader.Read()) {
						rp.OpenTag("tr");
						rp.Tag("td", reader.GetString(0));
						rp.Tag("td", reader.GetString(1));
						rp.Tag("td", reader.GetString(3));
						rp.Tag("td", reader.GetString(4));
						var filter = "[#Adresse]="+reader.GetAdressID()+" and Typ=";
						//Alle Kommunikationsdaten holen
						StringBuilder kontakt = new StringBuilder();
						// Calling the types in a fixed order makes each contact cell list phone,
						// e-mail, fax and URL lines in that order.
						addKommunikationsRows(kontakt, filter, GBKommunikationstyp.Telefon, komTable);
						addKommunikationsRows(kontakt, filter, GBKommunikationstyp.Email, komTable);
						addKommunikationsRows(kontakt, filter, GBKommunikationstyp.Fax, komTable);
						addKommunikationsRows(kontakt, filter, GBKommunikationstyp.URL, komTable);
						rp.Tag("td", kontakt.ToString());
						rp.CloseTag();
					}
				}
				// The table is closed whether or not any address IDs were found.
				rp.CloseTag();
			}
		}

		private void PrintVorgangsTable(ReportWriter rp)
		{
			rp.WriteSubTitel(ml.ml_string(596, "Vorgänge"));
			using (var reader = auftrag.Vorgangstabelle(null).ExecuteReader()) {
				rp.OpenTag("table");
				rp.OpenTag("tr");
				rp.Tag("th", ml.ml_string(1622, "Vorgang"));
				rp.Tag("th", ml.ml_string(2134, "Geplant"));
				rp.Tag("th", ml.ml_string(309, "Start"));
				rp.Tag("th", ml.ml_string(1675, "Frist"));
				rp.Tag("th", ml.ml_string(1546, "Ende"));
				rp.Tag("th", ml.ml_string(2153, "KorrNr."));
				rp.Tag("th", ml.ml_string(2154, "Adressat"));
				rp.Tag("th", ml.ml_string(1073, "Betrag"));
				rp.Tag("th", ml.ml_string(2155, "Bezahlt"));
				rp.Tag("th", ml.ml_string(1533, "Bearbeiter"));
				rp.Tag("th", ml.ml_string(1480, "Bemerkung"));
				rp.CloseTag();
				// Every nullable column gets an empty cell when it is DBNull, so each row keeps
				// its eleven cells aligned with the eleven headers. Amounts are formatted with
				// "C", the current culture's currency format.
				while (reader.Read()) {
					rp.OpenTag("tr");
					rp.Tag("td", reader.GetString(5));
					if (!reader.IsDBNull(21)) {
						rp.Tag("td", reader.GetDateTime(21).ToShortDateString());
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(1)) {
						rp.Tag("td", reader.GetDateTime(1).ToShortDateString());
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(2)) {
						rp.Tag("td", reader.GetDateTime(2).ToShortDateString());
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(3)) {
						rp.Tag("td", reader.GetDateTime(3).ToShortDateString());
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(6)) {
						rp.Tag("td", reader.GetValue(6).ToString());
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(7)) {
						rp.Tag("td", reader.GetString(7));
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(8)) {
						rp.Tag("td", reader.GetDecimal(8).ToString("C"));
					} else {
						rp.Tag("td", string.Empty);
					}
					if (!reader.IsDBNull(9)) {
						rp.Tag("td", reader.GetDecimal(9).ToString("C"));
					} else {
						rp.Tag("td", string.Empty);
					}
					// Using "as string" turns DBNull into null instead of throwing.
					rp.Tag("td", reader["bearbeiter"] as string);
					if (!reader.IsDBNull(10)) {
						rp.Tag("td", reader.GetString(10));
					} else {
						rp.Tag("td", string.Empty);
					}
					rp.CloseTag();
				}
				rp.CloseTag();
			}
		}

		private void PrintBemerkungsTable(ReportWriter rp)
		{
			rp.WriteSubTitel(ml.ml_string(613, "Bemerkungen"));
			using (var reader = auftrag.Bemerkungstabelle(null).ExecuteReader()) {
				rp.OpenTag("table");
				rp.OpenTag("tr");
				rp.Tag("th", ml.ml_string(1532, "Datum"));
				rp.Tag("th", ml.ml_string(1480, "Bemerkung"));
				rp.Tag("th", ml.ml_string(1251, "Benutzer"));
				rp.Tag("th", ml.ml_string(2167, "Art"));
				rp.CloseTag();
				// Starting at DateTime.MaxValue makes the first row always show its date. A row
				// whose timestamp equals the previous one gets an empty date cell, so dates d1,
				// d1, d2 print as d1, blank, d2. DateTime equality compares the full timestamp, so
				// the same day with a different time still prints.
				var lastSame = DateTime.MaxValue;
				while (reader.Read()) {
					rp.OpenTag("tr");
					var d = reader.GetDateTime(0);
					rp.Tag("td", d.Equals(lastSame) ? string.Empty : d.ToShortDateString());
					lastSame = d;
					rp.Tag("td", reader.GetValue(1) as string); //bei DBNull -> Null
					rp.Tag("td", reader.GetValue(2) as string);
					rp.Tag("td", reader.GetValue(3) as string);
					rp.CloseTag();
				}
				rp.CloseTag();
			}
		}

		private void PrintZusAuftragsdaten(ReportWriter rp)
		{
			rp.WriteSubTitel(ml.ml_string(615, "zusätzliche Auftragsdaten"));
			// A temporary GBAuftragUserdaten control is created and selected for this order. It
			// writes its own section and is disposed when done.
			using (var userData = new GBAuftragUserdaten(GBDB.Instance)) {
				userData.CreateControl();
				userData.SetSelect(new SelectEventArgs("Auftrag", auftrag.ID));
				userData.WriteReport(rp);
			}
		}

		private void ChkAdressenCheckedChanged(object sender, EventArgs e)
		{
			// The contact-person option only feeds the address reader in PrintAdressTable, which
			// runs only when addresses are checked. So unchecking addresses disables that option
			// and clears it.
			if (chkAdressen.CheckState == CheckState.Checked) {
				chkAnsprech.Enabled = true;
			} else {
				chkAnsprech.Enabled = false;
				chkAnsprech.CheckState = CheckState.Unchecked;
			}
		}

		#endregion //Reportausgabe
	}
}
