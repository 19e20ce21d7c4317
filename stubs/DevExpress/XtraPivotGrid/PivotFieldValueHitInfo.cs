// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotFieldValueHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPivotGrid;

public class PivotFieldValueHitInfo {
    public PivotFieldValueHitInfo(PivotGridField field, object value) { Field = field; Value = value; }
    public PivotGridField Field { get; }
    public object Value { get; }
}
