/*
 * A read-only list that sums the hours per employee and per order. It can be narrowed by a date
 * range, an employee or company filter, and the main form's order filter. The search button and
 * Requery both rebuild the SQL text in SetSelect and hand it to the base class to load. The query
 * aggregates in an inner select, then joins the names and uses ROLLUP to add per-employee subtotal
 * rows and a grand total row, marked by _issumme. Settings wrap the base settings with a version
 * number, so saved column layouts from older formats are migrated on load. WriteReport prints the
 * active filters before the base report.
 */
#region

using DevExpress.Utils;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for GBStundenliste.
    /// </summary>
    public class GBStundenliste : GBBasisListe
    {
        #region Designer

        private GBGroupBox groupBox1;
        private GBLabel gbLabel1;
        private GBLabel gbLabel2;
        private VELVORA.Core.Forms.GBDateTimePicker dateStart;
        private GBLabel gbLabel3;
        private VELVORA.Core.Forms.GBDateTimePicker dateBis;
        private VELVORA.Core.Forms.Controls.GBButton suchen;
        private GBComboBoxMitarbeiter gbComboBoxMitarbeiter;
        private System.ComponentModel.Container components = null;

        #endregion Designer

        #region Properties

        public override object Settings
        {
            get
            {
                // The getter always returns a fresh wrapper stamped with the current version, so
                // saved settings are in the new format from then on.
                return new StundenlisteSettings(base.Settings);
            }
            set
            {
                // Neue Settings
                if (value is StundenlisteSettings)
                {
                    StundenlisteSettings alteSettings = ((StundenlisteSettings)value);
                    // The base settings must be applied before Convert, because Convert rewrites
                    // liste.filterList, which those settings restore.
                    base.Settings = alteSettings.BaseSettings;
                    alteSettings.Convert(this);
                }
                // Wrapper fehlt, Alte Version
                else
                {
                    StundenlisteSettings alteSettings = new StundenlisteSettings(null);
                    base.Settings = value;
                    // A value without the wrapper is passed to the base class as is and migrated
                    // from version 0, so the V0->V1 step always runs for it.
                    alteSettings.Convert(0, this);
                }
            }
        }

        #endregion Properties

        #region Constructor/Destructor

        public GBStundenliste()
        {
            //
            // Hash füllen
            //
            MappingHeaderTextHash.Add("MITARBEITER", ml.ml_string(1014, "Mitarbeiter"));
            MappingHeaderTextHash.Add("AUFTRAG", ml.ml_string(958, "Auftrag"));
            MappingHeaderTextHash.Add("STUNDEN", ml.ml_string(153, "Stunden"));

            //
            // Abschluß Designer Support
            //
            InitializeComponent();

            // The list is view-only: it can be neither edited nor grown nor shrunk through the
            // grid.
            ReadOnly = true;
            ((CustomDataGrid)DataGrid).AllowNew = false;
            ((CustomDataGrid)DataGrid).AllowDelete = false;

            if (!GEObüroMain.DesignTime)
            {
                // -1 combined with the "all" item means no employee filter; SetSelect and
                // WriteReport both test for -1.
                gbComboBoxMitarbeiter.SelectedValue = -1;
                gbComboBoxMitarbeiter.EnableAlleItem = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Constructor/Destructor

        #region Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBStundenliste));
            this.groupBox1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.gbComboBoxMitarbeiter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxMitarbeiter();
            this.suchen = new VELVORA.Core.Forms.Controls.GBButton();
            this.dateBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.gbLabel3 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.dateStart = new VELVORA.Core.Forms.GBDateTimePicker();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
            this.GBControlConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grid
            // 
            resources.ApplyResources(this.Grid, "Grid");
            // 
            // GBControlConvertedLayout
            // 
            resources.ApplyResources(this.GBControlConvertedLayout, "GBControlConvertedLayout");
            this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
            // 
            // GBControlConvertedLayout.OptionsFocus
            // 
            this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
            this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            // 
            // GBControlConvertedLayout.OptionsSerialization
            // 
            this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
            this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(520, 337);
            this.layoutControlGroupAnsicht.Size = new System.Drawing.Size(500, 25);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbComboBoxMitarbeiter);
            this.groupBox1.Controls.Add(this.suchen);
            this.groupBox1.Controls.Add(this.dateBis);
            this.groupBox1.Controls.Add(this.gbLabel3);
            this.groupBox1.Controls.Add(this.dateStart);
            this.groupBox1.Controls.Add(this.gbLabel2);
            this.groupBox1.Controls.Add(this.gbLabel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            // 
            // gbComboBoxMitarbeiter
            // 
            this.gbComboBoxMitarbeiter.FirmaFilterActive = false;
            resources.ApplyResources(this.gbComboBoxMitarbeiter, "gbComboBoxMitarbeiter");
            this.gbComboBoxMitarbeiter.Name = "gbComboBoxMitarbeiter";
            // 
            // suchen
            // 
            resources.ApplyResources(this.suchen, "suchen");
            this.suchen.Appearance.Options.UseTextOptions = true;
            this.suchen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.suchen.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.suchen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("suchen.ImageOptions.Image")));
            this.suchen.Name = "suchen";
            this.suchen.UseVisualStyleBackColor = false;
            this.suchen.Click += new System.EventHandler(this.suchen_Click);
            // 
            // dateBis
            // 
            resources.ApplyResources(this.dateBis, "dateBis");
            this.dateBis.Name = "dateBis";
            // 
            // gbLabel3
            // 
            this.gbLabel3.Appearance.Options.UseTextOptions = true;
            this.gbLabel3.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.gbLabel3.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(this.gbLabel3, "gbLabel3");
            this.gbLabel3.Name = "gbLabel3";
            // 
            // dateStart
            // 
            resources.ApplyResources(this.dateStart, "dateStart");
            this.dateStart.Name = "dateStart";
            // 
            // gbLabel2
            // 
            this.gbLabel2.Appearance.Options.UseTextOptions = true;
            this.gbLabel2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.gbLabel2.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // gbLabel1
            // 
            this.gbLabel1.Appearance.Options.UseTextOptions = true;
            this.gbLabel1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.gbLabel1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // GBStundenliste
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "GBStundenliste";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.GBControlConvertedLayout, 0);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
            this.GBControlConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupAnsicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Designer

        #region Methods

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            
            Form form = this.FindForm();
            // The search button becomes the form's Enter default only when no other accept button
            // is set, so an existing default is not overridden.
            if (form != null && form.AcceptButton == null)
            {
                form.AcceptButton = suchen;
            }
        }

        /// <summary>
        /// Die List wiederholen
        /// </summary>
        protected override void Requery()
        {
            SetSelect(null);
        }

        private void suchen_Click(object sender, System.EventArgs e)
        {
            // The click and Requery share the same path; the argument is null because SetSelect
            // builds its own arguments.
            SetSelect(null);
        }

        public override void SetSelect(SelectEventArgs e)
        {
            //
            // Abfrage zusammenstellen
            //
            string selectText = @"
select
	GBMitarbeiter.Name Mitarbeiter,
	_Mitarbeiter,
	GBAuftrag.ID #Auftrag,
	_Auftrag,
	sum(Stunden) Stunden,
	cast (grouping(_Auftrag) as bit) _issumme

from
(
	select
		GBTagezeile.#Mitarbeiter _Mitarbeiter,
		GBTagezeile.#Auftrag _Auftrag,
		sum(GBTagezeile.Soll#Dauer) Stunden
	from GBTagezeile
	" + Data.Queries.GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile") + @"
	join GBMitarbeiter on GBTagezeile.#Mitarbeiter = GBMitarbeiter.ID
	where GBTagezeile.#Auftrag is not null
";
            // An empty picker adds no lower bound. The date is formatted as yyyyMMdd with the
            // invariant culture, so the bound starts at midnight of the chosen day whatever the UI
            // culture is.
            if (dateStart.Value is DateTime)
                selectText += " and GBTagezeile.Datum>='" + ((DateTime)dateStart.Value).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'";

            if (dateBis.Value is DateTime)
                selectText += " and GBTagezeile.Datum<'" + ((DateTime)dateBis.Value).Date.AddDays(1).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + "'";

            object o = gbComboBoxMitarbeiter.SelectedValue;
            // A specific employee takes precedence. The company filter from the main form is used
            // only when the employee choice is "all" (-1) and the company value is 0 or greater.
            if (o is int && (int)o != -1)
                selectText += " and GBTagezeile.#Mitarbeiter=" + o;
            else if (GEObüroMain.gbform.FirmaFilterCombobox != null && (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue >= 0)
                selectText += " and GBMitarbeiter.#Firma=" + (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;

            // The order filter from the main form is always ANDed in, on the "#Auftrag" column.
            selectText += " and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false);

            // With ROLLUP over name, employee id, order id and order, the HAVING clause drops the
            // level that only lacks _Auftrag and the level that only has a name. What is left is
            // detail rows, one subtotal per employee (order columns null) and one grand total (all
            // null), and grouping(_Auftrag) sets _issumme to 1 on the last two.
            selectText += @"
	group by GBTagezeile.#Mitarbeiter, GBTagezeile.#Auftrag
) t
join GBMitarbeiter on GBMitarbeiter.ID=_Mitarbeiter
join GBAuftrag on GBAuftrag.ID=_Auftrag
group by GBMitarbeiter.Name, _Mitarbeiter, GBAuftrag.ID, _Auftrag with rollup
having
	(_Auftrag is not null or GBAuftrag.ID is null)
and
	(GBMitarbeiter.Name is null or _Mitarbeiter is not null)";

            base.SetSelect(new SelectEventArgs(selectText));
        }

        /// <summary>
        /// Stellt einen benutzerdefinierten ColumnStyle zur Verfügung
        /// </summary>
        /// <param name="c">Eine Datenspalte, für die ein benutzerdefinierter ColumnStyle erstellt werden soll.</param>
        /// <param name="cs">In dieser Methode erstellte Spaltenvorlage.</param>
        /// <returns>ColumnStyle.</returns>
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // The data column is always made read-only, even when no style is created for it.
            c.ReadOnly = true;
            switch (c.ColumnName)
            {
                // The sort helper columns get no base style; the incoming cs is returned
                // unchanged.
                case "NameSort":
                case "NummerSort":
                    break;
                default:
                    cs = base.CreateColumnStyle(c, cs);
                    // The base may return null, so read-only is set only on a real style.
                    if (cs != null)
                    {
                        cs.ReadOnly = true;
                    }
                    break;
            }
            return cs;
        }

        #endregion Methods

        #region Sonstiges

        public override bool WriteReport(ReportWriter rp)
        {
            // The filter pairs are written inside their own table, which must be closed before the
            // base report is appended.
            rp.OpenTag("table");

            // Die ausgewählten Filter ausgeben
            object o = gbComboBoxMitarbeiter.SelectedValue;
            // The employee line appears only for a specific employee, matching the -1 rule in
            // SetSelect.
            if (o is int && (int)o != -1)
                rp.WritePaar(ml.ml_string(1014, "Mitarbeiter"), gbComboBoxMitarbeiter);

            if (dateStart.Text != null)
                rp.WritePaar(ml.ml_string(2460, "Zeitraum von"), dateStart);

            if (dateBis.Text != null)
                rp.WritePaar(ml.ml_string(989, "bis"), dateBis);

            if (GEObüroMain.gbform.AuftragFilterCombobox.SelectedValue != null)
                rp.WritePaar(ml.ml_string(4, "Auftragsliste"), GEObüroMain.gbform.AuftragFilterCombobox.Text);

            rp.CloseTag();

            return base.WriteReport(rp);
        }

        #endregion Sonstiges

        #region Settings

        /// <summary>
        /// Serializable, so the public fields and their types form the stored format; renaming or
        /// retyping them breaks settings that are already saved.
        /// </summary>
        [Serializable]
        public class StundenlisteSettings
        {
            public object BaseSettings;
            public int Version;
            /// <summary>
            /// Convert migrates up to this value one step at a time, so a new format needs this
            /// number raised and a matching branch added in Convert.
            /// </summary>
            private static int AktuelleVersion = 1;

            public StundenlisteSettings(object baseSettings)
            {
                this.BaseSettings = baseSettings;
                this.Version = StundenlisteSettings.AktuelleVersion;
            }

            public void Convert(GBStundenliste liste)
            {
                Convert(this.Version, liste);
            }

            public void Convert(int alteVersion, GBStundenliste liste)
            {
                // Each pass raises alteVersion by one and applies that step. From 0 the V0->V1
                // step runs once; from 1 or higher nothing changes.
                while (alteVersion < StundenlisteSettings.AktuelleVersion)
                {
                    alteVersion++;
                    if (alteVersion == 1) // V0->V1
                    {
                        ArrayList neuFilterList = new ArrayList();
                        foreach (FormFilter.FilterSet filterSet in liste.filterList)
                        {
                            List<FormFilter.Spalte> neueSpalten = new List<FormFilter.Spalte>();
                            foreach (FormFilter.Spalte spalte in filterSet.Spalten)
                            {
                                // Old layouts refer to the order column as "Nummer", while the
                                // query now names it "#Auftrag". Such columns are rebuilt with the
                                // same name and width, and their print, sort and visibility
                                // options are copied over.
                                if (spalte.Wert == "Nummer") // Nummer -> #Auftrag
                                {
                                    FormFilter.Spalte neu = new FormFilter.Spalte(spalte.Name, "#Auftrag", spalte.Breite);
                                    neu.Printable = spalte.Printable;
                                    neu.SortOrder = spalte.SortOrder;
                                    neu.SortPriorität = spalte.SortPriorität;
                                    neu.Visible = spalte.Visible;
                                    neueSpalten.Add(neu);
                                }
                                else
                                {
                                    neueSpalten.Add(spalte);
                                }
                            }
                            // The filter sets are changed in place, and the list is replaced by a
                            // new ArrayList holding the same sets.
                            filterSet.Spalten = neueSpalten.ToArray();
                            neuFilterList.Add(filterSet);
                        }
                        liste.filterList = neuFilterList;
                    }
                }
            }
        }

        #endregion Settings
    }
}
