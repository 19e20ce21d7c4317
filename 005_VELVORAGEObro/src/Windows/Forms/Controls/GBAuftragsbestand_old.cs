/*
 * A WinForms view of the order backlog where the user picks a Stichtag, hours or euros, and
 * whether order details are shown. SetSelect builds one SQL query from these choices, fills a
 * DataTable through GBDB and hands it to AuftragsBestandPivotTableListe, which pivots it by order
 * type and staff group. A Stichtag change requeries directly, while the detail checkbox and the
 * hours/euro radios refresh through OnAktualisieren.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.OleDb;
using MultiLang;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragsbestand_old : GBControl
    {
        private GBLabel label1;
        private VELVORA.Core.Forms.GBDateTimePicker stichtag;
        private AuftragsBestandPivotTableListe basisListeAuftragsBestand;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxDetails;
        private RadioButton anzeigenStunden;
        private RadioButton anzeigenEuro;
        private GBGroupBox groupBoxAnzeigen;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region INIT

        public GBAuftragsbestand_old()
        {
            InitializeComponent();

            // The list is a read-only report, so adding and deleting grid rows is switched off.
            basisListeAuftragsBestand.DataGrid.AllowNew = false;
            basisListeAuftragsBestand.DataGrid.AllowDelete = false;

            // Setting today's date here can raise stichtag's ValueChanged, which starts the first
            // query through Requery.
            ReadyForLoadingChanged += (_,__) =>
            {
                stichtag.Value = DateTime.Today;
            };
        }

        #endregion

        #region Cleanup

		/// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAuftragsbestand_old));
            this.label1 = new GBLabel();
            this.stichtag = new VELVORA.Core.Forms.GBDateTimePicker();
            this.basisListeAuftragsBestand = new AuftragsBestandPivotTableListe();
            this.checkBoxDetails = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.anzeigenStunden = new System.Windows.Forms.RadioButton();
            this.anzeigenEuro = new System.Windows.Forms.RadioButton();
            this.groupBoxAnzeigen = new GBGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAnzeigen)).BeginInit();
            this.groupBoxAnzeigen.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // stichtag
            // 
            resources.ApplyResources(this.stichtag, "stichtag");
            this.stichtag.Name = "stichtag";
            this.stichtag.NoNullValue = true;
            this.stichtag.ValueChanged += new System.EventHandler(this.stichtag_ValueChanged);
            // 
            // basisListeAuftragsBestand
            // 
            resources.ApplyResources(this.basisListeAuftragsBestand, "basisListeAuftragsBestand");
            this.basisListeAuftragsBestand.EnableAnsichten = false;
            this.basisListeAuftragsBestand.Name = "basisListeAuftragsBestand";
            this.basisListeAuftragsBestand.ReadOnly = true;
            this.basisListeAuftragsBestand.ShowAuftrag = false;
            // 
            // checkBoxDetails
            // 
            this.checkBoxDetails.Checked = false;
            resources.ApplyResources(this.checkBoxDetails, "checkBoxDetails");
            this.checkBoxDetails.Name = "checkBoxDetails";
            this.checkBoxDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.checkBoxDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.checkBoxDetails.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.checkBoxDetails.Properties.Caption = resources.GetString("checkBoxDetails.Properties.Caption");
            this.checkBoxDetails.ThreeState = false;
            this.checkBoxDetails.UseVisualStyleBackColor = false;
            this.checkBoxDetails.CheckedChanged += new System.EventHandler(this.checkBoxDetails_CheckedChanged);
            // 
            // anzeigenStunden
            // 
            resources.ApplyResources(this.anzeigenStunden, "anzeigenStunden");
            this.anzeigenStunden.Checked = true;
            this.anzeigenStunden.Name = "anzeigenStunden";
            this.anzeigenStunden.TabStop = true;
            this.anzeigenStunden.UseVisualStyleBackColor = true;
            this.anzeigenStunden.CheckedChanged += new System.EventHandler(this.anzeigenStunden_CheckedChanged);
            // 
            // anzeigenEuro
            // 
            resources.ApplyResources(this.anzeigenEuro, "anzeigenEuro");
            this.anzeigenEuro.Name = "anzeigenEuro";
            this.anzeigenEuro.UseVisualStyleBackColor = true;
            // 
            // groupBoxAnzeigen
            // 
            this.groupBoxAnzeigen.Controls.Add(this.anzeigenEuro);
            this.groupBoxAnzeigen.Controls.Add(this.anzeigenStunden);
            resources.ApplyResources(this.groupBoxAnzeigen, "groupBoxAnzeigen");
            this.groupBoxAnzeigen.Name = "groupBoxAnzeigen";
            // 
            // GBAuftragsbestand
            // 
            this.Controls.Add(this.groupBoxAnzeigen);
            this.Controls.Add(this.checkBoxDetails);
            this.Controls.Add(this.basisListeAuftragsBestand);
            this.Controls.Add(this.stichtag);
            this.Controls.Add(this.label1);
            this.Name = "GBAuftragsbestand";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxAnzeigen)).EndInit();
            this.groupBoxAnzeigen.ResumeLayout(false);
            this.groupBoxAnzeigen.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion

        /// <summary>
        /// Selektiert Aufträge nach den Stichtag, abzüglich Auftragssperren usw.
        /// Anschließend Anzeige in pivotTable.
        /// </summary>
        protected override void Requery()
        {
            // Requery passes no select arguments; the query is always rebuilt from the current
            // controls.
            SetSelect(null);
        }

        public override bool CheckAll()
        {
            // Returns true on error. The Stichtag is checked only when the base checks passed, and
            // SetSelect's cast to DateTime depends on this check.
            bool error = base.CheckAll();

            if (! error) 
            {
                // stichtag prüfen
                if (! (stichtag.Value is DateTime))
                {
                    ErrorMessage(ml.ml_string(64, "Bitte wählen Sie einen Stichtag aus!"));
                    error = true;
                }
            } 

            return error;
        }

        private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        override public void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
        {
            // The Stichtag is cut to its date and moved on one day, so every comparison with <
            // datum covers the whole Stichtag: for day D, bookings on D count, and orders locked
            // from D+1 on still count as open on D.
            DateTime l_stichtag = (DateTime)stichtag.Value;
            l_stichtag = l_stichtag.Date;
            // The order list below takes main orders and their sections not locked before datum,
            // with hid as the main order id. The main order needs a kind-1 event and no kind-10
            // event dated before datum.
            l_stichtag = l_stichtag.AddDays(1);
            // The date is written into the SQL as yyyyMMdd text, which the database reads the same
            // whatever the client's date format.
            string datum = l_stichtag.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);

            // ALGORITHMUS: Aufträge die an dem Stichtag nicht gesperrt waren, und mindestens eine Leistung enthalten
            string aufträgeMitLeistung = string.Format(@"
	select distinct uid ID, #Auftragsart,#Stundensatz 
	from (
		select id hid, id uid, #Auftragsart, #Stundensatz 
		from gbauftrag 
		where Abschnitt is null and (gesperrt_seit is null or  gesperrt_seit>='{0}') 
	
		union 

		select h.id, u.id, u.#Auftragsart, u.#Stundensatz 
		from gbauftrag h 
		join gbauftrag u on h.id=u.#auftrag#hauptauftrag 
		where u.abschnitt is not null and (u.gesperrt_seit is null or u.gesperrt_seit>='{0}') 
	) auftragids 

	join gbvorgang a on a.#auftrag=hid and a.#vorgangsart=1 and a.datum<'{0}' 
	left join gbvorgang e on e.#auftrag=hid and e.#vorgangsart=10 and e.datum<'{0}' 
	where e.id is null", datum);

            // Euro?
            string z_eurofaktor = anzeigenEuro.Checked ? " * (CASE WHEN AUSSEN=1 THEN StundensatzAussen ELSE StundensatzInnen END) " : string.Empty;
            // In euro mode the factor multiplies summed Dauer by AUSSEN and the rates outside any
            // aggregate, so these columns join the grouping and each group has a single rate.
            string addedColumnNamesOnEuroDisplay = anzeigenEuro.Checked ? ", AUSSEN,StundensatzAussen,StundensatzInnen" : string.Empty;

            // Alle Leistungsdatensätze gefiltert nach Aufträgen, die an dem Stichtag nicht gesperrt waren, und mindestens eine Leistung enthalten
            string sql = string.Format(@"
select #Auftragsart,#Auftrag, GBMitarbeitergruppe.Kurzname Mitarbeitergruppe
	, (case when sum(Dauer)>=0 then sum(Dauer) else 0 end) {0} positiv
	, (case when sum(Dauer)<0 then sum(Dauer) else 0 end) {0} negativ 

from ({1}) gbauftrag 

join (
	select #auftrag, #mitarbeitergruppe, Dauer, s.aussen 
	from GBSchätzung s 
	
	union all
	
	select #auftrag, #mitarbeitergruppe, sum(-_ist#dauer) Dauer,  gbtätigkeitsart.aussen
	from gbtagezeile

	/* VELVORA.GEObüro.Data.Queries.GBTagezeile.FilterForNoInfo */
	join gbtätigkeitsart ON gbtätigkeitsart.ID=gbtagezeile.#Tätigkeitsart AND gbtätigkeitsart.info = 0
	join gbmitarbeiter on gbmitarbeiter.id=#mitarbeiter 
	where #auftrag is not null and Datum<'{2}' 
	group by #auftrag, #mitarbeitergruppe, gbtätigkeitsart.aussen
) t on t.#auftrag=gbauftrag.id 

