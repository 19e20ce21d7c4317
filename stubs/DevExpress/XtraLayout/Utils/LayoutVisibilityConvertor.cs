// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutVisibilityConvertor): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout.Utils;

public static class LayoutVisibilityConvertor {
    public static bool ToBoolean(LayoutVisibility visibility) => visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;
    public static LayoutVisibility FromBoolean(bool visible) => visible ? LayoutVisibility.Always : LayoutVisibility.Never;
}
