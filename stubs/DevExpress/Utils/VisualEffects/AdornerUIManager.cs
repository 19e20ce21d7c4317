// Stand-in for DevExpress (DevExpress.Utils.VisualEffects.AdornerUIManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.VisualEffects;

public class AdornerUIManager : Component, ISupportInitialize {
    public AdornerUIManager() { }
    public AdornerUIManager(IContainer container) { container.Add(this); }
    public ContainerControl Owner { get; set; }
    public AdornerElementCollection Elements { get; } = new AdornerElementCollection();
    public void BeginInit() { }
    public void EndInit() { }
}
