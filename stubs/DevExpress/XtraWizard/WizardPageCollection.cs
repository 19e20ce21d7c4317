// Stand-in for DevExpress (DevExpress.XtraWizard.WizardPageCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

public class WizardPageCollection : List<BaseWizardPage> {
}
