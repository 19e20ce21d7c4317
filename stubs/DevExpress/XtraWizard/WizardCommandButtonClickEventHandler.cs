// Stand-in for DevExpress (DevExpress.XtraWizard.WizardCommandButtonClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);
