// Stand-in for DevExpress (DevExpress.Skins.Skin): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class Skin {
    public Dictionary<string, Color> Colors { get; } = new Dictionary<string, Color>();
    public SkinElement this[string name] => new SkinElement(name);
    public Color TranslateColor(Color color) => color;
    /// <summary>The system colour itself: the stand-in has no skin colours.</summary>
    public Color GetSystemColor(Color color) => color;
}
