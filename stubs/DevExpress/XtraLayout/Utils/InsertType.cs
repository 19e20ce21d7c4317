// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.InsertType): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout.Utils;

public enum InsertType {
    Left, Right, Top, Bottom
}
