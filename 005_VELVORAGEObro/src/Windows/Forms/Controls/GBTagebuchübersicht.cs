/*
 * Builds a printable report of Tagezeile entries for a date range, one block per employee, with
 * closing rows per day, optional missing-day or missing-hours lines and a block of period sums and
 * balances. WriteReport gets a per-employee sums table and the Tagezeile and Tagestamm data sets
 * from PersonalKalkulator. It then walks the Tagezeile rows in order, feeding
 * GBTagebuchübersichtListe one row per entry and one closing row per day, and hands each finished
 * employee to reportFür1Mit, which writes the list and the Monatssummen block. The nested
 * Mitarbeiter object holds the current employee, which the heading, the missing-day logic and the
 * keep-the-file checks all read, so it must be selected before they run. With the per-employee
 * checkbox set and the 'all' item chosen, DoPrint prints once per combo item instead of once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

/// <summary>
/// The four radio buttons pick one mode (alle, vorhandene, fehlende, fehlende Stunden). The mode is
/// read when the list is built and again when WriteReport decides whether the written output is
/// kept.
/// </summary>
public class GBTagebuchübersicht : GBControl
{
    /// <summary>
    /// Its Value must hold a DateTime for WriteReport to run; setStartDatum fills it from the
    /// database.
    /// </summary>
    private VELVORA.Core.Forms.GBDateTimePicker DatumVon;
    private VELVORA.Core.Forms.GBDateTimePicker DatumBis;
    private GBRadioButton radioAlle;
    private GBRadioButton radioVorhandene;
    private GBRadioButton radioFehlende;
    /// <summary>
    /// Its checked state reaches GBTagebuchübersichtListe as bemDruck, the flag that keeps or drops
    /// the Bemerkung column.
    /// </summary>
    private GBCheckBox chkFreie;
    private GBComboBoxMitarbeiter comboMitarbeiter;
    /// <summary>
    /// Created anew on every WriteReport call; its Mitarbeiter member holds the employee whose
    /// block is being written.
    /// </summary>
    private GBTagebuchübersicht.GBTagebuchübersichtListe listeÜbersicht;
    /// <summary>
    /// Also created anew per WriteReport from the sums table's schema; reportFür1Mit feeds it one
    /// sums row per employee.
    /// </summary>
    private GBTagebuchübersicht.Monatssummen listeStdSum1Mit;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Inclusive first day of the report, taken from DatumVon in WriteReport and read by the day
    /// loops and the page-break title.
    /// </summary>
    private DateTime startDatum;
    /// <summary>
    /// Exclusive end, DatumBis plus one day: loops test date &lt; endeDatum, and the title
    /// subtracts the day again.
    /// </summary>
    private DateTime endeDatum;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMitarbeiter;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDatumVon;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDatumBis;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private GBRadioButton radioFehlendeStunden;
    /// <summary>
    /// Takes effect only in fehlende mode and only when no single employee is selected; employees
    /// without Tagebuchpflicht=1 are then skipped.
    /// </summary>
    private GBCheckBox gbCheckBoxTagebuchpflicht;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    /// <summary>
    /// When checked, selecting 'all' makes DoPrint print one report per employee, and WriteReport's
    /// result also depends on ShouldPrintReportsForEinzelnMitarbeiter.
    /// </summary>
    private GBCheckBox checkEditMitarbeiterEinzeln;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;

    public GBTagebuchübersicht()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();

        // InitializeComponent has already run, so the designer gets the laid-out controls but none
        // of the runtime setup below.
        if (DesignMode == true)
            return;

        // Enables the combo's extra first item; the per-employee printing treats index 0 as that
        // item and a SelectedValue of -1 or null as no single employee.
        comboMitarbeiter.EnableAlleItem = true;

        // Gives the base class a file-name callback, so successive per-employee previews get
        // distinct file names.
        getVoransichtFileName = GetVoransichtFileNameForMitarbeiter;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only a managed dispose releases the designer container; the finalizer path leaves it
        // alone.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebuchübersicht));
        comboMitarbeiter = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxMitarbeiter();
        radioFehlende = new VELVORA.Core.Forms.Controls.GBRadioButton();
        layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
        checkEditMitarbeiterEinzeln = new VELVORA.Core.Forms.Controls.GBCheckBox();
        gbCheckBoxTagebuchpflicht = new VELVORA.Core.Forms.Controls.GBCheckBox();
        radioFehlendeStunden = new VELVORA.Core.Forms.Controls.GBRadioButton();
        radioAlle = new VELVORA.Core.Forms.Controls.GBRadioButton();
        radioVorhandene = new VELVORA.Core.Forms.Controls.GBRadioButton();
        DatumVon = new VELVORA.Core.Forms.GBDateTimePicker();
        DatumBis = new VELVORA.Core.Forms.GBDateTimePicker();
        chkFreie = new VELVORA.Core.Forms.Controls.GBCheckBox();
        layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemMitarbeiter = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemDatumVon = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItemDatumBis = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
        ((ISupportInitialize)radioFehlende.Properties).BeginInit();
        ((ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((ISupportInitialize)checkEditMitarbeiterEinzeln.Properties).BeginInit();
        ((ISupportInitialize)gbCheckBoxTagebuchpflicht.Properties).BeginInit();
        ((ISupportInitialize)radioFehlendeStunden.Properties).BeginInit();
        ((ISupportInitialize)radioAlle.Properties).BeginInit();
        ((ISupportInitialize)radioVorhandene.Properties).BeginInit();
        ((ISupportInitialize)chkFreie.Properties).BeginInit();
        ((ISupportInitialize)layoutControlGroup1).BeginInit();
        ((ISupportInitialize)layoutControlItemMitarbeiter).BeginInit();
        ((ISupportInitialize)layoutControlItemDatumVon).BeginInit();
        ((ISupportInitialize)emptySpaceItem1).BeginInit();
        ((ISupportInitialize)layoutControlItemDatumBis).BeginInit();
        ((ISupportInitialize)layoutControlItem1).BeginInit();
        ((ISupportInitialize)layoutControlItem5).BeginInit();
        ((ISupportInitialize)layoutControlItem6).BeginInit();
        ((ISupportInitialize)layoutControlGroup2).BeginInit();
        ((ISupportInitialize)layoutControlItem2).BeginInit();
        ((ISupportInitialize)layoutControlItem7).BeginInit();
        ((ISupportInitialize)layoutControlItem8).BeginInit();
        ((ISupportInitialize)layoutControlItem9).BeginInit();
        ((ISupportInitialize)layoutControlItem4).BeginInit();
        ((ISupportInitialize)layoutControlItem3).BeginInit();
        SuspendLayout();
        // 
        // comboMitarbeiter
        // 
        resources.ApplyResources(comboMitarbeiter, "comboMitarbeiter");
        comboMitarbeiter.FirmaFilterActive = true;
        comboMitarbeiter.Name = "comboMitarbeiter";
        comboMitarbeiter.DoubleClick += comboMitarbeiter_DoubleClick;
        // 
        // radioFehlende
        // 
        resources.ApplyResources(radioFehlende, "radioFehlende");
        radioFehlende.Name = "radioFehlende";
        radioFehlende.Properties.Caption = resources.GetString("radioFehlende.Properties.Caption");
        radioFehlende.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        radioFehlende.StyleController = layoutControl1;
        // 
        // layoutControl1
        // 
        layoutControl1.AllowCustomization = false;
        layoutControl1.Controls.Add(checkEditMitarbeiterEinzeln);
        layoutControl1.Controls.Add(gbCheckBoxTagebuchpflicht);
        layoutControl1.Controls.Add(radioFehlendeStunden);
        layoutControl1.Controls.Add(radioFehlende);
        layoutControl1.Controls.Add(radioAlle);
        layoutControl1.Controls.Add(radioVorhandene);
        layoutControl1.Controls.Add(comboMitarbeiter);
        layoutControl1.Controls.Add(DatumVon);
        layoutControl1.Controls.Add(DatumBis);
        layoutControl1.Controls.Add(chkFreie);
        resources.ApplyResources(layoutControl1, "layoutControl1");
        layoutControl1.Name = "layoutControl1";
        layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
        layoutControl1.OptionsSerialization.DiscardOldItems = true;
        layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
        layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
        layoutControl1.Root = layoutControlGroup1;
        // 
        // checkEditMitarbeiterEinzeln
        // 
        checkEditMitarbeiterEinzeln.Checked = false;
        resources.ApplyResources(checkEditMitarbeiterEinzeln, "checkEditMitarbeiterEinzeln");
        checkEditMitarbeiterEinzeln.Name = "checkEditMitarbeiterEinzeln";
        checkEditMitarbeiterEinzeln.Properties.Appearance.Options.UseTextOptions = true;
        checkEditMitarbeiterEinzeln.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        checkEditMitarbeiterEinzeln.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        checkEditMitarbeiterEinzeln.Properties.Caption = resources.GetString("checkEditMitariberEinzeln.Properties.Caption");
        checkEditMitarbeiterEinzeln.Properties.ValueGrayed = false;
        checkEditMitarbeiterEinzeln.StyleController = layoutControl1;
        checkEditMitarbeiterEinzeln.ThreeState = false;
        checkEditMitarbeiterEinzeln.UseVisualStyleBackColor = false;
        // 
        // gbCheckBoxTagebuchpflicht
        // 
        resources.ApplyResources(gbCheckBoxTagebuchpflicht, "gbCheckBoxTagebuchpflicht");
        gbCheckBoxTagebuchpflicht.Checked = false;
        gbCheckBoxTagebuchpflicht.Name = "gbCheckBoxTagebuchpflicht";
        gbCheckBoxTagebuchpflicht.Properties.Appearance.Options.UseTextOptions = true;
        gbCheckBoxTagebuchpflicht.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        gbCheckBoxTagebuchpflicht.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        gbCheckBoxTagebuchpflicht.Properties.Caption = resources.GetString("gbCheckBoxTagebuchpflicht.Properties.Caption");
        gbCheckBoxTagebuchpflicht.Properties.ValueGrayed = false;
        gbCheckBoxTagebuchpflicht.StyleController = layoutControl1;
        gbCheckBoxTagebuchpflicht.ThreeState = false;
        gbCheckBoxTagebuchpflicht.UseVisualStyleBackColor = false;
        // 
        // radioFehlendeStunden
        // 
        resources.ApplyResources(radioFehlendeStunden, "radioFehlendeStunden");
        radioFehlendeStunden.Name = "radioFehlendeStunden";
        radioFehlendeStunden.Properties.Caption = resources.GetString("radioFehlendeStunden.Properties.Caption");
        radioFehlendeStunden.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        radioFehlendeStunden.StyleController = layoutControl1;
        // 
        // radioAlle
        // 
        resources.ApplyResources(radioAlle, "radioAlle");
        radioAlle.Name = "radioAlle";
        radioAlle.Properties.Caption = resources.GetString("radioAlle.Properties.Caption");
        radioAlle.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        radioAlle.StyleController = layoutControl1;
        // 
        // radioVorhandene
        // 
        resources.ApplyResources(radioVorhandene, "radioVorhandene");
        radioVorhandene.Name = "radioVorhandene";
        radioVorhandene.Properties.Caption = resources.GetString("radioVorhandene.Properties.Caption");
        radioVorhandene.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        radioVorhandene.StyleController = layoutControl1;
        // 
        // DatumVon
        // 
        resources.ApplyResources(DatumVon, "DatumVon");
        DatumVon.Name = "DatumVon";
        DatumVon.StyleController = layoutControl1;
        // 
        // DatumBis
        // 
        resources.ApplyResources(DatumBis, "DatumBis");
        DatumBis.Name = "DatumBis";
        DatumBis.StyleController = layoutControl1;
        // 
        // chkFreie
        // 
        resources.ApplyResources(chkFreie, "chkFreie");
        chkFreie.Checked = true;
        chkFreie.Name = "chkFreie";
        chkFreie.Properties.Appearance.Options.UseTextOptions = true;
        chkFreie.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        chkFreie.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        chkFreie.Properties.Caption = resources.GetString("chkFreie.Properties.Caption");
        chkFreie.Properties.ValueGrayed = false;
        chkFreie.StyleController = layoutControl1;
        chkFreie.ThreeState = false;
        chkFreie.UseVisualStyleBackColor = false;
        // 
        // layoutControlGroup1
        // 
        resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
        layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemMitarbeiter, layoutControlItemDatumVon, emptySpaceItem1, layoutControlItemDatumBis, layoutControlItem1, layoutControlItem5, layoutControlItem6, layoutControlGroup2 });
        layoutControlGroup1.Name = "Root";
        layoutControlGroup1.Size = new System.Drawing.Size(1136, 481);
        layoutControlGroup1.TextVisible = false;
        // 
        // layoutControlItemMitarbeiter
        // 
        layoutControlItemMitarbeiter.Control = comboMitarbeiter;
        resources.ApplyResources(layoutControlItemMitarbeiter, "layoutControlItemMitarbeiter");
        layoutControlItemMitarbeiter.Location = new System.Drawing.Point(0, 0);
        layoutControlItemMitarbeiter.Name = "layoutControlItemMitarbeiter";
        layoutControlItemMitarbeiter.Size = new System.Drawing.Size(1116, 25);
        layoutControlItemMitarbeiter.TextSize = new System.Drawing.Size(56, 13);
        // 
        // layoutControlItemDatumVon
        // 
        layoutControlItemDatumVon.Control = DatumVon;
        resources.ApplyResources(layoutControlItemDatumVon, "layoutControlItemDatumVon");
        layoutControlItemDatumVon.Location = new System.Drawing.Point(0, 25);
        layoutControlItemDatumVon.Name = "layoutControlItemDatumVon";
        layoutControlItemDatumVon.Size = new System.Drawing.Size(278, 24);
        layoutControlItemDatumVon.TextSize = new System.Drawing.Size(56, 13);
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
        emptySpaceItem1.Location = new System.Drawing.Point(559, 25);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new System.Drawing.Size(557, 24);
        emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
        // 
        // layoutControlItemDatumBis
        // 
        layoutControlItemDatumBis.Control = DatumBis;
        resources.ApplyResources(layoutControlItemDatumBis, "layoutControlItemDatumBis");
        layoutControlItemDatumBis.Location = new System.Drawing.Point(278, 25);
        layoutControlItemDatumBis.Name = "layoutControlItemDatumBis";
        layoutControlItemDatumBis.Size = new System.Drawing.Size(281, 24);
        layoutControlItemDatumBis.TextSize = new System.Drawing.Size(56, 13);
        // 
        // layoutControlItem1
        // 
        layoutControlItem1.Control = chkFreie;
        resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
        layoutControlItem1.Location = new System.Drawing.Point(0, 49);
        layoutControlItem1.Name = "layoutControlItem1";
        layoutControlItem1.Size = new System.Drawing.Size(1116, 24);
        layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem1.TextVisible = false;
        // 
        // layoutControlItem5
        // 
        layoutControlItem5.Control = radioVorhandene;
        resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
        layoutControlItem5.Location = new System.Drawing.Point(121, 73);
        layoutControlItem5.Name = "layoutControlItem5";
        layoutControlItem5.Size = new System.Drawing.Size(193, 388);
        layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem5.TextVisible = false;
        // 
        // layoutControlItem6
        // 
        layoutControlItem6.Control = radioAlle;
        resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
        layoutControlItem6.Location = new System.Drawing.Point(0, 73);
        layoutControlItem6.Name = "layoutControlItem6";
        layoutControlItem6.Size = new System.Drawing.Size(121, 388);
        layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem6.TextVisible = false;
        // 
        // layoutControlGroup2
        // 
        layoutControlGroup2.GroupBordersVisible = false;
        layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem7, layoutControlItem8, layoutControlItem9 });
        layoutControlGroup2.Location = new System.Drawing.Point(314, 73);
        layoutControlGroup2.Name = "layoutControlGroup2";
        layoutControlGroup2.Size = new System.Drawing.Size(802, 388);
        layoutControlGroup2.TextVisible = false;
        // 
        // layoutControlItem2
        // 
        layoutControlItem2.Control = radioFehlende;
        resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
        layoutControlItem2.Location = new System.Drawing.Point(0, 0);
        layoutControlItem2.Name = "layoutControlItem2";
        layoutControlItem2.Size = new System.Drawing.Size(152, 24);
        layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem2.TextVisible = false;
        // 
        // layoutControlItem7
        // 
        layoutControlItem7.Control = radioFehlendeStunden;
        layoutControlItem7.Location = new System.Drawing.Point(152, 0);
        layoutControlItem7.Name = "layoutControlItem7";
        layoutControlItem7.Size = new System.Drawing.Size(650, 24);
        layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem7.TextVisible = false;
        // 
        // layoutControlItem8
        // 
        layoutControlItem8.Control = gbCheckBoxTagebuchpflicht;
        layoutControlItem8.Location = new System.Drawing.Point(0, 24);
        layoutControlItem8.Name = "layoutControlItem8";
        layoutControlItem8.Size = new System.Drawing.Size(152, 364);
        layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem8.TextVisible = false;
        // 
        // layoutControlItem9
        // 
        layoutControlItem9.Control = checkEditMitarbeiterEinzeln;
        layoutControlItem9.Location = new System.Drawing.Point(152, 24);
        layoutControlItem9.Name = "layoutControlItem9";
        layoutControlItem9.Size = new System.Drawing.Size(650, 364);
        layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem9.TextVisible = false;
        // 
        // layoutControlItem4
        // 
        resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
        layoutControlItem4.Location = new System.Drawing.Point(553, 72);
        layoutControlItem4.Name = "layoutControlItem4";
        layoutControlItem4.Size = new System.Drawing.Size(1, 123);
        layoutControlItem4.TextSize = new System.Drawing.Size(50, 20);
        // 
        // layoutControlItem3
        // 
        resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
        layoutControlItem3.Location = new System.Drawing.Point(553, 72);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Size = new System.Drawing.Size(1, 123);
        layoutControlItem3.TextSize = new System.Drawing.Size(50, 20);
        // 
        // GBTagebuchübersicht
        // 
        Controls.Add(layoutControl1);
        Name = "GBTagebuchübersicht";
        resources.ApplyResources(this, "$this");
        ((ISupportInitialize)radioFehlende.Properties).EndInit();
        ((ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((ISupportInitialize)checkEditMitarbeiterEinzeln.Properties).EndInit();
        ((ISupportInitialize)gbCheckBoxTagebuchpflicht.Properties).EndInit();
        ((ISupportInitialize)radioFehlendeStunden.Properties).EndInit();
        ((ISupportInitialize)radioAlle.Properties).EndInit();
        ((ISupportInitialize)radioVorhandene.Properties).EndInit();
        ((ISupportInitialize)chkFreie.Properties).EndInit();
        ((ISupportInitialize)layoutControlGroup1).EndInit();
        ((ISupportInitialize)layoutControlItemMitarbeiter).EndInit();
        ((ISupportInitialize)layoutControlItemDatumVon).EndInit();
        ((ISupportInitialize)emptySpaceItem1).EndInit();
        ((ISupportInitialize)layoutControlItemDatumBis).EndInit();
        ((ISupportInitialize)layoutControlItem1).EndInit();
        ((ISupportInitialize)layoutControlItem5).EndInit();
        ((ISupportInitialize)layoutControlItem6).EndInit();
        ((ISupportInitialize)layoutControlGroup2).EndInit();
        ((ISupportInitialize)layoutControlItem2).EndInit();
        ((ISupportInitialize)layoutControlItem7).EndInit();
        ((ISupportInitialize)layoutControlItem8).EndInit();
        ((ISupportInitialize)layoutControlItem9).EndInit();
        ((ISupportInitialize)layoutControlItem4).EndInit();
        ((ISupportInitialize)layoutControlItem3).EndInit();
        ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Does nothing, so the Requery call in InitializeForFirstUsage has no effect; data is fetched
    /// only when WriteReport runs.
    /// </summary>
    protected override void Requery()
    {
    }

    public override void InitializeForFirstUsage()
    {
        base.InitializeForFirstUsage();

        // Preselects the logged-in employee when one is known; IDs of 0 or below leave the combo
        // unchanged.
        if (GEObüroMain.MitarbeiterID > 0)
        {
            comboMitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
        }

        // With only the right to one's own Tagebücher, the preselected employee cannot be changed.
        if (GEObüroMain.meineRechte.Eigene_Tagebücher == true)
        {
            comboMitarbeiter.ReadOnly = true;
        }

        Requery();
    }

    /// <summary>
    /// Selections passed in from other controls are ignored.
    /// </summary>
    public override void SetSelect(SelectEventArgs e)
    {
    }

    /// <summary>
    /// Guards OnReadyForLoadingChanged so that the preselection and the date defaults run only on
    /// the first notification.
    /// </summary>
    private bool isCreateControl = false;

    protected override void OnReadyForLoadingChanged()
    {
        base.OnReadyForLoadingChanged();

        if (DesignMode == true)
            return;

        if (isCreateControl == true)
        {
            return;
        }
        // Set before the work below, so a later notification returns at once even if the database
        // query throws.
        isCreateControl = true;

        if (GEObüroMain.MitarbeiterID > 0)
        {
            comboMitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
        }

        if (GEObüroMain.meineRechte.Eigene_Tagebücher == true)
        {
            comboMitarbeiter.ReadOnly = true;
        }

        // Fills both date pickers from the database; if the query yields no date, they keep their
        // previous values.
        setStartDatum();

    }

    private void setStartDatum()
    {
        // For each employee without Firmenaustritt and not gesperrt, the candidate is
        // ausgewertetBis, or the day before Firmeneintritt when ausgewertetBis is earlier or NULL
        // (the comparison then fails); MIN picks the earliest candidate.
        string selectstring1 = @"select min (case when ausgewertetBis >= Firmeneintritt then ausgewertetBis else dateadd(d,-1,Firmeneintritt) end) from GBMitarbeiter where Firmenaustritt is null and gesperrt is null";
        object? firmaID = null;
        if (GEObüroMain.gbform.FirmaFilterCombobox != null)
        {
            // A value of -1 in the company filter combo means no restriction; otherwise the
            // condition and a parameter are appended, with a null selection sent as DBNull.
            if (!(-1).Equals(GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue))
            {
                selectstring1 += " and #Firma=?";
                firmaID = GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue ?? DBNull.Value;
            }
        }

        OleDbCommand selcmd = GBDB.Instance.CreateCommand(selectstring1);
        if (firmaID != null)
        {
            // OleDb binds ? placeholders by position, so the name given here does not matter.
            selcmd.Parameters.AddWithValue("@Firma", firmaID);
        }
        object datum = selcmd.ExecuteScalar();

        // MIN over no rows returns NULL, which arrives as DBNull and leaves both pickers
        // untouched.
        if (datum is DateTime)
        {
            DatumVon.Value = ((DateTime)datum).AddDays(1);
            // Example: an earliest date of 28.02 gives Von 01.03, and Bis 01.04 minus one day,
            // 31.03.
            DatumBis.Value = ((DateTime)DatumVon.Value).AddMonths(1).AddDays(-1);
        }
    }

    private void comboMitarbeiter_DoubleClick(object sender, EventArgs e)
    {
        // -1 stands for no selection, the same value ShallPrintAlleMitarbeiter tests for.
        string wert = "-1";
        if (comboMitarbeiter.SelectedValue != null)
        {
            wert = comboMitarbeiter.SelectedValue.ToString();
        }
        OnSelected(new SelectEventArgs(comboMitarbeiter.Typ, wert));
    }

    /// <summary>
    /// Reads the IDs of employees flagged Tagebuchpflicht=1; WriteReport calls this only in
    /// fehlende mode with no single-employee filter.
    /// </summary>
    private List<int> GetMitarbeiterMitTagebuchpflichtList()
    {
        string sqlStatement = @"
SELECT ID
FROM GBMitarbeiter
WHERE Tagebuchpflicht=1;
";
        List<int> res = [];

        using OleDbCommand selcmd = GBDB.Instance.CreateCommand(sqlStatement);
        using OleDbDataReader reader = selcmd.ExecuteReader();
        while (reader.Read())
        {
            res.Add(reader.GetInt32(0));
        }
        return res;

    }

    protected override void DoPrint(bool voransicht)
    {
        // Per-employee printing applies only while the checkbox is set and no single employee is
        // selected; otherwise one normal print runs.
        if (ShallPrintAlleMitarbeiter())
        {
            PrintAlleMitarbeiter(voransicht);
        }
        else
        {
            base.DoPrint(voransicht);
        }
    }

    private void PrintAlleMitarbeiter(bool voransicht)
    {
        // Each pass changes SelectedIndex, which GetVoransichtFileNameForMitarbeiter reads during
        // base.DoPrint, so every employee gets its own preview file.
        ExecuteForAllMitarbeiter(i =>
        {
            ChooseMitarbeiter(i);
            base.DoPrint(voransicht);
        });
        // Returns the combo to the 'all' item at index 0 after the last employee.
        ChooseAlleMitarbeiter();
    }

    private void ExecuteForAllMitarbeiter(Action<int> action)
    {
        // Starts at 1 to skip the 'all' item at index 0; a combo with one item or none runs the
        // action zero times.
        for (int i = 1; i < comboMitarbeiter.Items.Count; i++)
        {
            action(i);
        }
    }

    private void ChooseAlleMitarbeiter()
    {
        ChooseMitarbeiter(0);
    }

    private void ChooseMitarbeiter(int index)
    {
        comboMitarbeiter.SelectedIndex = index;
    }

    private string? GetVoransichtFileNameForMitarbeiter()
    {
        // Example: index 3 gives voransicht_3.htm, index 0 (the 'all' item) gives voransicht.htm,
        // and no selection (-1) gives voransicht_-1.htm.
        return comboMitarbeiter.SelectedIndex != 0 ? string.Format("voransicht_{0}.htm", comboMitarbeiter.SelectedIndex) : "voransicht.htm";
    }

    private bool ShallPrintAlleMitarbeiter()
    {
        // Checked is cast to bool; SelectedValue null or the int -1 counts as no single employee.
        return (bool)checkEditMitarbeiterEinzeln.Checked
            && (comboMitarbeiter.SelectedValue == null || (comboMitarbeiter.SelectedValue is int && (int)comboMitarbeiter.SelectedValue == -1));
    }

    public override bool WriteReport(ReportWriter rp)
    {
        // Order matters: the pickers must hold dates before DateTime is read, and the range check
        // needs the exclusive end computed first.
        ValidateExistDate();

        startDatum = DatumVon.DateTime.Date;
        // Example: Bis 31.03 makes endeDatum 01.04 00:00, so every date < endeDatum loop includes
        // 31.03.
        endeDatum = DatumBis.DateTime.Date.AddDays(1);

        // A one-day range, Von equal to Bis, passes because the end was already moved forward by a
        // day.
        ValidateIdStartIsBeforeEnde();

        bool datenAusgebenGesamt = false;
        PersonalKalkulator pka = new PersonalKalkulator();

        // A real employee ID narrows the statement to that ID; -1 or a non-int value leaves it
        // open to all employees the statement selects.
        string selectstring = ((comboMitarbeiter.SelectedValue is int) && ((int)comboMitarbeiter.SelectedValue != -1)) ? ("and ID=" + comboMitarbeiter.SelectedValue?.ToString()) : string.Empty;
        string sqlStatement = pka.GetMitarbeiterSqlStatement(selectstring, startDatum, endeDatum);

        GBBasisListe stundenListe = new GBBasisListe
        {
            ReadOnly = true
        };
        // The GBBasisListe only runs the statement here; its first table becomes the per-employee
        // sums table.
        stundenListe.SetSelect(new SelectEventArgs(sqlStatement));

        DataTable tabelleStdSum = stundenListe.DataSet!.Tables[0];
        pka.CalcZuschussStunden(tabelleStdSum, startDatum, endeDatum, auchAusgewertete: true);

        DataSet dsMitarbeiterTagesstunden = new();
        DataSet dsTagestamm = new();
        // Receives the two new data sets; the code below reads Tagezeile rows from the first and
        // Tagestamm rows from the second.
        pka.FillMitarbeiterAuswertung(tabelleStdSum, startDatum, endeDatum, auchAusgewertete: true, dsMitarbeiterTagesstunden, dsTagestamm, null);

        // Throws when the sums table is empty, before anything has been written.
        ValidateMitarbeiterInAngegebenenZeitraum(tabelleStdSum);

        // These keys are required: reportFür1Mit finds the sums row with Rows.Find(ID), and
        // neueTagestammZeile looks up Tagestamm by (#Mitarbeiter, Datum). Rows.Find throws on a
        // table without a primary key.
        tabelleStdSum.PrimaryKey = new DataColumn[] { tabelleStdSum.Columns["ID"] };
        dsTagestamm.Tables![0]!.PrimaryKey = new DataColumn[] { dsTagestamm.Tables[0].Columns["#Mitarbeiter"], dsTagestamm.Tables[0].Columns["Datum"] };

        bool datumFreilassen = chkFreie.CheckState == CheckState.Checked;
        bool alleDaten = radioAlle.Checked;
        bool fehlendeDaten = radioFehlende.Checked;
        bool fehlendeStunden = radioFehlendeStunden.Checked;

        bool mitarbeiterEinzeln = (bool)checkEditMitarbeiterEinzeln.Checked;
        // Forced off when a single employee is selected, because selectstring is then non-empty.
        bool nurMitTagebuchpflicht = string.IsNullOrEmpty(selectstring) && gbCheckBoxTagebuchpflicht.CheckState == CheckState.Checked;


        listeÜbersicht = new GBTagebuchübersichtListe(
            datumFreilassen,
            alleDaten,
            fehlendeDaten,
            fehlendeStunden
        );

        listeStdSum1Mit = new Monatssummen(
            tabelleStdSum,
            startDatum,
            endeDatum
        );


        // The last Tagezeile row added to the list. It stays null until the first row, and its
        // employee and date decide when a day or an employee block is closed.
        DataRow? zuletztAusgegebeneZeile = null;
        // Holds row["ID"] of the last handled Tagezeile row, so that consecutive rows repeating
        // the same ID are handled only once.
        object? aktMitarbeiterID = null;
        // Employees that got a block from the Tagezeile loop, so the second pass does not write
        // them again.
        ArrayList ausgebMitarbeiterIDs = new ArrayList();

        // Days and employees are closed only when the value differs from the previous row, so the
        // rows must arrive grouped by employee and date.
        DataRow[] rows = dsMitarbeiterTagesstunden.Tables[0].Select();

        List<int>? mitarbeiterMitTagebuchpflicht;
        // null means no filter: the ?? true checks below then let every employee through.
        if (fehlendeDaten && nurMitTagebuchpflicht)
            mitarbeiterMitTagebuchpflicht = GetMitarbeiterMitTagebuchpflichtList();
        else mitarbeiterMitTagebuchpflicht = null;

        foreach (DataRow row in rows)
        {
            if (!row["ID"].Equals(aktMitarbeiterID))
            {
                aktMitarbeiterID = row["ID"];

                int mitarbeiterID = GetMitarbeiterIDFromDataRow(row);
                // aktMitarbeiterID is already updated, so the skipped row's repeats are skipped as
                // well.
                if ((mitarbeiterMitTagebuchpflicht?.Contains(mitarbeiterID) ?? true) == false) continue;

                // Same employee as the last row: close the previous day with a Tagestamm row if
                // the date changed. A different employee: first close and write the previous
                // employee's block.
                if (zuletztAusgegebeneZeile is null || mitarbeiterID == (int)zuletztAusgegebeneZeile["#Mitarbeiter"])
                {
                    if (zuletztAusgegebeneZeile != null && ((DateTime)row["Datum"]) != ((DateTime)zuletztAusgegebeneZeile["Datum"]))
                    {
                        listeÜbersicht.neueTagestammZeile(zuletztAusgegebeneZeile, dsTagestamm);
                    }
                }
                else
                {
                    // Irgendwas für Mitarbeiter mit Tagezeilen wurde im Tageszettel gefunden => Mitarbeiter ausgeben
                    datenAusgebenGesamt |= WriteMitarbeiterReport(rp, tabelleStdSum, dsTagestamm, zuletztAusgegebeneZeile);
                }

                // Selecting on every row keeps Current on this row's employee, which
                // neueTagezeileZeile reads for the Status column.
                listeÜbersicht.mitarbeiter.Select((int)mitarbeiterID);

                // Must follow the Select, because the heading is taken from Current and written at
                // the next page break.
                SetÜberschrift();
                listeÜbersicht.neueTagezeileZeile(row);

                zuletztAusgegebeneZeile = row;
                ausgebMitarbeiterIDs.Add(mitarbeiterID);
            }
        }

        // Writes the last employee's block; this gives false, with no output, when no row was
        // handled.
        datenAusgebenGesamt |= WriteMitarbeiterReport(rp, tabelleStdSum, dsTagestamm, zuletztAusgegebeneZeile);

        // In vorhandene mode, employees without Tagezeile rows are left out completely.
        if (alleDaten || fehlendeDaten || fehlendeStunden)
        {
            /*
             * Falls es sich um 'alle' Tagesdaten oder 'fehlende ' mit Stundenvorgaben handelt, werden die Mitarbeiter nach
             * vorhandenen Tageszettel-Daten durchsucht => falls fehlen, eigene zus. Übersicht wird an der Mitarbeiterliste angefügt
             */
            foreach (DataRow row in tabelleStdSum.Rows)
            {
                int mitarbeiterID = GetMitarbeiterIDFromDataRow(row);

                if ((mitarbeiterMitTagebuchpflicht?.Contains(mitarbeiterID) ?? true) == false) continue;

                if (ausgebMitarbeiterIDs.Contains(mitarbeiterID) == false)
                {
                    listeÜbersicht.mitarbeiter.Select(mitarbeiterID);

                    SetÜberschrift();
                    // With an empty list, reportFür1Mit writes only missing-day lines or sums for
                    // this employee, depending on the mode.
                    bool datenAusgegeben = reportFür1Mit(rp, tabelleStdSum, (int)mitarbeiterID, dsTagestamm);
                    datenAusgebenGesamt |= datenAusgegeben;
                }
            }
        }

        // Closes the report output once, after all employee blocks.
        rp.CloseTag();

        // && short-circuits, so the mode checks run only when something was written; they use the
        // employee left in Current.
        return datenAusgebenGesamt && ShouldFileErhaltenBleiben(mitarbeiterEinzeln, zuletztAusgegebeneZeile, rows, dsTagestamm);
    }

    private void ValidateMitarbeiterInAngegebenenZeitraum(DataTable alleMitarbeiter)
    {
        // Also reached when the ID filter leaves no employee in the range.
        if (alleMitarbeiter.Rows.Count == 0)
            throw new FailedException(ml.ml_string(2542, "Mitarbeiter im angegebenen Zeitraum nicht gefunden !"));
    }

    private void ValidateIdStartIsBeforeEnde()
    {
        // Compares against the exclusive end, so Von equal to Bis is accepted.
        if (startDatum >= endeDatum)
            throw new FailedException(ml.ml_string(2541, "Von-Datum muss kleiner als Bis-Datum sein !"));
    }

    private void ValidateExistDate()
    {
        // Either picker without a DateTime value stops the report before any date is read.
        if (DatumVon.Value is not DateTime || DatumBis.Value is not DateTime)
            throw new FailedException(ml.ml_string(2540, "Geben sie einen Datumsbereich an!"));
    }

    private bool ShouldFileErhaltenBleiben(bool mitarbeiterEinzelnChecked, DataRow? zuletztAusgegebeneZeile, DataRow[] rows, DataSet dsTagestamm)
    {
        // Without the per-employee option, every non-empty result is kept.
        return mitarbeiterEinzelnChecked is false || ShouldPrintReportsForEinzelnMitarbeiter(zuletztAusgegebeneZeile, rows, dsTagestamm);
    }

    private bool ShouldPrintReportsForEinzelnMitarbeiter(DataRow? zuletztAusgegebeneZeile, DataRow[] rows, DataSet dsTagestamm)
    {
        bool vorhandeneChecked = ShowOnlyVorhandeneTage();
        bool alleChecked = ShowAllDays();
        bool fehlendeChecked = ShowOnlyMissingDays();
        bool fehlendeStundenChecked = ShowOnlyDaysWithMissingWorktime();

        // vorhandene: kept when the last employee's rows were written. fehlende: kept when nothing
        // was written or a day with a target has no Tagezeile row. Otherwise kept in alle mode,
        // and in fehlende Stunden mode when nothing was written or
        // ExistMinSollstdForEveryTagezeile finds a short day.
        return vorhandeneChecked
            ? ExistReportAusgaben(zuletztAusgegebeneZeile) && IsReportsAvailableForSelectedMitarbeiter(zuletztAusgegebeneZeile!, rows)
            : fehlendeChecked
            ? ExistReportAusgaben(zuletztAusgegebeneZeile) is false || ExistTagezeilenForEveryWorkday(rows, dsTagestamm) is false
            : fehlendeStundenChecked is false || ExistReportAusgaben(zuletztAusgegebeneZeile) is false || ExistMinSollstdForEveryTagezeile(zuletztAusgegebeneZeile!, rows, dsTagestamm);
    }

    /// <summary>
    /// Scans each day from the start date up to, but not including, the exclusive end date. It stops at
    /// the first day where IsSollStundenErreicht reports a difference.
    /// </summary>
    private bool ExistMinSollstdForEveryTagezeile(DataRow zuletztAusgegebeneZeile, DataRow[] rows, DataSet dsTagestamm)
    {
        // Uses the employee in Current, not the employee of the row passed in.
        int mitarbeiterID = GetMitarbeiterID();

        bool result = false;
        for (DateTime date = startDatum; date < endeDatum && result is false; date = date.AddDays(1))
        {
            double sollstd = GetSollstd(date, dsTagestamm);
            // Example: a target of 8 with entries summing to 6.5 is not reached, so result becomes
            // true and the loop ends.
            result = IsSollStundenErreicht(sollstd, rows, mitarbeiterID, date) is false;
        }

        return result;
    }

    private bool IsSollStundenErreicht(double sollstd, DataRow[] rows, int mitarbeiterID, DateTime date)
    { 
        // A negative target counts as met, so such days never make the report worth keeping.
        if (sollstd < 0) return true;

        double istStd = GetIstStundenForDate(rows, mitarbeiterID, date);
        
        return ExistsFehlendeStunden(sollstd, istStd) is false;
    }

    private int GetMitarbeiterID()
    {
        // Current must be set; after Select with an unknown ID it is null and this access throws.
        return (int)listeÜbersicht.mitarbeiter.Current["ID"];
    }

    private bool ExistsFehlendeStunden(double sollstd, double istStd)
    {
        return istStd < sollstd;
    }

    private double GetSollstd(DayOfWeek dayOfWeek)
    {
        return listeÜbersicht.mitarbeiter.GetSollstunden(dayOfWeek);
    }

    /// <summary>
    /// A Tagestamm row for that day wins; otherwise days on or before ausgewertetBis count 0, and
    /// later days use the weekday target.
    /// </summary>
    private double GetSollstd(DateTime date, DataSet dsTagestamm)
    {
        DataRow? rowFromDsTagestamm = FindTageStammRow(dsTagestamm, date);
        if (rowFromDsTagestamm is not null)
            return GetSollstundenFromTagestammRow(rowFromDsTagestamm);

        bool isDateAusgewertet = IsDateAusgewertet(date);
        return isDateAusgewertet is false ? GetSollstd(date.DayOfWeek) : 0;
    }

    private double GetSollstundenFromTagestammRow(DataRow tageStammRow)
    {
        // The cast needs the column to hold a non-null double.
        return (double)tageStammRow["Sollstunden"];
    }

    private DataRow? FindTageStammRow(DataSet dsTagestamm, DateTime date)
    {
        int mitarbeiterID = GetMitarbeiterID();

        if (dsTagestamm is null) return null;
        // Dates are compared without their time parts, and the first match is taken.
        return dsTagestamm.Tables[0].AsEnumerable().FirstOrDefault(row => (int)row["#Mitarbeiter"] == mitarbeiterID
            && row["Datum"] is DateTime dateTime && dateTime.Date == date.Date
        );
    }

    private bool IsDateAusgewertet(DateTime date)
    {
        // False when ausgewertetBis is NULL, so such employees never get the 0 target from this
        // rule.
        return listeÜbersicht.mitarbeiter.Current["ausgewertetBis"] is DateTime dateTimeCurrentRow && date <= dateTimeCurrentRow;
    }

    /// <summary>
    /// Returns the summed duration of all matching rows of that day, each diary row counted once
    /// although the joins can repeat it, or 0 when there is none.
    /// </summary>
    private double GetIstStundenForDate(DataRow[] rows, int mitarbeiterID, DateTime date)
    {
        // Example: entry 7 appears twice with 2.5 and entry 8 once with 3.0, giving 2.5 + 3.0 =
        // 5.5.
        return rows.Where(r => (int)r["#Mitarbeiter"] == mitarbeiterID && r["Datum"] is DateTime dateTimeRow
            && dateTimeRow.Date == date.Date
            && r["_Ist#Dauer"] is not DBNull
        ).GroupBy(r => r["ID"]).Select(g => Convert.ToDouble(g.First()["_Ist#Dauer"])).Sum();
    }

    private bool ExistReportAusgaben(DataRow? zuletztAusgegebeneZeile)
    {
        return zuletztAusgegebeneZeile is not null;
    }

    private bool ShowOnlyVorhandeneTage()
    {
        return radioVorhandene.Checked;
    }

    private bool ShowAllDays()
    {
        return radioAlle.Checked;
    }

    private bool ShowOnlyDaysWithMissingWorktime()
    {
        return radioFehlendeStunden.Checked;
    }

    private bool ShowOnlyMissingDays()
    {
        return radioFehlende.Checked;
    }

    private bool HasMitarbeiterSollstundenAt(DateTime date, DataSet dsTagestamm)
    {
        // A zero or negative target does not make the day a workday here.
        return GetSollstd(date, dsTagestamm) > 0;
    }

    private bool ExistTagezeilenRowOfDatum(DataRow[] tagezeilenRows, DateTime date)
    {
        int mitarbeiterID = (int)listeÜbersicht.mitarbeiter.Current["ID"];

        // Any row of the current employee on that date counts, whatever its hours.
        return tagezeilenRows.Any(r => (int)r["#Mitarbeiter"] == mitarbeiterID && r["Datum"] is DateTime dateFromRow && date.Date == dateFromRow.Date);
    }

    private bool ExistTagezeilenForEveryWorkday(DataRow[] tagezeilenRows, DataSet dsTagestamm)
    {
        bool result = true;
        // Stops at the first workday without a row and returns false; otherwise true, also for an
        // empty range.
        for (DateTime date = startDatum; date < endeDatum && result is not false; date = date.AddDays(1))
        {
            result = IsMissingTagezeilenForWorkday(tagezeilenRows, date, dsTagestamm) is false;
        }
        return result;
    }

    private bool IsMissingTagezeilenForWorkday(DataRow[] tagezeilenRows, DateTime date, DataSet dsTagestamm)
    {
        return HasMitarbeiterSollstundenAt(date, dsTagestamm) && ExistTagezeilenRowOfDatum(tagezeilenRows, date) is false;
    }

    private bool IsReportsAvailableForSelectedMitarbeiter(DataRow row, DataRow[] rows)
    {
        int mitarbeiterID = GetMitarbeiterIDFromDataRow(row);
        // Counts the employee's rows among all Tagezeile rows; the row passed in comes from those
        // rows, so a non-null row yields at least one.
        return CountMitarbeiterRowsByMitarbeiterID(mitarbeiterID, rows) > 0;
    }

    private int CountMitarbeiterRowsByMitarbeiterID(int mitarbeiterID, DataRow[] rows)
    {
        return rows.Count(r => (int)r["#Mitarbeiter"] == mitarbeiterID);
    }

    private int GetMitarbeiterIDFromDataRow(DataRow row)
    {
        return (int)row["#Mitarbeiter"];
    }

    private bool WriteMitarbeiterReport(ReportWriter rp, DataTable tabelleStdSum, DataSet dsTagestamm, DataRow? zuletztAusgegebeneZeile)
    {
        // No Tagezeile row handled yet means there is no day to close and no block to write.
        if (zuletztAusgegebeneZeile is null) return false;

        // Closes the last open day before the block is written.
        listeÜbersicht.neueTagestammZeile(zuletztAusgegebeneZeile, dsTagestamm);
        int mitID = (int)zuletztAusgegebeneZeile["#Mitarbeiter"];
        return reportFür1Mit(rp, tabelleStdSum, mitID, dsTagestamm);
    }

    private string aktMitarbName = "";

    private void SetÜberschrift()
    {
        // Example: Name1 A and Personalnr 12 give 'A (Pers.-Nr. 12)', which WriteOnPageBreak puts
        // into the subtitle.
        aktMitarbName = string.Format(
            "{0} (Pers.-Nr. {1})",
            listeÜbersicht.mitarbeiter.Current["Name1"],
            listeÜbersicht.mitarbeiter.Current["Personalnr"]
        );
    }

    private bool reportFür1Mit(ReportWriter rp, DataTable tStdSum, int mitID, DataSet tageStamm)
    {
        // Employees missing from the sums table get no output, but the list is still checked and
        // reset below.
        DataRow? drStdSum = tStdSum.Rows.Find(mitID);

        if (drStdSum is not null)
        {
            // Flushing first makes BaseStream.Position the real end of what was written, so the
            // block can be cut off again.
            rp.Writer!.Flush();
            long streamPosition = rp.Writer!.BaseStream.Position;
            // Saved together with the position, so a discarded block also undoes the page-break
            // state.
            bool oldFirstBreak = rp.IsFirstBreak;

            // Writes the block heading through WriteOnPageBreak before any rows.
            WriteOnPageBreak(rp, false);

            // Serves as the exclusive end for missing-day lines here instead of endeDatum; the
            // cast throws if the value is NULL.
            DateTime ausgewertetBis = (DateTime)drStdSum["_AusgewertetBis"];

            // Must run before listeÜbersicht.WriteReport, because it replaces the list's table
            // with the filtered or extended one.
            bool fehlendeEinträge = listeÜbersicht.evFehlendeEinträge(startDatum, ausgewertetBis, tageStamm);

            listeÜbersicht.WriteReport(rp);

            // Sums are written outside the two missing modes only.
            if (radioFehlende.Checked == false && radioFehlendeStunden.Checked == false)
            {
                rp.Write("\n");
                listeStdSum1Mit.neueStdZeile(drStdSum);
                listeStdSum1Mit.WriteReport(rp);
            }
            else if (fehlendeEinträge == false)
            {
                // In a missing mode, a block without findings is removed by cutting the stream
                // back to the saved position.
                rp.Writer.Flush();
                rp.Writer.BaseStream.Seek(streamPosition, SeekOrigin.Begin);
                rp.Writer.BaseStream.SetLength(streamPosition);
                rp.IsFirstBreak = oldFirstBreak;
            }
        }

        // Checked before Reset clears both tables. In the missing modes the list then holds only
        // the found lines, so a removed block also reports false.
        bool reportInhaltGefunden = ExistDatenInGBControl(listeÜbersicht) || ExistDatenInGBControl(listeStdSum1Mit);

        listeÜbersicht.Reset();
        listeStdSum1Mit.Reset();

        return reportInhaltGefunden;
    }

    private bool ExistDatenInGBControl(GBBasisListe control)
    {
        // Reads the row count of the table bound to the control's DataGrid by setDataSource.
        return ((DataTable)((DataGrid)control.DataGrid).DataSource).Rows.Count > 0;
    }

    protected override void WriteOnPageBreak(ReportWriter rp, bool breakonFirstPage)
    {
        base.WriteOnPageBreak(rp, breakonFirstPage);

        var title = ml.ml_string(2545, "Mitarbeiter: ") + aktMitarbName;
        // Example: endeDatum 01.04 shows as 31.03, the date the user entered as Bis.
        title += ml.ml_string(4835, " vom ") + startDatum.ToShortDateString() + ml.ml_string(4836, " bis zum ") + endeDatum.AddDays(-1).ToShortDateString();
        rp.WriteSubTitel(title);
    }

    /// <summary>
    /// Builds the day-by-day table for one employee at a time: one row per Tagezeile entry, one
    /// closing row per day, then optional missing-day or missing-hours lines. Reset empties it
    /// between employees.
    /// </summary>
    private class GBTagebuchübersichtListe : GBBasisListe
    {
        /// <summary>
        /// Loaded once per list; the outer control selects the employee before adding rows.
        /// </summary>
        public GBTagebuchübersicht.Mitarbeiter mitarbeiter = new GBTagebuchübersicht.Mitarbeiter();

        private DataTable tabelleÜbersicht = new DataTable();

        /// <summary>
        /// All columns are strings except Datum; CreateColumnStyle changes the type of several of
        /// them for display.
        /// </summary>
        private string[] colNamen = { "Tag", "Datum", "Status", "Auftrag", "Gemarkung", "MG", "Tätigkeit", "Von", "Bis", "Std", "Sum", "Bemerkung", "KMP", "KMF", "TGsteuerfrei", "TGsteuerpflichtig", "Zul1", "Zul2", "Zul3", "Ausl" };
        /// <summary>
        /// Columns summed into the total row, which only alle and vorhandene modes get.
        /// </summary>
        private string[] sumcolNamen = { "Sum", "KMP", "KMF", "TGsteuerfrei", "TGsteuerpflichtig", "Zul1", "Zul2", "Zul3", "Ausl" };
        /// <summary>
        /// Running hours total of the open day; neueTagestammZeile moves it into the closing row
        /// and sets it back to 0.
        /// </summary>
        private double tagessummeStd = 0.0;
        /// <summary>
        /// True for the first entry of a day, so only that row shows Tag and Datum.
        /// </summary>
        private bool datumAusgeben = true;

        private bool bemerkungenDrucken;
        private bool auchFehlende;
        private bool nurFehlende;
        private bool nurFehlendeStunden;

        public GBTagebuchübersichtListe(bool bemDruck, bool auchFehl, bool nurFehl, bool nurFehlStunden)
        {
            // Header overrides keyed by upper-case column names; TAG and STATUS get blank headers.
            MappingHeaderTextHash.Add("TAG", "  ");
            MappingHeaderTextHash.Add("STATUS", " ");
            MappingHeaderTextHash.Add("KMP", "km(p)");
            MappingHeaderTextHash.Add("KMF", "km(f)");
            MappingHeaderTextHash.Add("TGSTEUERFREI", ml.ml_string(1688, "TG frei"));
            MappingHeaderTextHash.Add("TGSTEUERPFLICHTIG", ml.ml_string(1689, "TG stpf"));
            MappingHeaderTextHash.Add("STD", ml.ml_string(1899, "Std."));
            MappingHeaderTextHash.Add("SUM", ml.ml_string(1900, "Sum."));
            MappingHeaderTextHash.Add("BEMERKUNG", ml.ml_string(1901, "Bem."));

            GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBTätigkeitsart");

            foreach (string str in colNamen)
            {
                tabelleÜbersicht.Columns.Add(str);
            }

            // Typed DateTime so that the date comparisons in evFehlendeEinträge and
            // AddFehlStundenEinträge work on Datum.
            tabelleÜbersicht.Columns["Datum"]!.DataType = typeof(DateTime);

            this.bemerkungenDrucken = bemDruck;
            this.auchFehlende = auchFehl;
            this.nurFehlende = nurFehl;
            this.nurFehlendeStunden = nurFehlStunden;

            // Binds the table to the grid; ExistDatenInGBControl later reads it back from there.
            setDataSource(tabelleÜbersicht);
        }

        public override void Reset()
        {
            // Clears rows only; tagessummeStd and datumAusgeben keep their values.
            tabelleÜbersicht.Rows.Clear();
        }

        public void neueTagezeileZeile(DataRow dr)
        {
            DataRow newRow = tabelleÜbersicht.NewRow();

            DateTime dat = (DateTime)dr["Datum"];
            if (datumAusgeben == true)
            {
                // Takes the first two characters of the long date text, whose first part depends
                // on the current culture.
                newRow["Tag"] = (dat.ToString("D")).Substring(0, 2);
                newRow["Datum"] = dat;
                datumAusgeben = false;
            }

            // Bis is read only when Von is set, and both must convert to DateTime.
            if (!(dr["Von"] is DBNull))
            {
                DateTime datV = Convert.ToDateTime(dr["Von"]);
                DateTime datE = Convert.ToDateTime(dr["Bis"]);

                // Pads with zeros by hand: 7:05 becomes 07:05.
                string Von = (datV.Hour < 10 ? "0" : "") + datV.Hour.ToString() + ":" + (datV.Minute < 10 ? "0" : "") + datV.Minute.ToString();
                string Bis = (datE.Hour < 10 ? "0" : "") + datE.Hour.ToString() + ":" + (datE.Minute < 10 ? "0" : "") + datE.Minute.ToString();

                newRow["Von"] = Von;
                newRow["Bis"] = Bis;
            }

            double std = 0.0;
            if (!(dr["_Ist#Dauer"] is DBNull))
            {
                std = Convert.ToDouble(dr["_Ist#Dauer"]);
                newRow["Std"] = std;
            }

            newRow["Bemerkung"] = dr["Bemerkung"];
            newRow["Sum"] = DBNull.Value;
            // True when the day is on or before the employee's ausgewertetBis, false when that
            // value is NULL.
            newRow["Status"] = (mitarbeiter.Current["ausgewertetBis"] is DateTime) ? (dat <= (DateTime)mitarbeiter.Current["ausgewertetBis"]) : false;
            newRow["Auftrag"] = dr["Auftrag"];
            // In IngModus the column shows Lage, which matches the Ort header set in
            // CreateColumnStyle.
            newRow["Gemarkung"] = GEObüroMain.GBEinstellungen.IngModus ? dr["Lage"] : dr["Gemarkung"];
            newRow["MG"] = dr["MG"];
            newRow["Tätigkeit"] = dr["tName"];

            // Hours count toward the day total only when #Tätigkeitsart is not the int 5 and the
            // info column holds the bool false; a DBNull info value is not counted.
            if (!5.Equals(dr["#Tätigkeitsart"]))
            {
                if (false.Equals(dr[Data.Queries.GBTagezeile.InfoColumn]))
                {
                    tagessummeStd += std;
                }
            }

            if (!dr.IsNull("_km"))
            {
                int km = (int)dr["_km"];
                // Only a true privat value goes to KMP; false or NULL goes to KMF.
                if (true.Equals(dr["privat"]))
                {
                    newRow["KMP"] = km;
                }
                else
                {
                    newRow["KMF"] = km;
                }
            }

            tabelleÜbersicht.Rows.Add(newRow);
        }

        public void neueTagestammZeile(DataRow dr, DataSet dsTagestamm)
        {
            DataRow newRow = tabelleÜbersicht.NewRow();

            // The day total moves into this row and starts again from 0 for the next day.
            newRow["Sum"] = tagessummeStd;
            tagessummeStd = 0.0;
            datumAusgeben = true;

            // Looks up by the (#Mitarbeiter, Datum) primary key that WriteReport sets.
            DataRow? filteredRow = dsTagestamm.Tables[0].Rows.Find(
                new object[]
                {
                    dr["#Mitarbeiter"],
                    dr["Datum"]
                }
            );
            if (filteredRow != null)
            {
                // Both times are required; the text goes into the Auftrag column, for example
                // 07:30 - 16:15 Uhr.
                if (!(filteredRow["Abfahrt"] is DBNull) && !(filteredRow["Rückkehr"] is DBNull))
                {
                    DateTime datA = Convert.ToDateTime(filteredRow["Abfahrt"]);
                    DateTime datR = Convert.ToDateTime(filteredRow["Rückkehr"]);

                    string Abfahrt = (datA.Hour < 10 ? "0" : "") + datA.Hour.ToString() + ":" + (datA.Minute < 10 ? "0" : "") + datA.Minute.ToString();
                    string Rückkehr = (datR.Hour < 10 ? "0" : "") + datR.Hour.ToString() + ":" + (datR.Minute < 10 ? "0" : "") + datR.Minute.ToString() + " Uhr";

                    newRow["Auftrag"] = Abfahrt + " - " + Rückkehr;
                }

                newRow["TGsteuerfrei"] = filteredRow["TGsteuerfrei"];
                newRow["TGsteuerpflichtig"] = filteredRow["TGsteuerpflichtig"];
                newRow["Zul1"] = filteredRow["Zulage1"];
                newRow["Zul2"] = filteredRow["Zulage2"];
                newRow["Zul3"] = filteredRow["Zulage3"];
                newRow["Ausl"] = filteredRow["Auslagen"];
            }

            tabelleÜbersicht.Rows.Add(newRow);
        }

        /// <summary>
        /// Rebuilds the table for the chosen mode and returns whether anything missing was found;
        /// the end is exclusive. vorhandene mode returns false and leaves the table untouched.
        /// </summary>
        public bool evFehlendeEinträge(DateTime startDatum, DateTime endeDatum, DataSet tageStamm)
        {
            if (!auchFehlende && !nurFehlende && !nurFehlendeStunden)
            {
                return false;
            }

            // datum is the next day not yet covered; each gap from it to a dated row becomes
            // missing-day lines.
            bool fehlendeEinträge = false;
            DateTime datum = startDatum;
            // Two empty copies with the same columns: one for the day and missing-day view, one
            // for the hours shortfall view.
            DataTable neueTabelleÜbersicht = tabelleÜbersicht.Clone();
            DataTable neueTabelleÜbersichtNurStdZeilen = tabelleÜbersicht.Clone();
            foreach (DataRow row in tabelleÜbersicht.Rows)
            {
                // Only the first row of a day carries Datum, so each day moves the cursor once.
                if (row["Datum"] is DateTime)
                {
                    // No missing lines are produced before Firmeneintritt; the cast needs a
                    // non-null value.
                    if (datum < (DateTime)mitarbeiter.Current["Firmeneintritt"])
                    {
                        datum = (DateTime)mitarbeiter.Current["Firmeneintritt"];
                    }

                    if (nurFehlendeStunden == false)
                    {
                        fehlendeEinträge |= addFehlendeEinträge(datum, (DateTime)row["Datum"], neueTabelleÜbersicht, tageStamm);
                    }

                    // Example: start 01.03, dated rows 03.03 and 04.03, end 06.03: lines for 01.03
                    // and 02.03 come before 03.03, none between, and 05.03 after the loop, each
                    // only if the day's target is non-zero.
                    datum = (DateTime)row["Datum"];
                    datum = datum.AddDays(1);
                }

                // datum has already moved past the current day, so datum minus one is that day,
                // also for later rows of the same day without Datum.
                if (nurFehlendeStunden == true && row["Std"] != DBNull.Value)
                {
                    AddFehlStundenEinträge(datum.AddDays(-1), row, neueTabelleÜbersichtNurStdZeilen);
                }

                // Only alle mode copies the original rows, so the missing lines fall between them
                // in date order.
                if (nurFehlende == false && nurFehlendeStunden == false)
                {
                    neueTabelleÜbersicht.Rows.Add(row.ItemArray);
                }
            }

            if (nurFehlendeStunden == true)
            {
                // Days that met or beat their target are dropped first, then the Std values of the
                // remaining lines are cleared, so only the dates remain.
                RemoveNegativeStdZeilen(neueTabelleÜbersichtNurStdZeilen);
                NullStdColumn(neueTabelleÜbersichtNurStdZeilen);

                // Here the result is whether any shortfall line is left; earlier flags are
                // overwritten.
                fehlendeEinträge = neueTabelleÜbersichtNurStdZeilen.Rows.Count > 0;
                setDataSource(tabelleÜbersicht = neueTabelleÜbersichtNurStdZeilen);
            }
            else
            {
                // Fills the last gap, from the last covered day up to the exclusive end.
                fehlendeEinträge |= addFehlendeEinträge(datum, endeDatum, neueTabelleÜbersicht, tageStamm);
                // The list and its grid now use the new table, and the next Reset clears that one.
                setDataSource(tabelleÜbersicht = neueTabelleÜbersicht);
            }
            return fehlendeEinträge;
        }

        private void NullStdColumn(DataTable neueTabelleÜbersicht)
        {
            foreach (object row in neueTabelleÜbersicht.Rows)
            {
                ((DataRow)row)["Std"] = DBNull.Value;
            }
        }

        private void RemoveNegativeStdZeilen(DataTable neueTabelleÜbersicht)
        {
            // Rounds to two decimals, so small remainders such as 0.004 count as met.
            neueTabelleÜbersicht.Select()
                .Where(o => o["Std"] is double && Math.Round(Convert.ToDecimal(o["Std"]), 2) <= 0)
                .ToList()
                .ForEach(o => neueTabelleÜbersicht.Rows.Remove(o));
        }

        private void AddFehlStundenEinträge(DateTime datum, DataRow dataRow, DataTable neueTabelleÜbersicht)
        {
            // Uses only the weekday target, not Tagestamm Sollstunden; a zero target skips the
            // day.
            double zuleistendeStdAnTag = mitarbeiter.GetSollstunden(datum.DayOfWeek);

            if (zuleistendeStdAnTag != 0)
            {
                // One line per date collects the shortfall: the first entry creates it and later
                // entries subtract from it.
                DataRow? rowWithNotNullStd = neueTabelleÜbersicht.Select().FirstOrDefault(o => o["Datum"] as DateTime? == datum);
                if (rowWithNotNullStd is null)
                {
                    DataRow row = neueTabelleÜbersicht.NewRow();
                    row["Tag"] = datum.ToString("ddd");
                    // The short date text is converted back to a DateTime by the typed Datum
                    // column.
                    row["Datum"] = datum.ToShortDateString();
                    // Example: a target of 8 with entries of 3 and 4 starts the line at 5 and ends
                    // it at 1, which survives RemoveNegativeStdZeilen.
                    row["Std"] = zuleistendeStdAnTag - Convert.ToDouble(dataRow["Std"]);
                    if (mitarbeiter.Current["ausgewertetBis"] is DateTime ausgewertetBis && datum <= ausgewertetBis)
                    {
                        row["Status"] = true;
                    }
                    row["Auftrag"] = "Fehlstunden";
                    neueTabelleÜbersicht.Rows.Add(row);
                }
                else if (rowWithNotNullStd["Std"] is double)
                {
                    rowWithNotNullStd["Std"] = Convert.ToDouble(rowWithNotNullStd["Std"]) - Convert.ToDouble(dataRow["Std"]);
                }
            }
        }

        private bool addFehlendeEinträge(DateTime datum, DateTime bis, DataTable neueTabelleÜbersicht, DataSet tageStamm)
        {
            bool fehlendeEinträge = false;

            // The end is exclusive; an empty or reversed range adds nothing and returns false.
            while (datum < bis)
            {
                DataRow? zeile = tageStamm.Tables[0].AsEnumerable()
                    .Where(row => (int)row["#Mitarbeiter"] == (int)mitarbeiter.Current["ID"]
                    && row["Datum"] is DateTime dateTimeRow && dateTimeRow.Date == datum.Date)
                    .FirstOrDefault();

                // A Tagestamm Sollstunden value for the day wins over the weekday target; any
                // non-zero target, even a negative one, yields a line.
                double zuleistendeStdAnTag = zeile is not null ? (double)zeile["Sollstunden"] : mitarbeiter.GetSollstunden(datum.DayOfWeek);

                if (zuleistendeStdAnTag != 0)
                {
                    DataRow row = neueTabelleÜbersicht.NewRow();
                    row["Tag"] = datum.ToString("ddd");
                    row["Datum"] = datum.ToShortDateString();
                    if (mitarbeiter.Current["ausgewertetBis"] is DateTime ausgewertetBis && datum <= ausgewertetBis)
                    {
                        row["Status"] = true;
                    }
                    fehlendeEinträge = true;
                    row["Auftrag"] = ml.ml_string(2546, "Tageszettel fehlt");
                    neueTabelleÜbersicht.Rows.Add(row);
                }

                datum = datum.AddDays(1);
            }
            return fehlendeEinträge;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            summenNullText = string.Empty;

            // The missing-only modes get no total row.
            if (!nurFehlende && !nurFehlendeStunden)
            {
                AddSumme(tabelleÜbersicht, sumcolNamen);
            }

            base.WriteReport(rp);

            return true;
        }

        protected override CustomDataGridColumnStyle? CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // Returning null leaves the column without a style, as for Von and Bis when
            // TagezeileUhrzeit is off, or Bemerkung when bemerkungenDrucken is false. Several
            // cases change the DataColumn type, which DataColumn allows only while the column
            // holds no data.
            cs = base.CreateColumnStyle(c, cs);

            if (cs is not null)
                cs.ReadOnly = true;
            else
                return null;

            switch (c.ColumnName)
            {
                case "Datum":
                    // Rows after the first of a day have no Datum and print empty.
                    cs.Format = "dd.MM.";
                    cs.NullText = string.Empty;
                    break;
                case "Status":
                    c.DataType = typeof(bool);
                    break;
                case "Auftrag":
                    cs.Style = "class=\"auftrag\"";
                    break;
                case "KMP":
                    c.DataType = typeof(int);
                    break;
                case "KMF":
                    c.DataType = typeof(int);
                    break;
                case "TGsteuerfrei":
                    c.DataType = typeof(double);
                    break;
                case "TGsteuerpflichtig":
                    c.DataType = typeof(double);
                    break;
                case "Zul1":
                case "Zul2":
                case "Zul3":
                case "Ausl":
                    c.DataType = typeof(double);
                    break;
                case "Von":
                case "Bis":
                    if (GEObüroMain.GBEinstellungen.TagezeileUhrzeit is false)
                        cs = null;
                    break;
                case "Std":
                    c.DataType = typeof(double);
                    break;
                case "Sum":
                    c.DataType = typeof(double);
                    break;
                case "Bemerkung":
                    if (bemerkungenDrucken is false)
                        cs = null;
                    break;
                case "MG":
                    c.DataType = typeof(bool);
                    break;
                case "Gemarkung":
                    if (GEObüroMain.GBEinstellungen.IngModus)
                        cs.HeaderText = "Ort";
                    break;
            }

            return cs;
        }
    }

    /// <summary>
    /// One block per employee: the sums row for the period, plus opening or closing balances from
    /// GBMitarbeiter when ausgewertetBis falls on the day before the period or on its last day.
    /// </summary>
    private class Monatssummen : GBBasisListe
    {
        private DataTable tabelleStdSum1Mit;
        private DateTime startdatum;
        private DateTime enddatum;

        public Monatssummen(DataTable tabelle, DateTime startdatum, DateTime enddatum)
        {
            MappingHeaderTextHash.Add("GESAMTSTUNDEN", ml.ml_string(2547, "Std. Gesamt"));
            MappingHeaderTextHash.Add("SOLLSTUNDEN", ml.ml_string(1902, "Std. Soll"));
            MappingHeaderTextHash.Add("VERWALTUNG", ml.ml_string(2829, "Verw."));
            MappingHeaderTextHash.Add("URLAUBSTAGE", ml.ml_string(2548, "Urlaub (Tage)"));
            MappingHeaderTextHash.Add("SONDERURLAUB", ml.ml_string(2549, "Sonder urlaub"));

            this.startdatum = startdatum;
            this.enddatum = enddatum;

            // Copies only the schema; the key and the first column's constraints are removed, so
            // balance and total rows without an employee ID can be added.
            tabelleStdSum1Mit = tabelle.Clone();
            tabelleStdSum1Mit.PrimaryKey = null;
            tabelleStdSum1Mit.Columns[0]!.AllowDBNull = true;
            tabelleStdSum1Mit.Columns[0]!.Unique = false;

            setDataSource(tabelleStdSum1Mit);
        }

        public void neueStdZeile(DataRow dr)
        {
            if (dr is null)
                return;

            DataTable tmitarbeiter = new();
            string sqlStatement = @"
select ausgewertetBis, 
Urlaub_Alt,
Urlaub_Akt,
Sonderurlaub,
Krank,
Überstundensaldo
from GBMitarbeiter where id=?";

            using (OleDbDataAdapter selda = GBDB.Instance!.CreateDataAdapter(sqlStatement))
            {
                selda.SelectCommand.Parameters.AddWithValue("@id", dr["#Mitarbeiter"]);
                selda.Fill(tmitarbeiter);
            }

            // Rows[0] assumes the employee exists; a NULL ausgewertetBis gives null and no balance
            // rows.
            DateTime? letztesAusgewertetesDatum = tmitarbeiter.Rows[0]["ausgewertetBis"] as DateTime?;

            if (letztesAusgewertetesDatum is not null)
            {
                /*
                 * Aktueller Wert aus Tabelle GBMitarbeiter (Urlaub etc) können leider nicht
                 * über normale Abfrage verwendet werden, da diese Summen beim aktualisieren (PersonalFuns.AktuelleDatenHolen(Datum ausgewertetBis))
                 * dort hinzugefügt werden.
                 * => diese Abfrage erkennt das ausgewertetBis-Datum und ersetzt die Zieltabelle (zum Ausgeben) durch die Werte,
                 *    die aus der Mitarbeitertabelle selbst stammen.
                 */
                if (letztesAusgewertetesDatum?.Date == startdatum.Date.AddDays(-1))
                {
                    // The opening balance row goes in before the period row.
                    addMitarbeiterSalden(tmitarbeiter);
                }
            }

            DataRow row = tabelleStdSum1Mit.Rows.Add(dr.ItemArray);

            // Stand relies on CreateColumnStyle having renamed the #Mitarbeiter column; the period
            // row's Stand stays empty.
            row["Stand"] = string.Empty;
            // Negated so that the total row subtracts the vacation taken from the opening balance.
            row["Urlaubstage"] = -(double)row["Urlaubstage"];

            if (letztesAusgewertetesDatum?.Date == startdatum.Date.AddDays(-1))
            {
                // Example: period 01.03 to 31.03 with ausgewertetBis 28.02 gives a balance row,
                // the period row, then a total stamped 31.03; AddSumme returns that total row.
                AddSumme(tabelleStdSum1Mit, ["Urlaubstage", "Sonderurlaub", "Krankheit", "+/-"])["Stand"] = enddatum.AddDays(-1).ToShortDateString();
                // The sign is flipped back only in this case; otherwise the period row keeps the
                // negated value.
                row["Urlaubstage"] = -(double)row["Urlaubstage"];
            }

            // ausgewertetBis on the last day, 31.03 for an end of 01.04, appends the stored
            // balances after the period row.
            if (letztesAusgewertetesDatum?.Date == (enddatum.Date.AddDays(-1)))
            {
                addMitarbeiterSalden(tmitarbeiter);
            }
        }
        private void addMitarbeiterSalden(DataTable tmitarbeiter)
        {
            DataRow drMitarbeiter = tmitarbeiter.Rows[0];

            DataRow drInsert = tabelleStdSum1Mit.NewRow();

            drInsert["Stand"] = ((DateTime)drMitarbeiter["ausgewertetBis"]).ToShortDateString();
            // The vacation balance is Urlaub_Alt plus Urlaub_Akt; both casts need non-null
            // doubles.
            drInsert["Urlaubstage"] = (double)drMitarbeiter["Urlaub_Alt"] + (double)drMitarbeiter["Urlaub_Akt"];
            drInsert["Sonderurlaub"] = drMitarbeiter["Sonderurlaub"];
            drInsert["Krankheit"] = drMitarbeiter["Krank"];
            drInsert["+/-"] = drMitarbeiter["Überstundensaldo"];

            tabelleStdSum1Mit.Rows.Add(drInsert);
        }

        public override void Reset()
        {
            tabelleStdSum1Mit.Rows.Clear();
        }

        protected override CustomDataGridColumnStyle? CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // The #Mitarbeiter column is renamed to Stand and made a string before its style is
            // built; the listed columns get no style.
            switch (c.ColumnName)
            {
                case "#Mitarbeiter":
                    c.DataType = typeof(string);
                    c.ColumnName = "Stand";

                    cs = base.CreateColumnStyle(c, cs);

                    break;

                case "TGsteuerfrei":
                case "PersonalNr":
                case "fehlende_Zettel":
                case "zusätzliche_Zettel":
                case "Kilometer":
                case "Zulage1":
                case "Zulage2":
                case "Zulage3":
                case "Auslagen":
                case "TGsteuerpflichtig":
                case "Gesamtzulagen":
                    return null;
                default:
                    cs = base.CreateColumnStyle(c, cs);
                    break;
            }

            return cs;
        }
    }

    /// <summary>
    /// Loads every employee joined with its address once, then serves one selected row and its
    /// target hours per weekday.
    /// </summary>
    public class Mitarbeiter
    {
        private DataRow? current = null;
        private DataTable t = new();

        public Mitarbeiter()
        {
            // {0} is filled with the name expression from AdressDataManager.Person, aliased Name1.
            string sqlStatement = string.Format(
                @"
Select {0} Name1, 
GBMitarbeiter.ID,
GBMitarbeiter.PersonalNr,
GBMitarbeiter.AusgewertetBis,
GBMitarbeiter.Firmeneintritt,
GBMitarbeiter.SollStd_MO,
GBMitarbeiter.SollStd_DI,
GBMitarbeiter.SollStd_Mi,
GBMitarbeiter.Sollstd_DO,
GBMitarbeiter.Sollstd_Fr,
GBMitarbeiter.Sollstd_SA,
GBMitarbeiter.Sollstd_SO
from GBMitarbeiter 
join GBAdresse on GBMitarbeiter.#Adresse = GBAdresse.ID",
                new AdressDataManager().Person
            );
            using (OleDbDataAdapter selda = GBDB.Instance!.CreateDataAdapter(sqlStatement))
            {
                selda.Fill(t);
            }
        }
        public void Select(int id)
        {
            // An unmatched ID sets Current to null, which the later Current accesses do not
            // handle.
            DataRow[] filtered = t.Select("ID=" + id.ToString());
            if (filtered.Length > 0)
            {
                current = filtered[0];
            }
            else
            {
                current = null;
            }
        }

        public double GetSollstunden(DayOfWeek weekday)
        {
            CultureInfo deCulture = new CultureInfo("de-de");
            // DayOfWeek counts from Sunday = 0, matching AbbreviatedDayNames. Example: Thursday
            // gives Do and column SollStd_Do, which matches Sollstd_DO because DataTable column
            // lookup falls back to a case-insensitive match.
            string shorthandOfDay = deCulture.DateTimeFormat.AbbreviatedDayNames[(int)weekday];

            // Needs a selected employee and a non-null double in that column.
            return (double)current!["SollStd_" + shorthandOfDay];
        }

        public DataRow? Current
        {
            get { return current; }
        }
    }
}
