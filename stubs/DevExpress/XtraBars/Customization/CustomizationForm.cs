// Stand-in for DevExpress (DevExpress.XtraBars.Customization.CustomizationForm): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Customization;

/// <summary>The window that customizes the bars; it shows the control it is given.</summary>
public class CustomizationForm : XtraForm {
    public CustomizationForm() { }
    public CustomizationForm(Control customizationControl, UserLookAndFeel lookAndFeel) {
        Text = "Anpassen";
        if (customizationControl != null) { customizationControl.Dock = DockStyle.Fill; Controls.Add(customizationControl); }
    }
}
