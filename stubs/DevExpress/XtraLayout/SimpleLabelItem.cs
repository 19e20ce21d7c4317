// Stand-in for DevExpress (DevExpress.XtraLayout.SimpleLabelItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraLayout;

/// <summary>A layout item that shows only its text.</summary>
public class SimpleLabelItem : BaseLayoutItem {
    public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
    /// <summary>The appearance the text is shown with; the stand-in shows it as AppearanceItemCaption sets it.</summary>
    public AppearanceObject PaintAppearanceItemCaption => AppearanceItemCaption;
    public bool AllowHtmlStringInCaption { get; set; }
}
