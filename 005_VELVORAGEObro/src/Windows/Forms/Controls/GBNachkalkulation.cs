/*
 * Shows the options panel for a Nachkalkulation report and hands the printing to an injected
 * NachkalkulationReport. On first use it reopens the order last chosen in the form's order combo,
 * with archived entries included. SetSelect stores the chosen element, and WriteReport later
 * passes that element's id to the report together with the description option. The page-break box
 * stays disabled while the details box is unchecked.
 */
using DevExpress.XtraLayout;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms;
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Nachkalkulation;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBNachkalkulation : GBControl, ITryToLoadAtOpen
  {
    private readonly NachkalkulationReport nachkalkulationReport;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private LayoutControlItem layoutControlItem1;
    private EmptySpaceItem emptySpaceItem1;
    private LayoutControlItem layoutControlItem2;
    private LayoutControlItem layoutControlItem3;
    private LayoutControlItem layoutControlItem4;
    public VELVORA.Core.Forms.GBDateTimePicker GBDateTimePickerStichtag;
    public VELVORA.Core.Forms.Controls.GBCheckBox CheckBoxUnteraufträge;
    public VELVORA.Core.Forms.Controls.GBCheckBox CheckBoxNeueSeite;
    public VELVORA.Core.Forms.Controls.GBCheckBox CheckBoxDetails;
    private System.ComponentModel.IContainer components;
    public VELVORA.Core.Forms.Controls.GBCheckBox gbCheckBoxAusgabeBeschreibung;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

    public GBNachkalkulation(NachkalkulationReport nachkalkulationReport)
    {
      InitializeComponent();
      this.nachkalkulationReport = nachkalkulationReport;
      this.ReadOnly = true;
      GBDateTimePickerStichtag.Value = DateTime.Today;
      CheckBoxUnteraufträge.Checked = false;
      CheckBoxDetails.Checked = false;
      // Starts with a new page per section checked, but SetNeueSeiteEnabled disables the box while
      // details are off, so this default only matters once details are turned on.
      CheckBoxNeueSeite.Checked = true;
      SetNeueSeiteEnabled();
      // Subscribed after the initial values are set, and it keeps the enabled state in step with
      // every later change of the details box.
      CheckBoxDetails.CheckedChanged += UpdateNeueSeiteCheckBox;
    }

    public override void InitializeForFirstUsage()
    {
      base.InitializeForFirstUsage();
      // Assumes the hosting form is a FormDetail whose AuswahlCombo is a GBComboBoxAuftrag;
      // otherwise these casts throw.
      var form = (FormDetail) FindForm();
      var comboboxAuftrag = GetComboboxAuftrag(form);

      // The history is read before the combo's filter is widened. A history entry that is not an
      // int yields null, and then no order is preselected.
      var auftragId = GetAuftragLastSelected(comboboxAuftrag);

      ShowArchivierteEinträge(comboboxAuftrag);

      // The form ID is set last, after the combo no longer restricts itself to running entries.
      SetAuftragSelection(form, auftragId);
    }


    private void SetAuftragSelection(FormDetail form, int? auftragId)
    {
      if (!auftragId.HasValue) return;
      form.ID = auftragId.ToString();
    }

    private void ShowArchivierteEinträge(GBComboBoxAuftrag comboboxAuftrag)
    {
      comboboxAuftrag.ForceNurLaufendeEinträge = false;
    }

    private int? GetAuftragLastSelected(GBComboBoxAuftrag comboboxAuftrag)
    {
      return HistoryItem.GetLastHistoryItem(comboboxAuftrag) as int?;
    }

    private GBComboBoxAuftrag GetComboboxAuftrag(FormDetail form)
    {
      return (GBComboBoxAuftrag) form.AuswahlCombo;
    }

    public void WritePageBreak(ReportWriter rp, bool breakonFirstPage)
    {
      WriteOnPageBreak(rp, breakonFirstPage);
    }

    public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
    {
      // Only a different element id is pushed into the form, so reselecting the same element does
      // not reset it. _currentelem is replaced in both cases, because the next line sits outside
      // the if.
      if (_currentelem == null || _currentelem.ElementId != e.ElementId)
        ((FormDetail) FindForm()).ID = e.ElementId;
            _currentelem = e;
    }

    public void StartVoransichtBy(int auftragId)
    {
      SetSelect(new VELVORA.Core.Forms.Controls.SelectEventArgs("GBNachkalkulation", auftragId));
      DoPrint(true);
    }

    /// <summary>
    /// The report configures the writer before the writer's own Init runs.
    /// </summary>
    protected override void InitReport(ReportWriter rp)
    {
      nachkalkulationReport.InitReport(rp);
      rp.Init();
    }

    public override string getElementName()
    {
      return nachkalkulationReport.GetElementName();
    }

    public override bool WriteReport(ReportWriter rp)
    {
      // true.Equals returns false for anything but a boxed true, including null. WriteReport also
      // relies on SetSelect having set _currentelem.
      nachkalkulationReport.PrintBeschreibung = true.Equals(this.gbCheckBoxAusgabeBeschreibung.Checked);
      return nachkalkulationReport.WriteReport(rp, _currentelem.ElementId);
    }

    private void UpdateNeueSeiteCheckBox(object sender, EventArgs e)
    {
      SetNeueSeiteEnabled();
    }

    private void SetNeueSeiteEnabled()
    {
      // A cleared details box disables the page-break box but leaves its checked value unchanged.
      CheckBoxNeueSeite.Enabled = (bool) CheckBoxDetails.Checked;
    }

    protected override void Dispose(bool disposing)
    
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.CheckBoxNeueSeite = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.CheckBoxDetails = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.CheckBoxUnteraufträge = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.GBDateTimePickerStichtag = new VELVORA.Core.Forms.GBDateTimePicker();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.gbCheckBoxAusgabeBeschreibung = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxNeueSeite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxUnteraufträge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAusgabeBeschreibung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.gbCheckBoxAusgabeBeschreibung);
            this.layoutControl1.Controls.Add(this.CheckBoxNeueSeite);
            this.layoutControl1.Controls.Add(this.CheckBoxDetails);
            this.layoutControl1.Controls.Add(this.CheckBoxUnteraufträge);
            this.layoutControl1.Controls.Add(this.GBDateTimePickerStichtag);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(351, 238);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // CheckBoxNeueSeite
            // 
            this.CheckBoxNeueSeite.Checked = false;
            this.CheckBoxNeueSeite.Location = new System.Drawing.Point(12, 84);
            this.CheckBoxNeueSeite.Name = "CheckBoxNeueSeite";
            this.CheckBoxNeueSeite.Properties.Appearance.Options.UseTextOptions = true;
            this.CheckBoxNeueSeite.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.CheckBoxNeueSeite.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.CheckBoxNeueSeite.Properties.Caption = "neue Seite je Abschnitt/Unterauftrag";
            this.CheckBoxNeueSeite.Properties.ValueGrayed = false;
            this.CheckBoxNeueSeite.Size = new System.Drawing.Size(327, 20);
            this.CheckBoxNeueSeite.StyleController = this.layoutControl1;
            this.CheckBoxNeueSeite.TabIndex = 24;
            this.CheckBoxNeueSeite.Tag = "";
            this.CheckBoxNeueSeite.ThreeState = false;
            this.CheckBoxNeueSeite.UseVisualStyleBackColor = false;
            // 
            // CheckBoxDetails
            // 
            this.CheckBoxDetails.Checked = false;
            this.CheckBoxDetails.Location = new System.Drawing.Point(12, 60);
            this.CheckBoxDetails.Name = "CheckBoxDetails";
            this.CheckBoxDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.CheckBoxDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.CheckBoxDetails.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.CheckBoxDetails.Properties.Caption = "Details für Abschnitte/Unteraufträge";
            this.CheckBoxDetails.Properties.ValueGrayed = false;
            this.CheckBoxDetails.Size = new System.Drawing.Size(327, 20);
            this.CheckBoxDetails.StyleController = this.layoutControl1;
            this.CheckBoxDetails.TabIndex = 23;
            this.CheckBoxDetails.Tag = "";
            this.CheckBoxDetails.ThreeState = false;
            this.CheckBoxDetails.UseVisualStyleBackColor = false;
            // 
            // CheckBoxUnteraufträge
            // 
            this.CheckBoxUnteraufträge.Checked = false;
            this.CheckBoxUnteraufträge.Location = new System.Drawing.Point(12, 36);
            this.CheckBoxUnteraufträge.Name = "CheckBoxUnteraufträge";
            this.CheckBoxUnteraufträge.Properties.Appearance.Options.UseTextOptions = true;
            this.CheckBoxUnteraufträge.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.CheckBoxUnteraufträge.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.CheckBoxUnteraufträge.Properties.Caption = "Unteraufträge einbeziehen";
            this.CheckBoxUnteraufträge.Properties.ValueGrayed = false;
            this.CheckBoxUnteraufträge.Size = new System.Drawing.Size(327, 20);
            this.CheckBoxUnteraufträge.StyleController = this.layoutControl1;
            this.CheckBoxUnteraufträge.TabIndex = 22;
            this.CheckBoxUnteraufträge.Tag = "";
            this.CheckBoxUnteraufträge.ThreeState = false;
            this.CheckBoxUnteraufträge.UseVisualStyleBackColor = false;
            // 
            // GBDateTimePickerStichtag
            // 
            this.GBDateTimePickerStichtag.EditValue = null;
            this.GBDateTimePickerStichtag.Location = new System.Drawing.Point(67, 12);
            this.GBDateTimePickerStichtag.MaximumSize = new System.Drawing.Size(100, 0);
            this.GBDateTimePickerStichtag.MinimumSize = new System.Drawing.Size(100, 0);
            this.GBDateTimePickerStichtag.Name = "GBDateTimePickerStichtag";
            this.GBDateTimePickerStichtag.Size = new System.Drawing.Size(100, 20);
            this.GBDateTimePickerStichtag.StyleController = this.layoutControl1;
            this.GBDateTimePickerStichtag.TabIndex = 9;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(351, 238);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.GBDateTimePickerStichtag;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(331, 24);
            this.layoutControlItem1.Text = "Stichtag:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(43, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 120);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(331, 98);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.CheckBoxUnteraufträge;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(331, 24);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.CheckBoxDetails;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(331, 24);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.CheckBoxNeueSeite;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(331, 24);
            this.layoutControlItem4.TextVisible = false;
            // 
            // gbCheckBoxAusgabeBeschreibung
            // 
            this.gbCheckBoxAusgabeBeschreibung.Checked = false;
            this.gbCheckBoxAusgabeBeschreibung.Location = new System.Drawing.Point(12, 108);
            this.gbCheckBoxAusgabeBeschreibung.Name = "gbCheckBoxAusgabeBeschreibung";
            this.gbCheckBoxAusgabeBeschreibung.Properties.Appearance.Options.UseTextOptions = true;
            this.gbCheckBoxAusgabeBeschreibung.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbCheckBoxAusgabeBeschreibung.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gbCheckBoxAusgabeBeschreibung.Properties.Caption = "Ausgabe der Tabellenbeschreibung";
            this.gbCheckBoxAusgabeBeschreibung.Properties.ValueGrayed = false;
            this.gbCheckBoxAusgabeBeschreibung.Size = new System.Drawing.Size(327, 20);
            this.gbCheckBoxAusgabeBeschreibung.StyleController = this.layoutControl1;
            this.gbCheckBoxAusgabeBeschreibung.TabIndex = 24;
            this.gbCheckBoxAusgabeBeschreibung.Tag = "";
            this.gbCheckBoxAusgabeBeschreibung.ThreeState = false;
            this.gbCheckBoxAusgabeBeschreibung.UseVisualStyleBackColor = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.gbCheckBoxAusgabeBeschreibung;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(331, 24);
            this.layoutControlItem5.TextVisible = false;
            // 
            // GBNachkalkulation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBNachkalkulation";
            this.Size = new System.Drawing.Size(351, 238);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxNeueSeite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckBoxUnteraufträge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBoxAusgabeBeschreibung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion
  }
}
