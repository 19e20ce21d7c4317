// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPivotGrid;

public class PivotGridHitInfo {
    public PivotGridHitInfo(PivotFieldValueHitInfo valueInfo) { ValueInfo = valueInfo; }
    public PivotFieldValueHitInfo ValueInfo { get; }
}
