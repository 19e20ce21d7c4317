// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutControl): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.HitInfo;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

/// <summary>
/// A Panel that lays out a tree of items rooted at Root by moving real child controls, with no
/// painting, skin or customization form of its own. Item changes call PerformLayout, and OnLayout
/// then walks the tree from Root to place each control and label in panel coordinates.
/// </summary>
public class LayoutControl : Panel, ISupportInitialize, IStyleController, ISupportXtraSerializer, DevExpress.XtraPrinting.IPrintable {
    LayoutControlGroup root;
    public LayoutControl() { Root = new LayoutControlGroup { Name = "Root" }; }
    public LayoutControlGroup Root { get => root; set { root = value; if (value != null) value.Owner = this; PerformLayout(); } }
    /// <summary>All items of the layout, groups included.</summary>
    public ReadOnlyItemCollection Items => new ReadOnlyItemCollection(Root == null ? new BaseLayoutItem[0] : Root.Flatten());
    /// <summary>Writes the visible items as an HTML page: a row for each item with its text and its control's text (a grid as its table).</summary>
    public void ExportToHtml(Stream stream) {
        var rows = Items.OfType<LayoutControlItem>().Where(i => i.Visible && i.Control != null)
            .Select(i => "<tr><td>" + System.Net.WebUtility.HtmlEncode(i.TextVisible ? i.Text : "") + "</td><td>" + (i.Control is DevExpress.XtraGrid.GridControl grid ? grid.ToHtmlTable() : System.Net.WebUtility.HtmlEncode(i.Control.Text)) + "</td></tr>");
        DevExpress.XtraPrinting.HtmlExport.WritePage(stream, "<table>" + string.Concat(rows) + "</table>");
    }
    /// <summary>The layout item that holds the control, else null.</summary>
    public LayoutControlItem GetItemByControl(Control control) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
    public bool AllowCustomization { get; set; } = true;
    public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();
    /// <summary>The stand-in has no customization form of its own, so nothing is shown.</summary>
    public void ShowCustomizationForm() { }
    public string LayoutVersion { get; set; } = "";
    public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
    public OptionsSerialization OptionsSerialization { get; } = new OptionsSerialization();
    public LayoutFocusHelper FocusHelper => focusHelper ??= new LayoutFocusHelper { Owner = this };
    LayoutFocusHelper focusHelper;
    public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();
    public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
    public void BeginUpdate() => SuspendLayout();
    public void EndUpdate() { ResumeLayout(false); PerformLayout(); }
    /// <summary>Places each item's control, label and tab headers where the item lies.</summary>
    protected override void OnLayout(LayoutEventArgs e) {
        base.OnLayout(e);
        if (Root == null) return;
        SuspendLayout();
        Root.Arrange(Point.Empty, true);
        ResumeLayout(false);
    }
    /// <summary>
    /// This only lays the items out again, while DevExpress BestFit also resizes items to fit their
    /// contents.
    /// </summary>
    public void BestFit() => PerformLayout();
    /// <summary>Adds an item for a control beside another item, moving the items behind it aside.</summary>
    public LayoutControlItem AddItem(string text, Control control, BaseLayoutItem baseItem, InsertType insertType) {
        var item = new LayoutControlItem { Text = text, Control = control, Size = new Size(baseItem?.Size.Width ?? Width, control.Height + 4) };
        (baseItem?.Parent ?? Root).Insert(item, baseItem, insertType);
        PerformLayout();
        return item;
    }
    public BaseLayoutItemHitInfo CalcHitInfo(Point point) {
        var item = Items.Where(i => i.Visible && i.ScreenBounds.Contains(point)).OrderByDescending(i => i.Level).FirstOrDefault();
        return new BaseLayoutItemHitInfo(item, item == null ? LayoutItemHitTest.None : LayoutItemHitTest.Item, item is LayoutGroup g && g.ViewInfo.BorderInfo.ButtonBounds.Contains(point));
    }
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Items, i => i.Name), LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) { LayoutSerializer.Restore(LayoutSerializer.Named(Items, i => i.Name), stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v)); PerformLayout(); }
    public void BeginInit() { }
    public void EndInit() => PerformLayout();
    internal void RaiseGroupExpandChanged(LayoutGroup group) => GroupExpandChanged?.Invoke(this, new LayoutGroupEventArgs(group));
    public event LayoutAllowEventHandler BeforeLoadLayout;
    public event EventHandler ShowCustomization;
    public event EventHandler HideCustomization;
    public event LayoutGroupEventHandler GroupExpandChanged;
    /// <summary>
    /// Nothing here raises CustomDraw, ShowCustomization or HideCustomization, because the stub
    /// paints no items and shows no customization form; DevExpress raises them when it draws items
    /// and opens or closes that form.
    /// </summary>
    public event ItemCustomDrawEventHandler CustomDraw;
    #region IPrintable: the layout prints as the image of the control
    bool DevExpress.XtraPrinting.IPrintable.CreatesIntersectedBricks => false;
    UserControl DevExpress.XtraPrinting.IPrintable.PropertyEditorControl => null;
    void DevExpress.XtraPrinting.IPrintable.AcceptChanges() { }
    void DevExpress.XtraPrinting.IPrintable.RejectChanges() { }
    bool DevExpress.XtraPrinting.IPrintable.HasPropertyEditor() => false;
    void DevExpress.XtraPrinting.IPrintable.ShowHelp() { }
    bool DevExpress.XtraPrinting.IPrintable.SupportsHelp() => false;
    void DevExpress.XtraPrinting.IPrintable.Initialize(DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link) { }
    void DevExpress.XtraPrinting.IPrintable.Finalize(DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link) { }
    void DevExpress.XtraPrinting.IPrintable.CreateArea(string areaName, DevExpress.XtraPrinting.BrickGraphics graph) {
        if (areaName != "Detail") return;
        var image = DevExpress.XtraReports.Native.XRControlPaint.GetControlImage(this, DevExpress.XtraReports.UI.WinControlDrawMethod_Utils.DrawToBitmap, DevExpress.XtraReports.UI.WinControlImageType_Utils.Bitmap);
        graph.DrawBrick(new DevExpress.XtraPrinting.ImageBrick { Image = image, SizeMode = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage }, new RectangleF(0, 0, image.Width, image.Height));
    }
    #endregion
    /// <summary>The control of the layout that holds the focus, or null.</summary>
    public Control ActiveControl => Controls.Cast<Control>().FirstOrDefault(c => c.ContainsFocus);
    public BaseItemCollection HiddenItems { get; } = new BaseItemCollection();
    /// <summary>True gives the layout a binding context of its own.</summary>
    public bool UseLocalBindingContext { get => useLocalBindingContext; set { useLocalBindingContext = value; if (value) BindingContext = new BindingContext(); } }
    bool useLocalBindingContext;
}
