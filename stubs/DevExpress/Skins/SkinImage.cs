// Stand-in for DevExpress (DevExpress.Skins.SkinImage): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.Skins;

public class SkinImage {
    public ImageCollection GetImages() => new ImageCollection();
}
