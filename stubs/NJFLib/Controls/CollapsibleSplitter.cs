// Stand-in for NJFLib.Controls.CollapsibleSplitter: a Windows Forms splitter that hides and shows the control it sizes.
using System;
using System.Windows.Forms;

namespace NJFLib.Controls;

public class CollapsibleSplitter : Splitter {
    /// <summary>The control that collapses.</summary>
    public Control ControlToHide { get; set; }
    public bool IsCollapsed { get; private set; }

    /// <summary>Collapses or restores the control.</summary>
    public void ToggleState() {
        IsCollapsed = !IsCollapsed;
        if (ControlToHide != null) ControlToHide.Visible = !IsCollapsed;
    }

    protected override void OnDoubleClick(EventArgs e) {
        base.OnDoubleClick(e);
        ToggleState();
    }
}
