/*
 * A modal dialog for entering a new Gemarkung with a name, a key, four numeric values and four
 * lookups (Land, Bezirk, Kreis, Gemeinde), each lookup paired with a button edit. The constructor
 * first builds the controls in InitializeComponent and then hands them to a series of initializer
 * objects; none of these objects is kept in a field. A single GemarkungLocation, built from the
 * controller's DataTableGemarkung, is shared by the lookup filter initializer and the context-menu
 * initializer. Save and Cancel close the dialog through their DialogResult values, OK and Cancel.
 */
#nullable enable
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.Gemarkungen.UIControl;
using VELVORA.GEObüro.Windows.Forms.Initializer;

namespace VELVORA.GEObüro.Gemarkungen.Forms;

public class GemarkungNewForm : ModalForm
{
    /// <summary>
    /// Owns contextMenuStrip1, which is created with this container, and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer? components = null;
    private DevExpress.XtraEditors.TextEdit textEditHochwert;
    private DevExpress.XtraEditors.TextEdit textEditRechtswert;
    private DevExpress.XtraEditors.TextEdit textEditEntfernung;
    /// <summary>
    /// Limited to 8 characters; the validator checks its current text through
    /// CanInsertGemarkungsschlüssel.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit textEditSchlüssel;
    private DevExpress.XtraEditors.TextEdit textEditBodenrichtwert;
    /// <summary>
    /// Limited to 32 characters; the validator checks its current text through
    /// CanInsertGemarkungsnamen.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit textEditName;
    /// <summary>
    /// Each lookup binds ValueMember "ID", shows DisplayMember "Name", rejects null input and sorts
    /// by column index 1; only the Land lookup gets contextMenuStrip1 in the designer.
    /// </summary>
    private DevExpress.XtraEditors.LookUpEdit lookUpEditLand;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditGemeinde;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditKreis;
    private DevExpress.XtraEditors.LookUpEdit lookUpEditBezirk;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem bLAAToolStripMenuItem;
    /// <summary>
    /// The layout item of each button edit starts as OnlyInCustomization, so it stays hidden at
    /// runtime until code changes its visibility.
    /// </summary>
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

