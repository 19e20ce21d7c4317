// Stand-in for DevExpress (DevExpress.XtraBars.Docking.ControlContainer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

/// <summary>The area of a dock panel that holds its controls.</summary>
public class ControlContainer : Panel {
    /// <summary>Moves the focus into the container when its panel is entered.</summary>
    protected virtual void Activate() { if (!ContainsFocus) SelectNextControl(null, true, true, true, false); }
    protected override void OnEnter(EventArgs e) { base.OnEnter(e); Activate(); }
}
