// Stand-in for DevExpress (DevExpress.XtraBars.Customization.Helpers.BarCustomizationManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Customization.Helpers;

public class BarCustomizationManager {
    public BarCustomizationManager(BarManager manager) { Manager = manager; }
    public BarManager Manager { get; }
    public bool IsCustomizing { get; protected set; }
    protected DesignTimeManager DesignTimeManager { get; private set; }
    protected void CreateDesignTimeManager() => DesignTimeManager ??= new DesignTimeManager(Manager);
    public virtual void ShowItemDesigner() { }
    public virtual void HideItemDesigner() { }
}
