// Stand-in for DevExpress (DevExpress.Skins.CommonColors): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Skins;

public class CommonColors {
    public const string DisabledText = "DisabledText";
}
