// Stand-in for DevExpress (DevExpress.Skins.SkinContainer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class SkinContainer {
    public SkinContainer(string skinName) { SkinName = skinName; }
    public string SkinName { get; }
}
