// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsSerialization): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraLayout;

public class OptionsSerialization {
    public bool DiscardOldItems { get; set; }
    public DefaultBoolean StoreText { get; set; }
    public DefaultBoolean StoreAppearance { get; set; }
    public DefaultBoolean StoreSpaceOptions { get; set; }
    public DefaultBoolean StoreEnabledState { get; set; }
    public bool RestoreLayoutItemCustomizationFormText { get; set; } = true;
    public bool RestoreLayoutItemText { get; set; } = true;
}
