/*
 * Shows travel costs for one employee, or for all of them, over a range of months, and prints
 * them. Changing the month pickers or the employee combo reruns SetSelect. SetSelect turns the
 * months into a date range, builds a SQL query filtered by company, employee and a minimum trip
 * length, and hands the query to the cost list. When printing for all employees, WriteReport moves
 * the combo through every employee, which reloads the list each time, and then writes the hidden
 * sums list. When the form is shown without a current company, it reports an error and closes.
 */
using System;
using System.ComponentModel;

using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class GBReisekosten : GBControl {
        GBLabel label2;
        GBLabel label1;
        GBGroupBox groupBox1;
        VELVORA.GEObüro.GBReisekostenListe listeReisekosten;
        VELVORA.Core.Forms.GBDateTimePicker pickerMonatVon;
        GBComboBoxMitarbeiter cboMitarbeiter;
        VELVORA.Core.Forms.Controls.GBCheckBox checkBarauszahlung;
        GBSummenListe listeSummen;
        private VELVORA.Core.Forms.GBDateTimePicker pickerMonatBis;
        private GBLabel gbLabel1;

        /// <summary>
        /// Set by SetSelect: datumVon is the first day of the start month, and datumBis is the
        /// first day after the end month, which is an exclusive bound.
        /// </summary>
        DateTime datumVon;
        DateTime datumBis;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// True only when the checkbox is checked; with ThreeState off, no other state is expected.
        /// </summary>
        public bool Barauszahlung {
            get {
                return checkBarauszahlung.CheckState== System.Windows.Forms.CheckState.Checked;
                    }
        }

        public GBSummenListe SummenListe {
            get { return listeSummen; }
        }

        public GBReisekosten() {
            InitializeComponent();
            // Index 0 of the employee combo is always the "<alle>" entry with value -1; SetSelect,
            // DoPrint and WriteReport treat index 0 as all employees.
            cboMitarbeiter.SetStartItems(new GBComboBox.ComboItem("*   <alle>", -1));

            cboMitarbeiter.LoadAllSearchedItems();

            pickerMonatVon.Value = DateTime.Today.AddMonths(-1);
            pickerMonatBis.Value = pickerMonatVon.Value;
            
            StandardQuer = true;

            // Gives the cost list a link back to this control.
            listeReisekosten.Reisekosten = this;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.pickerMonatVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label1 = new GBLabel();
			this.label2 = new GBLabel();
			this.cboMitarbeiter = new GBComboBoxMitarbeiter();
			this.checkBarauszahlung = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.groupBox1 = new GBGroupBox();
			this.listeSummen = new GBSummenListe();
			this.listeReisekosten = new VELVORA.GEObüro.GBReisekostenListe();
			this.pickerMonatBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel1 = new GBLabel();
			((System.ComponentModel.ISupportInitialize)(this.checkBarauszahlung.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pickerMonatVon
			// 
			this.pickerMonatVon.CustomFormat = "MMMM yyyy";
			this.pickerMonatVon.EditValue = null;
			this.pickerMonatVon.Location = new System.Drawing.Point(327, 7);
			this.pickerMonatVon.Name = "pickerMonatVon";
			this.pickerMonatVon.NoNullValue = true;
			this.pickerMonatVon.Size = new System.Drawing.Size(141, 20);
			this.pickerMonatVon.TabIndex = 16;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 13);
			this.label1.TabIndex = 17;
			this.label1.Text = "Mitarbeiter:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(258, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "von Monat:";
			// 
			// cboMitarbeiter
			// 
			this.cboMitarbeiter.FirmaFilterActive = false;
			this.cboMitarbeiter.Location = new System.Drawing.Point(96, 8);
			this.cboMitarbeiter.Name = "cboMitarbeiter";
			this.cboMitarbeiter.Size = new System.Drawing.Size(156, 21);
			this.cboMitarbeiter.TabIndex = 15;
			// 
			// checkBarauszahlung
			// 
			this.checkBarauszahlung.Checked = false;
			this.checkBarauszahlung.Location = new System.Drawing.Point(702, 7);
			this.checkBarauszahlung.Name = "checkBarauszahlung";
			this.checkBarauszahlung.Properties.Caption = "Barauszahlung";
			this.checkBarauszahlung.Size = new System.Drawing.Size(101, 19);
			this.checkBarauszahlung.TabIndex = 20;
			this.checkBarauszahlung.ThreeState = false;
			this.checkBarauszahlung.UseVisualStyleBackColor = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.listeSummen);
			this.groupBox1.Controls.Add(this.listeReisekosten);
			this.groupBox1.Location = new System.Drawing.Point(8, 36);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(803, 372);
			this.groupBox1.TabIndex = 21;
			// 
			// listeSummen
			// 
			this.listeSummen.Location = new System.Drawing.Point(104, 360);
			this.listeSummen.Name = "listeSummen";
			this.listeSummen.ReadOnly = true;
			this.listeSummen.Size = new System.Drawing.Size(640, 400);
			this.listeSummen.TabIndex = 21;
			this.listeSummen.Visible = false;
			// 
			// listeReisekosten
			// 
			this.listeReisekosten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listeReisekosten.Location = new System.Drawing.Point(8, 16);
			this.listeReisekosten.Name = "listeReisekosten";
			this.listeReisekosten.ReadOnly = true;
			this.listeReisekosten.Size = new System.Drawing.Size(787, 324);
			this.listeReisekosten.TabIndex = 20;
			// 
			// pickerMonatBis
			// 
			this.pickerMonatBis.CustomFormat = "MMMM yyyy";
			this.pickerMonatBis.EditValue = null;
			this.pickerMonatBis.Location = new System.Drawing.Point(542, 7);
			this.pickerMonatBis.Name = "pickerMonatBis";
			this.pickerMonatBis.NoNullValue = true;
			this.pickerMonatBis.Size = new System.Drawing.Size(135, 20);
			this.pickerMonatBis.TabIndex = 22;
			// 
			// gbLabel1
			// 
			this.gbLabel1.Location = new System.Drawing.Point(475, 8);
			this.gbLabel1.Name = "gbLabel1";
			this.gbLabel1.Size = new System.Drawing.Size(50, 13);
			this.gbLabel1.TabIndex = 23;
			this.gbLabel1.Text = "bis Monat:";
			// 
			// GBReisekosten
			// 
			this.Controls.Add(this.gbLabel1);
			this.Controls.Add(this.pickerMonatBis);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBarauszahlung);
			this.Controls.Add(this.pickerMonatVon);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboMitarbeiter);
			this.Controls.Add(this.label1);
			this.Name = "GBReisekosten";
			this.Size = new System.Drawing.Size(819, 400);
			((System.ComponentModel.ISupportInitialize)(this.checkBarauszahlung.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			// Each filter change reloads the list; selecting index 0 right after this starts the
			// first query for all employees.
			pickerMonatBis.EditValueChanged += delegate(object _, EventArgs __) { SetSelect(null); };
			pickerMonatVon.EditValueChanged += delegate(object _, EventArgs __) { SetSelect(null); };
			cboMitarbeiter.SelectedIndexChanged += delegate(object _, EventArgs __) { SetSelect(null); };
			cboMitarbeiter.SelectedIndex = 0;

			// The company check waits until the form is shown, so the error appears over a visible
			// form, which is then closed.
			FindForm().Shown += delegate (object _, EventArgs __)
			{
				Firma firma = new Firma(null);
				if (firma.GetCurrentFirmaId(true) == -1)
				{
					ErrorMessage("Bitte wählen sie eine Firma aus!");
					FindForm().Close();
					return;
				}
			};
		}

		protected override void Requery() {
            SetSelect(null);
        }

        public override void SetSelect(SelectEventArgs e) {
            if (cboMitarbeiter.SelectedIndex == -1) { listeReisekosten.Reset(); }

            // Returns early when either picker check returns true or no employee is selected,
            // leaving the list as it is.
            if (CheckNotEmpty(pickerMonatVon) || CheckNotEmpty(pickerMonatBis) || cboMitarbeiter.SelectedIndex == -1) { return; }

            // Only year and month count. For example, von on 15 March and bis on 20 April give the
            // range 1 March up to but not including 1 May.
            datumVon = pickerMonatVon.DateTime.Date;
            datumVon = new DateTime(datumVon.Year, datumVon.Month, 1);

            datumBis = pickerMonatBis.DateTime;
            datumBis = new DateTime(datumBis.Year, datumBis.Month, 1).AddMonths(1);

            Firma firma = new Firma(null);
            int? firmaId = firma.GetCurrentFirmaId(true);

            // Employee values for Beginn, Ende and the private distances override the trip's own
            // values through ISNULL. The self-join to derived table a lists every other
            // participant, so a driver gets one row per fellow traveller with that person's km.
            // Non-drivers get NULL in those columns, and DISTINCT folds their repeated rows into
            // one. Only trips whose duration is greater than the Stundengrenze setting are
            // selected.
            string s = @"
SELECT DISTINCT 
	#Mitarbeiter, 
	Datum Dienstreise#Datum, 
	GBDienstreise.ID _Dienstreise#Datum, 
	isnull( GBDienstreiseMitarbeiter.Beginn, GBDienstreise.Beginn) Beginn, 
	#BeginnEndeOrt#BeginnOrt, 
	isnull(GBDienstreiseMitarbeiter.Ende, GBDienstreise.Ende) Ende, 
	#BeginnEndeOrt#EndeOrt, 
	Unterbrechung, 
	#Reiseart, 
	GBReiseart.Haushaltsstelle _haushaltsstelle, 
	GBGemarkung.Name Zielort, 
	GBGemarkungsGemeinde.Name _Gemeinde, 
	Fahrer, 
	GBKraftfahrzeug.Name Fahrzeug,
	privat _privat, 
	#Begründung, 
	GBBegründung.Kurzname _begründungKurz, 
	GBBegründung.Name _begründung, 
	CASE WHEN Fahrer=1 THEN ISNULL(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) ELSE NULL END km_privat,
	CASE WHEN Fahrer=1 THEN ISNULL(GBDienstreiseMitarbeiter.km_unbefestigte_Straßen, GBDienstreise.km_unbefestigte_Straßen) ELSE NULL END km_unbefestigte_Straßen,
	CASE WHEN Fahrer=1 AND #Mitarbeiter<>Mitfahrer then Mitfahrer ELSE NULL END #Mitarbeiter#Mitfahrer,
	CASE WHEN Fahrer=1 AND #Mitarbeiter<>Mitfahrer then km_Mitfahrer ELSE NULL END km_Mitfahrer,
	CASE WHEN Fahrer=1 THEN Gepäck ELSE CAST (0 AS BIT) END Gepäck,
	CASE WHEN Fahrer=1 THEN erhebliches_dienstliches_Interesse ELSE CAST (0 AS BIT) END erhebliches_dienstliches_Interesse,
	CAST (NULL AS MONEY) Fahrtkosten, 
	#Auslagenart, 
	Auslagen,
	ISNULL(GBAuftrag.Nummer,'') + ' ' + ISNULL(GBDienstreise.Bemerkung,'') _Bemerkung, 
	GBDienstreiseMitarbeiter.Bemerkung _BemerkungMitarbeiter,
	zugelassen _zugelassen,
	#Fahrzeugart _fahrzeugArt,
	Faktor _faktor, 
	GBMitarbeiter.#Adresse#Niederlassung _dienstadr, 
	GBMitarbeiter.#Adresse _wohnadr,
	Version,
	#Fachamtskennnummer
FROM GBDienstreise 
JOIN GBReiseart ON GBDienstreise.#Reiseart = GBReiseart.ID 
LEFT JOIN GBBegründung ON GBDienstreise.#Begründung = GBBegründung.ID 
LEFT JOIN GBAuftrag ON GBDienstreise.#Auftrag=GBAuftrag.ID 
JOIN GBDienstreiseMitarbeiter ON GBDienstreise.ID = GBDienstreiseMitarbeiter.#Dienstreise 
JOIN GBMitarbeiter ON GBMitarbeiter.ID = #Mitarbeiter{2}
LEFT JOIN GBGemarkung ON GBDienstreise.#Gemarkung = GBGemarkung.ID 
JOIN GBGemarkungsLinks ON GBDienstreise.#Gemarkung=GBGemarkungsLinks.#Gemarkung 
JOIN GBGemarkungsGemeinde ON GBGemarkungsGemeinde.ID=GBGemarkungsLinks.#GemarkungsGemeinde 
LEFT JOIN GBKraftfahrzeug ON GBDienstreise.#Kraftfahrzeug = GBKraftfahrzeug.ID 
LEFT JOIN (
	SELECT #Dienstreise, #Mitarbeiter Mitfahrer, ISNULL(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) km_Mitfahrer 
	from GBDienstreiseMitarbeiter 
	JOIN GBDienstreise ON GBDienstreiseMitarbeiter.#Dienstreise = GBDienstreise.ID
) a on a.#Dienstreise=GBDienstreise.ID 
WHERE GBDienstreise.Datum >= '{0}' 
AND GBDienstreise.Datum < '{1}' 
{3}
AND ISNULL(GBDienstreiseMitarbeiter.Ende, GBDienstreise.Ende) - ISNULL( GBDienstreiseMitarbeiter.Beginn, GBDienstreise.Beginn) > {4} 
ORDER BY #Mitarbeiter, Datum, Beginn, #Mitarbeiter#Mitfahrer";

            // The dates are written as yyyyMMdd, which the SQL server reads the same whatever the
            // client's date format. {2} limits the company, {3} the employee and {4} the minimum
            // trip length.
            s = string.Format(s,
                datumVon.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                datumBis.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
                (firmaId != null && firmaId > -1) ? string.Format(" and GBMitarbeiter.#Firma={0}", firmaId) : "",
                (cboMitarbeiter.SelectedIndex != 0) ? string.Format(" and GBDienstreiseMitarbeiter.#Mitarbeiter={0}", cboMitarbeiter.SelectedValue) : "",
                GEObüroMain.GBEinstellungen.Stundengrenze
            );

            listeReisekosten.SetSelect(new SelectEventArgs(s));
        }

        protected override void DoPrint(bool voransicht) {
            // Sorting is switched off while printing and restored afterwards, so the printout
            // follows the order given by the query.
            listeReisekosten.DataGrid.AllowSorting = false;
            base.DoPrint(voransicht);
            // The summary file is written only for a real print of all employees, and is keyed by
            // the start month.
            if (!voransicht && cboMitarbeiter.SelectedIndex == 0) {
                listeSummen.ÜbersichtInDatei(datumVon);
            }
            listeReisekosten.DataGrid.AllowSorting = true;
            // Reloads the list after printing for the current filter settings.
            Requery();
        }

        public override bool WriteReport(ReportWriter rp) {
            if (listeReisekosten.DataSet == null) { return false; }
            // The sums list is emptied first and written last, after every employee's page.
            listeSummen.ClearRows();

            if (cboMitarbeiter.SelectedIndex != 0) {
                // An employee gets a page only when there are rows and their total is not zero.
                if (listeReisekosten.DataSet.Tables[0].Rows.Count > 0 && listeReisekosten.GetSumme() != 0) {
                    WriteOnPageBreak(rp, false);
                    listeReisekosten.WriteReport(rp);
                }
            } else {
                listeReisekosten.SuspendLayout();
                // Starts at 1 to skip "<alle>"; each index change raises the handler that reloads
                // the list for that employee before the row and total check.
                for (int i = 1; i < cboMitarbeiter.Items.Count; i++) {
                    cboMitarbeiter.SelectedIndex = i;
                    if (listeReisekosten.DataSet.Tables[0].Rows.Count > 0 && listeReisekosten.GetSumme() != 0) {
                        WriteOnPageBreak(rp, false);
                        listeReisekosten.WriteReport(rp);
                    }
                }
                listeReisekosten.ResumeLayout();
                // Going back to "<alle>" reloads the combined list that was shown before the loop.
                cboMitarbeiter.SelectedIndex = 0;

                WriteOnPageBreak(rp, false);
                listeSummen.WriteReport(rp);
            }

            return true;
        }

        public override string getTitel() {
            // datumBis is exclusive, so one month back gives the last month shown. For a range
            // from 1 March to 1 May this is April, and the title becomes "Reisekosten March … bis
            // April …"; a single month gives no "bis" part.
            DateTime dt2 = datumBis.AddMonths(-1);

            string res = string.Format("Reisekosten {0:MMMM yyyy}", datumVon);
            if (datumVon != dt2) {
                res += string.Format(" bis {0:MMMM yyyy}", dt2);
            }

            return res;
        }

    }
}
