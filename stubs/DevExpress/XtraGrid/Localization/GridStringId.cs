// Stand-in for DevExpress (DevExpress.XtraGrid.Localization.GridStringId): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Localization;

public enum GridStringId {
    MenuColumnGroupInterval, MenuColumnGroupBox
}
