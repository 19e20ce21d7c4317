namespace VELVORA.GEObüro.Gemarkungen.Forms
{
  partial class GemarkungNewForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GemarkungNewForm));
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions7 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject25 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject26 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject27 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject28 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions8 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject29 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject30 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject31 = new DevExpress.Utils.SerializableAppearanceObject();
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject32 = new DevExpress.Utils.SerializableAppearanceObject();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.bLAAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
      this.buttonEditLand = new DevExpress.XtraEditors.ButtonEdit();
      this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
      this.lookUpEditLand = new DevExpress.XtraEditors.LookUpEdit();
      this.buttonEditKreis = new DevExpress.XtraEditors.ButtonEdit();
      this.lookUpEditBezirk = new DevExpress.XtraEditors.LookUpEdit();
      this.lookUpEditKreis = new DevExpress.XtraEditors.LookUpEdit();
      this.buttonEditBezirk = new DevExpress.XtraEditors.ButtonEdit();
      this.lookUpEditGemeinde = new DevExpress.XtraEditors.LookUpEdit();
      this.textEditSchlüssel = new DevExpress.XtraEditors.TextEdit();
      this.textEditName = new DevExpress.XtraEditors.TextEdit();
      this.textEditHochwert = new DevExpress.XtraEditors.TextEdit();
      this.textEditBodenrichtwert = new DevExpress.XtraEditors.TextEdit();
      this.buttonEditGemeinde = new DevExpress.XtraEditors.ButtonEdit();
      this.textEditEntfernung = new DevExpress.XtraEditors.TextEdit();
      this.textEditRechtswert = new DevExpress.XtraEditors.TextEdit();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemGemeinde = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemGemeindeButton = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemKreis = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemKreisButton = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemBezirk = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemBezirkButton = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemLand = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemLandButton = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.contextMenuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditLand.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditLand.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditKreis.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditBezirk.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKreis.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditBezirk.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditGemeinde.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSchlüssel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditHochwert.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditBodenrichtwert.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditGemeinde.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditEntfernung.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditRechtswert.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeinde)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeindeButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKreis)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKreisButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBezirk)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBezirkButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLand)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLandButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      this.SuspendLayout();
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bLAAToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
      // 
      // bLAAToolStripMenuItem
      // 
      this.bLAAToolStripMenuItem.Name = "bLAAToolStripMenuItem";
      resources.ApplyResources(this.bLAAToolStripMenuItem, "bLAAToolStripMenuItem");
      // 
      // layoutControl1
      // 
      this.layoutControl1.Controls.Add(this.simpleButtonCancel);
      this.layoutControl1.Controls.Add(this.buttonEditLand);
      this.layoutControl1.Controls.Add(this.simpleButtonSave);
      this.layoutControl1.Controls.Add(this.lookUpEditLand);
      this.layoutControl1.Controls.Add(this.buttonEditKreis);
      this.layoutControl1.Controls.Add(this.lookUpEditBezirk);
      this.layoutControl1.Controls.Add(this.lookUpEditKreis);
      this.layoutControl1.Controls.Add(this.buttonEditBezirk);
      this.layoutControl1.Controls.Add(this.lookUpEditGemeinde);
      this.layoutControl1.Controls.Add(this.textEditSchlüssel);
      this.layoutControl1.Controls.Add(this.textEditName);
      this.layoutControl1.Controls.Add(this.textEditHochwert);
      this.layoutControl1.Controls.Add(this.textEditBodenrichtwert);
      this.layoutControl1.Controls.Add(this.buttonEditGemeinde);
      this.layoutControl1.Controls.Add(this.textEditEntfernung);
      this.layoutControl1.Controls.Add(this.textEditRechtswert);
      resources.ApplyResources(this.layoutControl1, "layoutControl1");
      this.layoutControl1.LayoutVersion = "1";
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(718, 716, 382, 439);
      this.layoutControl1.Root = this.layoutControlGroup1;
      // 
      // simpleButtonCancel
      // 
      resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
      this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.simpleButtonCancel.Name = "simpleButtonCancel";
      this.simpleButtonCancel.StyleController = this.layoutControl1;
      // 
      // buttonEditLand
      // 
      resources.ApplyResources(this.buttonEditLand, "buttonEditLand");
      this.buttonEditLand.Name = "buttonEditLand";
      editorButtonImageOptions1.Location = DevExpress.XtraEditors.ImageLocation.Default;
      this.buttonEditLand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("buttonEditLand.Properties.Buttons"))), resources.GetString("buttonEditLand.Properties.Buttons1"), ((int)(resources.GetObject("buttonEditLand.Properties.Buttons2"))), ((bool)(resources.GetObject("buttonEditLand.Properties.Buttons3"))), ((bool)(resources.GetObject("buttonEditLand.Properties.Buttons4"))), ((bool)(resources.GetObject("buttonEditLand.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("buttonEditLand.Properties.Buttons6"), resources.GetObject("buttonEditLand.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("buttonEditLand.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("buttonEditLand.Properties.Buttons9"))))});
      this.buttonEditLand.StyleController = this.layoutControl1;
      // 
      // simpleButtonSave
      // 
      resources.ApplyResources(this.simpleButtonSave, "simpleButtonSave");
      this.simpleButtonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.simpleButtonSave.Name = "simpleButtonSave";
      this.simpleButtonSave.StyleController = this.layoutControl1;
      // 
      // lookUpEditLand
      // 
      resources.ApplyResources(this.lookUpEditLand, "lookUpEditLand");
      this.lookUpEditLand.Name = "lookUpEditLand";
      this.lookUpEditLand.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.lookUpEditLand.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
      this.lookUpEditLand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditLand.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditLand.Properties.Buttons1"))), resources.GetString("lookUpEditLand.Properties.Buttons2"), ((int)(resources.GetObject("lookUpEditLand.Properties.Buttons3"))), ((bool)(resources.GetObject("lookUpEditLand.Properties.Buttons4"))), ((bool)(resources.GetObject("lookUpEditLand.Properties.Buttons5"))), ((bool)(resources.GetObject("lookUpEditLand.Properties.Buttons6"))), editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("lookUpEditLand.Properties.Buttons7"), resources.GetObject("lookUpEditLand.Properties.Buttons8"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("lookUpEditLand.Properties.Buttons9"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("lookUpEditLand.Properties.Buttons10"))))});
      this.lookUpEditLand.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditLand.Properties.Columns"), resources.GetString("lookUpEditLand.Properties.Columns1"), ((int)(resources.GetObject("lookUpEditLand.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lookUpEditLand.Properties.Columns3"))), resources.GetString("lookUpEditLand.Properties.Columns4"), ((bool)(resources.GetObject("lookUpEditLand.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lookUpEditLand.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lookUpEditLand.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lookUpEditLand.Properties.Columns8"))))});
      this.lookUpEditLand.Properties.ContextMenuStrip = this.contextMenuStrip1;
      this.lookUpEditLand.Properties.DisplayMember = "Name";
      this.lookUpEditLand.Properties.NullValuePrompt = resources.GetString("lookUpEditLand.Properties.NullValuePrompt");
      this.lookUpEditLand.Properties.SortColumnIndex = 1;
      this.lookUpEditLand.Properties.ValueMember = "ID";
      this.lookUpEditLand.StyleController = this.layoutControl1;
      // 
      // buttonEditKreis
      // 
      resources.ApplyResources(this.buttonEditKreis, "buttonEditKreis");
      this.buttonEditKreis.Name = "buttonEditKreis";
      editorButtonImageOptions3.Location = DevExpress.XtraEditors.ImageLocation.Default;
      this.buttonEditKreis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("buttonEditKreis.Properties.Buttons"))), resources.GetString("buttonEditKreis.Properties.Buttons1"), ((int)(resources.GetObject("buttonEditKreis.Properties.Buttons2"))), ((bool)(resources.GetObject("buttonEditKreis.Properties.Buttons3"))), ((bool)(resources.GetObject("buttonEditKreis.Properties.Buttons4"))), ((bool)(resources.GetObject("buttonEditKreis.Properties.Buttons5"))), editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, resources.GetString("buttonEditKreis.Properties.Buttons6"), resources.GetObject("buttonEditKreis.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("buttonEditKreis.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("buttonEditKreis.Properties.Buttons9"))))});
      this.buttonEditKreis.StyleController = this.layoutControl1;
      // 
      // lookUpEditBezirk
      // 
      resources.ApplyResources(this.lookUpEditBezirk, "lookUpEditBezirk");
      this.lookUpEditBezirk.Name = "lookUpEditBezirk";
      this.lookUpEditBezirk.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.lookUpEditBezirk.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
      this.lookUpEditBezirk.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditBezirk.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditBezirk.Properties.Buttons1"))), resources.GetString("lookUpEditBezirk.Properties.Buttons2"), ((int)(resources.GetObject("lookUpEditBezirk.Properties.Buttons3"))), ((bool)(resources.GetObject("lookUpEditBezirk.Properties.Buttons4"))), ((bool)(resources.GetObject("lookUpEditBezirk.Properties.Buttons5"))), ((bool)(resources.GetObject("lookUpEditBezirk.Properties.Buttons6"))), editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, resources.GetString("lookUpEditBezirk.Properties.Buttons7"), resources.GetObject("lookUpEditBezirk.Properties.Buttons8"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("lookUpEditBezirk.Properties.Buttons9"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("lookUpEditBezirk.Properties.Buttons10"))))});
      this.lookUpEditBezirk.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditBezirk.Properties.Columns"), resources.GetString("lookUpEditBezirk.Properties.Columns1"), ((int)(resources.GetObject("lookUpEditBezirk.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lookUpEditBezirk.Properties.Columns3"))), resources.GetString("lookUpEditBezirk.Properties.Columns4"), ((bool)(resources.GetObject("lookUpEditBezirk.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lookUpEditBezirk.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lookUpEditBezirk.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lookUpEditBezirk.Properties.Columns8"))))});
      this.lookUpEditBezirk.Properties.DisplayMember = "Name";
      this.lookUpEditBezirk.Properties.NullValuePrompt = resources.GetString("lookUpEditBezirk.Properties.NullValuePrompt");
      this.lookUpEditBezirk.Properties.SortColumnIndex = 1;
      this.lookUpEditBezirk.Properties.ValueMember = "ID";
      this.lookUpEditBezirk.StyleController = this.layoutControl1;
      // 
      // lookUpEditKreis
      // 
      resources.ApplyResources(this.lookUpEditKreis, "lookUpEditKreis");
      this.lookUpEditKreis.Name = "lookUpEditKreis";
      this.lookUpEditKreis.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.lookUpEditKreis.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
      this.lookUpEditKreis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditKreis.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditKreis.Properties.Buttons1"))), resources.GetString("lookUpEditKreis.Properties.Buttons2"), ((int)(resources.GetObject("lookUpEditKreis.Properties.Buttons3"))), ((bool)(resources.GetObject("lookUpEditKreis.Properties.Buttons4"))), ((bool)(resources.GetObject("lookUpEditKreis.Properties.Buttons5"))), ((bool)(resources.GetObject("lookUpEditKreis.Properties.Buttons6"))), editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, resources.GetString("lookUpEditKreis.Properties.Buttons7"), resources.GetObject("lookUpEditKreis.Properties.Buttons8"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("lookUpEditKreis.Properties.Buttons9"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("lookUpEditKreis.Properties.Buttons10"))))});
      this.lookUpEditKreis.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditKreis.Properties.Columns"), resources.GetString("lookUpEditKreis.Properties.Columns1"), ((int)(resources.GetObject("lookUpEditKreis.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lookUpEditKreis.Properties.Columns3"))), resources.GetString("lookUpEditKreis.Properties.Columns4"), ((bool)(resources.GetObject("lookUpEditKreis.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lookUpEditKreis.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lookUpEditKreis.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lookUpEditKreis.Properties.Columns8"))))});
      this.lookUpEditKreis.Properties.DisplayMember = "Name";
      this.lookUpEditKreis.Properties.NullValuePrompt = resources.GetString("lookUpEditKreis.Properties.NullValuePrompt");
      this.lookUpEditKreis.Properties.SortColumnIndex = 1;
      this.lookUpEditKreis.Properties.ValueMember = "ID";
      this.lookUpEditKreis.StyleController = this.layoutControl1;
      // 
      // buttonEditBezirk
      // 
      resources.ApplyResources(this.buttonEditBezirk, "buttonEditBezirk");
      this.buttonEditBezirk.Name = "buttonEditBezirk";
      editorButtonImageOptions6.Location = DevExpress.XtraEditors.ImageLocation.Default;
      this.buttonEditBezirk.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("buttonEditBezirk.Properties.Buttons"))), resources.GetString("buttonEditBezirk.Properties.Buttons1"), ((int)(resources.GetObject("buttonEditBezirk.Properties.Buttons2"))), ((bool)(resources.GetObject("buttonEditBezirk.Properties.Buttons3"))), ((bool)(resources.GetObject("buttonEditBezirk.Properties.Buttons4"))), ((bool)(resources.GetObject("buttonEditBezirk.Properties.Buttons5"))), editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, resources.GetString("buttonEditBezirk.Properties.Buttons6"), resources.GetObject("buttonEditBezirk.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("buttonEditBezirk.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("buttonEditBezirk.Properties.Buttons9"))))});
      this.buttonEditBezirk.StyleController = this.layoutControl1;
      // 
      // lookUpEditGemeinde
      // 
      resources.ApplyResources(this.lookUpEditGemeinde, "lookUpEditGemeinde");
      this.lookUpEditGemeinde.Name = "lookUpEditGemeinde";
      this.lookUpEditGemeinde.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.lookUpEditGemeinde.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
      this.lookUpEditGemeinde.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons1"))), resources.GetString("lookUpEditGemeinde.Properties.Buttons2"), ((int)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons3"))), ((bool)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons4"))), ((bool)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons5"))), ((bool)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons6"))), editorButtonImageOptions7, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject25, serializableAppearanceObject26, serializableAppearanceObject27, serializableAppearanceObject28, resources.GetString("lookUpEditGemeinde.Properties.Buttons7"), resources.GetObject("lookUpEditGemeinde.Properties.Buttons8"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons9"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("lookUpEditGemeinde.Properties.Buttons10"))))});
      this.lookUpEditGemeinde.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditGemeinde.Properties.Columns"), resources.GetString("lookUpEditGemeinde.Properties.Columns1"), ((int)(resources.GetObject("lookUpEditGemeinde.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lookUpEditGemeinde.Properties.Columns3"))), resources.GetString("lookUpEditGemeinde.Properties.Columns4"), ((bool)(resources.GetObject("lookUpEditGemeinde.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lookUpEditGemeinde.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lookUpEditGemeinde.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lookUpEditGemeinde.Properties.Columns8"))))});
      this.lookUpEditGemeinde.Properties.DisplayMember = "Name";
      this.lookUpEditGemeinde.Properties.ImmediatePopup = true;
      this.lookUpEditGemeinde.Properties.NullValuePrompt = resources.GetString("lookUpEditGemeinde.Properties.NullValuePrompt");
      this.lookUpEditGemeinde.Properties.SortColumnIndex = 1;
      this.lookUpEditGemeinde.Properties.ValueMember = "ID";
      this.lookUpEditGemeinde.StyleController = this.layoutControl1;
      // 
      // textEditSchlüssel
      // 
      resources.ApplyResources(this.textEditSchlüssel, "textEditSchlüssel");
      this.textEditSchlüssel.Name = "textEditSchlüssel";
      this.textEditSchlüssel.Properties.MaxLength = 8;
      this.textEditSchlüssel.StyleController = this.layoutControl1;
      // 
      // textEditName
      // 
      resources.ApplyResources(this.textEditName, "textEditName");
      this.textEditName.Name = "textEditName";
      this.textEditName.Properties.MaxLength = 32;
      this.textEditName.StyleController = this.layoutControl1;
      // 
      // textEditHochwert
      // 
      resources.ApplyResources(this.textEditHochwert, "textEditHochwert");
      this.textEditHochwert.Name = "textEditHochwert";
      this.textEditHochwert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.textEditHochwert.Properties.Mask.EditMask = resources.GetString("textEditHochwert.Properties.Mask.EditMask");
      this.textEditHochwert.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditHochwert.Properties.Mask.MaskType")));
      this.textEditHochwert.StyleController = this.layoutControl1;
      // 
      // textEditBodenrichtwert
      // 
      resources.ApplyResources(this.textEditBodenrichtwert, "textEditBodenrichtwert");
      this.textEditBodenrichtwert.Name = "textEditBodenrichtwert";
      this.textEditBodenrichtwert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.textEditBodenrichtwert.Properties.Mask.EditMask = resources.GetString("textEditBodenrichtwert.Properties.Mask.EditMask");
      this.textEditBodenrichtwert.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditBodenrichtwert.Properties.Mask.MaskType")));
      this.textEditBodenrichtwert.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("textEditBodenrichtwert.Properties.Mask.UseMaskAsDisplayFormat")));
      this.textEditBodenrichtwert.StyleController = this.layoutControl1;
      // 
      // buttonEditGemeinde
      // 
      resources.ApplyResources(this.buttonEditGemeinde, "buttonEditGemeinde");
      this.buttonEditGemeinde.Name = "buttonEditGemeinde";
      editorButtonImageOptions8.Location = DevExpress.XtraEditors.ImageLocation.Default;
      this.buttonEditGemeinde.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("buttonEditGemeinde.Properties.Buttons"))), resources.GetString("buttonEditGemeinde.Properties.Buttons1"), ((int)(resources.GetObject("buttonEditGemeinde.Properties.Buttons2"))), ((bool)(resources.GetObject("buttonEditGemeinde.Properties.Buttons3"))), ((bool)(resources.GetObject("buttonEditGemeinde.Properties.Buttons4"))), ((bool)(resources.GetObject("buttonEditGemeinde.Properties.Buttons5"))), editorButtonImageOptions8, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject29, serializableAppearanceObject30, serializableAppearanceObject31, serializableAppearanceObject32, resources.GetString("buttonEditGemeinde.Properties.Buttons6"), resources.GetObject("buttonEditGemeinde.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("buttonEditGemeinde.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("buttonEditGemeinde.Properties.Buttons9"))))});
      this.buttonEditGemeinde.StyleController = this.layoutControl1;
      // 
      // textEditEntfernung
      // 
      resources.ApplyResources(this.textEditEntfernung, "textEditEntfernung");
      this.textEditEntfernung.Name = "textEditEntfernung";
      this.textEditEntfernung.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.textEditEntfernung.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.textEditEntfernung.Properties.Mask.EditMask = resources.GetString("textEditEntfernung.Properties.Mask.EditMask");
      this.textEditEntfernung.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditEntfernung.Properties.Mask.MaskType")));
      this.textEditEntfernung.StyleController = this.layoutControl1;
      // 
      // textEditRechtswert
      // 
      resources.ApplyResources(this.textEditRechtswert, "textEditRechtswert");
      this.textEditRechtswert.Name = "textEditRechtswert";
      this.textEditRechtswert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.textEditRechtswert.Properties.Mask.EditMask = resources.GetString("textEditRechtswert.Properties.Mask.EditMask");
      this.textEditRechtswert.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditRechtswert.Properties.Mask.MaskType")));
      this.textEditRechtswert.StyleController = this.layoutControl1;
      // 
      // layoutControlGroup1
      // 
      resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.emptySpaceItem3,
            this.layoutControlItem2,
            this.layoutControlItem3});
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(844, 291);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlGroup2
      // 
      resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlGroup7});
      this.layoutControlGroup2.Location = new System.Drawing.Point(0, 81);
      this.layoutControlGroup2.Name = "layoutControlGroup2";
      this.layoutControlGroup2.Size = new System.Drawing.Size(844, 165);
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.textEditEntfernung;
      resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 80);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem7.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItem8
      // 
      this.layoutControlItem8.Control = this.textEditBodenrichtwert;
      resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
      this.layoutControlItem8.Location = new System.Drawing.Point(204, 80);
      this.layoutControlItem8.Name = "layoutControlItem8";
      this.layoutControlItem8.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem8.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItem9
      // 
      this.layoutControlItem9.Control = this.textEditRechtswert;
      resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
      this.layoutControlItem9.Location = new System.Drawing.Point(408, 80);
      this.layoutControlItem9.Name = "layoutControlItem9";
      this.layoutControlItem9.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem9.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItem10
      // 
      this.layoutControlItem10.Control = this.textEditHochwert;
      resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
      this.layoutControlItem10.Location = new System.Drawing.Point(612, 80);
      this.layoutControlItem10.Name = "layoutControlItem10";
      this.layoutControlItem10.Size = new System.Drawing.Size(208, 40);
      this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem10.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlGroup4
      // 
      resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
      this.layoutControlGroup4.GroupBordersVisible = false;
      this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGemeinde,
            this.layoutControlItemGemeindeButton});
      this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup4.Name = "layoutControlGroup4";
      this.layoutControlGroup4.Size = new System.Drawing.Size(204, 80);
      // 
      // layoutControlItemGemeinde
      // 
      this.layoutControlItemGemeinde.Control = this.lookUpEditGemeinde;
      resources.ApplyResources(this.layoutControlItemGemeinde, "layoutControlItemGemeinde");
      this.layoutControlItemGemeinde.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemGemeinde.Name = "layoutControlItemGemeinde";
      this.layoutControlItemGemeinde.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemGemeinde.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemGemeinde.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItemGemeindeButton
      // 
      this.layoutControlItemGemeindeButton.Control = this.buttonEditGemeinde;
      resources.ApplyResources(this.layoutControlItemGemeindeButton, "layoutControlItemGemeindeButton");
      this.layoutControlItemGemeindeButton.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItemGemeindeButton.Name = "layoutControlItemGemeindeButton";
      this.layoutControlItemGemeindeButton.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemGemeindeButton.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemGemeindeButton.TextSize = new System.Drawing.Size(73, 13);
      this.layoutControlItemGemeindeButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // layoutControlGroup5
      // 
      resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
      this.layoutControlGroup5.GroupBordersVisible = false;
      this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemKreis,
            this.layoutControlItemKreisButton});
      this.layoutControlGroup5.Location = new System.Drawing.Point(204, 0);
      this.layoutControlGroup5.Name = "layoutControlGroup5";
      this.layoutControlGroup5.Size = new System.Drawing.Size(204, 80);
      // 
      // layoutControlItemKreis
      // 
      this.layoutControlItemKreis.Control = this.lookUpEditKreis;
      resources.ApplyResources(this.layoutControlItemKreis, "layoutControlItemKreis");
      this.layoutControlItemKreis.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemKreis.Name = "layoutControlItemKreis";
      this.layoutControlItemKreis.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemKreis.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemKreis.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItemKreisButton
      // 
      this.layoutControlItemKreisButton.Control = this.buttonEditKreis;
      resources.ApplyResources(this.layoutControlItemKreisButton, "layoutControlItemKreisButton");
      this.layoutControlItemKreisButton.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItemKreisButton.Name = "layoutControlItemKreisButton";
      this.layoutControlItemKreisButton.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemKreisButton.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemKreisButton.TextSize = new System.Drawing.Size(73, 13);
      this.layoutControlItemKreisButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // layoutControlGroup6
      // 
      resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
      this.layoutControlGroup6.GroupBordersVisible = false;
      this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemBezirk,
            this.layoutControlItemBezirkButton});
      this.layoutControlGroup6.Location = new System.Drawing.Point(408, 0);
      this.layoutControlGroup6.Name = "layoutControlGroup6";
      this.layoutControlGroup6.Size = new System.Drawing.Size(204, 80);
      // 
      // layoutControlItemBezirk
      // 
      this.layoutControlItemBezirk.Control = this.lookUpEditBezirk;
      resources.ApplyResources(this.layoutControlItemBezirk, "layoutControlItemBezirk");
      this.layoutControlItemBezirk.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemBezirk.Name = "layoutControlItemBezirk";
      this.layoutControlItemBezirk.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemBezirk.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemBezirk.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItemBezirkButton
      // 
      this.layoutControlItemBezirkButton.Control = this.buttonEditBezirk;
      resources.ApplyResources(this.layoutControlItemBezirkButton, "layoutControlItemBezirkButton");
      this.layoutControlItemBezirkButton.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItemBezirkButton.Name = "layoutControlItemBezirkButton";
      this.layoutControlItemBezirkButton.Size = new System.Drawing.Size(204, 40);
      this.layoutControlItemBezirkButton.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemBezirkButton.TextSize = new System.Drawing.Size(73, 13);
      this.layoutControlItemBezirkButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // layoutControlGroup7
      // 
      resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
      this.layoutControlGroup7.GroupBordersVisible = false;
      this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLand,
            this.layoutControlItemLandButton});
      this.layoutControlGroup7.Location = new System.Drawing.Point(612, 0);
      this.layoutControlGroup7.Name = "layoutControlGroup7";
      this.layoutControlGroup7.Size = new System.Drawing.Size(208, 80);
      // 
      // layoutControlItemLand
      // 
      this.layoutControlItemLand.Control = this.lookUpEditLand;
      resources.ApplyResources(this.layoutControlItemLand, "layoutControlItemLand");
      this.layoutControlItemLand.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemLand.Name = "layoutControlItemLand";
      this.layoutControlItemLand.Size = new System.Drawing.Size(208, 40);
      this.layoutControlItemLand.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemLand.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItemLandButton
      // 
      this.layoutControlItemLandButton.Control = this.buttonEditLand;
      resources.ApplyResources(this.layoutControlItemLandButton, "layoutControlItemLandButton");
      this.layoutControlItemLandButton.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItemLandButton.Name = "layoutControlItemLandButton";
      this.layoutControlItemLandButton.Size = new System.Drawing.Size(208, 40);
      this.layoutControlItemLandButton.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItemLandButton.TextSize = new System.Drawing.Size(73, 13);
      this.layoutControlItemLandButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // layoutControlGroup3
      // 
      resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.emptySpaceItem1});
      this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup3.Name = "layoutControlGroup3";
      this.layoutControlGroup3.Size = new System.Drawing.Size(844, 81);
      this.layoutControlGroup3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      // 
      // layoutControlItem11
      // 
      this.layoutControlItem11.Control = this.textEditName;
      resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
      this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem11.Name = "layoutControlItem11";
      this.layoutControlItem11.Size = new System.Drawing.Size(213, 40);
      this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem11.TextSize = new System.Drawing.Size(73, 13);
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.textEditSchlüssel;
      resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
      this.layoutControlItem12.Location = new System.Drawing.Point(213, 0);
      this.layoutControlItem12.Name = "layoutControlItem12";
      this.layoutControlItem12.Size = new System.Drawing.Size(117, 40);
      this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem12.TextSize = new System.Drawing.Size(73, 13);
      // 
      // emptySpaceItem1
      // 
      resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(330, 0);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(494, 40);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem3
      // 
      resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
      this.emptySpaceItem3.AllowHotTrack = false;
      this.emptySpaceItem3.Location = new System.Drawing.Point(0, 246);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new System.Drawing.Size(664, 45);
      this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.simpleButtonSave;
      resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
      this.layoutControlItem2.Location = new System.Drawing.Point(664, 246);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(90, 45);
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.simpleButtonCancel;
      resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
      this.layoutControlItem3.Location = new System.Drawing.Point(754, 246);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(50, 25);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(90, 45);
      this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // GemarkungNewForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl1);
      this.IsShown = true;
      this.Name = "GemarkungNewForm";
      this.contextMenuStrip1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditLand.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditLand.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditKreis.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditBezirk.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditKreis.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditBezirk.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lookUpEditGemeinde.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditSchlüssel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditHochwert.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditBodenrichtwert.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.buttonEditGemeinde.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditEntfernung.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditRechtswert.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeinde)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGemeindeButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKreis)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKreisButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBezirk)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBezirkButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLand)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLandButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraEditors.TextEdit textEditHochwert;
    private DevExpress.XtraEditors.TextEdit textEditRechtswert;
    private DevExpress.XtraEditors.TextEdit textEditEntfernung;
    private DevExpress.XtraEditors.TextEdit textEditSchlüssel;
    private DevExpress.XtraEditors.TextEdit textEditBodenrichtwert;
    private DevExpress.XtraEditors.TextEdit textEditName;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditLand;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditGemeinde;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditKreis;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditBezirk;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem bLAAToolStripMenuItem;
    private DevExpress.XtraEditors.ButtonEdit buttonEditGemeinde;
    private DevExpress.XtraEditors.ButtonEdit buttonEditLand;
    private DevExpress.XtraEditors.ButtonEdit buttonEditBezirk;
    private DevExpress.XtraEditors.ButtonEdit buttonEditKreis;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGemeindeButton;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGemeinde;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKreis;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKreisButton;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBezirkButton;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBezirk;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLand;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLandButton;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
    private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
    private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
  }
}
