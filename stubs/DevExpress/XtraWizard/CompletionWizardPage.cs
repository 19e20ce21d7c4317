// Stand-in for DevExpress (DevExpress.XtraWizard.CompletionWizardPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraWizard;

/// <summary>The last page of a wizard; it shows its closing text.</summary>
public class CompletionWizardPage : BaseWizardPage {
    readonly Label label = new Label { Dock = DockStyle.Fill };
    public CompletionWizardPage() { Controls.Add(label); }
    public string FinishText { get => label.Text; set => label.Text = value; }
}
