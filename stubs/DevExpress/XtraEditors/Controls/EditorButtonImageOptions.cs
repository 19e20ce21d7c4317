// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorButtonImageOptions): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls;

public class EditorButtonImageOptions {
    public Image Image { get; set; }
}
