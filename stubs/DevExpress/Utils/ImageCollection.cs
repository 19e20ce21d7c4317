// Stand-in for DevExpress (DevExpress.Utils.ImageCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ImageCollection : Component, ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    public ImageList.ImageCollection Images { get; } = new ImageList().Images;
}
