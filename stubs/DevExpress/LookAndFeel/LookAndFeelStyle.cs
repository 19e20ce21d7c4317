// Stand-in for DevExpress (DevExpress.LookAndFeel.LookAndFeelStyle): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel;

public enum LookAndFeelStyle {
    Flat, UltraFlat, Style3D, Office2003, Skin
}
