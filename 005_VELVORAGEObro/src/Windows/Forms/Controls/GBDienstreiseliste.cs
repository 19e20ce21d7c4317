/*
 * Lists the service trips of one month, optionally for a single vehicle, in two tabs: entries with
 * input errors, and all trips with their participants. SetSelect normalises the month picker and
 * builds two SQL queries that share the month, firm and vehicle filters. It loads the error list
 * and lets that list mark and keep only faulty rows, then loads the trip list and opens the error
 * tab when errors remain. Month, vehicle and firm changes all reach SetSelect through Requery.
 * WriteReport prints the error list, then either the selected vehicle's trips or, for <alle>, each
 * vehicle's trips in turn by stepping through the vehicle combo.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;


using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Reports;

using DevExpress.XtraGrid;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Summary description for GBDienstreiseliste.
	/// </summary>
	public class GBDienstreiseliste : GBControl
	{
		private GBLabel label2;
		private GBLabel label1;
		private GBEingabenListe listeEingaben;
		private GBEingabefehlerListe listeEingabefehler;
		private GBComboBoxKraftfahrzeug cboKfz;
		private GBDateTimePicker pickerMonat;
		private System.ComponentModel.Container components = null;

		#region Controls
		private System.Windows.Forms.TabControl tabControl1;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabFehler;
		private VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage tabReisen;
        #endregion

        /// <summary>
        /// Holds the first day of the month last loaded. pickerMonat_ValueChanged compares against
        /// it to skip reloads within the same month.
        /// </summary>
        private DateTime datum;


		public GBDienstreiseliste()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();


			// Sonderitems einsetzen
			BaseComboBox.ComboItem all = new BaseComboBox.ComboItem("*   <alle>", -1);
			this.cboKfz.SetStartItems(new BaseComboBox.ComboItem[]{all});
            this.cboKfz.Requery();
			// Datum setzen
            this.pickerMonat.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month , 1).AddMonths(-1);
            this.pickerMonat.ValueChanged += new EventHandler(pickerMonat_ValueChanged);

			// Vehicle changes reload both lists, and WriteReport relies on that when it steps
			// through the vehicles.
			cboKfz.SelectedIndexChanged += new EventHandler(cboKfz_SelectedIndexChanged);
     
            if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged += new EventHandler(FirmaFilterCombobox_SelectedValueChanged);
        }
        private void FirmaFilterCombobox_SelectedValueChanged(object sender, EventArgs e)
        {
            this.Requery();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (GEObüroMain.gbform.FirmaFilterCombobox != null)
                    GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged -= new EventHandler(FirmaFilterCombobox_SelectedValueChanged);

                if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pickerMonat = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.cboKfz = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKraftfahrzeug();
            this.listeEingabefehler = new VELVORA.GEObüro.Windows.Forms.Controls.GBEingabefehlerListe();
            this.listeEingaben = new VELVORA.GEObüro.Windows.Forms.Controls.GBEingabenListe();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabFehler = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.tabReisen = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.tabControl1.SuspendLayout();
            this.tabFehler.SuspendLayout();
            this.tabReisen.SuspendLayout();
            this.SuspendLayout();
            // 
            // pickerMonat
            // 
            this.pickerMonat.CustomFormat = "MMMM yyyy";
            this.pickerMonat.EditValue = null;
            this.pickerMonat.Location = new System.Drawing.Point(280, 8);
            this.pickerMonat.Name = "pickerMonat";
            this.pickerMonat.NoNullValue = true;
            this.pickerMonat.Size = new System.Drawing.Size(136, 20);
            this.pickerMonat.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(232, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Monat:";
            // 
            // cboKfz
            // 
            this.cboKfz.Location = new System.Drawing.Point(48, 8);
            this.cboKfz.Name = "cboKfz";
            this.cboKfz.Size = new System.Drawing.Size(152, 21);
            this.cboKfz.TabIndex = 15;
            // 
            // listeEingabefehler
            // 
            this.listeEingabefehler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listeEingabefehler.EnableAnsichten = false;
            this.listeEingabefehler.Location = new System.Drawing.Point(0, 0);
            this.listeEingabefehler.Name = "listeEingabefehler";
            this.listeEingabefehler.ReadOnly = true;
            this.listeEingabefehler.Size = new System.Drawing.Size(616, 326);
            this.listeEingabefehler.TabIndex = 21;
            // 
            // listeEingaben
            // 
            this.listeEingaben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listeEingaben.EnableAnsichten = false;
            this.listeEingaben.Location = new System.Drawing.Point(0, 0);
            this.listeEingaben.Name = "listeEingaben";
            this.listeEingaben.ReadOnly = true;
            this.listeEingaben.Size = new System.Drawing.Size(616, 326);
            this.listeEingaben.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Kfz.:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabFehler);
            this.tabControl1.Controls.Add(this.tabReisen);
            this.tabControl1.Location = new System.Drawing.Point(8, 40);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(624, 352);
            this.tabControl1.TabIndex = 24;
            // 
            // tabFehler
            // 
            this.tabFehler.Controls.Add(this.listeEingabefehler);
            this.tabFehler.Location = new System.Drawing.Point(4, 22);
            this.tabFehler.Name = "tabFehler";
            this.tabFehler.Size = new System.Drawing.Size(616, 326);
            this.tabFehler.TabIndex = 0;
            this.tabFehler.Text = "Fehlerliste";
            // 
            // tabReisen
            // 
            this.tabReisen.Controls.Add(this.listeEingaben);
            this.tabReisen.Location = new System.Drawing.Point(4, 22);
            this.tabReisen.Name = "tabReisen";
            this.tabReisen.Size = new System.Drawing.Size(616, 326);
            this.tabReisen.TabIndex = 1;
            this.tabReisen.Text = "Dienstreisen";
            // 
            // GBDienstreiseliste
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pickerMonat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboKfz);
            this.Name = "GBDienstreiseliste";
            this.tabControl1.ResumeLayout(false);
            this.tabFehler.ResumeLayout(false);
            this.tabReisen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

			// Setting index 0 may already requery through the handler. The explicit Requery loads
			// the lists even when the index was 0 already.
			cboKfz.SelectedIndex = 0;
			this.Requery();
        }
		

        protected override void Requery()
		{

            this.SetSelect(null);
		}
		
		public override void SetSelect(SelectEventArgs e)
		{
            DateTime dt = (DateTime)pickerMonat.Value;
            // Any day in the picker is normalised to the first of its month. Writing it back
            // raises ValueChanged, but the handler returns early because the month equals datum,
            // so SetSelect does not recurse.
            datum = new DateTime(dt.Year, dt.Month, 1);
            pickerMonat.Value = datum;



            // A null or negative firm id leaves both queries without a firm condition.
            int? firma = new VELVORA.GEObüro.Windows.Forms.Firma(null).GetCurrentFirmaId(true);
            string s = @"
select Datum Dienstreise#Datum, 
			GBDienstreise.ID _Dienstreise#Datum, 
			#Gemarkung, 
			isnull( GBDienstreiseMitarbeiter.Beginn, GBDienstreise.Beginn) Beginn, 
			isnull(GBDienstreiseMitarbeiter.Ende, GBDienstreise.Ende) Ende, 
			privat, 
			case when privat=1 then isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) else null end as privKm, 
			#Reiseart, 
			cast(null as nvarchar(max)) Fehler 
from GBDienstreise 
left join GBDienstreiseMitarbeiter on GBDienstreiseMitarbeiter.#Dienstreise = GBDienstreise.ID 
left join GBKraftfahrzeug on GBDienstreise.#Kraftfahrzeug = GBKraftfahrzeug.ID 
{0}
left join GBGemarkung on GBDienstreise.#Gemarkung = GBGemarkung.ID 
{1}
where month(Datum)={2} and year(Datum)={3}
{4}
order by GBKraftfahrzeug.Name, Datum";
			// In the error query, {0} extends the ON condition of the vehicle left join, which
			// only blanks vehicle columns for other firms' vehicles. {1} adds an inner join on
			// GBMitarbeiter restricted to the firm, which does drop rows. {2} and {3} are the
			// month and year. {4} restricts to the selected vehicle unless <alle> (index 0) is
			// chosen.
			string sql=string.Format(s, 
                firma != null && firma >= 0 ? string.Format("and GBKraftfahrzeug.#Firma={0} ", firma) : "",
                firma != null && firma >= 0 ? string.Format("join GBMitarbeiter on GBDienstreiseMitarbeiter.#Mitarbeiter = GBMitarbeiter.ID and GBMitarbeiter.#Firma={0} ", firma) : "",
				dt.Month, 
				dt.Year, 
				this.cboKfz.SelectedIndex>0?string.Format("and GBDienstreise.#Kraftfahrzeug={0} ", cboKfz.SelectedValue):""
				);

            // The query leaves Fehler null. fillFehlerSpalte then writes the messages and removes
            // faulty-free rows, so it must run after SetSelect.
            this.listeEingabefehler.SetSelect(new SelectEventArgs(sql));
			this.listeEingabefehler.fillFehlerSpalte();
			
			
			s=
			@"
select #Kraftfahrzeug, 
	GBDienstreise.ID, 
	Datum Dienstreise#Datum, 
	GBDienstreise.ID _Dienstreise#Datum, 
	isnull( GBDienstreiseMitarbeiter.Beginn, GBDienstreise.Beginn) Beginn, 
	#Gemarkung, 
	isnull(GBDienstreiseMitarbeiter.Ende, GBDienstreise.Ende) Ende, 
	case when privat=1 then isnull(GBDienstreiseMitarbeiter.km_privat, GBDienstreise.km_privat) else null end as privKm, 
	#Reiseart, 
	isnull(GBAuftrag.Nummer,'') + ' ' + isnull(GBDienstreise.Bemerkung,'') _Bemerkung, 
	GBDienstreiseMitarbeiter.Bemerkung _BemerkungMitarbeiter,
	Fahrer, 
	#Mitarbeiter, 
	#BeginnEndeOrt#BeginnOrt, 
	#BeginnEndeOrt#EndeOrt, 
	#Auslagenart, 
	Auslagen 
from GBDienstreise 
left join GBDienstreiseMitarbeiter on GBDienstreiseMitarbeiter.#Dienstreise = GBDienstreise.ID 
left join GBAuftrag on GBDienstreise.#Auftrag=GBAuftrag.ID 
join GBMitarbeiter on GBDienstreiseMitarbeiter.#Mitarbeiter = GBMitarbeiter.ID 
{0}
left join GBKraftfahrzeug on GBDienstreise.#Kraftfahrzeug = GBKraftfahrzeug.ID 
{1}
left join GBGemarkung on GBDienstreise.#Gemarkung = GBGemarkung.ID 
where month(Datum)={2} and year(Datum)={3} 
{4}
order by GBKraftfahrzeug.Name, Datum, Fahrer desc, GBMitarbeiter.Name";
			// In the trip query, {0} extends the inner join on GBMitarbeiter, so trips of other
			// firms' employees are dropped. {1} extends the vehicle left join. {2} to {4} match
			// the error query.
			sql=string.Format(s, 
                 firma != null && firma >= 0 ? string.Format("and GBMitarbeiter.#Firma={0} ", firma) : "",
                 firma != null && firma >= 0 ? string.Format("and GBKraftfahrzeug.#Firma={0} ", firma) : "", 
			 dt.Month, 
			 dt.Year, 
			 this.cboKfz.SelectedIndex>0?string.Format("and GBDienstreise.#Kraftfahrzeug={0} ", cboKfz.SelectedValue):""
			 );
			this.listeEingaben.SetSelect(new SelectEventArgs(sql));
			
			// The focused control is captured before the tab switch and focused again afterwards.
			// The error tab opens when any faulty entry exists, otherwise the trip tab opens.
			Control activeControl = this.ActiveControl;
			if (listeEingabefehler.DataSet.Tables[0].Rows.Count>0)
				this.tabControl1.SelectedIndex=0;
			else
				this.tabControl1.SelectedIndex=1;
			if (activeControl!=null)
				activeControl.Focus();
		}

		public override bool WriteReport(ReportWriter rp)
		{
			// The error list is printed only when it has rows.
			if(this.listeEingabefehler.DataSet!=null && this.listeEingabefehler.DataSet.Tables[0].Rows.Count>0)
				listeEingabefehler.WriteReport(rp);
			
			// This if governs the whole if/else below. With a specific vehicle selected, that
			// vehicle's list is printed once under its header.
			if(listeEingaben.DataSet!=null)
				//reports drucken
				if(cboKfz.SelectedIndex!=0)
				{
					doKopf(rp);
					listeEingaben.WriteReport(rp);
				}
				else
				{
					// For <alle>, each vehicle from index 1 up is selected in turn, and the
					// SelectedIndexChanged handler requeries so that listeEingaben holds only that
					// vehicle's trips. For example, <alle> plus three vehicles steps through
					// indices 1, 2 and 3. Vehicles without trips are skipped, and each printed
					// vehicle starts with WriteOnPageBreak and its header. Resetting to index 0 at
					// the end reloads the combined lists.
					for(int i=1;i<cboKfz.Items.Count;i++)
					{
						cboKfz.SelectedIndex=i;
						
						if(listeEingaben.DataSet.Tables[0].Rows.Count>0)
						{
							WriteOnPageBreak(rp,false);
							doKopf(rp);
							listeEingaben.WriteReport(rp);
						}
					}
					//zurück zusetzen
					cboKfz.SelectedIndex=0;
				}

			return true;
		}

		
		/// <summary>
		/// Writes the selected vehicle as an h2 heading, followed by a newline.
		/// </summary>
		private void doKopf(ReportWriter rp)
		{
			rp.OpenTag("h2");
			rp.WritePaar("Kfz: ",cboKfz);
			rp.CloseTag();
			rp.Write("\n");
		}
		
		public override string getTitel()
		{
			return "Dienstreiseliste "+((DateTime)this.pickerMonat.Value).ToString("MMMM yyyy");
		}

		#region Eventhandler
        private void pickerMonat_ValueChanged(object sender, System.EventArgs e)
        {
            DateTime dt = (DateTime)pickerMonat.Value;
            // Changes within the month already loaded are ignored, including the write-back in
            // SetSelect.
            if (dt.Year == datum.Year && dt.Month == datum.Month)
                return;
            this.Requery();
        }
		
		private void cboKfz_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.Requery();
		}
        #endregion
	}
}
