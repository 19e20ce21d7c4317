// Stand-in for DevExpress (DevExpress.Utils.WordWrap): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum WordWrap {
    Default, NoWrap, Wrap
}
