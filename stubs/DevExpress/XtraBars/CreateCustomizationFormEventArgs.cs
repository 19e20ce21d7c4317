// Stand-in for DevExpress (DevExpress.XtraBars.CreateCustomizationFormEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Customization;

namespace DevExpress.XtraBars;

public class CreateCustomizationFormEventArgs : EventArgs {
    public CustomizationForm CustomizationForm { get; set; }
}
