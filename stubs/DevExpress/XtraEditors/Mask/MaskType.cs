// Stand-in for DevExpress (DevExpress.XtraEditors.Mask.MaskType): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Mask;

public enum MaskType {
    None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom
}
