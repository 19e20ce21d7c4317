/*
 * Searches a phone book and copies the hits into address records. The user enters name and address
 * fields, or a phone number on the reverse tab. suchen_Click checks the configured phone-book
 * directory, builds the query with CreateAbfrageDaten, runs Telefonbuch.Search and loads the hits
 * into the grid's DataTable through FillDataTable. Saving goes through SaveChanges and SaveZeile,
 * which queue the chosen rows in saveList and pass the first to newAdresse. Adresse_Closed then
 * feeds each further row when the address form closes. The PLZ and Ort fields disable each other
 * while either one holds text.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.IO;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
	/// <summary>
	/// Summary description for GBTelefonbuch.
	/// </summary>
	public class GBTelefonbuch : GBControl {

        /// <summary>
        /// Values a caller supplies to prefill the search through SuchParameter. When Adresse is
        /// set, saving fills that address object instead of opening a new address form, and Saved
        /// is then set to true.
        /// </summary>
        public class TelefonbuchSucheParameter
        {
            public Boolean Saved;
            public Boolean PhonetischeSuche;
            public GBAdresse Adresse;
            public String Name = string.Empty;
            public String Vorname = string.Empty;
            public String Strasse = string.Empty;
            public String Hausnummer = string.Empty;
            public String Plz = string.Empty;
            public String Ort = string.Empty;
            public String Vorwahl = string.Empty;
            public String TelNummer = string.Empty;
            public String Fax = string.Empty;
        }

        #region private members

        /// <summary>
        /// Stays null unless the SuchParameter setter runs; newAdresse uses this to choose between
        /// filling a given address and opening an address detail form.
        /// </summary>
        private TelefonbuchSucheParameter suchParameter;

		#endregion

		#region private messages

		private System.ComponentModel.Container components;
		private GBGrid dataGrid1;

		private System.Windows.Forms.StatusBar status;
		private System.Data.DataTable table;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox groupBox1;
		private VELVORA.Core.Forms.Controls.GBButton suchen;
		private VELVORA.Core.Forms.Controls.GBCheckBox phonetische_suche;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label7;
		private System.Windows.Forms.TextBox hausnr;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label6;
		private System.Windows.Forms.TextBox strasse;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label5;
		private System.Windows.Forms.TextBox plz;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label4;
		private System.Windows.Forms.TextBox vorwahl;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label3;
		private System.Windows.Forms.ComboBox ort;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label2;
		private System.Windows.Forms.TextBox vorname;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label1a;
		private System.Windows.Forms.TextBox name;
		private VELVORA.Core.Forms.Controls.GBButton gbButtonSucheAbbrechen;
		private VELVORA.Core.Forms.GBPanel panel1;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBSpeichernButton btnSpeichern;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabPageRevers;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel gbLabel1;
        private System.Windows.Forms.TabControl tabControlSuchwerte;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabPageNormal;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel gbLabel2;
        private System.Windows.Forms.TextBox textBoxNameRufnummernsuche;
        private System.Windows.Forms.TextBox textBoxTelNummer;
        /// <summary>
        /// Queue of result rows still to be turned into addresses; element 0 is the row being
        /// filled now, and Adresse_Closed removes it.
        /// </summary>
        private System.Collections.ArrayList saveList;

		#endregion

		#region public methods

		public GBTelefonbuch() {
			InitializeComponent();

			// init Ort
			InitOrt();
			
			// The result table is wrapped in the inherited DataSet so that Addnew can clear it and
			// suchen_Click can accept changes on it.
			table = Telefonbuch.CreateDataTable();
			ds = new DataSet();
			ds.Tables.Add(table);
			GBDataGridTableStyle ts = new GBDataGridTableStyle();
			ts.MappingName = table.TableName;
			CustomDataGridColumnStyle cs;
			for(int i = 0; i < table.Columns.Count; i++) {
				ts.GridColumnStyles.Add(cs = this.makeColumnStyle(i, null));
				// Column 0 gets width 300, column 2 gets 150 and every other column gets 100.
				cs.Width = i == 2 ? 150 : (i == 0 ? 300 : 100);
			} // for
			ts.AllowSorting = dataGrid1.AllowSorting;
			dataGrid1.TableStyles.Add(ts);
			dataGrid1.DataSource = table;

			// Rows come only from FillDataTable, so the user can neither add nor delete grid rows.
			dataGrid1.AllowNew = false;
			dataGrid1.AllowDelete = false;
		} // GBTelefonbuch

		#endregion

		#region protected methods

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose

        public override void InitializeForFirstUsage() {
            base.InitializeForFirstUsage();
            GBForm f = FindForm() as GBForm;
            // Makes Enter in any field start the search.
            f.AcceptButton = suchen;
            f.HelpLevel = FormHelpLevel.Context;
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
		    // Runs on every visibility change, so the name box takes focus each time the control
		    // is shown.
		    name.Focus();
        } // OnVisibleChanged

        /// <summary>
        /// Resets the normal-tab fields and the reverse number field, but not the reverse name
        /// field. Clearing plz and then ort fires their TextChanged handlers, which leaves both
        /// fields enabled again.
        /// </summary>
        protected override void Addnew() {
            name.Text = "";
            vorname.Text = "";
            strasse.Text = "";
            hausnr.Text = "";
            plz.Text = "";
            ort.Text = "";
            vorwahl.Text = "";
            phonetische_suche.Checked = false;
            textBoxTelNummer.Text = "";
            ds.Clear();
        }

        #endregion

        #region private methods

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTelefonbuch));
            this.dataGrid1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGrid();
            this.status = new System.Windows.Forms.StatusBar();
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.tabControlSuchwerte = new System.Windows.Forms.TabControl();
            this.tabPageNormal = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.vorwahl = new System.Windows.Forms.TextBox();
            this.phonetische_suche = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.label7 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.hausnr = new System.Windows.Forms.TextBox();
            this.label6 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.strasse = new System.Windows.Forms.TextBox();
            this.label5 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.plz = new System.Windows.Forms.TextBox();
            this.label4 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.label3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.ort = new System.Windows.Forms.ComboBox();
            this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.vorname = new System.Windows.Forms.TextBox();
            this.label1a = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.name = new System.Windows.Forms.TextBox();
            this.tabPageRevers = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.textBoxNameRufnummernsuche = new System.Windows.Forms.TextBox();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.textBoxTelNummer = new System.Windows.Forms.TextBox();
            this.gbButtonSucheAbbrechen = new VELVORA.Core.Forms.Controls.GBButton();
            this.suchen = new VELVORA.Core.Forms.Controls.GBButton();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.btnSpeichern = new VELVORA.GEObüro.Windows.Forms.Controls.GBSpeichernButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabControlSuchwerte.SuspendLayout();
            this.tabPageNormal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.phonetische_suche.Properties)).BeginInit();
            this.tabPageRevers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.DataMember = "";
            resources.ApplyResources(this.dataGrid1, "dataGrid1");
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.PreferredColumnWidth = 100;
            // 
            // status
            // 
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControlSuchwerte);
            this.groupBox1.Controls.Add(this.gbButtonSucheAbbrechen);
            this.groupBox1.Controls.Add(this.suchen);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // tabControlSuchwerte
            // 
            this.tabControlSuchwerte.Controls.Add(this.tabPageNormal);
            this.tabControlSuchwerte.Controls.Add(this.tabPageRevers);
            resources.ApplyResources(this.tabControlSuchwerte, "tabControlSuchwerte");
            this.tabControlSuchwerte.Name = "tabControlSuchwerte";
            this.tabControlSuchwerte.SelectedIndex = 0;
            // 
            // tabPageNormal
            // 
            this.tabPageNormal.Controls.Add(this.vorwahl);
            this.tabPageNormal.Controls.Add(this.phonetische_suche);
            this.tabPageNormal.Controls.Add(this.label7);
            this.tabPageNormal.Controls.Add(this.hausnr);
            this.tabPageNormal.Controls.Add(this.label6);
            this.tabPageNormal.Controls.Add(this.strasse);
            this.tabPageNormal.Controls.Add(this.label5);
            this.tabPageNormal.Controls.Add(this.plz);
            this.tabPageNormal.Controls.Add(this.label4);
            this.tabPageNormal.Controls.Add(this.label3);
            this.tabPageNormal.Controls.Add(this.ort);
            this.tabPageNormal.Controls.Add(this.label2);
            this.tabPageNormal.Controls.Add(this.vorname);
            this.tabPageNormal.Controls.Add(this.label1a);
            this.tabPageNormal.Controls.Add(this.name);
            resources.ApplyResources(this.tabPageNormal, "tabPageNormal");
            this.tabPageNormal.Name = "tabPageNormal";
            // 
            // vorwahl
            // 
            resources.ApplyResources(this.vorwahl, "vorwahl");
            this.vorwahl.Name = "vorwahl";
            // 
            // phonetische_suche
            // 
            this.phonetische_suche.Checked = false;
            resources.ApplyResources(this.phonetische_suche, "phonetische_suche");
            this.phonetische_suche.Name = "phonetische_suche";
            this.phonetische_suche.Properties.Caption = resources.GetString("phonetische_suche.Properties.Caption");
            this.phonetische_suche.ThreeState = false;
            this.phonetische_suche.UseVisualStyleBackColor = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // hausnr
            // 
            resources.ApplyResources(this.hausnr, "hausnr");
            this.hausnr.Name = "hausnr";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // strasse
            // 
            resources.ApplyResources(this.strasse, "strasse");
            this.strasse.Name = "strasse";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // plz
            // 
            resources.ApplyResources(this.plz, "plz");
            this.plz.Name = "plz";
            this.plz.TextChanged += new System.EventHandler(this.plz_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ort
            // 
            resources.ApplyResources(this.ort, "ort");
            this.ort.Name = "ort";
            this.ort.TextChanged += new System.EventHandler(this.ort_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // vorname
            // 
            resources.ApplyResources(this.vorname, "vorname");
            this.vorname.Name = "vorname";
            // 
            // label1a
            // 
            resources.ApplyResources(this.label1a, "label1a");
            this.label1a.Name = "label1a";
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            // 
            // tabPageRevers
            // 
            this.tabPageRevers.Controls.Add(this.gbLabel2);
            this.tabPageRevers.Controls.Add(this.textBoxNameRufnummernsuche);
            this.tabPageRevers.Controls.Add(this.gbLabel1);
            this.tabPageRevers.Controls.Add(this.textBoxTelNummer);
            resources.ApplyResources(this.tabPageRevers, "tabPageRevers");
            this.tabPageRevers.Name = "tabPageRevers";
            // 
            // gbLabel2
            // 
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // textBoxNameRufnummernsuche
            // 
            resources.ApplyResources(this.textBoxNameRufnummernsuche, "textBoxNameRufnummernsuche");
            this.textBoxNameRufnummernsuche.Name = "textBoxNameRufnummernsuche";
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // textBoxTelNummer
            // 
            resources.ApplyResources(this.textBoxTelNummer, "textBoxTelNummer");
            this.textBoxTelNummer.Name = "textBoxTelNummer";
            // 
            // gbButtonSucheAbbrechen
            // 
            resources.ApplyResources(this.gbButtonSucheAbbrechen, "gbButtonSucheAbbrechen");
            this.gbButtonSucheAbbrechen.Name = "gbButtonSucheAbbrechen";
            this.gbButtonSucheAbbrechen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.gbButtonSucheAbbrechen.UseVisualStyleBackColor = false;
            this.gbButtonSucheAbbrechen.Click += new System.EventHandler(this.gbButtonSucheAbbrechen_Click);
            // 
            // suchen
            // 
            this.suchen.Image = global::VELVORA.Ressource.Icons16.Search_16x16;
            resources.ApplyResources(this.suchen, "suchen");
            this.suchen.Name = "suchen";
            this.suchen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.suchen.UseVisualStyleBackColor = false;
            this.suchen.Click += new System.EventHandler(this.suchen_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSpeichern);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnSpeichern
            // 
            resources.ApplyResources(this.btnSpeichern, "btnSpeichern");
            this.btnSpeichern.Name = "btnSpeichern";
            this.btnSpeichern.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnSpeichern.UseVisualStyleBackColor = false;
            this.btnSpeichern.Click += new System.EventHandler(this.btnSpeichern_Click);
            // 
            // GBTelefonbuch
            // 
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.status);
            this.Controls.Add(this.groupBox1);
            this.Name = "GBTelefonbuch";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tabControlSuchwerte.ResumeLayout(false);
            this.tabPageNormal.ResumeLayout(false);
            this.tabPageNormal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.phonetische_suche.Properties)).EndInit();
            this.tabPageRevers.ResumeLayout(false);
            this.tabPageRevers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Offers every distinct Ort from the GBAdresse table as an append-autocomplete list. The
		/// database query is skipped in design mode.
		/// </summary>
		void InitOrt() {
            this.ort.AutoCompleteMode = AutoCompleteMode.Append;
            this.ort.AutoCompleteSource = AutoCompleteSource.ListItems;
		    if(!System.Windows.Forms.Designer.DesignMode) {    
			    string sql = "select distinct Ort from GBAdresse order by Ort";
			    using(OleDbDataReader reader = GBDB.Instance.CreateCommand(sql).ExecuteReader()) 
                    while(reader.Read()) {
				        ort.Items.Add(reader.GetValue(0).ToString());
    			    } // while
            } // if
		} // InitOrt

		private CustomDataGridColumnStyle makeColumnStyle(int column, CustomDataGridColumnStyle cs)
		{
			if(cs == null) {
				cs = new CustomDataGridColumnStyle(new GBTextBox());
			} // if
			// The header text and the mapping name both take the table's column name; only
			// "Strasse" gets a different header.
			cs.HeaderText = cs.MappingName = table.Columns[column].ColumnName;
            if (cs.HeaderText == "Strasse") { cs.HeaderText = "Straße"; }
			cs.NullText = "";

			return cs;
		} // makeColumnStyle

        /// <summary>
        /// Collects the rows to save and starts the transfer. Rows are read through the grid's
        /// DataView, so a selected grid position maps to its row even after sorting. Only the first
        /// row is passed on here; the rest wait in saveList for Adresse_Closed. The method returns
        /// true in every case.
        /// </summary>
        private bool SaveZeile() {
	        DataView view = dataGrid1.CurrencyManager.List as DataView;
	        if(view != null) {
                saveList = new ArrayList();
		        // get all selected rows
		        for(int i = 0; i < table.Rows.Count; i++) {
			        if(dataGrid1.IsSelected(i)) {
				        saveList.Add(view[i].Row);
			        } // if
		        } // for
		        // no rows selected?
		        if(saveList.Count == 0 && table.Rows.Count > 0) {
                    // With nothing selected, the current row is used. For example, with 3 rows and
                    // the cursor on position 1, saveList holds only view[1].Row.
                    saveList.Add(view[dataGrid1.CurrentRowIndex].Row);
		        } // if

                if(saveList.Count > 0) newAdresse((System.Data.DataRow)saveList[0]);
	        } // if

	        dataGrid1.ResetSelection_();
            return true;
        } // SaveZeile

        void newAdresse(System.Data.DataRow dr) {
	        // check "Adresse" - Zugriff
		    GBZugriffsrecht recht = GEObüroMain.getZugriffsRecht("Adresse", true);
		    // A null right is treated as allowed; only an explicit denial of Neu stops the
		    // transfer.
		    if(recht != null && !recht.Neu.Erlaubt) {
			    System.Windows.Forms.MessageBox.Show(ml.ml_string(2039, "Sie haben nicht die Berechtigung um eine neue Adresse anzulegen"), "Fehlende Berechtigung");
			    return;
		    }
            // create new address
            GBAdresse ga = null;
            // In parameter mode the caller's address object is filled directly. Otherwise an
            // address detail form is opened and a new record is started in it.
            if (suchParameter != null)
            {
                ga = suchParameter.Adresse;
            }
            else
            {
                OnSelected(new SelectEventArgs("Adresse", null));
                VELVORA.GEObüro.Windows.Forms.FormDetail fd = GEObüroMain.gbform.FindFormDetail("Adresse", true);
                if (fd == null) return;
                // Removing the handler before adding it keeps it attached once, even when
                // newAdresse runs again for the next queued row.
                fd.Closing -= new CancelEventHandler(Adresse_Closed);
                fd.Closing += new CancelEventHandler(Adresse_Closed);
                ga = (GBAdresse)fd.ObjektControl;
                ga.UseClipBoard = false;
                ga.OnNeu();
            }
            FillAdresse(ga, dr);

            // In parameter mode only one row is ever transferred: the result is flagged as saved
            // and the hosting form closes.
            if (suchParameter != null)
            {
                suchParameter.Saved = true;
                FindForm().Close();
            }
        } // newAdresse

        /// <summary>
        /// Maps a result row onto address columns. Telephone and fax are joined to the area code
        /// with a backslash. For example, Vorwahl 030 and Telefon 123456 give "030\123456", and an
        /// empty number gives an empty string.
        /// </summary>
        void FillAdresse(GBAdresse a, System.Data.DataRow dr) {
	        string vorname1 = dr["Vorname"].ToString();
	        string vorname2 = dr["Vorname2"].ToString();
	        string nachname1 = dr["Nachnahme"].ToString();
	        string nachname2 = dr["Nachnahme2"].ToString();
	        string strasse = dr["Straße"].ToString();
	        string hausnr = dr["HausNummer"].ToString();
	        string ort = dr["Ort"].ToString();
	        string plz = dr["Postleitzahl"].ToString();
	        string telefon = dr["Telefon"].ToString() == string.Empty ? string.Empty : string.Format("{0}\\{1}", dr["Vorwahl"], dr["Telefon"]);
	        string fax = dr["Fax"].ToString() == string.Empty ? string.Empty : string.Format("{0}\\{1}", dr["Vorwahl"], dr["Fax"]);
	        string handy = null;

	        // Konvertierung?
	        AdressenKonvertierung konvertierung = new AdressenKonvertierung();
	        // When the surname is recognised as a company, it goes into Firma only, and the
	        // person-name columns are left untouched.
	        if(konvertierung.IsFirma(nachname1)) {
                a.SetColumn("Firma", nachname1, false, 0);
	        } else {
                a.SetColumn("Vorname", vorname1, true, 0);
                a.SetColumn("Nachname", nachname1, true, 0);
                a.SetColumn("Vorname2", vorname2, true, 0);
                a.SetColumn("Nachname2", nachname2, true, 0);
	        }
            a.SetColumn("Strasse", strasse, true, 0);
            a.SetColumn("Hausnr", hausnr, true, 0);
            a.SetColumn("Ort", ort, 0);
            a.SetColumn("PLZ", plz, 0);
            a.SetColumn("Telefon", telefon, 0);
            a.SetColumn("Fax", fax, 0);
            // The mobile number is always set to null, because phone-book rows carry no mobile
            // number.
            a.SetColumn("Handy", handy, 0);
            // Commits the pending edits to the address binding before the visibility of the
            // address fields is refreshed.
            a.Bm.EndCurrentEdit();
            a.SetVisibility();
        } // FillAdresse

        /// <summary>
        /// Runs when the address form is closing. The handler first detaches itself, then drops the
        /// row just handled. If more rows remain, it cancels the close and fills the next row
        /// through newAdresse, which attaches the handler again. For example, with 3 rows queued,
        /// the first two closes are cancelled and the third one goes through.
        /// </summary>
        void Adresse_Closed(object sender, CancelEventArgs e) {
		    VELVORA.GEObüro.Windows.Forms.FormDetail fd = sender as VELVORA.GEObüro.Windows.Forms.FormDetail;
		    if(fd != null) {
			    fd.Closing -= new CancelEventHandler(Adresse_Closed);
			    if(saveList != null && saveList.Count > 0) {
				    saveList.RemoveAt(0);
				    if(saveList.Count > 0) {
					    e.Cancel = true;
					    this.newAdresse((System.Data.DataRow)saveList[0]);
				    } // if
			    } // if
		    } // if
	    } // Adresse_Closed

        private void suchen_Click(object sender, System.EventArgs e) {
            // Both buttons are restored at the end of the method on every path, including when the
            // path check fails or no query is built.
            suchen.Enabled = false;
            gbButtonSucheAbbrechen.Enabled = true;

            Telefonbuch tb = null;
            string tbpath = GEObüroMain.GBEinstellungen.Telefonbuchpfad;
            
            // Test Telefonbuchpfad
            if (tbpath == null || tbpath == string.Empty)
            {
                MessageBox.Show(ml.ml_string(4841, "Konfigurieren Sie bitte zuerst den Telefonbuchpfad."),
                    ml.ml_string(4842, "Telefonbuchpfad nicht konfiguriert"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Telefonbuchpfad existiert nicht
            else if (!Directory.Exists(tbpath))
            {
                MessageBox.Show(string.Format(ml.ml_string(2061, "Das Verzeichnis '{0}' existiert nicht."), tbpath),
                    ml.ml_string(4843, "Telefonbuchpfad falsch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // ohne Probleme Telefonbuch-Suche starten
            else
            {
                // set path of files
                tb = new Telefonbuch(tbpath);
            }
    		
            // search only when the phone book path is set
            if (tb != null)
            {
                // A null query means the reverse tab was selected with no number entered; in that
                // case no search runs.
                Telefonbuch.AbfrageDaten afd = CreateAbfrageDaten();
                if(afd != null)
                {
                    List<TelefonbuchItem> items = tb.Search(afd);
                    FillDataTable(items);
                
                    status.Text = string.Format(ml.ml_string(2561, "{0} Treffer; Suche beendet"), table.Rows.Count);


                    //Cancel Button wieder abändern
                    gbButtonSucheAbbrechen.Enabled = false;
                    suchen.Enabled = true;

                    // Marks the freshly loaded rows as unchanged.
                    ds.AcceptChanges();
                }
            } // if
            suchen.Enabled = true;
            gbButtonSucheAbbrechen.Enabled = false;
        } // suchen_Click

        private Telefonbuch.AbfrageDaten CreateAbfrageDaten()
        {
            Telefonbuch.AbfrageDaten afd = null;

            // The old results are cleared before validation, so they disappear even when no query
            // is returned.
            table.Rows.Clear();

            if (tabControlSuchwerte.SelectedTab == tabPageNormal)
            {
                afd = new Telefonbuch.AbfrageDaten();
                afd.Name = name.Text;
                afd.Vorname = vorname.Text;
                afd.Ort = ort.Text;
                afd.Straße = strasse.Text;
                afd.HausNr = hausnr.Text;
                afd.Plz = plz.Text;
                afd.Vorwahl = vorwahl.Text;
                // A normal search passes the area code on its own; the phonetic checkbox picks the
                // phonetic search type.
                afd.VorwahlTyp = Telefonbuch.AreaCodeType.Vorwahl;
                afd.SuchTyp = (bool)phonetische_suche.Checked ? Telefonbuch.SearchType.Phonetisch : Telefonbuch.SearchType.Standard;
            }
            else if (tabControlSuchwerte.SelectedTab == tabPageRevers)
            {
                String rufnummer = textBoxTelNummer.Text;
                if (rufnummer == null || rufnummer == string.Empty)
                {
                    MessageBox.Show(ml.ml_string(4844, "Geben Sie bitte zuerst die Telefonnummer ein."),
                        ml.ml_string(4845, "Telefonnummer fehlt"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    afd = new Telefonbuch.AbfrageDaten();
                    afd.Name = textBoxNameRufnummernsuche.Text;
                    afd.Vorname = string.Empty;
                    afd.Ort = string.Empty;
                    afd.Straße = string.Empty;
                    afd.HausNr = string.Empty;
                    afd.Plz = string.Empty;
                    // A reverse search passes the whole number through the Vorwahl field, typed as
                    // area code plus number; the name is an optional filter, and all address
                    // fields are empty.
                    afd.Vorwahl = textBoxTelNummer.Text;
                    afd.VorwahlTyp = Telefonbuch.AreaCodeType.VorwahlUndRufnummer;
                    afd.SuchTyp = Telefonbuch.SearchType.Rufnummern;
                }
            }
            // Returns null when the reverse number is missing, or when neither tab is selected.
            return afd;
        }


        void FillDataTable(List<TelefonbuchItem> items)
        {
            foreach (TelefonbuchItem item in items)
            {
                DataRow daRow = table.NewRow();
                daRow["Nachnahme"] = item.Nachnahme;
                daRow["Vorname"] = item.Vorname;
                daRow["Beruf"] = item.Beruf;
                daRow["Namenszusatz"] = item.Namenszusatz;
                daRow["Straße"] = item.Straße;
                daRow["HausNummer"] = item.HausNummer;
                daRow["Postleitzahl"] = item.Postleitzahl;
                daRow["Ort"] = item.Ort;
                daRow["Homepage"] = item.Homepage;
                daRow["Vorwahl"] = item.Vorwahl;
                daRow["Rufnummer"] = item.Rufnummer;
                // The raw Rufnummer is kept in its own column, and Telefon and Fax are derived
                // from it by its prefix.
                daRow["Telefon"] = BuildTelefonnummer(item.Rufnummer);
                daRow["Fax"] = BuildFaxnummer(item.Rufnummer);
                daRow["Email"] = item.Email;
                daRow["Verbindungswort2"] = item.Verbindungswort2;
                daRow["Nachnahme2"] = item.Nachnahme2;
                daRow["Vorname2"] = item.Vorname2;
                daRow["Beruf2"] = item.Beruf2;
                daRow["Namenszusatz2"] = item.Namenszusatz2;
                daRow["Verbindungswort3"] = item.Verbindungswort3;
                daRow["Nachnahme3"] = item.Nachnahme3;
                daRow["Vorname3"] = item.Vorname3;
                daRow["Beruf3"] = item.Beruf3;
                daRow["Namenszusatz3"] = item.Namenszusatz3;
                daRow["WeitererText"] = item.WeitererText;
                
                table.Rows.Add(daRow);
            }
        }

        /// <summary>
        /// "Tel/Fax" has to be tested first, because it also contains "Tel" and "Fax". Substring(7)
        /// drops the 7 characters of "Tel/Fax", and Substring(4) drops "Tel" plus one more
        /// character. For example, "Tel 123" becomes "123", "Fax 456" becomes empty, and a number
        /// with neither prefix is returned unchanged.
        /// </summary>
        private string BuildTelefonnummer(string rufnummer)
        {
            string telefon = string.Empty;
            if (rufnummer.Contains("Tel/Fax"))
            {
                telefon = rufnummer.Substring(7);
            }
            else if (rufnummer.Contains("Tel"))
            {
                telefon = rufnummer.Substring(4);
            }
            else if (!rufnummer.Contains("Fax"))
            {
                telefon = rufnummer;
            }
            return telefon;
        }

        /// <summary>
        /// Mirrors BuildTelefonnummer. For example, "Tel/Fax 456" becomes "456" in both columns,
        /// "Fax 456" becomes "456", and anything without "Fax" becomes empty.
        /// </summary>
        private string BuildFaxnummer(string rufnummer)
        {
            string fax = string.Empty;
            if (rufnummer.Contains("Tel/Fax"))
            {
                fax = rufnummer.Substring(7);
            }
            else if (rufnummer.Contains("Fax"))
            {
                fax = rufnummer.Substring(4);
            }
            return fax;
        }

        /// <summary>
        /// Merges rows that share Nachnahme, Vorname, Straße and Ort. The later row is removed, and
        /// if its Rufnummer mentions "Fax", its number without the first 4 characters becomes the
        /// fax of the earlier row.
        /// </summary>
        void doppelEinträge()
        {
            // entfernen der doppelten Einträge
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = i + 1; j < table.Rows.Count; j++)
                {
                    DataRow dr1 = table.Rows[i];
                    DataRow dr2 = table.Rows[j];
                    
                        if (dr1["Nachnahme"].Equals(dr2["Nachnahme"])
                            && dr1["Vorname"].Equals(dr2["Vorname"])
                            && dr1["Straße"].Equals(dr2["Straße"])
                            && dr1["Ort"].Equals(dr2["Ort"]))
                        {
                            if (dr2["Rufnummer"].ToString().Contains("Fax"))
                            {
                                dr1["Fax"] = dr2["Rufnummer"].ToString().Substring(4);
                            }
                            table.Rows.RemoveAt(j);
                            // RemoveAt shifts the later rows down by one, so j is stepped back to
                            // re-check the row now at position j.
                            j--;
                        }                        
                }
            }
        }

        private void gbButtonSucheAbbrechen_Click(object sender, System.EventArgs e) {
        } // gbButtonSucheAbbrechen_Click

        private void btnSpeichern_Click(object sender, System.EventArgs e) {
		    SaveChanges();
        } // btnSpeichern_Click

		#endregion

        #region public methods

        public TelefonbuchSucheParameter SuchParameter
        {
            get { return suchParameter; }
            set
            {
                // Addnew runs after the value is stored, so old input and old results are cleared
                // before the prefill.
                suchParameter = value;
                Addnew();
                name.Text = suchParameter.Name;
                vorname.Text = suchParameter.Vorname;
                strasse.Text = suchParameter.Strasse;
                hausnr.Text = suchParameter.Hausnummer;
                ort.Text = suchParameter.Ort;
                // Ort was set just before, so a non-empty Ort has already disabled plz through
                // ort_TextChanged, and the Plz value is then dropped. For example, Ort "Berlin"
                // with Plz "10115" fills only Ort.
                if (plz.Enabled)
                {
                    plz.Text = suchParameter.Plz;
                }
                vorwahl.Text = suchParameter.Vorwahl;
                phonetische_suche.Checked = suchParameter.PhonetischeSuche;
                textBoxTelNummer.Text = suchParameter.TelNummer;

                // Relabels the save button, because in parameter mode saving hands the result back
                // to the caller.
                btnSpeichern.Text = "Übernehmen";
            }
        }

        public override bool WriteReport(ReportWriter rp)
        {
            // Produces no report output and always reports success.
            return true;
        } // WriteReport

        public override void SaveChanges()
        {
            // The boolean result of SaveZeile is ignored.
            this.SaveZeile();
        }

        #endregion

        private void plz_TextChanged(object sender, EventArgs e)
        {
            // Ort stays editable only while PLZ is blank, and ort_TextChanged below applies the
            // same rule the other way round.
            ort.Enabled = plz.Text.Trim().Length == 0;
        }

        private void ort_TextChanged(object sender, EventArgs e)
        {
            plz.Enabled = ort.Text.Trim().Length == 0;
        }
    }
}
