// Stand-in for DevExpress (DevExpress.Skins.SkinManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class SkinManager {
    public static SkinManager Default { get; } = new SkinManager();
    /// <summary>The registered skins: the names of the two skins the program offers (nothing is painted by them).</summary>
    public SkinContainerCollection Skins { get; } = new SkinContainerCollection { new SkinContainer("WXI"), new SkinContainer("Office 2010 Silver") };
    public static void DisableFormSkins() { }
    public static void DisableMdiFormSkins() { }
}
