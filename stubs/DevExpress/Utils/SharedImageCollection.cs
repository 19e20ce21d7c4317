// Stand-in for DevExpress (DevExpress.Utils.SharedImageCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>An image collection that several controls share.</summary>
public class SharedImageCollection : Component, ISupportInitialize {
    public SharedImageCollection() { }
    public SharedImageCollection(IContainer container) { container.Add(this); }
    public ImageCollection ImageSource { get; } = new ImageCollection();
    public Control ParentControl { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
