// Stand-in for DevExpress (DevExpress.Utils.ImageCollectionStreamer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>The serialized images of an image collection.</summary>
[Serializable]
public class ImageCollectionStreamer {
    public List<Image> Images { get; } = new List<Image>();
}
