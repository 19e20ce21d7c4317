// Stand-in for DevExpress (DevExpress.Utils.VisualEffects.AdornerElement): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.VisualEffects;

/// <summary>A mark laid over another element of the screen; the stand-in draws none.</summary>
public abstract class AdornerElement {
    public object TargetElement { get; set; }
    public bool Visible { get; set; } = true;
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}
