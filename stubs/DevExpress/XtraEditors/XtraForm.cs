// Stand-in for DevExpress (DevExpress.XtraEditors.XtraForm): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors;

public class XtraForm : Form {
    public bool CloseBox { get; set; } = true;
}