    public GemarkungNewForm(IGemarkungController gController)
    {
        // Must run first, because every initializer below receives control fields that are null
        // until this call.
        InitializeComponent();

        // Each call tags one lookup and its button edit with the same Typen value, so each
        // hierarchy level is marked consistently on both controls.
        new ControlTagInitializer(BaseGemarkungsRepository.Typen.Land, [lookUpEditLand, buttonEditLand]);
        new ControlTagInitializer(BaseGemarkungsRepository.Typen.Bezirk, [lookUpEditBezirk, buttonEditBezirk]);
        new ControlTagInitializer(BaseGemarkungsRepository.Typen.Kreis, [lookUpEditKreis, buttonEditKreis]);
        new ControlTagInitializer(BaseGemarkungsRepository.Typen.Gemeinde, [lookUpEditGemeinde, buttonEditGemeinde]);

        // One instance is shared by the filter and context-menu initializers, so both work from
        // the same table.
        GemarkungLocation location = new(gController.DataTableGemarkung);

        new DoubleTextEditInitializer(textEditBodenrichtwert);
        new DoubleTextEditInitializer(textEditHochwert);
        new DoubleTextEditInitializer(textEditEntfernung);
        new DoubleTextEditInitializer(textEditRechtswert);

        new AddGemarkungInitializer(gController.AddGemarkungCommand, this, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde, buttonEditLand, buttonEditBezirk, buttonEditKreis, buttonEditGemeinde,
            textEditName, textEditSchlüssel, textEditBodenrichtwert, textEditHochwert, textEditRechtswert, textEditEntfernung);

        // The lambdas read the current Text each time they run, not the text present at
        // construction.
        new FormValidationInitializer(this, () => gController.CanInsertGemarkungsschlüssel(textEditSchlüssel.Text));
        new FormValidationInitializer(this, () => gController.CanInsertGemarkungsnamen(textEditName.Text));

        new EditLayoutControlVisibilityInitializer([
            new(lookUpEditLand, buttonEditLand),
            new(lookUpEditBezirk, buttonEditBezirk),
            new(lookUpEditKreis, buttonEditKreis),
            new(lookUpEditGemeinde, buttonEditGemeinde)
        ]);

        new GemarkungsLookUpEditFilterInitializer(location, gController, lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde);
        new GemarkungsNewContextMenuInitializer(location, [lookUpEditLand, lookUpEditBezirk, lookUpEditKreis, lookUpEditGemeinde]);

        new Core.Forms.Initializer.FormSizeInitializer(this, layoutControl1, false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Designer-generated. BeginInit and SuspendLayout hold back updates until the matching EndInit
    /// and ResumeLayout calls at the end. In the 684-wide root, the name and key row (height 79)
    /// sits above four 166-wide columns at x = 0, 166, 332 and 498, which hold Gemeinde, Kreis,
    /// Bezirk and Land over the numeric fields. At y = 238 a 504-wide spacer pushes Save (x = 504)
    /// and Cancel (x = 594), each 90 wide, to the right edge: 504 + 90 + 90 = 684.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(GemarkungNewForm));
        layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
        simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
        buttonEditLand = new DevExpress.XtraEditors.ButtonEdit();
        simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
        lookUpEditLand = new DevExpress.XtraEditors.LookUpEdit();
        buttonEditKreis = new DevExpress.XtraEditors.ButtonEdit();
        lookUpEditBezirk = new DevExpress.XtraEditors.LookUpEdit();
        lookUpEditKreis = new DevExpress.XtraEditors.LookUpEdit();
        buttonEditBezirk = new DevExpress.XtraEditors.ButtonEdit();
        lookUpEditGemeinde = new DevExpress.XtraEditors.LookUpEdit();
        textEditSchlüssel = new DevExpress.XtraEditors.TextEdit();
        textEditName = new DevExpress.XtraEditors.TextEdit();
        textEditHochwert = new DevExpress.XtraEditors.TextEdit();
        textEditBodenrichtwert = new DevExpress.XtraEditors.TextEdit();
        buttonEditGemeinde = new DevExpress.XtraEditors.ButtonEdit();
        textEditEntfernung = new DevExpress.XtraEditors.TextEdit();
        textEditRechtswert = new DevExpress.XtraEditors.TextEdit();
        layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemGemeinde = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemGemeindeButton = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemKreis = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemKreisButton = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemBezirk = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemBezirkButton = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItemLand = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItemLandButton = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
        emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
        contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
        bLAAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)buttonEditLand.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditLand.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditKreis.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditBezirk.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditKreis.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditBezirk.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditGemeinde.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditSchlüssel.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditName.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditHochwert.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditBodenrichtwert.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditGemeinde.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditEntfernung.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)textEditRechtswert.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGemeinde).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGemeindeButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemKreis).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemKreisButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemBezirk).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemBezirkButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemLand).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemLandButton).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
        contextMenuStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // layoutControl1
        // 
        layoutControl1.Controls.Add(simpleButtonCancel);
        layoutControl1.Controls.Add(buttonEditLand);
        layoutControl1.Controls.Add(simpleButtonSave);
        layoutControl1.Controls.Add(lookUpEditLand);
        layoutControl1.Controls.Add(buttonEditKreis);
        layoutControl1.Controls.Add(lookUpEditBezirk);
        layoutControl1.Controls.Add(lookUpEditKreis);
        layoutControl1.Controls.Add(buttonEditBezirk);
        layoutControl1.Controls.Add(lookUpEditGemeinde);
        layoutControl1.Controls.Add(textEditSchlüssel);
        layoutControl1.Controls.Add(textEditName);
        layoutControl1.Controls.Add(textEditHochwert);
        layoutControl1.Controls.Add(textEditBodenrichtwert);
        layoutControl1.Controls.Add(buttonEditGemeinde);
        layoutControl1.Controls.Add(textEditEntfernung);
        layoutControl1.Controls.Add(textEditRechtswert);
        resources.ApplyResources(layoutControl1, "layoutControl1");
        layoutControl1.Name = "layoutControl1";
        layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(718, 716, 382, 439);
        layoutControl1.Root = layoutControlGroup1;
        // 
        // simpleButtonCancel
        // 
        resources.ApplyResources(simpleButtonCancel, "simpleButtonCancel");
        simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        simpleButtonCancel.Name = "simpleButtonCancel";
        simpleButtonCancel.StyleController = layoutControl1;
        // 
        // buttonEditLand
        // 
        resources.ApplyResources(buttonEditLand, "buttonEditLand");
        buttonEditLand.Name = "buttonEditLand";
        buttonEditLand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("buttonEditLand.Properties.Buttons"), resources.GetString("buttonEditLand.Properties.Buttons1"), (int)resources.GetObject("buttonEditLand.Properties.Buttons2"), (bool)resources.GetObject("buttonEditLand.Properties.Buttons3"), (bool)resources.GetObject("buttonEditLand.Properties.Buttons4"), (bool)resources.GetObject("buttonEditLand.Properties.Buttons5"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("buttonEditLand.Properties.Buttons6"), (System.Drawing.Image)resources.GetObject("buttonEditLand.Properties.Buttons7"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("buttonEditLand.Properties.Buttons8")), resources.GetString("buttonEditLand.Properties.Buttons9"), resources.GetObject("buttonEditLand.Properties.Buttons10"), (DevExpress.Utils.SuperToolTip)resources.GetObject("buttonEditLand.Properties.Buttons11"), (bool)resources.GetObject("buttonEditLand.Properties.Buttons12")) });
        buttonEditLand.StyleController = layoutControl1;
        // 
        // simpleButtonSave
        // 
        resources.ApplyResources(simpleButtonSave, "simpleButtonSave");
        simpleButtonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
        simpleButtonSave.Name = "simpleButtonSave";
        simpleButtonSave.StyleController = layoutControl1;
        // 
        // lookUpEditLand
        // 
        resources.ApplyResources(lookUpEditLand, "lookUpEditLand");
        lookUpEditLand.Name = "lookUpEditLand";
        lookUpEditLand.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        lookUpEditLand.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        lookUpEditLand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditLand.Properties.Buttons")), new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditLand.Properties.Buttons1"), resources.GetString("lookUpEditLand.Properties.Buttons2"), (int)resources.GetObject("lookUpEditLand.Properties.Buttons3"), (bool)resources.GetObject("lookUpEditLand.Properties.Buttons4"), (bool)resources.GetObject("lookUpEditLand.Properties.Buttons5"), (bool)resources.GetObject("lookUpEditLand.Properties.Buttons6"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("lookUpEditLand.Properties.Buttons7"), (System.Drawing.Image)resources.GetObject("lookUpEditLand.Properties.Buttons8"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("lookUpEditLand.Properties.Buttons9")), resources.GetString("lookUpEditLand.Properties.Buttons10"), resources.GetObject("lookUpEditLand.Properties.Buttons11"), (DevExpress.Utils.SuperToolTip)resources.GetObject("lookUpEditLand.Properties.Buttons12"), (bool)resources.GetObject("lookUpEditLand.Properties.Buttons13")) });
        lookUpEditLand.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditLand.Properties.Columns"), resources.GetString("lookUpEditLand.Properties.Columns1"), (int)resources.GetObject("lookUpEditLand.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("lookUpEditLand.Properties.Columns3"), resources.GetString("lookUpEditLand.Properties.Columns4"), (bool)resources.GetObject("lookUpEditLand.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("lookUpEditLand.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("lookUpEditLand.Properties.Columns7")) });
        lookUpEditLand.Properties.ContextMenuStrip = contextMenuStrip1;
        lookUpEditLand.Properties.DisplayMember = "Name";
        lookUpEditLand.Properties.NullValuePrompt = resources.GetString("lookUpEditLand.Properties.NullValuePrompt");
        lookUpEditLand.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("lookUpEditLand.Properties.NullValuePromptShowForEmptyValue");
        lookUpEditLand.Properties.SortColumnIndex = 1;
        lookUpEditLand.Properties.ValueMember = "ID";
        lookUpEditLand.StyleController = layoutControl1;
        // 
        // buttonEditKreis
        // 
        resources.ApplyResources(buttonEditKreis, "buttonEditKreis");
        buttonEditKreis.Name = "buttonEditKreis";
        buttonEditKreis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("buttonEditKreis.Properties.Buttons"), resources.GetString("buttonEditKreis.Properties.Buttons1"), (int)resources.GetObject("buttonEditKreis.Properties.Buttons2"), (bool)resources.GetObject("buttonEditKreis.Properties.Buttons3"), (bool)resources.GetObject("buttonEditKreis.Properties.Buttons4"), (bool)resources.GetObject("buttonEditKreis.Properties.Buttons5"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("buttonEditKreis.Properties.Buttons6"), (System.Drawing.Image)resources.GetObject("buttonEditKreis.Properties.Buttons7"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("buttonEditKreis.Properties.Buttons8")), resources.GetString("buttonEditKreis.Properties.Buttons9"), resources.GetObject("buttonEditKreis.Properties.Buttons10"), (DevExpress.Utils.SuperToolTip)resources.GetObject("buttonEditKreis.Properties.Buttons11"), (bool)resources.GetObject("buttonEditKreis.Properties.Buttons12")) });
        buttonEditKreis.StyleController = layoutControl1;
        // 
        // lookUpEditBezirk
        // 
        resources.ApplyResources(lookUpEditBezirk, "lookUpEditBezirk");
        lookUpEditBezirk.Name = "lookUpEditBezirk";
        lookUpEditBezirk.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        lookUpEditBezirk.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        lookUpEditBezirk.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditBezirk.Properties.Buttons")), new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditBezirk.Properties.Buttons1"), resources.GetString("lookUpEditBezirk.Properties.Buttons2"), (int)resources.GetObject("lookUpEditBezirk.Properties.Buttons3"), (bool)resources.GetObject("lookUpEditBezirk.Properties.Buttons4"), (bool)resources.GetObject("lookUpEditBezirk.Properties.Buttons5"), (bool)resources.GetObject("lookUpEditBezirk.Properties.Buttons6"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("lookUpEditBezirk.Properties.Buttons7"), (System.Drawing.Image)resources.GetObject("lookUpEditBezirk.Properties.Buttons8"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("lookUpEditBezirk.Properties.Buttons9")), resources.GetString("lookUpEditBezirk.Properties.Buttons10"), resources.GetObject("lookUpEditBezirk.Properties.Buttons11"), (DevExpress.Utils.SuperToolTip)resources.GetObject("lookUpEditBezirk.Properties.Buttons12"), (bool)resources.GetObject("lookUpEditBezirk.Properties.Buttons13")) });
        lookUpEditBezirk.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditBezirk.Properties.Columns"), resources.GetString("lookUpEditBezirk.Properties.Columns1"), (int)resources.GetObject("lookUpEditBezirk.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("lookUpEditBezirk.Properties.Columns3"), resources.GetString("lookUpEditBezirk.Properties.Columns4"), (bool)resources.GetObject("lookUpEditBezirk.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("lookUpEditBezirk.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("lookUpEditBezirk.Properties.Columns7")) });
        lookUpEditBezirk.Properties.DisplayMember = "Name";
        lookUpEditBezirk.Properties.NullValuePrompt = resources.GetString("lookUpEditBezirk.Properties.NullValuePrompt");
        lookUpEditBezirk.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("lookUpEditBezirk.Properties.NullValuePromptShowForEmptyValue");
        lookUpEditBezirk.Properties.SortColumnIndex = 1;
        lookUpEditBezirk.Properties.ValueMember = "ID";
        lookUpEditBezirk.StyleController = layoutControl1;
        // 
        // lookUpEditKreis
        // 
        resources.ApplyResources(lookUpEditKreis, "lookUpEditKreis");
        lookUpEditKreis.Name = "lookUpEditKreis";
        lookUpEditKreis.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        lookUpEditKreis.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        lookUpEditKreis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditKreis.Properties.Buttons")), new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditKreis.Properties.Buttons1"), resources.GetString("lookUpEditKreis.Properties.Buttons2"), (int)resources.GetObject("lookUpEditKreis.Properties.Buttons3"), (bool)resources.GetObject("lookUpEditKreis.Properties.Buttons4"), (bool)resources.GetObject("lookUpEditKreis.Properties.Buttons5"), (bool)resources.GetObject("lookUpEditKreis.Properties.Buttons6"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("lookUpEditKreis.Properties.Buttons7"), (System.Drawing.Image)resources.GetObject("lookUpEditKreis.Properties.Buttons8"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("lookUpEditKreis.Properties.Buttons9")), resources.GetString("lookUpEditKreis.Properties.Buttons10"), resources.GetObject("lookUpEditKreis.Properties.Buttons11"), (DevExpress.Utils.SuperToolTip)resources.GetObject("lookUpEditKreis.Properties.Buttons12"), (bool)resources.GetObject("lookUpEditKreis.Properties.Buttons13")) });
        lookUpEditKreis.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditKreis.Properties.Columns"), resources.GetString("lookUpEditKreis.Properties.Columns1"), (int)resources.GetObject("lookUpEditKreis.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("lookUpEditKreis.Properties.Columns3"), resources.GetString("lookUpEditKreis.Properties.Columns4"), (bool)resources.GetObject("lookUpEditKreis.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("lookUpEditKreis.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("lookUpEditKreis.Properties.Columns7")) });
        lookUpEditKreis.Properties.DisplayMember = "Name";
        lookUpEditKreis.Properties.NullValuePrompt = resources.GetString("lookUpEditKreis.Properties.NullValuePrompt");
        lookUpEditKreis.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("lookUpEditKreis.Properties.NullValuePromptShowForEmptyValue");
        lookUpEditKreis.Properties.SortColumnIndex = 1;
        lookUpEditKreis.Properties.ValueMember = "ID";
        lookUpEditKreis.StyleController = layoutControl1;
        // 
        // buttonEditBezirk
        // 
        resources.ApplyResources(buttonEditBezirk, "buttonEditBezirk");
        buttonEditBezirk.Name = "buttonEditBezirk";
        buttonEditBezirk.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("buttonEditBezirk.Properties.Buttons"), resources.GetString("buttonEditBezirk.Properties.Buttons1"), (int)resources.GetObject("buttonEditBezirk.Properties.Buttons2"), (bool)resources.GetObject("buttonEditBezirk.Properties.Buttons3"), (bool)resources.GetObject("buttonEditBezirk.Properties.Buttons4"), (bool)resources.GetObject("buttonEditBezirk.Properties.Buttons5"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("buttonEditBezirk.Properties.Buttons6"), (System.Drawing.Image)resources.GetObject("buttonEditBezirk.Properties.Buttons7"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("buttonEditBezirk.Properties.Buttons8")), resources.GetString("buttonEditBezirk.Properties.Buttons9"), resources.GetObject("buttonEditBezirk.Properties.Buttons10"), (DevExpress.Utils.SuperToolTip)resources.GetObject("buttonEditBezirk.Properties.Buttons11"), (bool)resources.GetObject("buttonEditBezirk.Properties.Buttons12")) });
        buttonEditBezirk.StyleController = layoutControl1;
        // 
        // lookUpEditGemeinde
        // 
        resources.ApplyResources(lookUpEditGemeinde, "lookUpEditGemeinde");
        lookUpEditGemeinde.Name = "lookUpEditGemeinde";
        lookUpEditGemeinde.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        lookUpEditGemeinde.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
        lookUpEditGemeinde.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditGemeinde.Properties.Buttons")), new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lookUpEditGemeinde.Properties.Buttons1"), resources.GetString("lookUpEditGemeinde.Properties.Buttons2"), (int)resources.GetObject("lookUpEditGemeinde.Properties.Buttons3"), (bool)resources.GetObject("lookUpEditGemeinde.Properties.Buttons4"), (bool)resources.GetObject("lookUpEditGemeinde.Properties.Buttons5"), (bool)resources.GetObject("lookUpEditGemeinde.Properties.Buttons6"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("lookUpEditGemeinde.Properties.Buttons7"), (System.Drawing.Image)resources.GetObject("lookUpEditGemeinde.Properties.Buttons8"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("lookUpEditGemeinde.Properties.Buttons9")), resources.GetString("lookUpEditGemeinde.Properties.Buttons10"), resources.GetObject("lookUpEditGemeinde.Properties.Buttons11"), (DevExpress.Utils.SuperToolTip)resources.GetObject("lookUpEditGemeinde.Properties.Buttons12"), (bool)resources.GetObject("lookUpEditGemeinde.Properties.Buttons13")) });
        lookUpEditGemeinde.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lookUpEditGemeinde.Properties.Columns"), resources.GetString("lookUpEditGemeinde.Properties.Columns1"), (int)resources.GetObject("lookUpEditGemeinde.Properties.Columns2"), (DevExpress.Utils.FormatType)resources.GetObject("lookUpEditGemeinde.Properties.Columns3"), resources.GetString("lookUpEditGemeinde.Properties.Columns4"), (bool)resources.GetObject("lookUpEditGemeinde.Properties.Columns5"), (DevExpress.Utils.HorzAlignment)resources.GetObject("lookUpEditGemeinde.Properties.Columns6"), (DevExpress.Data.ColumnSortOrder)resources.GetObject("lookUpEditGemeinde.Properties.Columns7")) });
        lookUpEditGemeinde.Properties.DisplayMember = "Name";
        lookUpEditGemeinde.Properties.ImmediatePopup = true;
        lookUpEditGemeinde.Properties.NullValuePrompt = resources.GetString("lookUpEditGemeinde.Properties.NullValuePrompt");
        lookUpEditGemeinde.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("lookUpEditGemeinde.Properties.NullValuePromptShowForEmptyValue");
        lookUpEditGemeinde.Properties.SortColumnIndex = 1;
        lookUpEditGemeinde.Properties.ValueMember = "ID";
        lookUpEditGemeinde.StyleController = layoutControl1;
        // 
        // textEditSchlüssel
        // 
        resources.ApplyResources(textEditSchlüssel, "textEditSchlüssel");
        textEditSchlüssel.Name = "textEditSchlüssel";
        textEditSchlüssel.Properties.MaxLength = 8;
        textEditSchlüssel.StyleController = layoutControl1;
        // 
        // textEditName
        // 
        resources.ApplyResources(textEditName, "textEditName");
        textEditName.Name = "textEditName";
        textEditName.Properties.MaxLength = 32;
        textEditName.StyleController = layoutControl1;
        // 
        // textEditHochwert
        // 
        resources.ApplyResources(textEditHochwert, "textEditHochwert");
        textEditHochwert.Name = "textEditHochwert";
        textEditHochwert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        textEditHochwert.Properties.Mask.EditMask = resources.GetString("textEditHochwert.Properties.Mask.EditMask");
        textEditHochwert.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("textEditHochwert.Properties.Mask.MaskType");
        textEditHochwert.StyleController = layoutControl1;
        // 
        // textEditBodenrichtwert
        // 
        resources.ApplyResources(textEditBodenrichtwert, "textEditBodenrichtwert");
        textEditBodenrichtwert.Name = "textEditBodenrichtwert";
        textEditBodenrichtwert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        textEditBodenrichtwert.Properties.Mask.EditMask = resources.GetString("textEditBodenrichtwert.Properties.Mask.EditMask");
        textEditBodenrichtwert.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("textEditBodenrichtwert.Properties.Mask.MaskType");
        textEditBodenrichtwert.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditBodenrichtwert.Properties.Mask.UseMaskAsDisplayFormat");
        textEditBodenrichtwert.StyleController = layoutControl1;
        // 
        // buttonEditGemeinde
        // 
        resources.ApplyResources(buttonEditGemeinde, "buttonEditGemeinde");
        buttonEditGemeinde.Name = "buttonEditGemeinde";
        buttonEditGemeinde.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("buttonEditGemeinde.Properties.Buttons"), resources.GetString("buttonEditGemeinde.Properties.Buttons1"), (int)resources.GetObject("buttonEditGemeinde.Properties.Buttons2"), (bool)resources.GetObject("buttonEditGemeinde.Properties.Buttons3"), (bool)resources.GetObject("buttonEditGemeinde.Properties.Buttons4"), (bool)resources.GetObject("buttonEditGemeinde.Properties.Buttons5"), (DevExpress.XtraEditors.ImageLocation)resources.GetObject("buttonEditGemeinde.Properties.Buttons6"), (System.Drawing.Image)resources.GetObject("buttonEditGemeinde.Properties.Buttons7"), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), ((DevExpress.Utils.SerializableAppearanceObject)resources.GetObject("buttonEditGemeinde.Properties.Buttons8")), resources.GetString("buttonEditGemeinde.Properties.Buttons9"), resources.GetObject("buttonEditGemeinde.Properties.Buttons10"), (DevExpress.Utils.SuperToolTip)resources.GetObject("buttonEditGemeinde.Properties.Buttons11"), (bool)resources.GetObject("buttonEditGemeinde.Properties.Buttons12")) });
        buttonEditGemeinde.StyleController = layoutControl1;
        // 
        // textEditEntfernung
        // 
        resources.ApplyResources(textEditEntfernung, "textEditEntfernung");
        textEditEntfernung.Name = "textEditEntfernung";
        textEditEntfernung.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        textEditEntfernung.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        textEditEntfernung.Properties.Mask.EditMask = resources.GetString("textEditEntfernung.Properties.Mask.EditMask");
        textEditEntfernung.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("textEditEntfernung.Properties.Mask.MaskType");
        textEditEntfernung.StyleController = layoutControl1;
        // 
        // textEditRechtswert
        // 
        resources.ApplyResources(textEditRechtswert, "textEditRechtswert");
        textEditRechtswert.Name = "textEditRechtswert";
        textEditRechtswert.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
        textEditRechtswert.Properties.Mask.EditMask = resources.GetString("textEditRechtswert.Properties.Mask.EditMask");
        textEditRechtswert.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("textEditRechtswert.Properties.Mask.MaskType");
        textEditRechtswert.StyleController = layoutControl1;
        // 
        // layoutControlGroup1
        // 
        resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
        layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2, layoutControlGroup3, emptySpaceItem3, layoutControlItem2, layoutControlItem3 });
        layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
        layoutControlGroup1.Name = "Root";
        layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutControlGroup1.Size = new System.Drawing.Size(684, 266);
        layoutControlGroup1.TextVisible = false;
        // 
        // layoutControlGroup2
        // 
        resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
        layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem7, layoutControlItem8, layoutControlItem9, layoutControlItem10, layoutControlGroup4, layoutControlGroup5, layoutControlGroup6, layoutControlGroup7 });
        layoutControlGroup2.Location = new System.Drawing.Point(0, 79);
        layoutControlGroup2.Name = "layoutControlGroup2";
        layoutControlGroup2.Size = new System.Drawing.Size(684, 159);
        layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        // 
        // layoutControlItem7
        // 
        resources.ApplyResources(layoutControlItem7, "layoutControlItem7");
        layoutControlItem7.Control = textEditEntfernung;
        layoutControlItem7.Location = new System.Drawing.Point(0, 80);
        layoutControlItem7.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItem7.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItem7.Name = "layoutControlItem7";
        layoutControlItem7.Size = new System.Drawing.Size(166, 40);
        layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem7.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItem8
        // 
        resources.ApplyResources(layoutControlItem8, "layoutControlItem8");
        layoutControlItem8.Control = textEditBodenrichtwert;
        layoutControlItem8.Location = new System.Drawing.Point(166, 80);
        layoutControlItem8.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItem8.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItem8.Name = "layoutControlItem8";
        layoutControlItem8.Size = new System.Drawing.Size(166, 40);
        layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem8.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItem9
        // 
        resources.ApplyResources(layoutControlItem9, "layoutControlItem9");
        layoutControlItem9.Control = textEditRechtswert;
        layoutControlItem9.Location = new System.Drawing.Point(332, 80);
        layoutControlItem9.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItem9.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItem9.Name = "layoutControlItem9";
        layoutControlItem9.Size = new System.Drawing.Size(166, 40);
        layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem9.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItem10
        // 
        resources.ApplyResources(layoutControlItem10, "layoutControlItem10");
        layoutControlItem10.Control = textEditHochwert;
        layoutControlItem10.Location = new System.Drawing.Point(498, 80);
        layoutControlItem10.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItem10.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItem10.Name = "layoutControlItem10";
        layoutControlItem10.Size = new System.Drawing.Size(166, 40);
        layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem10.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlGroup4
        // 
        resources.ApplyResources(layoutControlGroup4, "layoutControlGroup4");
        layoutControlGroup4.GroupBordersVisible = false;
        layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemGemeinde, layoutControlItemGemeindeButton });
        layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
        layoutControlGroup4.Name = "layoutControlGroup4";
        layoutControlGroup4.Size = new System.Drawing.Size(166, 80);
        // 
        // layoutControlItemGemeinde
        // 
        resources.ApplyResources(layoutControlItemGemeinde, "layoutControlItemGemeinde");
        layoutControlItemGemeinde.Control = lookUpEditGemeinde;
        layoutControlItemGemeinde.Location = new System.Drawing.Point(0, 0);
        layoutControlItemGemeinde.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItemGemeinde.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItemGemeinde.Name = "layoutControlItemGemeinde";
        layoutControlItemGemeinde.Size = new System.Drawing.Size(166, 40);
        layoutControlItemGemeinde.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemGemeinde.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemGemeinde.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItemGemeindeButton
        // 
        resources.ApplyResources(layoutControlItemGemeindeButton, "layoutControlItemGemeindeButton");
        layoutControlItemGemeindeButton.Control = buttonEditGemeinde;
        layoutControlItemGemeindeButton.Location = new System.Drawing.Point(0, 40);
        layoutControlItemGemeindeButton.MaxSize = new System.Drawing.Size(0, 40);
        layoutControlItemGemeindeButton.MinSize = new System.Drawing.Size(40, 40);
        layoutControlItemGemeindeButton.Name = "layoutControlItemGemeindeButton";
        layoutControlItemGemeindeButton.Size = new System.Drawing.Size(166, 40);
        layoutControlItemGemeindeButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemGemeindeButton.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemGemeindeButton.TextSize = new System.Drawing.Size(73, 13);
        layoutControlItemGemeindeButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        // 
        // layoutControlGroup5
        // 
        resources.ApplyResources(layoutControlGroup5, "layoutControlGroup5");
        layoutControlGroup5.GroupBordersVisible = false;
        layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemKreis, layoutControlItemKreisButton });
        layoutControlGroup5.Location = new System.Drawing.Point(166, 0);
        layoutControlGroup5.Name = "layoutControlGroup5";
        layoutControlGroup5.Size = new System.Drawing.Size(166, 80);
        // 
        // layoutControlItemKreis
        // 
        resources.ApplyResources(layoutControlItemKreis, "layoutControlItemKreis");
        layoutControlItemKreis.Control = lookUpEditKreis;
        layoutControlItemKreis.Location = new System.Drawing.Point(0, 0);
        layoutControlItemKreis.MaxSize = new System.Drawing.Size(0, 40);
        layoutControlItemKreis.MinSize = new System.Drawing.Size(40, 40);
        layoutControlItemKreis.Name = "layoutControlItemKreis";
        layoutControlItemKreis.Size = new System.Drawing.Size(166, 40);
        layoutControlItemKreis.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemKreis.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemKreis.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItemKreisButton
        // 
        resources.ApplyResources(layoutControlItemKreisButton, "layoutControlItemKreisButton");
        layoutControlItemKreisButton.Control = buttonEditKreis;
        layoutControlItemKreisButton.Location = new System.Drawing.Point(0, 40);
        layoutControlItemKreisButton.MaxSize = new System.Drawing.Size(0, 40);
        layoutControlItemKreisButton.MinSize = new System.Drawing.Size(40, 40);
        layoutControlItemKreisButton.Name = "layoutControlItemKreisButton";
        layoutControlItemKreisButton.Size = new System.Drawing.Size(166, 40);
        layoutControlItemKreisButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemKreisButton.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemKreisButton.TextSize = new System.Drawing.Size(73, 13);
        layoutControlItemKreisButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        // 
        // layoutControlGroup6
        // 
        resources.ApplyResources(layoutControlGroup6, "layoutControlGroup6");
        layoutControlGroup6.GroupBordersVisible = false;
        layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemBezirk, layoutControlItemBezirkButton });
        layoutControlGroup6.Location = new System.Drawing.Point(332, 0);
        layoutControlGroup6.Name = "layoutControlGroup6";
        layoutControlGroup6.Size = new System.Drawing.Size(166, 80);
        // 
        // layoutControlItemBezirk
        // 
        resources.ApplyResources(layoutControlItemBezirk, "layoutControlItemBezirk");
        layoutControlItemBezirk.Control = lookUpEditBezirk;
        layoutControlItemBezirk.Location = new System.Drawing.Point(0, 0);
        layoutControlItemBezirk.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItemBezirk.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItemBezirk.Name = "layoutControlItemBezirk";
        layoutControlItemBezirk.Size = new System.Drawing.Size(166, 40);
        layoutControlItemBezirk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemBezirk.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemBezirk.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItemBezirkButton
        // 
        resources.ApplyResources(layoutControlItemBezirkButton, "layoutControlItemBezirkButton");
        layoutControlItemBezirkButton.Control = buttonEditBezirk;
        layoutControlItemBezirkButton.Location = new System.Drawing.Point(0, 40);
        layoutControlItemBezirkButton.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItemBezirkButton.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItemBezirkButton.Name = "layoutControlItemBezirkButton";
        layoutControlItemBezirkButton.Size = new System.Drawing.Size(166, 40);
        layoutControlItemBezirkButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemBezirkButton.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemBezirkButton.TextSize = new System.Drawing.Size(73, 13);
        layoutControlItemBezirkButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        // 
        // layoutControlGroup7
        // 
        resources.ApplyResources(layoutControlGroup7, "layoutControlGroup7");
        layoutControlGroup7.GroupBordersVisible = false;
        layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItemLand, layoutControlItemLandButton });
        layoutControlGroup7.Location = new System.Drawing.Point(498, 0);
        layoutControlGroup7.Name = "layoutControlGroup7";
        layoutControlGroup7.Size = new System.Drawing.Size(166, 80);
        // 
        // layoutControlItemLand
        // 
        resources.ApplyResources(layoutControlItemLand, "layoutControlItemLand");
        layoutControlItemLand.Control = lookUpEditLand;
        layoutControlItemLand.Location = new System.Drawing.Point(0, 0);
        layoutControlItemLand.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItemLand.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItemLand.Name = "layoutControlItemLand";
        layoutControlItemLand.Size = new System.Drawing.Size(166, 40);
        layoutControlItemLand.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemLand.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemLand.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItemLandButton
        // 
        resources.ApplyResources(layoutControlItemLandButton, "layoutControlItemLandButton");
        layoutControlItemLandButton.Control = buttonEditLand;
        layoutControlItemLandButton.Location = new System.Drawing.Point(0, 40);
        layoutControlItemLandButton.MaxSize = new System.Drawing.Size(166, 40);
        layoutControlItemLandButton.MinSize = new System.Drawing.Size(166, 40);
        layoutControlItemLandButton.Name = "layoutControlItemLandButton";
        layoutControlItemLandButton.Size = new System.Drawing.Size(166, 40);
        layoutControlItemLandButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItemLandButton.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItemLandButton.TextSize = new System.Drawing.Size(73, 13);
        layoutControlItemLandButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;
        // 
        // layoutControlGroup3
        // 
        layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem11, layoutControlItem12, emptySpaceItem1 });
        layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
        layoutControlGroup3.Name = "layoutControlGroup3";
        layoutControlGroup3.Size = new System.Drawing.Size(684, 79);
        layoutControlGroup3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        // 
        // layoutControlItem11
        // 
        resources.ApplyResources(layoutControlItem11, "layoutControlItem11");
        layoutControlItem11.Control = textEditName;
        layoutControlItem11.Location = new System.Drawing.Point(0, 0);
        layoutControlItem11.Name = "layoutControlItem11";
        layoutControlItem11.Size = new System.Drawing.Size(172, 40);
        layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem11.TextSize = new System.Drawing.Size(73, 13);
        // 
        // layoutControlItem12
        // 
        resources.ApplyResources(layoutControlItem12, "layoutControlItem12");
        layoutControlItem12.Control = textEditSchlüssel;
        layoutControlItem12.Location = new System.Drawing.Point(172, 0);
        layoutControlItem12.MaxSize = new System.Drawing.Size(117, 40);
        layoutControlItem12.MinSize = new System.Drawing.Size(117, 40);
        layoutControlItem12.Name = "layoutControlItem12";
        layoutControlItem12.Size = new System.Drawing.Size(117, 40);
        layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
        layoutControlItem12.TextSize = new System.Drawing.Size(73, 13);
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        resources.ApplyResources(emptySpaceItem1, "emptySpaceItem1");
        emptySpaceItem1.Location = new System.Drawing.Point(289, 0);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new System.Drawing.Size(375, 40);
        emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
        // 
        // emptySpaceItem3
        // 
        emptySpaceItem3.AllowHotTrack = false;
        resources.ApplyResources(emptySpaceItem3, "emptySpaceItem3");
        emptySpaceItem3.Location = new System.Drawing.Point(0, 238);
        emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 28);
        emptySpaceItem3.MinSize = new System.Drawing.Size(104, 28);
        emptySpaceItem3.Name = "emptySpaceItem3";
        emptySpaceItem3.Size = new System.Drawing.Size(504, 28);
        emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
        // 
        // layoutControlItem2
        // 
        resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
        layoutControlItem2.Control = simpleButtonSave;
        layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.BottomRight;
        layoutControlItem2.Location = new System.Drawing.Point(504, 238);
        layoutControlItem2.MaxSize = new System.Drawing.Size(90, 26);
        layoutControlItem2.MinSize = new System.Drawing.Size(90, 26);
        layoutControlItem2.Name = "layoutControlItem2";
        layoutControlItem2.Size = new System.Drawing.Size(90, 28);
        layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem2.TextToControlDistance = 0;
        layoutControlItem2.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
        layoutControlItem3.Control = simpleButtonCancel;
        layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.BottomRight;
        layoutControlItem3.Location = new System.Drawing.Point(594, 238);
        layoutControlItem3.MaxSize = new System.Drawing.Size(90, 26);
        layoutControlItem3.MinSize = new System.Drawing.Size(90, 26);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Size = new System.Drawing.Size(90, 28);
        layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem3.TextToControlDistance = 0;
        layoutControlItem3.TextVisible = false;
        // 
        // contextMenuStrip1
        // 
        contextMenuStrip1.Items.AddRange(new ToolStripItem[] { bLAAToolStripMenuItem });
        contextMenuStrip1.Name = "contextMenuStrip1";
        resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
        // 
        // bLAAToolStripMenuItem
        // 
        bLAAToolStripMenuItem.Name = "bLAAToolStripMenuItem";
        resources.ApplyResources(bLAAToolStripMenuItem, "bLAAToolStripMenuItem");
        // 
        // GemarkungNewForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Name = "GemarkungNewForm";
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)buttonEditLand.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditLand.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditKreis.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditBezirk.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditKreis.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditBezirk.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)lookUpEditGemeinde.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditSchlüssel.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditName.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditHochwert.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditBodenrichtwert.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)buttonEditGemeinde.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditEntfernung.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)textEditRechtswert.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem10).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGemeinde).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemGemeindeButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemKreis).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemKreisButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemBezirk).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemBezirkButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup7).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemLand).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItemLandButton).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem11).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem12).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
        contextMenuStrip1.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
