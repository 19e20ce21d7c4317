// Stand-in for DevExpress (DevExpress.Skins.CommonSkins): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;

namespace DevExpress.Skins;

public class CommonSkins {
    /// <summary>The stand-in has no skins.</summary>
    public static Skin GetSkin(UserLookAndFeel lookAndFeel) => null;
}
