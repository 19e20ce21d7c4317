// Stand-in for DevExpress (DevExpress.XtraWizard.BaseWizardPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

/// <summary>A page of a wizard: a panel that holds the page's controls.</summary>
public class BaseWizardPage : Panel {
    public BaseWizardPage() { Dock = DockStyle.Fill; }
}
