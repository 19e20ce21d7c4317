// Stand-in for DevExpress (DevExpress.XtraPrinting.ImageSizeMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

public enum ImageSizeMode {
    Normal,
    StretchImage,
    CenterImage,
    AutoSize,
    ZoomImage,
    Squeeze
}
