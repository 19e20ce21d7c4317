// Stand-in for DevExpress (DevExpress.XtraBars.Utils.BarManagerHelpers): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Customization.Helpers;

namespace DevExpress.XtraBars.Utils;

public class BarManagerHelpers {
    public BarManagerHelpers(BarManager manager) { Manager = manager; CustomizationManager = CreateCustomizationManager(); }
    public BarManager Manager { get; }
    public BarCustomizationManager CustomizationManager { get; }
    protected virtual BarCustomizationManager CreateCustomizationManager() => new BarCustomizationManager(Manager);
}
