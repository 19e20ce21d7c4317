/*
 * A billing-type editor that shows hours per employee group in two lists, one for outside work and
 * one for inside work, filled from the selected rows of the shared hours table. On Init it asks
 * for an hourly rate if none is stored yet. The button opens a day-row assignment dialog on a copy
 * of the hours helper. If the dialog ends with OK, the copy's table is taken over and Accept sums
 * the hours per group and side, rounds them, and writes them into both lists. A checkbox limits
 * both lists to groups with a positive rate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public class MitarbeitergruppenZeitabrechnungControl : AbrechnungsartControl
    {
        /// <summary>
        /// Looks up the hourly-rate id stored on the order, which preselects the rate in the
        /// dialog.
        /// </summary>
        private readonly StundensatzManager stundensatzManager;

        private IContainer components;
        private NavBarGroup navBarGroup1;
        private NavBarGroupControlContainer navBarGroupControlContainer1;
        private MitarbeitergruppenZeitListe basisListeInnen;
        private MitarbeitergruppenZeitListe basisListeAussen;
        private SimpleButton button1;
        private LinkLabel linkLabel1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem1;
        private GBCheckBox gbCheckBoxNurMitarbeitergruppenMitStundensatz;
        private LayoutControlItem layoutControlItem5;
        private SplitterItem splitterItem1;

        public MitarbeitergruppenZeitabrechnungControl()
        {
            InitializeComponent();
            // Resets the Tag, which InitializeComponent sets to an empty string, back to null.
            gbCheckBoxNurMitarbeitergruppenMitStundensatz.Tag = null;

            this.stundensatzManager = new StundensatzManager(GBDB.Instance);
        }

        public override void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen)
        {
            MitarbeitergruppenZeitabrechnung abrechnungsart = (MitarbeitergruppenZeitabrechnung)this.Abrechnungsart;
            // An id of 0 means no rate has been chosen. GetStundensatz may throw
            // OperationCanceledException, and base.Init is then skipped.
            if (abrechnungsart.StundensatzId == 0)
            {
                abrechnungsart.StundensatzId = GetStundensatz();
            }

            base.Init(added, currentBerechnungen);

            // The button stays hidden in the designer and whenever the license module flag is off.
            if (DesignMode == false && GEObüroMain.LizenzManager.Module.BSTAGE)
            {
                this.button1.Visible = true;
            }
        }

        public override void OnSettingsSet()
        {
            base.OnSettingsSet();
            // Applies the filter right away and again on every checkbox change.
            this.SetListenStundensatzFilter();
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.CheckedChanged += (_, __) => this.SetListenStundensatzFilter();
        }

        private void SetListenStundensatzFilter()
        {
            // A DataView RowFilter expression: when checked, only rows with a rate above zero stay
            // visible; an empty string removes the filter and shows all rows.
            string filter = true.Equals(this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Checked) ? "Stundensatz > 0" : string.Empty;
            this.basisListeAussen.DataGrid.DataView.RowFilter = filter;
            this.basisListeInnen.DataGrid.DataView.RowFilter = filter;
        }

        private int GetStundensatz()
        {
            int auftragsId = AbrechnungsartBerechnung.BerechnungsInfo.AuftragsID;
            // Null when the order has no rate, so the combo box starts with nothing selected.
            int? preselected = this.stundensatzManager.GetStundensatzIdFromAuftrag(auftragsId);

            TypComboBox cb = new TypComboBox("Stundensatz") { SelectedValue = preselected };
            ComboBoxProvider provider = new ComboBoxProvider(cb);
            int? result = XtraControlBox<int?>.Show(FindForm(), "Mitarbeitergruppen", "Stundensatz", provider, true);

            if (result == null)
            {
                // A null result means the dialog was cancelled, and this aborts the surrounding
                // Init.
                throw new OperationCanceledException();
            }

            return result.Value;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The dialog edits a copy, so cancelling it leaves the shared helper's table
            // untouched.
            using (TageZeilenZuweisenForm form = new TageZeilenZuweisenForm())
            {
                form.Icon = FindForm().Icon;
                StundenTableHelper helper = AbrechnungsartDetailControl.StundenTableHelper;
                StundenTableHelper helper2 = (StundenTableHelper)helper.Copy();
                form.Init(this.Abrechnungsart, helper2);

                // Achtung: Copy überträgt die Eigenschaften "Init" und "UnterFilter" überhaupt nicht, deshalb muss das hier selber gemacht werden.
                helper2.UnterFilter = new StundenDataViewFilter();
                helper2.UnterFilter.Parameter = helper.UnterFilter.Parameter;
                helper2.SetFilter();

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Copies the edited rows back and recomputes both lists from them.
                    helper.ÜbernehmeDaten(helper2.DataTable);
                    this.Accept();
                }

                // Runs after either dialog result, so the copy and its filter drop their event
                // subscriptions before the form is disposed.
                helper2.DetachEvents();
                helper2.UnterFilter.DetachEvents();
            }
        }

        /// <summary>
        /// Takes only rows that are marked selected and belong to this billing type's article
        /// master, and sums "Soll#Dauer" per group into an outside or inside dictionary. Example:
        /// two selected inside rows of group 5 with 1.5 and 2.25 hours give dictInnen[5] = 3.75.
        /// </summary>
        private void Accept()
        {
            Dictionary<int, float> dictInnen = new Dictionary<int, float>();
            Dictionary<int, float> dictAussen = new Dictionary<int, float>();

            foreach (DataRowView drv in AbrechnungsartDetailControl.StundenTableHelper.DataTable.DefaultView)
            {
                bool ausgewählt = true.Equals(drv["Auswahl"]);
                if (!ausgewählt)
                {
                    continue;
                }

                int artikelstammId = this.Abrechnungsart.ArtikelstammID;
                if (artikelstammId.Equals(drv["#Artikelstamm"]) == false)
                {
                    continue;
                }

                bool aussen = true.Equals(drv["Aussen"]);
                Dictionary<int, float> dict = aussen ? dictAussen : dictInnen;

                // When the row carries no int under "abrechnen_als" (for example DBNull), the
                // hours count for the row's own group.
                int mitarbeitergruppeId = drv["#Mitarbeitergruppe#abrechnen_als"] is int id
                    ? id : (int)drv["#Mitarbeitergruppe"];
                float dauer = (float)drv["Soll#Dauer"];

                if (dict.TryGetValue(mitarbeitergruppeId, out float vorhandeneDauer))
                {
                    vorhandeneDauer += dauer;
                    dict[mitarbeitergruppeId] = vorhandeneDauer;
                }
                else
                {
                    dict.Add(mitarbeitergruppeId, dauer);
                }
            }

            // im Standard wird auf 2 Stellen gerundet
            foreach (var keyValue in dictAussen.ToList())
            {
                dictAussen[keyValue.Key] = Convert.ToSingle(Math.Round(Convert.ToDecimal(keyValue.Value), 2));
            }
            foreach (var keyValue in dictInnen.ToList())
            {
                dictInnen[keyValue.Key] = Convert.ToSingle(Math.Round(Convert.ToDecimal(keyValue.Value), 2));
            }
            this.fillListe(dictInnen, this.basisListeInnen);
            this.fillListe(dictAussen, this.basisListeAussen);
        }

        /// <summary>
        /// Closes any pending grid edit, then sets "Dauer" on each row of the view to its summed
        /// hours, or to DBNull when the group has none. Rows hidden by the rate filter are not part
        /// of the view and keep their old value.
        /// </summary>
        private void fillListe(Dictionary<int, float> stundenDict, GBBasisListe liste)
        {
            liste.DataGrid.CurrencyManager.EndCurrentEdit();
            foreach (DataRowView drv in liste.DataGrid.DataView)
            {
                int mitarbeitergruppeId = (int)drv["#Mitarbeitergruppe"];
                drv["Dauer"] = (stundenDict.TryGetValue(mitarbeitergruppeId, out float wert)) ? (object)wert : DBNull.Value;
            }
            liste.DataGrid.CurrencyManager.EndCurrentEdit();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Moves focus to this billing type's text in the dock panel.
            Form.FocusDockpanelText(Abrechnungsart);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the link across the top, the outside list on the left and the inside
        /// list on the right with a splitter between them, and the button, checkbox and spacer in
        /// the bottom row. Texts and sizes come from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MitarbeitergruppenZeitabrechnungControl));
            this.navBarGroup1 = new NavBarGroup();
            this.navBarGroupControlContainer1 = new NavBarGroupControlContainer();
            this.linkLabel1 = new LinkLabel();
            this.basisListeInnen = new MitarbeitergruppenZeitListe();
            this.basisListeAussen = new MitarbeitergruppenZeitListe();
            this.button1 = new SimpleButton();
            this.layoutControl1 = new LayoutControl();
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz = new GBCheckBox();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlGroup3 = new LayoutControlGroup();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlGroup2 = new LayoutControlGroup();
            this.layoutControlItem2 = new LayoutControlItem();
            this.splitterItem1 = new SplitterItem();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((ISupportInitialize)this.layoutControlGroup2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.splitterItem1).BeginInit();
            this.SuspendLayout();
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // basisListeInnen
            // 
            this.basisListeInnen.EnableAnsichten = false;
            this.basisListeInnen.Innen = true;
            resources.ApplyResources(this.basisListeInnen, "basisListeInnen");
            this.basisListeInnen.Name = "basisListeInnen";
            // 
            // basisListeAussen
            // 
            this.basisListeAussen.EnableAnsichten = false;
            resources.ApplyResources(this.basisListeAussen, "basisListeAussen");
            this.basisListeAussen.Name = "basisListeAussen";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.StyleController = this.layoutControl1;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gbCheckBoxNurMitarbeitergruppenMitStundensatz);
            this.layoutControl1.Controls.Add(this.button1);
            this.layoutControl1.Controls.Add(this.basisListeInnen);
            this.layoutControl1.Controls.Add(this.basisListeAussen);
            this.layoutControl1.Controls.Add(this.linkLabel1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.LayoutVersion = "2";
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1262, 516, 556, 761);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // gbCheckBoxNurMitarbeitergruppenMitStundensatz
            // 
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Checked = false;
            resources.ApplyResources(this.gbCheckBoxNurMitarbeitergruppenMitStundensatz, "gbCheckBoxNurMitarbeitergruppenMitStundensatz");
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Name = "gbCheckBoxNurMitarbeitergruppenMitStundensatz";
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.Appearance.Options.UseTextOptions = true;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.Caption = resources.GetString("gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.Caption");
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties.ValueGrayed = false;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.StyleController = this.layoutControl1;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Tag = "";
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.ThreeState = false;
            this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.UseVisualStyleBackColor = false;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlGroup3,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlGroup2,
            this.splitterItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(1036, 746);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.linkLabel1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MinSize = new Size(24, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(1016, 41);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup3.Location = new Point(0, 41);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new Size(505, 655);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.basisListeAussen;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(481, 610);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.button1;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new Point(0, 696);
            this.layoutControlItem4.MaxSize = new Size(171, 30);
            this.layoutControlItem4.MinSize = new Size(171, 30);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(171, 30);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new Point(546, 696);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(470, 30);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.gbCheckBoxNurMitarbeitergruppenMitStundensatz;
            this.layoutControlItem5.Location = new Point(171, 696);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(375, 30);
            this.layoutControlItem5.TextSize = new Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroup2.Location = new Point(515, 41);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new Size(501, 655);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.basisListeInnen;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(477, 610);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new Point(505, 41);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new Size(10, 655);
            // 
            // MitarbeitergruppenZeitabrechnungControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "MitarbeitergruppenZeitabrechnungControl";
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.gbCheckBoxNurMitarbeitergruppenMitStundensatz.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlGroup3).EndInit();
            ((ISupportInitialize)this.layoutControlItem3).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem5).EndInit();
            ((ISupportInitialize)this.layoutControlGroup2).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.splitterItem1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
