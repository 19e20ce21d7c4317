// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsFocus): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class OptionsFocus {
    public bool EnableAutoTabOrder { get; set; } = true;
    public bool ActivateSelectedControlOnGotFocus { get; set; } = true;
    public bool AllowFocusControlOnActivatedTabPage { get; set; }
    public bool AllowFocusControlOnLabelClick { get; set; }
    public bool AllowFocusGroups { get; set; } = true;
    public bool AllowFocusReadonlyEditors { get; set; } = true;
}
