// Stand-in for DevExpress (DevExpress.XtraWizard.WizardPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

public class WizardPage : BaseWizardPage {
    public string DescriptionText { get; set; }
}
