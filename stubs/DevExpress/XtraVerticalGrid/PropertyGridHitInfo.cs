// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PropertyGridHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid;

public class PropertyGridHitInfo {
    public PropertyGridHitInfo(BaseRow row) { Row = row; }
    public BaseRow Row { get; }
}
