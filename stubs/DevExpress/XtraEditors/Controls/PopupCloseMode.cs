// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.PopupCloseMode): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public enum PopupCloseMode {
    Normal, Cancel, Immediate, CloseUpKey, ButtonClick
}
