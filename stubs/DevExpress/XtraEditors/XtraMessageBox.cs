// Stand-in for DevExpress (DevExpress.XtraEditors.XtraMessageBox): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors;

public class XtraMessageBox {
    public static DialogResult Show(string text) => MessageBox.Show(text);
    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
}
