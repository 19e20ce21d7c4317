// Stand-in for DevExpress (DevExpress.Skins.SkinElement): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class SkinElement {
    public SkinElement(string name) { Name = name; }
    public string Name { get; }
    public SkinImage Image { get; set; }
}
