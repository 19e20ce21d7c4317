// Stand-in for DevExpress (DevExpress.Utils.KeyShortcut): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils;

public class KeyShortcut {
    public KeyShortcut(Keys key) { Key = key; }
    public Keys Key { get; }
}
