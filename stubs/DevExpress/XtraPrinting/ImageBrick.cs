// Stand-in for DevExpress (DevExpress.XtraPrinting.ImageBrick): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>An image on a printed page.</summary>
public class ImageBrick : Brick {
    public Image Image { get; set; }
    public ImageSizeMode SizeMode { get; set; }
}
