// Stand-in for DevExpress (DevExpress.XtraBars.Customization.Helpers.BarItemHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Customization.Helpers;

public class BarItemHelper {
    public enum BarItemType { TextOn, TextOff }
}
