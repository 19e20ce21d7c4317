// Stand-in for DevExpress (DevExpress.UserSkins.BonusSkins): plain Windows Forms, no look and feel of its own.

namespace DevExpress.UserSkins;

public class BonusSkins {
    public static void Register() { }
}
