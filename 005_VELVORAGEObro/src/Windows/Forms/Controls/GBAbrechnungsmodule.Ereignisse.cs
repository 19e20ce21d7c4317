/*
 * Handles the billing control's events and writes its data back to the database. UpdateAnsatzDaten
 * and AddArtikelToAnsatz store a saved Ansatz: they update its GBRechnungsdaten row and insert its
 * article rows into GBRechnungsdatenArtikelstamm. Most UI handlers end in
 * AbrechnungsHelper.Rebuild(). A rebuild runs AbrechnungsHelper_BeforeRebuild first, which cancels
 * it while dataUpdate is set and refreshes the grid row filter. AbrechnungsHelper_AfterRebuild
 * then refreshes the preview, the properties and the error icon width. The dataUpdate and
 * rejecting flags are shared across handlers and suppress rebuilds and validation while data is
 * being loaded or rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Html;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Windows.Forms.Properties;

using System.Xml.Linq;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAbrechnungsmodule : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
	{
		/// <summary>
		/// Writes the first "Ansatz" row back to GBRechnungsdaten. The table's schema is changed in
		/// place: every column except ID, ANSATZNAME, FORMAT and KONFIG is removed, so the caller's
		/// DataSet keeps only those columns afterwards.
		/// </summary>
		private void UpdateAnsatzDaten(DataSet dataSet, DataRow row, int id)
		{
			DataTable ansatzTable = dataSet.Tables["Ansatz"];
			// Rows[0] requires the table to hold at least one row; an empty table throws here.
			DataRow ansatzRow = ansatzTable.Rows[0];
			//
			// set ID
			ansatzTable.Columns["ID"].ReadOnly = false;
			// The ID column was made writable just above; without that, this assignment throws
			// because the column is read-only.
			ansatzRow["ID"] = id;
			//
			// get all additional columns (= Konfiguration + Eigenschaften),
			// remove columns that are not defined for the table Rechnungsdaten
			//
			var ausnahmenSpalten = new List<string> { "ID", "ANSATZNAME", "FORMAT", "KONFIG" };
			// The names are copied into an array first, because removing columns while the lazy
			// query still enumerates Columns would modify the collection during enumeration.
			var columnsToRemove = GetSpaltenNameFrom(ansatzTable, ausnahmenSpalten).ToArray();
			foreach (var column in columnsToRemove) ansatzTable.Columns.Remove(column);
			//
			// get missing columns for update statement
			//
			string spaltenAuswahl = ansatzTable.Columns.Cast<DataColumn>().
				Where(column => column.ColumnName != "ID")
				.Select(column => column.ColumnName).
				Aggregate((a, b) => a + "= ?," + b);
			// The Aggregate joiner leaves the last name without "= ?", and the format string adds
			// " =?" after it. For example, Ansatzname, Format and Konfig give "SET Ansatzname=
			// ?,Format= ?,Konfig =?". If ID were the only column left, Aggregate would throw on
			// the empty sequence.
			string sqlString = 
				string.Format(@"
UPDATE GBRechnungsdaten 
SET {0} =?
WHERE ID={1};", spaltenAuswahl, id);
			using (OleDbCommand updateAnsatz = GBDB.Instance.CreateCommand(sqlString))
			{
				// OleDb parameters are positional, so they are added in column order and skip ID,
				// exactly as the SET list was built.
				foreach (DataColumn column in ansatzTable.Columns)
				{
					if (column.ColumnName != "ID")
					{
						object rowValue = ansatzRow[column];
						var param = DataBase.CreateParameter(rowValue);
						updateAnsatz.Parameters.Add(param);
					}
				}
				updateAnsatz.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns the names of the columns not listed in the exceptions. Each name is upper-cased
		/// before the lookup, so the exception list must be written in upper case. The result is
		/// lazy, and callers materialise it before removing columns.
		/// </summary>
		private IEnumerable<string> GetSpaltenNameFrom(DataTable ansatzTable, List<string> ausnahmenSpaltenNamen)
		{
			return ansatzTable.Columns.Cast<DataColumn>().
				Where(column=>!ausnahmenSpaltenNamen.Contains(column.ColumnName.ToUpper())).
				Select(column => column.ColumnName);
		}

		/// <summary>
		/// Stores every article row as a new GBRechnungsdatenArtikelstamm record for invoice data
		/// id.
		/// </summary>
		private void AddArtikelToAnsatz(DataSet dataSet, DataRow row, int id)
		{
			DataTable artikelStammTable = dataSet.Tables["Artikel"];
			string artikelSpalten = artikelStammTable.Columns.Cast<DataColumn>().
				Select(column => column.ColumnName).
				Aggregate((a, b) => a + "," + b);
			foreach (DataRow artikelRow in artikelStammTable.Rows)
			{
				// SetAdded only works on an Unchanged row. AcceptChanges therefore turns a
				// Modified row into Unchanged first, so Update sends each row as an insert.
				if (artikelRow.RowState != DataRowState.Added)
				{
					artikelRow.AcceptChanges();
					artikelRow.SetAdded();
				}
				artikelRow["#Rechnungsdaten"] = id;
				// The GUID column is read here, before the removal below drops it, since "GUID" is
				// not in the exception list.
				artikelRow["#Artikelstamm"] = GetArtikelstammIdFor(artikelRow["GUID"].ToString());
			}

			var spaltenNamenAusnahmen = new List<string> { "ID", "#RECHNUNGSDATEN", "SORTIERUNG", "EBENE",
				"POSNR", "#ARTIKELSTAMM", "ANZAHL", "EINZELPREIS","EINKAUFSPREIS","POSTENTYP","FORMAT",
				"TEXT","RABATT","XMLDATEN","NAME","PARAGRAPH"};

			var columnsToRemove = GetSpaltenNameFrom(artikelStammTable, spaltenNamenAusnahmen).ToList();
			foreach (var columnToRemove in columnsToRemove) artikelStammTable.Columns.Remove(columnToRemove);

			// get missing columns for update statement
			string spaltenAuswahl = artikelStammTable.Columns.Cast<DataColumn>().
				Where(column => column.ColumnName != "ID")
				.Select(column => column.ColumnName).
				Aggregate((a, b) => a + "," + b);

			// The SELECT gives the adapter its column list. Because every row is Added, Update
			// only runs inserts, and the WHERE clause restricts no rows being written.
			string sqlString =
				string.Format(@"
SELECT {0}
FROM GBRechnungsdatenArtikelstamm
WHERE #Rechnungsdaten={1};", spaltenAuswahl, id);

			using (var dataAdapter = GBDB.Instance.CreateDataAdapter(sqlString,
				adapter=> new CommandBuilder(adapter, true, true)))
			{
				dataAdapter.Update(artikelStammTable);
			}
		}


		/// <summary>
		/// ExecuteScalar returns null when no article matches the GUID, and Convert.ToInt32(null)
		/// yields 0, so an unknown GUID stores 0.
		/// </summary>
		private int GetArtikelstammIdFor(string guid)
		{
			string sql="SELECT ID FROM GBArtikelstamm WHERE [Guid]=?;";
			using (OleDbCommand sqlCom=GBDB.CreateCommand(sql))
			{
				sqlCom.Parameters.Add(DataBase.CreateParameter(guid));
				return Convert.ToInt32(sqlCom.ExecuteScalar());
			}
		}

		/// <summary>
		/// Prepares the first row of ds for saving. A stored record (ID &gt; 0) gets its order
		/// looked up from the database. A new record (ID 0 or negative) is assigned LastAuftragsID.
		/// The cast throws if ID is DBNull.
		/// </summary>
		DataRow GetSavingRow() 
		{

			DataRow saveRow = ds.Tables[0].Rows[0];

			int id = (int)saveRow["ID"];
			int auftrag = -1;
			int ansatzNr = -1;
			if (id > 0)
				GetAuftragsUndAnsatzNrFromID( id, ref auftrag , ref ansatzNr);
			saveRow["#Auftrag"] = (id > 0 ? auftrag : LastAuftragsID);
			saveRow["Konfig"] = XMLKonfiguration;
			saveRow["geändert_am"] = DateTime.Now;

			return saveRow;
		} 


	    protected override CommandBuilder createCommandBuilder(OleDbDataAdapter da)
		{
			CommandBuilder cb =base.createCommandBuilder(da) ;
			cb.ColumnExceptions.Add("Konfig");
			return cb ;			

		}


		/// <summary>
		/// Ignored while no record is current. The break and return cases behave the same, because
		/// nothing follows the switch.
		/// </summary>
		private void AnsatzKonfigurationen_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!IsBenutzereingabe())
				return;

			
			switch (e.PropertyName)
			{
				case "Aufteilungsart":
					// The split type is written to a static default shared by BaseAufteilung. The
					// open Abrechnungsart form is closed before the rebuild.
					BaseAufteilung.DefaultAufteilungsArt = AnsatzKonfigurationen.Aufteilungsart;
					CloseAbrechnungsartForm();   
					abrechnungsartenListe.AbrechnungsHelper.Rebuild();            
					break; 

				case "UnterlagenAutomatik":
				case "ArtikelsummenBilden":
				case "ÜbernahmegebührenAutomatik":
				case "Zusammenfassung":
				case "PositionsnummernAutomatik":
					// Whichever of these five flags changed, ZusammenfassungAktiv is re-read from
					// Zusammenfassung. The list is then marked changed and rebuilt.
					abrechnungsartenListe.AbrechnungsHelper.ZusammenfassungAktiv = AnsatzKonfigurationen.Zusammenfassung;
					abrechnungsartenListe.SetChanged();
					abrechnungsartenListe.AbrechnungsHelper.Rebuild();
					return;

				case "NebenkostenAnrechnen":
				case "StundenAnrechnen":
				case "NebenkostenAutoAuswahl":
					abrechnungsartenListe.AbrechnungsHelper.Rebuild();
					return;

				// The next three cases copy the value into the current bound row, so the grid and
				// the saved data follow the property editor.
				case "Ansatzname":
					(_bm.Current as DataRowView)["Ansatzname"] = AnsatzKonfigurationen.Ansatzname;
					break;		

				case "Ansatznummer":
					(_bm.Current as DataRowView)["Ansatznr"] = AnsatzKonfigurationen.Ansatznummer;
					break;		

				case "IsVorlage":
					(_bm.Current as DataRowView)["IsVorlage"] = AnsatzKonfigurationen.IsVorlage;
					break;	
			}
			

		}



		/// <summary>
		/// True only while the currency manager exists and points at a record; Position is -1 when
		/// nothing is bound.
		/// </summary>
		private bool IsBenutzereingabe()
		{
			return (_bm!=null && (!(_bm.Position < 0)));
		}
      

		/// <summary>
		/// Applies the combined fee filters to the grid's view. A null filter, produced when both
		/// parts are empty, removes any filtering.
		/// </summary>
		private void SetRowFilter()
		{				
			if (abrechnungsartenListe.DataGrid.DataView != null)
				abrechnungsartenListe.DataGrid.DataView.RowFilter =
					ConcatWhere(GetÜbernahmeGebührFilter(), GetUnterlagenGebührFilter());
		}


		/// <summary>
		/// Joins the non-empty parts with " AND ". For example, ("a=0", null, "b=0") gives "a=0 AND
		/// b=0". Returns null when every part is null or empty.
		/// </summary>
		private string ConcatWhere(params string[] args)
		{
			StringBuilder result = new StringBuilder();
			foreach (string where in args)
			{
				if (string.IsNullOrEmpty(where)) continue;
				if (result.Length > 0) result.Append(" AND ");
				result.Append(where);
			}
			return result.Length == 0 ? null : result.ToString();
		}


		private string GetÜbernahmeGebührFilter()
		{
			return GetGebührFilter(AnsatzKonfigurationen.ÜbernahmegebührenAutomatik,
				"_IsÜbernahme", "_IsÜbernahmeNeKo");
		}


		private string GetUnterlagenGebührFilter()
		{
			return GetGebührFilter(AnsatzKonfigurationen.UnterlagenAutomatik,
				"_IsUnterlage", "_IsUnterlageNeKo");
		}


		/// <summary>
		/// Nebenkosten keeps only rows whose first column is 0, and Kostenordnung keeps only rows
		/// whose second column is 0. Any other value requires both to be 0. For example,
		/// UnterlagenAutomatik set to Kostenordnung yields "_IsUnterlageNeKo=0".
		/// </summary>
		private string GetGebührFilter(AnsatzKonfigurationen.Automatik automatik,
			string koGebührSpaltenName, string neKoGebührSpaltenName)
		{
			string koGebührFilter = koGebührSpaltenName + "=0";
			string neKoGebührFilter = neKoGebührSpaltenName + "=0";
			switch (automatik)
			{
				case AnsatzKonfigurationen.Automatik.Nebenkosten:
					return koGebührFilter;
				case AnsatzKonfigurationen.Automatik.Kostenordnung:
					return neKoGebührFilter;
				default:
					return string.Format("{0} AND {1}", koGebührFilter, neKoGebührFilter);
			}
		}

		/// <summary>
		/// Rejects a value by throwing ArgumentException. No checks run while no record is current
		/// or while dataUpdate is set.
		/// </summary>
		private void AnsatzKonfigurationen_Validating(object sender, ValidationEventArgs args)
		{
			if (!IsBenutzereingabe())
				return;

			if (dataUpdate)
				return;

			switch (args.Property)
			{
				case "Ansatznummer":
					// The (int) cast requires the value to be a boxed int. Valid numbers range
					// from 1 to 999999.
					if (((int)args.Value)<=0)
						throw new ArgumentException(ml.ml_string(2131,"Die Ansatzsnummer muss größer 0 sein."));

					if (((int)args.Value)>999999)
						throw new ArgumentException("Die Ansatznummer darf maximal 6 Stellen lang sein.");

					string sql=string.Format(@"SELECT id
													FROM GBRechnungsdaten 
													WHERE #Auftrag={0} AND Ansatznr={1}",AuftragsID,args.Value);
					OleDbCommand cmd=GBDB.Instance.CreateCommand(sql);
					object returnValue= cmd.ExecuteScalar();
					// ExecuteScalar returns null when no record of this order uses the number,
					// which is the only case that passes.
					if (returnValue!=null)
					{
						throw new ArgumentException(ml.ml_string(1909,"Die angegebene Ansatznummer existiert bereits."));
					}
					break;
				case "Ansatzname":
					// The limit is the MaxLength of the bound table's Ansatzname column.
					int ansatznameMaxLength = (_bm.Current as DataRowView).Row.Table.Columns["Ansatzname"].MaxLength;
					if (args.Value.ToString().Length > ansatznameMaxLength)
					{
						throw new ArgumentException(string.Format(
							ml.ml_string(2132, "Der Ansatzname darf maximal {0} Zeichen lang sein."), 
							ansatznameMaxLength));
					}

					break;

			}



		}

		/// <summary>
		/// Runs after each rebuild. The preview is marked stale before the detail output refreshes.
		/// </summary>
		private void AbrechnungsHelper_AfterRebuild(object sender, EventArgs e)
		{
            invalidateVoransicht = true;
            RefreshDetailAusgabe(false);
            RefreshAnsatzProperties();
			RefreshEigenschaftenAnzeige();
			SetRowHeaderWidthForErrorIcon();
		}

		/// <summary>
		/// Widens the row header to 70 pixels only when the table has row errors and the header is
		/// narrower. It never narrows it again.
		/// </summary>
		private void SetRowHeaderWidthForErrorIcon()
		{
			if (abrechnungsartenListe.DataTable.HasErrors == false) return;
			if (abrechnungsartenListe.DataGrid.RowHeaderWidth >= 70) return;
			abrechnungsartenListe.DataGrid.RowHeaderWidth = 70;
		}

		private void AbrechnungsHelper_BeforeRebuild(object sender, CancelEventArgs e)
		{
			// The |= keeps a cancel set by another handler. The row filter is refreshed even when
			// this rebuild is cancelled.
			e.Cancel |= dataUpdate;
			SetRowFilter();
		}

	    private void Auftrag_DoubleClick(object sender, EventArgs e)
	    {
            // With no selected order, "-1" is passed as the value.
            SelectEventArgs args = new SelectEventArgs("Auftrag", ((comboboxAuftrag.SelectedValue ?? -1).ToString()));
		    OnSelected(args);
	    }


		/// <summary>
		/// Only a click on a cell in the "Nummer" column of a row flagged _IsRechnung opens that
		/// invoice. true.Equals treats null or DBNull as false.
		/// </summary>
		private void DataGrid_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			GBGrid grid=(GBGrid) sender;
			System.Windows.Forms.DataGrid.HitTestInfo hti = grid.HitTest(e.X,e.Y);
			if (hti.Type == System.Windows.Forms.DataGrid.HitTestType.Cell)
			{
				if ("Nummer" == grid.TableStyles[0].GridColumnStyles[hti.Column].MappingName)
				{
					DataRowView rowView=(DataRowView)grid.CurrencyManager.Current;
					bool isRechnung=true.Equals(rowView["_IsRechnung"]);
					if (isRechnung)
					{
						GEObüroMain.gbform.ShowMdiForm( "Rechnung",  rowView["ID"].ToString()) ;
					}
				}
			}
		}


		private void buttonDrucken_Click(object sender, System.EventArgs e)
		{
			// Setting the value to -1 before printing clears the cost bearer selection for this
			// print.
			comboBoxKostenträger.SelectedValue=-1;
			DoPrint(false);
		}


		/// <summary>
		/// Prints once for each cost bearer that has an invoice number but is not Valid. Each one
		/// is selected before printing, so the combo box ends on the last printed item.
		/// </summary>
		private void buttonInfoDrucken_Click(object sender, System.EventArgs e)
		{
			foreach (GBComboBoxKostenträger.KostenträgerItem item in KostenträgerItems)
			{
				if (item.RechnungsnummerID != null && !item.Valid)
				{
					comboBoxKostenträger.SelectedValue=item.Wert;
					DoPrint(false);
				}
			}
		}
		

		private void checkBoxUst_CheckedChanged(object sender, System.EventArgs e)
		{
            RebuildAnsatzOnUmsatzsteuerCheckboxChange();
        }

        /// <summary>
        /// The VAT mode is set before the rebuild so the recalculation uses it. The list is then
        /// marked changed.
        /// </summary>
        private void RebuildAnsatzOnUmsatzsteuerCheckboxChange()
        {
            AdjustUstAbrechnung();
            RebuildAnsatzberechnungen();
            SetAnsatzberechnungenChanged();
        }

        private void SetAnsatzberechnungenChanged()
        {
            abrechnungsartenListe.SetChanged();
        }

        private void RebuildAnsatzberechnungen()
        {
            abrechnungsartenListe.AbrechnungsHelper.Rebuild();
        }

        private void AdjustUstAbrechnung()
        {
            if (checkBoxUst.Checked.Equals(true))
            {
                // A value that is not a UstSatz becomes default(UstSatz) through
                // GetValueOrDefault, and every value other than alt maps to UstAbrechnung.neu.
                var ustSatz = imageComboBoxEditUmsatzsteuer.EditValue as UstSatz?;
                UstAbrechnung_ = ustSatz.GetValueOrDefault() == UstSatz.alt ? UstAbrechnung.alt : UstAbrechnung.neu;
                return;
            }
            UstAbrechnung_ = UstAbrechnung.keine;
        }


		private void comboBoxAusgabe_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			// With no selection, Ausgabe is null and no filter set is activated.
			Ausgabe =comboBoxAusgabe.SelectedIndex!=-1? (RechnungsAusgabe)comboBoxAusgabe.SelectedValue: null;
			if (Ausgabe != null)
				abrechnungsartenListe.ActivateFilterSet(Ausgabe.Name);
			if (!dataUpdate && !rejecting)
				abrechnungsartenListe.AbrechnungsHelper.Rebuild();

		}

        /// <summary>
        /// After a delete, the Ansatz is reset, the last used Ansatz is selected again, and the
        /// properties are refreshed in that order.
        /// </summary>
        protected override void afterDeleted()
        {
            base.afterDeleted();
            ResetAnsatz();
            SelectLastUsedAnsatz();
            RefreshAnsatzProperties();
        }

        private void comboBoxKostenträger_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (comboBoxKostenträger.SelectedItem is GBComboBoxKostenträger.KostenträgerItem item)
            {
                KostenträgerAdressID = item.KostenträgerAdressID;
                KostenträgerID = item.KostenträgerID;
            }
            else
            {
                // The -1 values mark that no cost bearer is selected;
                // comboBoxKostenträger_DoubleClick checks for this.
                KostenträgerAdressID = -1;
                KostenträgerID = -1;
            }

			if (!dataUpdate && !rejecting)
			{
				AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
			    SetInfo();
			}
		}

		private void mainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{

			// Closing is refused while an invoice is being created, data is updating or a rebuild
			// runs. Only the invoice case tells the user why.
			if (isCreatingRechnung || dataUpdate || abrechnungsartenListe.AbrechnungsHelper.IsRebuilding)
			{
				if(isCreatingRechnung)
					userCommunicator.Info("Rechnung erstellen",
						"Bitte beenden Sie zuerst den Prozess zur Erstellung der Rechnung, damit sie den Dialog schließen können.");

				e.Cancel = true;
				return;
			}

			UnSubscribeAuftragLeave();
		}


		/// <summary>
		/// Resolves the file path of each document linked to a GBVorgang row of type 10001 with no
		/// ENDE. r[0] must be an int.
		/// </summary>
		private string[] GetGbuFiles()
		{
			string sql = "SELECT #Dokument FROM GBVorgang WHERE #Vorgangsart=10001 AND ENDE IS NULL;";
			var files = new List<string>();
			using(OleDbDataReader r = GBDB.Instance.CreateCommand(sql).ExecuteReader())
			{
				while (r.Read())
				{
					var id = (int) r[0];
					var file = DokumentenManagement.Instance.GetDokumentFilePath(id, true);
					files.Add(file);
				}
			}
			return files.ToArray();
		}


		private void abrechnungsartForm_AbrechnungsartChanged(object sender, EventArgs e)
		{
			RefreshAnsatz();
		}

		/// <summary>
		/// Marks every cost bearer item invalid so it is recalculated. The module tables are
		/// reloaded before the rebuild so it uses current data.
		/// </summary>
		public void RefreshAnsatz()
		{
			foreach(IKostenträgerItem item in KostenträgerItems)
				item.Valid=false;
			comboBoxKostenträger.Redraw();
			abrechnungsartenListe.AbrechnungsHelper.RefreshModulTables();
			abrechnungsartenListe.AbrechnungsHelper.Rebuild();
		}

		private void gbform_KonfigurationsAenderung(Konfiguration[] einstellungen)
		{
			AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
			ReloadAuftragsCombobox();
		}

		private void ReloadAuftragsCombobox()
		{
			comboBoxAusgabe.Requery();
		}

		/// <summary>
		/// Only a boxed int passes; null, DBNull or any other type, long included, gives -1.
		/// </summary>
		private int GetIDWert( object o)
		{
			if (o is int)
				return (int) o;
			return -1;
	
		}	

		protected void OnXMLKonfigurationChanged(EventArgs e)
		{
			// The event is raised only when it has subscribers.
			if(XMLKonfigurationChanged!=null)
				XMLKonfigurationChanged(this,e);
		}

		private void htmlVorlageBearbeitenToolStripMenuItem_Click( object sender, System.EventArgs e )
		{
			var htmlFile = GetHtmlVorlage();
			// An empty or missing template path returns silently, whereas a path to a non-existent
			// file shows a message.
			if (string.IsNullOrEmpty(htmlFile)) return;

			if (!File.Exists(htmlFile))
			{
				userCommunicator.Info("HTML-Vorlage bearbeiten", @"Die Datei """ + htmlFile + @""" konnte nicht gefunden werden.");
				return;
			}

			OpenAs(htmlFile);
		}

		private void OpenAs(string filePath) 
		{
			var fm = new VELVORA.Core.IO.FileManager(filePath);
			fm.OpenAs();
		}

		/// <summary>
		/// Expects the closing form to hold an HtmlEditControl as its first control and the file
		/// path in Tag. Unsaved edits are saved to that path only if the user confirms.
		/// </summary>
		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			var form = (Form) sender;
			HtmlEditControl edit=(HtmlEditControl) form.Controls[0];
			if(edit.IsModified)
			{
				if (CoreFactory.CreateUserCommunicator(this).Question(form.Text,
						ml.ml_string(4637, "Soll die Datei gespeichert werden?"), true))
							edit.SaveDocumentAs((string) form.Tag);
			}
		}

		private void rTFVorlageBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var rtfFile = GetRtfVorlage();
			if(string.IsNullOrEmpty(rtfFile)) return;

			if (!File.Exists(rtfFile))
			{
				userCommunicator.Info("RTF-Vorlage bearbeiten", @"Die Datei """ + rtfFile + @""" konnte nicht gefunden werden.");
				return;
			}

			Process.Start(rtfFile);
		}

		void EditCssFile()
		{
			//Assure that the file exists
			string filePath = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, @"HTML\rech_kunden.css");
			// An empty file is created first if none exists, so the start call below has a file to
			// open.
			if (!File.Exists(filePath))
				using (var fs = File.Create(filePath))
					fs.Close();
			Process.Start(filePath);
		}


		private void contextMenuStripAusgabe_Opening(object sender, CancelEventArgs e)
		{
			if (Ausgabe==null)
				e.Cancel=true;
		}

		/// <summary>
		/// Passes the current cost bearer IDs to BaseAufteilung and resets the split manager when
		/// there are none. Selecting index 0 raises comboBoxKostenträger_SelectedIndexChanged
		/// before SetInfo runs.
		/// </summary>
		private void comboBoxKostenträger_KostenträgerItemsChanged(object sender, EventArgs e)
		{
            BaseAufteilung.KtIDs = KostenträgerIDs;

		    if (KostenträgerIDs.Length == 0)
		    {
		        AufteilungsBerechnung.AufteilungsManager.Reset();
		    }
		    if (comboBoxKostenträger.Items.Count>0)
				comboBoxKostenträger.SelectedIndex= 0;
			SetInfo();

		}

		private void comboBoxKostenträger_DoubleClick(object sender, EventArgs e)
		{
			if (KostenträgerAdressID!=-1)
			{
				SelectEventArgs args = new SelectEventArgs("Adresse", KostenträgerAdressID.ToString());
				OnSelected(args);
			}
		}

		private void buttonInfo_Click(object sender, System.EventArgs e)
		{
			panelInfo.Visible=false;
		}


		private void labelInfo_MouseHover(object sender, System.EventArgs e)
		{
			labelInfo.BackColor=Color.Red;
			labelInfo.ForeColor=Color.White;
		}

		private void labelInfo_MouseLeave(object sender, System.EventArgs e)
		{
			labelInfo.BackColor=Color.DarkRed;
			labelInfo.ForeColor=Color.White;
	
		}

		private void labelInfo_MouseClick(object sender, MouseEventArgs e)
		{
			contextMenuStripInfo.Show(this.labelInfo, e.Location) ;
		}

		/// <summary>
		/// Returns a factory for the discount detail form. The title keeps its {0} placeholder and
		/// is not formatted here.
		/// </summary>
		private Func<AbrechnungsartBerechnung, HtmlBodyEditForm> CreateRabattForm()
		{
			return editBerechnung =>
			{
				var form = new HtmlBodyEditForm(editBerechnung);
				form.Text = ml.ml_string(4638, "{0} - Rabattdetails");
				return form;
			};
		}
		private void abrechnungsartenListe_RabattSelected(object sender, EventArgs e)
		{
			var berechnung = AbrechnungsartenListe.SelectedAbrechnung;
			// Only an ArtikelBerechnung carries a discount calculation; any other selection is
			// ignored.
			if (berechnung is ArtikelBerechnung)
			{
				var srcBerechnung = ((ArtikelBerechnung)berechnung).RabattBerechnung;
				EditBerechnung(srcBerechnung, CreateRabattForm(), ApplyPropertyBerechnung(srcBerechnung));
			}
		}

		private static Func<AbrechnungsartBerechnung, Form> CreateAufteilungsForm()
		{
			return editBerechnung =>
			{
				var form = new AufteilungsDetailForm((AufteilungsBerechnung)editBerechnung);
				form.Text = ml.ml_string(4639, "{0} - Aufteilungsdetails");
				return form;
			};
		}

		private void abrechnungsartenListe_AufteilungSelected(object sender, EventArgs e)
		{
			// The cast throws InvalidCastException if the selected calculation is not an
			// AufteilbareBerechnung.
			var srcBerechnung = ((AufteilbareBerechnung)AbrechnungsartenListe.SelectedAbrechnung).AufteilungsBerechnung;
			EditBerechnung(srcBerechnung, CreateAufteilungsForm(), ApplyPropertyBerechnung(srcBerechnung));
		}

		/// <summary>
		/// Returns a callback that replaces srcBerechnung, as a property of its service, with the
		/// edited copy. ApplyBerechnung below replaces the whole calculation instead.
		/// </summary>
		private Action<AbrechnungsartBerechnung> ApplyPropertyBerechnung(
			AbrechnungsartBerechnung srcBerechnung)
		{
			return editBerechnung =>
			{
				AbrechnungsartenListe.AbrechnungsHelper
					.ReplaceLeistungsProperty(srcBerechnung, editBerechnung);
			};
		}

		private Action<AbrechnungsartBerechnung> ApplyBerechnung(
			AbrechnungsartBerechnung berechnung)
		{
			return editBerechnung =>
			{
				AbrechnungsartenListe.AbrechnungsHelper
					.ReplaceAbrechnungsartBerechnung(berechnung, editBerechnung);
			};
		}

		private void abrechnungsartenListe_AbrechnungsartSelected(object sender, EventArgs e)
		{
			var args = (AbrechnungSelectedEventArgs)e;
			var berechnung = sender as AbrechnungsartBerechnung;
			OpenLeistung(berechnung, args.Added);
		}

		/// <summary>
		/// A child calculation is first mapped to its control calculation. Article or non-control
		/// calculations open in the HTML edit form, but only when they were not just added. Every
		/// other calculation opens non-modally through its parent, if it has one.
		/// </summary>
		private void OpenLeistung(AbrechnungsartBerechnung berechnung, bool added, bool forceLoadDefaultValues = false)
		{
			if (berechnung != null)
			{
				if (berechnung.Parent != null)
				{
					// find right control in parent
					berechnung = GetControlBerechnung(berechnung);
				}
				if (IsBerechnungForStandardControl(berechnung))
				{
					// default form for article or unknown berechnung
					if(!added)
					{
						Func<AbrechnungsartBerechnung, HtmlBodyEditForm> createForm = CreateLeistungsForm();
						Action<AbrechnungsartBerechnung> changeRow = ApplyBerechnung(berechnung);
						EditBerechnung(berechnung, createForm, changeRow);
					}
				}
				else
				{
					var berechnungForm = berechnung.Parent ?? berechnung;
					ShowAbrechnungsartNonModal(berechnungForm, true, added, showAufteilung: false, forceLoadDefaultValues: forceLoadDefaultValues);
				}
			}
		}

		private bool IsBerechnungForStandardControl(AbrechnungsartBerechnung berechnung)
		{
			// For example, an ArtikelBerechnung is standard even if it implements
			// IControlBerechnung, while any other IControlBerechnung is not.
			return  berechnung is ArtikelBerechnung  || !(berechnung is IControlBerechnung);
		}
	}
}
