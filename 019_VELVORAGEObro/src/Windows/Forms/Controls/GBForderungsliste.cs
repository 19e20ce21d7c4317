/*
 * Lists open receivables as of a chosen date: each invoice with its invoiced, booked, paid and
 * open amounts. A second grid shows totals, and the user can switch which grouping it shows.
 * SetSelect builds one SQL batch from the date, the reminder-level check boxes, the addressee
 * editor and the global order filter. The batch fills a temp table and returns the detail rows
 * followed by five rollups, which the base class's ds holds in that order. The detail grid shows
 * Tables[0], and summenAuswahl picks which later table the summen grid shows. A context-menu item
 * on the invoice column raises a selection for account statements of that invoice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Autofac;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using NLog;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Editors;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBForderungsliste : GBBasisListe
    {
        /// <summary>
        /// Hosts summenAuswahl and the summen grid; splitter2 collapses this panel.
        /// </summary>
        private VELVORA.Core.Forms.GBPanel panel1;
        private VELVORA.Core.Forms.Controls.BaseComboBox summenAuswahl;
        private GBLabel gbLabel2;
        /// <summary>
        /// Summary grid; its data table and saved layout are swapped whenever summenAuswahl
        /// changes.
        /// </summary>
        private GBBasisListe summen;
        private VELVORA.Core.Forms.Controls.GBSplitter splitter2;
        private VELVORA.Core.Forms.GBPanel panel2;
        /// <summary>
        /// When checked, the addressee filter also includes the sub-addresses of the chosen
        /// address.
        /// </summary>
        private VELVORA.Core.Forms.Controls.GBCheckBox Unteradressen;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBox4;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBox3;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBox2;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBox1;
        /// <summary>
        /// The five reminder-level boxes checkBox0 to checkBox4 feed mahnstufen; their Name values
        /// end in the digit that mahnstufen reads.
        /// </summary>
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBox0;
        private GBLabel gbLabel1;
        private GBLabel label2;
        private GBLabel label3;
        private VELVORA.Core.Forms.GBDateTimePicker Datum;

        /// <summary>
        /// Autofac container, built lazily on first use by AttachEditorWrapper.
        /// </summary>
        Autofac.IContainer context;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Date and reminder filter used by the last query; ProcessTabKey compares against them to
        /// decide whether to requery.
        /// </summary>
        private DateTime lastDatum;
        private GBGroupBox groupBox1;

        private string lastMahn;
        private EditorWrapperControl editorWrapperControlAdressat;
        private MenuItem kontoauszügeErfassen;

        /// <summary>
        /// The keys added below are column names from the SQL batch, upper-cased, mapped to
        /// translated header texts. The summen grid reuses the same table, so summary headers are
        /// translated too.
        /// </summary>
        public GBForderungsliste() : base()
        {
            MappingHeaderTextHash.Add("ART", ML.ml.ml_string(2167, "Art"));
            MappingHeaderTextHash.Add("RECHNUNG", ML.ml.ml_string(69, "Rechnung"));
            MappingHeaderTextHash.Add("ADRESSE", ML.ml.ml_string(967, "Adresse"));
            MappingHeaderTextHash.Add("AUFTRAG", ML.ml.ml_string(958, "Auftrag"));
            MappingHeaderTextHash.Add("MAHNSTUFE", ML.ml.ml_string(761, "Mahnstufe"));
            MappingHeaderTextHash.Add("OFFEN", ML.ml.ml_string(1881, "offen"));
            MappingHeaderTextHash.Add("%", "%");

            // Summen
            MappingHeaderTextHash.Add("FORDERUNGSALTER", ML.ml.ml_string(760, "Forderungsalter"));
            MappingHeaderTextHash.Add("DURCHSCHNITTL. ALTER", ML.ml.ml_string(4749, "durchschnittl. Alter"));
            MappingHeaderTextHash.Add("SUMME BETRAG", ML.ml.ml_string(4750, "Summe Betrag"));
            MappingHeaderTextHash.Add("SUMME OFFEN", ML.ml.ml_string(4751, "Summe offen"));

            InitializeComponent();
            // In the designer only the layout is built; container lookups and global-form events
            // are skipped.
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            AttachEditorWrapper();
            // Any change of the addressee triggers a refresh, just like the other filter controls.
            editorWrapperControlAdressat.Edit.EditValueChanged += (_, __) => OnAktualisieren();

            summen.MappingHeaderTextHash = MappingHeaderTextHash;
            Datum.Value = DateTime.Today;
            Datum.ValueChanged += OnFilterDetailsChanged;

            // The extra item sits after the resource-loaded ones and maps to the last result set,
            // the per-firm rollup.
            if (GEObüroMain.LizenzManager.Module.BSMULTIN)
                this.summenAuswahl.Items.Add(ML.ml.ml_string(1151, "Firma"));

            this.kontoauszügeErfassen =
                MenuItemFactory.CreateContextMenuItem(ML.ml.ml_string(1231, "Kontoauszüge erfassen"),
                    menuItemKontoauszügeErfassen_Click, 33, "GEObüroMain", typeof(GBKontoauszüge));

            //Registering a handler on the Popup event enables items to display menu item only when needed.
            this.DataGrid.ContextMenu.MenuItems.Add(this.kontoauszügeErfassen);
            // The Popup handler decides per right-click whether the statements item is visible.
            this.DataGrid.ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup_Auszüge_erfassen);
            // Fires summenAuswahl_SelectedIndexChanged, which returns at once while ds is still
            // null.
            summenAuswahl.SelectedIndex = 0;
            GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged +=
                AuftragFilterCombobox_SelectedIndexChanged;

            // Focus can only move once the hosting form exists, so it waits for Load.
            Load += GBForderungsliste_Load_SetFocus;
        }

        /// <summary>
        /// Runs once: it unsubscribes itself, then focuses the addressee editor when the parent
        /// form is first shown.
        /// </summary>
        private void GBForderungsliste_Load_SetFocus(object sender, EventArgs e)
        {
            Load -= GBForderungsliste_Load_SetFocus;
            FindForm().Shown += (_, __) => this.editorWrapperControlAdressat.Focus();
        }

        /// <summary>
        /// Reuses the container if one is already built, so repeated calls do not rebuild it. Then
        /// it connects the addressee editor to the resolved item adapter and executor.
        /// </summary>
        private void AttachEditorWrapper()
        {
            if (context == null)
            {
                var builder = IoC.CreateBuilder();
                context = builder.Build();
            }

            GEObüroRepositoryItemAdapter itemAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
            IExecutor executor = context.Resolve<IExecutor>();

            editorWrapperControlAdressat.Attach(itemAdapter, executor);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The global order filter combo outlives this control. Without the unsubscribe, it
            // would keep the control referenced and call Requery after disposal.
            if (disposing)
            {
                GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -=
                    AuftragFilterCombobox_SelectedIndexChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GBForderungsliste));
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.summenAuswahl = new VELVORA.Core.Forms.Controls.BaseComboBox();
            this.gbLabel2 = new GBLabel();
            this.summen = new GBBasisListe();
            this.splitter2 = new VELVORA.Core.Forms.Controls.GBSplitter();
            this.panel2 = new VELVORA.Core.Forms.GBPanel();
            this.groupBox1 = new GBGroupBox();
            this.editorWrapperControlAdressat = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.Unteradressen = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBox4 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBox3 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBox2 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBox1 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.checkBox0 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Datum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label2 = new GBLabel();
            this.label3 = new GBLabel();
            this.gbLabel1 = new GBLabel();

            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Unteradressen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox0.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Grid
            // 
            resources.ApplyResources(this.Grid, "Grid");
            this.Grid.TabStop = false;
            // 
            // GBControlConvertedLayout
            // 
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize =
              new System.Drawing.Rectangle(995, 29, 371, 924);
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            // 
            // ansicht
            // 
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            // Grid
            // 
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            // 
            // layoutControlGroupAnsicht
            // 
            this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(983, 25);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.summenAuswahl);
            this.panel1.Controls.Add(this.gbLabel2);
            this.panel1.Controls.Add(this.summen);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // summenAuswahl
            // 
            this.summenAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.summenAuswahl.Items.AddRange(new object[] {
      resources.GetString("summenAuswahl.Items"),
      resources.GetString("summenAuswahl.Items1"),
      resources.GetString("summenAuswahl.Items2"),
      resources.GetString("summenAuswahl.Items3")});
            resources.ApplyResources(this.summenAuswahl, "summenAuswahl");
            this.summenAuswahl.Name = "summenAuswahl";
            this.summenAuswahl.SelectedIndexChanged += new System.EventHandler(this.summenAuswahl_SelectedIndexChanged);
            // 
            // gbLabel2
            // 
            this.gbLabel2.Appearance.Options.UseTextOptions = true;
            this.gbLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gbLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // summen
            // 
            resources.ApplyResources(this.summen, "summen");
            this.summen.EnableAnsichten = false;
            this.summen.Name = "summen";
            this.summen.ReadOnly = true;
            this.summen.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.ControlToHide = this.panel1;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBox1
            // 
            this.groupBox1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("groupBox1.Appearance.BackColor")));
            this.groupBox1.Appearance.Options.UseBackColor = true;
            this.groupBox1.Controls.Add(this.editorWrapperControlAdressat);
            this.groupBox1.Controls.Add(this.Datum);
            this.groupBox1.Controls.Add(this.checkBox4);
            this.groupBox1.Controls.Add(this.Unteradressen);
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.gbLabel1);
            this.groupBox1.Controls.Add(this.checkBox0);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // editorWrapperControlAdressat
            // 
            resources.ApplyResources(this.editorWrapperControlAdressat, "editorWrapperControlAdressat");
            this.editorWrapperControlAdressat.Name = "editorWrapperControlAdressat";
            this.editorWrapperControlAdressat.TabellenName = "GBAdresse";
            // 
            // Datum
            // 
            resources.ApplyResources(this.Datum, "Datum");
            this.Datum.Name = "Datum";
            // 
            // checkBox4
            // 
            this.checkBox4.Checked = true;
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Properties.Caption = resources.GetString("checkBox4.Properties.Caption");
            this.checkBox4.ThreeState = false;
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += OnFilterDetailsChanged;
            // 
            // Unteradressen
            // 
            this.Unteradressen.Checked = false;
            resources.ApplyResources(this.Unteradressen, "Unteradressen");
            this.Unteradressen.Name = "Unteradressen";
            this.Unteradressen.Properties.Caption = resources.GetString("Unteradressen.Properties.Caption");
            this.Unteradressen.ThreeState = false;
            this.Unteradressen.UseVisualStyleBackColor = false;
            this.Unteradressen.CheckedChanged += OnFilterDetailsChanged;
            // 
            // checkBox3
            // 
            this.checkBox3.Checked = true;
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Properties.Caption = resources.GetString("checkBox3.Properties.Caption");
            this.checkBox3.ThreeState = false;
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += OnFilterDetailsChanged;
            // 
            // label3
            // 
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // checkBox2
            // 
            this.checkBox2.Checked = true;
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Properties.Caption = resources.GetString("checkBox2.Properties.Caption");
            this.checkBox2.ThreeState = false;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += OnFilterDetailsChanged;
            // 
            // label2
            // 
            this.label2.Appearance.Options.UseTextOptions = true;
            this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBox1
            // 
            this.checkBox1.Checked = true;
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Properties.Caption = resources.GetString("checkBox1.Properties.Caption");
            this.checkBox1.ThreeState = false;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += OnFilterDetailsChanged;
            // 
            // gbLabel1
            // 
            this.gbLabel1.Appearance.Options.UseTextOptions = true;
            this.gbLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gbLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // checkBox0
            // 
            this.checkBox0.Checked = true;
            resources.ApplyResources(this.checkBox0, "checkBox0");
            this.checkBox0.Name = "checkBox0";
            this.checkBox0.Properties.Caption = resources.GetString("checkBox0.Properties.Caption");
            this.checkBox0.ThreeState = false;
            this.checkBox0.UseVisualStyleBackColor = false;
            this.checkBox0.CheckedChanged += OnFilterDetailsChanged;
            // 
            // GBForderungsliste
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Name = "GBForderungsliste";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Unteradressen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBox0.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Rebuilds the query from the current filter controls; the base class's arguments are
        /// ignored.
        /// </summary>
        protected override void Requery()
        {
            SetSelect(null);
        }

        /// <summary>
        /// Ignores ea and builds its own query. Nothing runs while the date picker holds no
        /// DateTime value.
        /// </summary>
        public override void SetSelect(SelectEventArgs ea)
        {
            if (this.Datum.Value is DateTime)
            {
                ReadOnly = true;
                this.Grid.AllowNew = false;

                // Formatted in two passes. The first pass fills {0} to {4}: a booking-type
                // modulus, the order filter and three translated labels; it also turns each
                // doubled brace into a single one. The second pass fills those with the date
                // bound, the reminder filter and the address filter. Braces meant for the second
                // pass must stay doubled here. The % column example: Summe 200 and gezahlt 50 give
                // 100*150/200 = 75. The age rollup: an invoice 30 days before the chosen day gives
                // datediff 31, (31-2)/30 = 0, so '<= 30'; 31 days before gives 30/30 = 1, so '<=
                // 60'.
                string select = @"
select gbvorgang.ID, rechart.name _rechnungsart, GBVorgang.#Dokument, 
			left(rechart.name,1) Art, 
			gbrechnung.Nummer Rechnung, gbrechnung.ID _Rechnung, 
			gbvorgang.Datum, gbvorgang.Frist Frist,
			gbvorgang.#Adresse,	gbauftrag.nummer Auftrag,
			gbauftrag.id _Auftrag, 
			case t.summe when 0 then null else isnull(mahnart.Kurzname, '')+case when dateadd(d,1,m.frist)<'{{0}}' then '*' else '' end end Mahnstufe, 
			convert (money, t.Rechnungsbetrag) Rechnungsbetrag,
			convert (money, t.Summe) Betrag, 
			convert (money, t.Summe-t.gezahlt) offen, 
			convert (int, 100*case when t.summe=0 or abs(t.gezahlt)> 10*abs(t.summe) 
				then 
					null 
				else 
					(t.summe-t.gezahlt)/t.Summe end) as [%], 
			GBVorgang.Bemerkung, 
			gbauftrag.#Firma _#Firma 
into #forderungsliste 
from gbrechnung 
join gbvorgang on #vorgang=gbvorgang.id 
join gbauftrag on gbauftrag.id=gbrechnung.#auftrag 
join gbauftragsart on gbauftragsart.id=#auftragsart 
join (

select #rechnung, sum(case when #Buchungsart<>-1 AND #Buchungsart in (1,2,3,101,102,103) then betrag else 0 end) Rechnungsbetrag,
				sum(case when #Buchungsart<>-1 then betrag else 0 end) Summe, 
				sum(case when #Buchungsart%100={0} then betrag else 0 end) mahngeb, 
				sum(case when #Buchungsart=-1 then -betrag else 0 end) gezahlt 
	from gbbuchung 
	where cast(gbbuchung.datum as date)<'{{0}}' group by #rechnung

) t on gbrechnung.id=t.#rechnung 
left join (

	select #auftrag, korrespondenznr, 
				case when max(#vorgangsart)>5 then max(#vorgangsart) else null end as mahnstufe,
				max(frist) as frist 
	from gbvorgang 
	where #vorgangsart between 2 and 9 and datum<'{{0}}' 
	group by #auftrag, korrespondenznr

) m on m.#auftrag=gbvorgang.#auftrag and m.korrespondenznr=gbrechnung.nummer 
left join gbvorgangsart mahnart on m.mahnstufe=mahnart.id 
join gbvorgangsart rechart on gbvorgang.#vorgangsart=rechart.id 
where gbvorgang.#vorgangsart<>5 
and (gbvorgang.ende is null or gbvorgang.ende>='{{0}}') {{1}} {{2}} 
and {1} 
order by abs(gbrechnung.nummer);

select * 
from #forderungsliste;

select case grouping(Forderungsalter) when 1 
		then '{2}' 
		else Forderungsalter end Forderungsalter, 
	count(Forderungsalter) Anzahl, 
	avg(tage) [durchschnittl. Alter],
	sum(Rechnungsbetrag) [Summe Rechnungsbetrag], 
	sum(Betrag) [Summe Betrag], 
	sum(offen)  [Summe offen], 
	convert (bit, grouping(Forderungsalter)) _IsSumme 
from (

	select case (datediff (d, datum, '{{0}}')-2)/30 when 0 then '<= 30' when 1 then '<= 60' else '> 60' end Forderungsalter, 
				(datediff (d, datum, '{{0}}')-1) tage, Rechnungsbetrag,
				Betrag, Offen 
	from #forderungsliste

) t group by Forderungsalter with rollup;

select case grouping(Mahnstufe) when 1 
			then '{2}' 
			else Mahnstufe end Mahnstufe, 
		count(*) Anzahl, 
		sum(Rechnungsbetrag) [Summe Rechnungsbetrag], 
		sum(Betrag) [Summe Betrag], 
		sum(offen)  [Summe offen], 
		convert (bit, grouping(Mahnstufe)) _IsSumme 
from #forderungsliste 
group by Mahnstufe 
with rollup;

select case grouping(_rechnungsart) when 1 then '{2}' else _rechnungsart end Rechnungsart, 
		count(*) Anzahl, 
		sum(Rechnungsbetrag) [Summe Rechnungsbetrag], 
		sum(Betrag) [Summe Betrag], 
		sum(offen)  [Summe offen], 
		convert (bit, grouping(_rechnungsart)) _IsSumme 
from #forderungsliste 
group by _rechnungsart 
with rollup;

select * 
from (

	select case when (grouping(Status) = 1) 
				then '{2}' 
				else Status end Status, 
		sum(Summe) Summe, 
		convert (bit, grouping (Summe)) _IsSumme 
	from (

		select Status, sum(Summe) Summe 
		from (
			
				select '{3}' as Status,	
							case when [%] = 100 then sum(Offen) end as Summe 
				from #forderungsliste 
				group by [%] 

		)a 
		group by Status 

		union 

		select Status, sum(Summe) Summe 
		from (
			
				select '{4}' AS Status,	
						case when [%] < 100 then sum(Offen) end as Summe 
				from #forderungsliste 
				group by [%]

		) b 
		group by Status

	) c 
	group by Status, Summe with rollup

) d 

where _IsSumme = 0 or Status = '{2}'; 

select _#Firma #Firma, 
		count(*) Anzahl, 
		sum(Rechnungsbetrag) [Summe Rechnungsbetrag], 
		sum(Betrag) [Summe Betrag], 
		sum(offen)  [Summe offen], 
		convert (bit, grouping(_#Firma)) _IsSumme 
from #forderungsliste 
group by _#Firma 
with rollup;

drop table #forderungsliste"
                    .FormatInvariant(
                        4,
                        GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression(
                            "GBAuftrag.ID", true, false),
                        ML.ml.ml_string(8726, "Gesamtsumme"),
                        ML.ml.ml_string(8800, "noch nicht bezahlt"),
                        ML.ml.ml_string(8801, "Ratenzahlung"));

                // Saved before formatting so ProcessTabKey can detect later edits of date or
                // reminder boxes.
                lastDatum = (DateTime)Datum.Value;
                lastMahn = mahnstufen();
                // The bound is the day after the chosen date, and the SQL compares with '<'. So
                // bookings and reminders dated on the chosen day itself are still counted.
                select = select.FormatInvariant(
                    lastDatum.Date.ToDbDateTime().AddDays(1).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture), lastMahn, adresse());
                // After this call, ds.Tables[0] is the detail list and Tables[1] to Tables[5] are
                // the age, reminder level, invoice type, status and firm rollups.
                base.SetSelect(new SelectEventArgs(select));

                // Adds a totals row for the Betrag and offen columns of the detail table.
                AddSumme(ds.Tables[0], new string[] { "Betrag", "offen" });
                // Reloads the summen grid from the newly filled ds for the current grouping.
                summenAuswahl_SelectedIndexChanged(null, null);
            }
        }

        private string GetSkontoCondition()
        {
            var conds = new List<string>();
            if (GEObüroMain.GBEinstellungen.Skonto_gegeben.Nummer > 0)
                conds.Add(GEObüroMain.GBEinstellungen.Skonto_gegeben.Nummer.ToString());
            if (GEObüroMain.GBEinstellungen.Skonto_erhalten.Nummer > 0)
                conds.Add(GEObüroMain.GBEinstellungen.Skonto_erhalten.Nummer.ToString());

            return conds.Count > 0
                ? "#Konto not in (" + string.Join(",", conds) + ")"
                : "1=1";
        }

        /// <summary>
        /// Leaving a field with Tab requeries only if the date or the reminder-level selection
        /// differs from the last query. Address changes are covered by their own event.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            string mahn = mahnstufen();
            if (!lastDatum.Equals(Datum.Value) || mahn != lastMahn)
                Requery();
            return base.ProcessTabKey(forward);
        }

        private void FirmaFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Requery();
        }

        private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Requery();
        }

        /// <summary>
        /// Resolves the right-clicked row's invoice number to an id and raises a selection for
        /// account statements with it. Nothing happens when the row has no invoice.
        /// </summary>
        private void menuItemKontoauszügeErfassen_Click(object sender, EventArgs e)
        {
            var view = this.DataGrid.CurrencyManager.List as System.Data.DataView;
            System.Data.DataRowView datarow = view[this.DataGrid.Hti.Row];

            object rechnungsID = getRechnungsID(datarow);
            if (!(rechnungsID is DBNull))
            {
                OnSelected(new SelectEventArgs("Kontoauszüge", (int)rechnungsID));
            }
        }

        /// <summary>
        /// The menu item is shown only when a row is hit, the column under the cursor is the
        /// invoice column, and the row has an invoice number. When no row is hit, it is hidden.
        /// </summary>
        private void ContextMenu_Popup_Auszüge_erfassen(object sender, System.EventArgs e)
        {
            var view = this.DataGrid.CurrencyManager.List as System.Data.DataView;

            if (DataGrid.Hti.Row >= 0)
            {
                System.Data.DataRowView datarow = view[this.DataGrid.Hti.Row];

                if (DataGrid.Hti.Column > -1 &&
                    !(getRechnungsID(datarow) is DBNull))
                {
                    // Compares with the same translated text used for the RECHNUNG header mapping.
                    // Both texts must stay in step, or the item never shows.
                    kontoauszügeErfassen.Visible =
                        (DataGrid.TableStyles[0].GridColumnStyles[DataGrid.Hti.Column].HeaderText ==
                         ML.ml.ml_string(69, "Rechnung"));
                }
                else
                {
                    kontoauszügeErfassen.Visible = false;
                }
            }
            else
            {
                kontoauszügeErfassen.Visible = false;
            }
        }

        /// <summary>
        /// The Rechnung column holds the invoice number, not its id. The id is looked up by number
        /// with a parameterized query. DBNull passes through unchanged.
        /// </summary>
        private object getRechnungsID(System.Data.DataRowView datarow)
        {
            object rechnungsID = datarow["Rechnung"];
            if (!(rechnungsID is DBNull))
            {
                System.Data.OleDb.OleDbCommand command =
                    GBDB.Instance.CreateCommand("SELECT id FROM gbrechnung WHERE nummer = ?");
                command.Parameters.AddWithValue("@nummer", rechnungsID);

                using (var dataReader = command.ExecuteReader())
                    if (dataReader.Read())
                        rechnungsID = dataReader["id"];
            }
            return rechnungsID;
        }

        /// <summary>
        /// Builds an OR condition over the checked reminder levels. checkBox0 means no reminder.
        /// checkBoxN uses the digit N from Name[8] plus 5, so checkBox1 gives m.mahnstufe=6 and
        /// checkBox4 gives 9. The variable alleChecked turns true as soon as any box is unchecked.
        /// When every box is checked, or none is, no filter is returned.
        /// </summary>
        private string mahnstufen()
        {
            GBCheckBox[] gupp = new GBCheckBox[] { checkBox0, checkBox1, checkBox2, checkBox3, checkBox4 };

            StringBuilder s = new StringBuilder();
            bool alleChecked = false;
            foreach (GBCheckBox ch in gupp)
            {
                if (ch.CheckState == CheckState.Checked)
                {
                    if (s.Length > 0)
                        s.Append(" or ");
                    s.Append(ch == checkBox0 ? "m.mahnstufe is null" : "m.mahnstufe=" + ((char) (ch.Name[8] + 5)));
                }
                else
                    alleChecked = true;
            }
            if (!alleChecked || s.Length == 0)
                return string.Empty;
            else
                return "and (" + s.ToString() + ")";
        }

        /// <summary>
        /// Returns no filter when no addressee is chosen. Otherwise it restricts to that address,
        /// or to the address plus its sub-addresses when Unteradressen is checked.
        /// </summary>
        private string adresse()
        {
            if (null == editorWrapperControlAdressat.Edit.EditValue)
                return string.Empty;
            if (false.Equals(Unteradressen.Checked))
                return "and gbvorgang.#adresse=" + editorWrapperControlAdressat.Edit.EditValue;
            else
                return "and gbvorgang.#adresse in (" + GBSuche.GetUnterobjektIDs(
                           editorWrapperControlAdressat.Edit.EditValue, GBSuche.UnterobjektArt.Adressen) + ")";
        }

        /// <summary>
        /// The % column header is kept as is rather than passed through translation.
        /// </summary>
        protected override bool ignoreTranslateMappingName(string mappingName)
        {
            if (mappingName == "%")
                return true;
            return base.ignoreTranslateMappingName(mappingName);
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(
            System.Data.DataColumn c,
            CustomDataGridColumnStyle cs)
        {
            // Every column accepts nulls, since Mahnstufe, % and the rollup key columns can be
            // null in the result.
            c.AllowDBNull = true;
            switch (c.ColumnName)
            {
                case "Rechnung": cs = base.CreateColumnStyle(c, cs); cs.TextAlignment = HorizontalAlignment.Left; break;
                // Hides the postal address in the address column's combo and shows only the
                // address itself.
                case "#Adresse": cs = base.CreateColumnStyle(c, cs); ((GBComboBoxAdresse)cs.Control).ShowAnschrift = false; break;
                default: cs = base.CreateColumnStyle(c, cs); break;
            }
            return cs;
        }

        /// <summary>
        /// Report and window title is the base name followed by the picked date's text.
        /// </summary>
        public override string getElementName()
        {
            return string.Format(ML.ml.ml_string(1737, "{0} zum {1}"), base.getElementName(), Datum.Text);
        }

        /// <summary>
        /// Each grouping keeps its own saved grid layout. The current layout is saved under the old
        /// path, the grid is renamed with the selected text, and the layout for the new path is
        /// restored. Summary index N shows ds.Tables[N+1], because Tables[0] is the detail list.
        /// </summary>
        private void summenAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ds == null)
                return;

            var f = FindForm() as VELVORA.Core.Forms.VELVORAForm;
            if (f != null)
            {
                string path = ControlPath.GetPath(summen);
                var wr = new SettingsWrapperItem(path, summen, summen);
                f.SettingsController.Save(path, wr);
                summen.Reset();
                summen.Name = "summen" + summenAuswahl.Text;
                path = ControlPath.GetPath(summen);
                f.SettingsController.Restore(path, wr);
            }

            summen.ReadOnly = true;
            summen.DataGrid.AllowNew = false;
            summen.DataGrid.AllowSorting = false;
            System.Data.DataTable t = ds.Tables[summenAuswahl.SelectedIndex + 1];
            summen.setDataSource(t);
        }

        /// <summary>
        /// Names the active firm only when the multi-firm module is licensed and a firm id above
        /// zero is selected.
        /// </summary>
        public override string getKategorieName()
        {
            if (GEObüroMain.LizenzManager.Module.BSMULTIN &&
                (GEObüroMain.gbform.FirmaId ?? 0) > 0)
                return GEObüroMain.gbform.FirmaFilterCombobox.Text;
            
            return string.Empty;
        }

        /// <summary>
        /// The search criteria block is written only when a reminder-level or addressee filter is
        /// active. Each summary grouping is then selected in turn, and the change handler reloads
        /// summen before it is written. The last grouping stays selected afterwards.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            if ((mahnstufen() + adresse()).Length > 0)
            {
                rp.WriteSubTitel(ML.ml.ml_string(486, "Suchkriterien"));
                rp.OpenTag("table");
                rp.WritePaar(editorWrapperControlAdressat.Edit);
                rp.WritePaar(checkBox0);
                rp.WritePaar(checkBox1);
                rp.WritePaar(checkBox2);
                rp.WritePaar(checkBox3);
                rp.WritePaar(checkBox4);
                rp.CloseTag();
            }

            rp.WriteSubTitel(ML.ml.ml_string(2329, "Liste der Einzelposten"));
            base.WriteReport(rp);

            if (summen.Visible)
            {
                for (int i = 0; i < summenAuswahl.Items.Count; i++)
                {
                    summenAuswahl.SelectedIndex = i;
                    rp.WriteSubTitel(string.Format(ML.ml.ml_string(2330, "Summen nach {0}"), summenAuswahl.Text));
                    summen.WriteReport(rp);
                }
            }
            return true;
        }
        /// <summary>
        /// Shared handler for the date picker and all filter check boxes.
        /// </summary>
        private void OnFilterDetailsChanged(object sender, EventArgs e)
        {
            OnAktualisieren();
        }
    }
}
