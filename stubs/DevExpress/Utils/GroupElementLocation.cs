// Stand-in for DevExpress (DevExpress.Utils.GroupElementLocation): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum GroupElementLocation {
    Default, BeforeText, AfterText
}
