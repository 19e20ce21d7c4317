/*
 * A modal dialog that shows a read-only message and lets the user pick an invoice date and tick a
 * check box, closing with OK or Cancel through DialogResult. After the dialog closes, the caller
 * reads ÜberZwischenempfänger and Rechnungsdatum, and may set Ausgabe beforehand to caption the
 * main group. The form also registers itself as a settings item, so the expanded or collapsed
 * state of the Hinweis group is saved and restored per user through SaveSettings and
 * RestoreSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Windows.Forms
{
  public class AbrechnungsmodulDruckenForm : DevExpress.XtraEditors.XtraForm, ISettingsItem
  {
    private readonly IDbConnector connector;
    private readonly IGEObüroParameter parameter;
    private const string STR_FormGuid = "07CB6543-B5C2-4B55-92FA-9105DD84D27A";

    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraEditors.SimpleButton simpleButton2;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.MemoEdit memoEdit1;
    private VELVORA.Core.Forms.GBDateTimePicker dateEdit1;
    private VELVORA.Core.Forms.Controls.GBCheckBox checkEdit1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRechnungstext;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHinweis;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private System.ComponentModel.Container components = null;


    /// <summary>
    /// Yields true only when the check box reports checked.
    /// </summary>
    public bool ÜberZwischenempfänger => true.Equals(checkEdit1.Checked);
    public string Ausgabe { set => layoutControlGroupRechnungstext.Text = value; }
    public DateTime Rechnungsdatum
    {
      get
      {
        // The picker value is read as an object, so a cleared picker, or anything other than a
        // DateTime, falls back to DateTime.MinValue, which callers must treat as no date chosen.
        object value = dateEdit1.Value;
        if (value is DateTime)
          return (DateTime)value;
        return DateTime.MinValue;
      }
      set => dateEdit1.Value = value;
    }


    #region ISettingsItem Member für Settings

    string ISettingsItem.Name => Name;
    object ISettingsItem.Tag { get => Tag; set => Tag = value; }
    /// <summary>
    /// Reports the runtime type name of the Hinweis group, not a reference to a control.
    /// </summary>
    public string Control => layoutControlGroupHinweis.GetType().Name;

    #endregion


    public AbrechnungsmodulDruckenForm(string msg, IDbConnector connector, IGEObüroParameter parameter)
    {
      InitializeComponent();

      this.connector = connector;
      this.parameter = parameter;

      // The default invoice date is the current moment, including the time of day.
      dateEdit1.Value = DateTime.Now;
      memoEdit1.Text = msg;

      layoutControl1.AllowCustomization = false;
      // Both initializers are created only for their side effects on the form, so their instances
      // are discarded.
      _ = new CenterLayoutItemInitializer(this, emptySpaceItem1, emptySpaceItem2);
      _ = new FormSizeInitializer(this, layoutControl1, FormResizeMode.Full);

      // A zero size lifts the maximum size limit, so the memo can grow as the form is resized.
      layoutControlItem3.ControlMaxSize = new Size(0, 0);

      // Must run after InitializeComponent, because the registered settings item reads and writes
      // layoutControlGroupHinweis.
      InitSettings();

      // Click Handlers
      simpleButton1.Click += (_, __) => DialogResult = DialogResult.OK;
      simpleButton2.Click += (_, __) => DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Builds a settings initializer keyed by the form guid and the current user, then adds this
    /// form as a settings item under its own id, so the ISettingsItem members below take part in
    /// saving and restoring.
    /// </summary>
    void InitSettings()
    {
      #region SettingsController

      //// SettingsController

      /// Design
      new FormSettingsInitializer(this, "Ausgabeart generieren Form", STR_FormGuid,
      connector, parameter.UserID).SettingsController.SettingItemProvider
        .AddSettingItem("2C6C6ED5-8498-4683-9E18-6DFBDF9940DF", this);

      #endregion // SettingsController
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
    /// Puts the check box and date picker on top, then the collapsible Hinweis group with the
    /// read-only memo, then the OK and Cancel buttons centred between two empty space items.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(AbrechnungsmodulDruckenForm));
      layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
      simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
      memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
      dateEdit1 = new VELVORA.Core.Forms.GBDateTimePicker();
      checkEdit1 = new VELVORA.Core.Forms.Controls.GBCheckBox();
      layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlGroupRechnungstext = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlGroupHinweis = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      ((ISupportInitialize)layoutControl1).BeginInit();
      layoutControl1.SuspendLayout();
      ((ISupportInitialize)memoEdit1.Properties).BeginInit();
      ((ISupportInitialize)checkEdit1.Properties).BeginInit();
      ((ISupportInitialize)layoutControlGroup1).BeginInit();
      ((ISupportInitialize)layoutControlGroupRechnungstext).BeginInit();
      ((ISupportInitialize)layoutControlItem1).BeginInit();
      ((ISupportInitialize)layoutControlItem2).BeginInit();
      ((ISupportInitialize)layoutControlGroupHinweis).BeginInit();
      ((ISupportInitialize)layoutControlItem3).BeginInit();
      ((ISupportInitialize)emptySpaceItem3).BeginInit();
      ((ISupportInitialize)layoutControlGroup4).BeginInit();
      ((ISupportInitialize)layoutControlItem4).BeginInit();
      ((ISupportInitialize)layoutControlItem5).BeginInit();
      ((ISupportInitialize)emptySpaceItem1).BeginInit();
      ((ISupportInitialize)emptySpaceItem2).BeginInit();
      SuspendLayout();
      // 
      // layoutControl1
      // 
      layoutControl1.Controls.Add(simpleButton2);
      layoutControl1.Controls.Add(simpleButton1);
      layoutControl1.Controls.Add(memoEdit1);
      layoutControl1.Controls.Add(dateEdit1);
      layoutControl1.Controls.Add(checkEdit1);
      resources.ApplyResources(layoutControl1, "layoutControl1");
      layoutControl1.Name = "layoutControl1";
      layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(572, 482, 250, 350);
      layoutControl1.Root = layoutControlGroup1;
      // 
      // simpleButton2
      // 
      resources.ApplyResources(simpleButton2, "simpleButton2");
      simpleButton2.Name = "simpleButton2";
      simpleButton2.StyleController = layoutControl1;
      // 
      // simpleButton1
      // 
      resources.ApplyResources(simpleButton1, "simpleButton1");
      simpleButton1.Name = "simpleButton1";
      simpleButton1.StyleController = layoutControl1;
      // 
      // memoEdit1
      // 
      resources.ApplyResources(memoEdit1, "memoEdit1");
      memoEdit1.Name = "memoEdit1";
      memoEdit1.Properties.ReadOnly = true;
      memoEdit1.StyleController = layoutControl1;
      // 
      // dateEdit1
      // 
      resources.ApplyResources(dateEdit1, "dateEdit1");
      dateEdit1.Name = "dateEdit1";
      dateEdit1.StyleController = layoutControl1;
      // 
      // checkEdit1
      // 
      checkEdit1.Checked = false;
      resources.ApplyResources(checkEdit1, "checkEdit1");
      checkEdit1.Name = "checkEdit1";
      checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
      checkEdit1.Properties.ValueGrayed = false;
      checkEdit1.StyleController = layoutControl1;
      checkEdit1.ThreeState = false;
      checkEdit1.UseVisualStyleBackColor = false;
      // 
      // layoutControlGroup1
      // 
      layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroup1.GroupBordersVisible = false;
      layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        layoutControlGroupRechnungstext,
        layoutControlGroup4,
        emptySpaceItem1,
        emptySpaceItem2});
      layoutControlGroup1.Name = "Root";
      layoutControlGroup1.Size = new Size(332, 343);
      layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlGroupRechnungstext
      // 
      layoutControlGroupRechnungstext.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        layoutControlItem1,
        layoutControlItem2,
        layoutControlGroupHinweis,
        emptySpaceItem3});
      layoutControlGroupRechnungstext.Location = new Point(0, 0);
      layoutControlGroupRechnungstext.Name = "layoutControlGroupRechnungstext";
      layoutControlGroupRechnungstext.Size = new Size(312, 297);
      resources.ApplyResources(layoutControlGroupRechnungstext, "layoutControlGroupRechnungstext");
      // 
      // layoutControlItem1
      // 
      layoutControlItem1.Control = checkEdit1;
      layoutControlItem1.Location = new Point(0, 0);
      layoutControlItem1.Name = "layoutControlItem1";
      layoutControlItem1.Size = new Size(288, 23);
      layoutControlItem1.TextSize = new Size(0, 0);
      layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      layoutControlItem2.Control = dateEdit1;
      layoutControlItem2.Location = new Point(0, 23);
      layoutControlItem2.Name = "layoutControlItem2";
      layoutControlItem2.Size = new Size(163, 24);
      resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
      layoutControlItem2.TextSize = new Size(35, 13);
      // 
      // layoutControlGroupHinweis
      // 
      layoutControlGroupHinweis.ExpandButtonVisible = true;
      layoutControlGroupHinweis.ExpandOnDoubleClick = true;
      layoutControlGroupHinweis.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        layoutControlItem3});
      layoutControlGroupHinweis.Location = new Point(0, 47);
      layoutControlGroupHinweis.Name = "layoutControlGroupHinweis";
      layoutControlGroupHinweis.Size = new Size(288, 208);
      resources.ApplyResources(layoutControlGroupHinweis, "layoutControlGroupHinweis");
      // 
      // layoutControlItem3
      // 
      layoutControlItem3.Control = memoEdit1;
      layoutControlItem3.Location = new Point(0, 0);
      layoutControlItem3.Name = "layoutControlItem3";
      layoutControlItem3.Size = new Size(264, 166);
      layoutControlItem3.TextSize = new Size(0, 0);
      layoutControlItem3.TextVisible = false;
      // 
      // emptySpaceItem3
      // 
      emptySpaceItem3.AllowHotTrack = false;
      emptySpaceItem3.Location = new Point(163, 23);
      emptySpaceItem3.Name = "emptySpaceItem3";
      emptySpaceItem3.Size = new Size(125, 24);
      emptySpaceItem3.TextSize = new Size(0, 0);
      // 
      // layoutControlGroup4
      // 
      layoutControlGroup4.GroupBordersVisible = false;
      layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
        layoutControlItem4,
        layoutControlItem5});
      layoutControlGroup4.Location = new Point(80, 297);
      layoutControlGroup4.Name = "layoutControlGroup4";
      layoutControlGroup4.Size = new Size(170, 26);
      // 
      // layoutControlItem4
      // 
      layoutControlItem4.Control = simpleButton1;
      layoutControlItem4.Location = new Point(0, 0);
      layoutControlItem4.MaxSize = new Size(82, 26);
      layoutControlItem4.MinSize = new Size(82, 26);
      layoutControlItem4.Name = "layoutControlItem4";
      layoutControlItem4.Size = new Size(82, 26);
      layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutControlItem4.TextSize = new Size(0, 0);
      layoutControlItem4.TextVisible = false;
      // 
      // layoutControlItem5
      // 
      layoutControlItem5.Control = simpleButton2;
      layoutControlItem5.Location = new Point(82, 0);
      layoutControlItem5.MaxSize = new Size(88, 26);
      layoutControlItem5.MinSize = new Size(88, 26);
      layoutControlItem5.Name = "layoutControlItem5";
      layoutControlItem5.Size = new Size(88, 26);
      layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      layoutControlItem5.TextSize = new Size(0, 0);
      layoutControlItem5.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      emptySpaceItem1.AllowHotTrack = false;
      emptySpaceItem1.Location = new Point(0, 297);
      emptySpaceItem1.Name = "emptySpaceItem1";
      emptySpaceItem1.Size = new Size(80, 26);
      emptySpaceItem1.TextSize = new Size(0, 0);
      // 
      // emptySpaceItem2
      // 
      emptySpaceItem2.AllowHotTrack = false;
      emptySpaceItem2.Location = new Point(250, 297);
      emptySpaceItem2.Name = "emptySpaceItem2";
      emptySpaceItem2.Size = new Size(62, 26);
      emptySpaceItem2.TextSize = new Size(0, 0);
      // 
      // AbrechnungsmodulDruckenForm
      // 
      resources.ApplyResources(this, "$this");
      Controls.Add(layoutControl1);
      Name = "AbrechnungsmodulDruckenForm";
      ((ISupportInitialize)layoutControl1).EndInit();
      layoutControl1.ResumeLayout(false);
      ((ISupportInitialize)memoEdit1.Properties).EndInit();
      ((ISupportInitialize)checkEdit1.Properties).EndInit();
      ((ISupportInitialize)layoutControlGroup1).EndInit();
      ((ISupportInitialize)layoutControlGroupRechnungstext).EndInit();
      ((ISupportInitialize)layoutControlItem1).EndInit();
      ((ISupportInitialize)layoutControlItem2).EndInit();
      ((ISupportInitialize)layoutControlGroupHinweis).EndInit();
      ((ISupportInitialize)layoutControlItem3).EndInit();
      ((ISupportInitialize)emptySpaceItem3).EndInit();
      ((ISupportInitialize)layoutControlGroup4).EndInit();
      ((ISupportInitialize)layoutControlItem4).EndInit();
      ((ISupportInitialize)layoutControlItem5).EndInit();
      ((ISupportInitialize)emptySpaceItem1).EndInit();
      ((ISupportInitialize)emptySpaceItem2).EndInit();
      ResumeLayout(false);
    }


    #region Design

    #region ISettingsItem Members

    /// <summary>
    /// Expects the boxed bool produced by SaveSettings; any other type makes the cast throw
    /// InvalidCastException, and the state is written only when it differs from the current one.
    /// </summary>
    public void RestoreSettings(object data)
    {
      if (layoutControlGroupHinweis.Expanded != (bool)data)
        layoutControlGroupHinweis.Expanded = (bool)data;
    }

    public object SaveSettings()
    {
      return layoutControlGroupHinweis.Expanded;
    }

    /// <summary>
    /// Settings are saved only while the form is visible.
    /// </summary>
    public bool CanSaveSettings()
    {
      return Visible;
    }

    #endregion // ISettingsItem Members

    #endregion // Design
  }
}
