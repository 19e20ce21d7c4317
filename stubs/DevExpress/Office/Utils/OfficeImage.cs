// Stand-in for DevExpress (DevExpress.Office.Utils.OfficeImage): an image of a document.

namespace DevExpress.Office.Utils;

public class OfficeImage {
    public OfficeImage(Image nativeImage) => NativeImage = nativeImage;

    public Image NativeImage { get; }
}
