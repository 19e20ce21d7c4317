// Stand-in for DevExpress (DevExpress.Skins.GridSkins): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;

namespace DevExpress.Skins;

public class GridSkins {
    public const string SkinPlusMinus = "PlusMinus";
    /// <summary>An empty skin: the stand-in has no skins, so no element has an image.</summary>
    public static Skin GetSkin(UserLookAndFeel lookAndFeel) => new Skin();
    public static Skin GetSkin(DevExpress.XtraGrid.Views.Base.BaseView view) => new Skin();
}
