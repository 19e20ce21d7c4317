// Stand-in for DevExpress (DevExpress.XtraLayout.HitInfo.BaseLayoutItemHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout.HitInfo;

public class BaseLayoutItemHitInfo {
    public BaseLayoutItemHitInfo(BaseLayoutItem item, LayoutItemHitTest hitType, bool isExpandButton) { Item = item; HitType = hitType; IsExpandButton = isExpandButton; }
    public BaseLayoutItem Item { get; }
    public LayoutItemHitTest HitType { get; }
    public bool IsExpandButton { get; }
}
