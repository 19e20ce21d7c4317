// Stand-in for DevExpress (DevExpress.Utils.Drawing.ObjectState): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing;

public enum ObjectState {
    Normal, Hot, Pressed, Disabled, Selected
}
