// Stand-in for DevExpress (DevExpress.XtraWizard.WelcomeWizardPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

/// <summary>The first page of a wizard; it shows its introduction.</summary>
public class WelcomeWizardPage : BaseWizardPage {
    readonly Label label = new Label { Dock = DockStyle.Fill };
    public WelcomeWizardPage() { Controls.Add(label); }
    public string IntroductionText { get => label.Text; set => label.Text = value; }
}
