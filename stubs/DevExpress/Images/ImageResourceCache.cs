// Stand-in for DevExpress (DevExpress.Images.ImageResourceCache): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Images;

public class ImageResourceCache {
    public static ImageResourceCache Default { get; } = new ImageResourceCache();
    /// <summary>No image library comes with the stand-in.</summary>
    public Image GetImage(string name) => null;
}
