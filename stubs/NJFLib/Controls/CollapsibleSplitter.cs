// Stand-in for NJFLib.Controls.CollapsibleSplitter: a Windows Forms splitter that hides and shows the control it sizes.
using System;
using System.Linq;
using System.Windows.Forms;

namespace NJFLib.Controls;

public class CollapsibleSplitter : Splitter {
    /// <summary>The control that collapses; without one, the control the splitter sizes.</summary>
    public Control ControlToHide { get; set; }
    public bool IsCollapsed { get; private set; }

    /// <summary>Collapses or restores the control.</summary>
    public void ToggleState() {
        IsCollapsed = !IsCollapsed;
        var target = ControlToHide ?? SizedControl();
        if (target != null) target.Visible = !IsCollapsed;
    }

    /// <summary>The sibling docked on the same side that docks before the splitter.</summary>
    Control SizedControl() => Parent?.Controls.Cast<Control>().Where(c => c != this && c.Dock == Dock && Parent.Controls.GetChildIndex(c) > Parent.Controls.GetChildIndex(this)).OrderBy(c => Parent.Controls.GetChildIndex(c)).FirstOrDefault();

    protected override void OnDoubleClick(EventArgs e) {
        base.OnDoubleClick(e);
        ToggleState();
    }
}
