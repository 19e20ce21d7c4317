// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutControlItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

/// <summary>
/// Places its control in the item's bounds less Padding, with the caption as a separate Label
/// control, whereas DevExpress paints captions itself. The caption ignores AppearanceItemCaption
/// and AllowHtmlStringInCaption, and the control ignores ControlMaxSize, ControlMinSize and the
/// content alignments.
/// </summary>
public class LayoutControlItem : LayoutItem {
    public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
    public TextAlignModeItem TextAlignMode { get; set; }
    public bool FillControlToClientArea { get; set; } = true;
    public ItemImageOptions ImageOptions { get; } = new ItemImageOptions();
    public bool AllowHtmlStringInCaption { get; set; }
    public LayoutControlItem() { }
    public LayoutControlItem(LayoutControl layoutControl, Control control) { Control = control; layoutControl.Root.Insert(this, null, InsertType.Bottom); layoutControl.PerformLayout(); }
    Control control;
    Label label;
    public Control Control { get => control; set { control = value; Owner?.PerformLayout(); } }
    public ContentAlignment ControlAlignment { get; set; }
    public Size ControlMaxSize { get; set; }
    public Size ControlMinSize { get; set; }
    public HorzAlignment ContentHorzAlignment { get; set; }
    public VertAlignment ContentVertAlignment { get; set; }
    internal override void Arrange(Point origin, bool visible) {
        visible &= Visibility != LayoutVisibility.Never && Visibility != LayoutVisibility.OnlyInCustomization;
        var bounds = new Rectangle(origin.X + Location.X + Padding.Left, origin.Y + Location.Y + Padding.Top, Size.Width - Padding.Left - Padding.Right, Size.Height - Padding.Top - Padding.Bottom);
        var showText = TextVisible && !string.IsNullOrEmpty(Text) && Owner != null;
        if (showText && label == null) { label = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft }; Owner.Controls.Add(label); }
        if (label != null) {
            label.Visible = visible && showText;
            label.Text = Text;
            var width = TextSize.Width > 0 ? TextSize.Width : TextRenderer.MeasureText(Text ?? "", label.Font).Width;
            if (TextLocation == Locations.Top) { label.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, label.PreferredHeight); if (showText) { bounds.Y += label.Height; bounds.Height -= label.Height; } }
            else { label.Bounds = new Rectangle(bounds.X, bounds.Y, width, Math.Min(bounds.Height, 22)); if (showText) { bounds.X += width + TextToControlDistance; bounds.Width -= width + TextToControlDistance; } }
        }
        if (control == null) return;
        if (Owner != null && control.Parent != Owner) Owner.Controls.Add(control);
        control.Visible = visible;
        control.Bounds = bounds;
    }
    /// <summary>Enables or disables the item's control.</summary>
    public override bool Enabled { get => base.Enabled; set { base.Enabled = value; if (control != null) control.Enabled = value; } }
    public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
    public int BestFitWeight { get; set; } = 100;
}
