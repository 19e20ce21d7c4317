// Stand-in for DevExpress (DevExpress.XtraWizard.WizardCommandButtonClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

public class WizardCommandButtonClickEventArgs : EventArgs {
    public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
    /// <summary>The page shown when the button was clicked.</summary>
    public BaseWizardPage Page { get; }
    /// <summary>True keeps the wizard from moving on by itself.</summary>
    public bool Handled { get; set; }
}
