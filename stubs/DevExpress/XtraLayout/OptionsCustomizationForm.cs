// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsCustomizationForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class OptionsCustomizationForm {
    public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
}
