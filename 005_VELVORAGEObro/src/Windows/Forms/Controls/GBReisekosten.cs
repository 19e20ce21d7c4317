/*
 * Lets the user pick a month range and an employee or "all", then loads matching travel-cost
 * records for the current company into listeReisekosten through a generated SQL query. Once
 * InitializeForFirstUsage has attached the handlers, changing either month picker or the employee
 * reruns SetSelect. SetSelect stores the normalised range in datumVon and datumBis, which getTitel
 * and the summary export later read. For "all", WriteReport writes one section per employee by
 * stepping the combo's selection, which reloads the list each time. It then restores "all" and
 * writes the summary list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VELVORA.GEObüro.Reports;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBReisekosten : GBControl
	{
		private VELVORA.GEObüro.GBReisekostenListe listeReisekosten;
		private System.ComponentModel.Container components = null;
		private GBLabel label2;
		private GBLabel label1;
		private GBGroupBox groupBox1;
		private VELVORA.Core.Forms.GBDateTimePicker pickerMonatVon;
		private GBComboBoxMitarbeiter cboMitarbeiter;
		private VELVORA.Core.Forms.Controls.GBCheckBox checkBarauszahlung;
		private GBSummenListe listeSummen;
		private VELVORA.Core.Forms.GBDateTimePicker pickerMonatBis;
		private GBLabel gbLabel1;
		private DateTime datumVon;
		private DateTime datumBis;

		public bool Barauszahlung
		{
			// An unchecked or indeterminate box both count as false.
			get { return checkBarauszahlung.CheckState == CheckState.Checked; }
		}

		public GBSummenListe SummenListe
		{
			get { return this.listeSummen; }
		}

		public GBReisekosten()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// The start entry sits at index 0 with value -1; SetSelect and WriteReport treat index
			// 0 as "no employee filter".
			this.cboMitarbeiter.SetStartItems(new[] { new BaseComboBox.ComboItem("*   <alle>" , - 1) });
			this.cboMitarbeiter.LoadAllSearchedItems();

			// Both pickers default to the previous month.
			pickerMonatVon.Value = DateTime.Today.AddMonths(-1);
			pickerMonatBis.Value = pickerMonatVon.Value;

			StandardQuer = true;

			listeReisekosten.Reisekosten = this;
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.pickerMonatVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
			this.cboMitarbeiter = new GBComboBoxMitarbeiter();
			this.checkBarauszahlung = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
			this.listeSummen = new VELVORA.GEObüro.Windows.Forms.Controls.GBSummenListe();
			this.listeReisekosten = new VELVORA.GEObüro.GBReisekostenListe();
			this.pickerMonatBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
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

			// These handlers are attached here, after the constructor has set the pickers, so
			// those initial assignments trigger no query.
			pickerMonatBis.EditValueChanged += (_, __) => this.SetSelect(null);
			pickerMonatVon.EditValueChanged += (_, __) => this.SetSelect(null);
			this.cboMitarbeiter.SelectedIndexChanged += (_, __) => this.SetSelect(null);

			// Selecting index 0 fires the handler above and loads all employees.
			this.cboMitarbeiter.SelectedIndex = 0;
			// The company check waits until the form is shown. A result of -1 shows an error and
			// closes the form.
			this.FindForm().Shown += (_, __) =>
			{
				if (new Windows.Forms.Firma(null).GetCurrentFirmaId(true) == -1)
				{
					ErrorMessage("Bitte wählen sie eine Firma aus!");
					FindForm().Close();
				}
			};
		}

		protected override void Requery()
		{
			SetSelect(null);
		}

		public override void SetSelect(SelectEventArgs e)
		{
			// With no employee selected the list is emptied; the check below then returns before
			// any query.
			if (this.cboMitarbeiter.SelectedIndex == -1)
			{
				this.listeReisekosten.Reset();
			}

			// Returning here leaves datumVon and datumBis at the previous range, so titles and the
			// summary export keep using it.
			if (CheckNotEmpty(pickerMonatVon) || CheckNotEmpty(pickerMonatBis) || this.cboMitarbeiter.SelectedIndex == -1)
			{
				return;
			}

			datumVon = pickerMonatVon.DateTime.Date;
			// The start moves to the first of its month. The end moves to the first of the
			// following month. Picking months M and N therefore gives the half-open range from the
			// first of M up to, but excluding, the first of N+1.
			datumVon = new DateTime(datumVon.Year, datumVon.Month, 1);
			datumBis = pickerMonatBis.DateTime;
			datumBis = new DateTime(datumBis.Year, datumBis.Month, 1).AddMonths(1);

			var firmaId = new Windows.Forms.Firma(null).GetCurrentFirmaId(true);
			// {0} and {1} bound Datum as start inclusive and end exclusive. {2} is appended to the
			// GBMitarbeiter join condition, {3} adds the employee filter, and {4} is the minimum
			// duration. The subquery adds one row per companion, and the ID-based blanking in the
			// list collapses those rows.
			var sql = @"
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

			// The company filter is left out when the id is null or -1 or lower. The employee
			// filter is left out for index 0.
			string sqlQuery = string.Format(
				sql,
				datumVon.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
				datumBis.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture),
				(firmaId == null || (int)firmaId <= -1 ? "" : string.Format(" and GBMitarbeiter.#Firma={0}", firmaId)),
				this.cboMitarbeiter.SelectedIndex == 0 ? "" : string.Format(" and GBDienstreiseMitarbeiter.#Mitarbeiter={0}", Convert.ToInt32(this.cboMitarbeiter.SelectedValue)),
				Windows.Forms.GEObüroMain.GBEinstellungen.Stundengrenze);

			this.listeReisekosten.SetSelect(new SelectEventArgs(sqlQuery));
		}

		protected override void DoPrint(bool voransicht)
		{
			// Sorting is switched off for the whole print and restored afterwards.
			this.listeReisekosten.DataGrid.AllowSorting = false;
			base.DoPrint(voransicht);

			// The summary file is written only for a real print of all employees, never for the
			// preview.
			if (!voransicht && this.cboMitarbeiter.SelectedIndex == 0)
			{
				this.listeSummen.ÜbersichtInDatei(datumVon);
			}

			this.listeReisekosten.DataGrid.AllowSorting = true;

			// WriteReport may have stepped through the employee selection, so the list is reloaded
			// for the current choices.
			this.Requery();
		}

		public override bool WriteReport(ReportWriter rp)
		{
			if (this.listeReisekosten.DataSet == null)
			{
				return false;
			}

			this.listeSummen.ClearRows();

			if (this.cboMitarbeiter.SelectedIndex != 0)
			{
				// An employee whose list is empty or whose GetSumme is 0 gets no report section.
				if (this.listeReisekosten.DataSet.Tables[0].Rows.Count > 0 && this.listeReisekosten.GetSumme() != 0)
				{
					this.WriteOnPageBreak(rp, false);
					this.listeReisekosten.WriteReport(rp);
				}
			}
			else
			{
				this.listeReisekosten.SuspendLayout();

				// Starts at 1 to skip the "all" entry. Each assignment reloads listeReisekosten
				// through the handler, so the checks below see that employee's rows.
				for (int i = 1; i < this.cboMitarbeiter.Items.Count; i++)
				{
					this.cboMitarbeiter.SelectedIndex = i;

					if (this.listeReisekosten.DataSet.Tables[0].Rows.Count > 0 && this.listeReisekosten.GetSumme() != 0)
					{
						this.WriteOnPageBreak(rp, false);
						this.listeReisekosten.WriteReport(rp);
					}
				}

				this.listeReisekosten.ResumeLayout();

				// Restoring index 0 reloads the full list before the summary is written.
				this.cboMitarbeiter.SelectedIndex = 0;
				this.WriteOnPageBreak(rp, false);
				this.listeSummen.WriteReport(rp);
			}

			return true;
		}

		public override string getTitel()
		{
			// datumBis is the first day after the range, so one month back gives the last month.
			// Example: picking month M for both gives ende equal to datumVon, so the title names
			// only M.
			DateTime ende = datumBis.AddMonths(-1);
			string title = string.Format("Reisekosten {0:MMMM yyyy}", datumVon);

			if (datumVon != ende)
			{
				title += string.Format(" bis {0:MMMM yyyy}", ende);
			}

			return title;
		}
	}
}