join GBMitarbeitergruppe on GBMitarbeitergruppe.ID=#Mitarbeitergruppe 

join GBMitarbeitergruppeStundensatz 
	on GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe=t.#Mitarbeitergruppe 
	AND GBMitarbeitergruppeStundensatz.#Stundensatz = GBAuftrag.#Stundensatz

where {3}
group by GBMitarbeitergruppe.Kurzname, #Auftrag, #Auftragsart {4}
order by #Auftragsart",
    z_eurofaktor, 
    aufträgeMitLeistung, 
    datum,
    VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("gbauftrag.ID", true, false),
    addedColumnNamesOnEuroDisplay);
            // Per order, staff group and outside flag, estimates from GBSchätzung are added and
            // booked times before datum, without info activity kinds, are subtracted. A
            // non-negative sum goes to positiv and a negative one to negativ: estimate 10 and
            // booked 13 give positiv 0 and negativ -3, times the matching rate in euro mode.
            DataTable resultTable = new DataTable();
            // The traced SQL includes the main form's order filter on gbauftrag.ID.
            VELVORA.Core.LogWriter.Trace( Logger, this, sql );
            using(var da = GBDB.Instance.CreateDataAdapter(sql))
            {
                da.Fill(resultTable);
            }
            // The result has a Mitarbeitergruppe column, so the list pivots it as raw data.
            basisListeAuftragsBestand.setDataSource(resultTable);
        }

        public override bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
        {
            return basisListeAuftragsBestand.WriteReport(rp);
        }

        private void stichtag_ValueChanged(object sender, EventArgs e)
        {
            Requery();
        }

        #region Details Details nicht anzeigen. Nur für OBVI
        private void checkBoxDetails_CheckedChanged(object sender, EventArgs e)
        {
            // ShowAuftrag only takes effect when the list pivots again, so a refresh follows only
            // once a first load has built auftragsartTable.
            basisListeAuftragsBestand.ShowAuftrag = (true.Equals(checkBoxDetails.Checked));
            if (basisListeAuftragsBestand.IsInitialized)
                                                                OnAktualisieren();
        }
        #endregion Detail-Checkbox
        #region IO Anzeigen in Stunden oder Euro
        private void anzeigenStunden_CheckedChanged(object sender, EventArgs e)
        {
            // Only this radio is wired. Both radios share a group box, so switching to euros also
            // unchecks anzeigenStunden and raises this handler.
            OnAktualisieren();
        }

        #endregion IO Anzeigen in Stunden oder Euro
    }
}
