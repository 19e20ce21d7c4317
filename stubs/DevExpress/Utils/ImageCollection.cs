// Stand-in for DevExpress (DevExpress.Utils.ImageCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ImageCollection : Component, ISupportInitialize {
    public ImageCollection() { }
    public ImageCollection(IContainer container) { container.Add(this); }
    public void BeginInit() { }
    public void EndInit() { }
    public ImageList.ImageCollection Images { get; } = new ImageList().Images;
    readonly List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();
    ImageCollectionStreamer imageStream;
    /// <summary>Serialized images; setting it adds them to the collection.</summary>
    public ImageCollectionStreamer ImageStream { get => imageStream; set { imageStream = value; if (value != null) foreach (var image in value.Images) Images.Add(image); } }
    /// <summary>Assemblies whose embedded resources InsertImage reads.</summary>
    public void RegisterAssemblies(string[] assemblyNames) { foreach (var name in assemblyNames) { try { assemblies.Add(System.Reflection.Assembly.Load(name)); } catch (System.IO.IOException) { } } }
    /// <summary>Adds the image embedded under the resource name in a registered assembly, under the given key; a missing resource adds nothing.</summary>
    /// <summary>Adds an image under the given key.</summary>
    public void InsertImage(Image image, string name, string resourceName, int index) { if (image != null) Images.Add(name, image); }
    public void InsertImage(Image image, string name, Type resourceType, int index) { if (image != null) Images.Add(name, image); }
    public void InsertImage(int imageIndex, string name, string resourceName, int index) {
        foreach (var assembly in assemblies) {
            using var stream = assembly.GetManifestResourceStream(resourceName);
            if (stream == null) continue;
            Images.Add(name, Image.FromStream(stream));
            return;
        }
    }
}
